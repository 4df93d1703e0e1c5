using UnityEngine;

/// <summary>
/// The sound of an item dropped on the map, by the item's effect id.
/// </summary>
public class DropItemSound : GameSound
{
}
