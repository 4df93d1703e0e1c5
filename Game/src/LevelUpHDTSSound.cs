using UnityEngine;

/// <summary>
/// The level-up and activity sounds.
/// </summary>
public class LevelUpHDTSSound : GameSound
{
}
