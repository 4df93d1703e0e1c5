using UnityEngine;

/// <summary>
/// Sounds of the attacks.
/// </summary>
public class AttackSound : GameSound
{
}
