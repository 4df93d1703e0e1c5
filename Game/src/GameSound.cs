using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A sound of the game: PlaySound(id) plays the clip Resources "Audio/&lt;id&gt;" through the
/// AudioSource on the same object (added when the object has none). A clip is loaded once and
/// kept.
/// </summary>
public class GameSound : MonoBehaviour
{
	Dictionary<int, AudioClip> mClips = new Dictionary<int, AudioClip>();

	void Awake()
	{
		if (GetComponent<AudioSource>() == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
	}

	public void PlaySound(int id)
	{
		AudioClip clip;
		if (!mClips.TryGetValue(id, out clip))
		{
			clip = Resources.Load("Audio/" + id, typeof(AudioClip)) as AudioClip;
			mClips[id] = clip;
		}
		AudioSource source = GetComponent<AudioSource>();
		if (clip == null || source == null)
		{
			return;
		}
		source.clip = clip;
		source.Play();
	}
}
