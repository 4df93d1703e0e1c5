using UnityEngine;

/// <summary>
/// The hero's voice, its hurt and death cries.
/// </summary>
public class mHeroSound : GameSound
{
}
