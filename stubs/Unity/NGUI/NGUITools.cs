// Stands in for NGUI's NGUITools: PlaySound writes the sound's name to the log, as nothing is
// played.
using UnityEngine;
using StandIn;

public static class NGUITools
{
	public static void PlaySound(AudioClip clip)
	{
		if (clip != null)
			Player.WriteLog("sound", clip.name);
	}
}
