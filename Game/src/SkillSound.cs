using UnityEngine;

/// <summary>
/// Skill sounds; _10217 is the looping fire-wall clip.
/// </summary>
public class SkillSound : GameSound
{
	public AudioClip _10217;
}
