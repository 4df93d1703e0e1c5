using UnityEngine;

/// <summary>
/// A looping sound of the interface.
/// </summary>
public class TenLoopSound : GameSound
{
}
