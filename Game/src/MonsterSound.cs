using UnityEngine;

/// <summary>
/// Monster death sounds, by the monster's effect id.
/// </summary>
public class MonsterSound : GameSound
{
}
