using UnityEngine;

/// <summary>
/// The music of the login screens; _10300 is its track.
/// </summary>
public class DengLuSound : GameSound
{
	public AudioClip _10300;
}
