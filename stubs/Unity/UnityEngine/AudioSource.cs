// Stands in for UnityEngine.AudioSource: plays clips. Nothing is heard; a clip played is
// written to the log.
using StandIn;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;
		public bool loop;
		bool mPlaying;

		/// <summary>
		/// A clip plays until stopped: nothing is heard, so nothing ends it.
		/// </summary>
		public bool isPlaying
		{
			get { return mPlaying; }
		}

		public void Play()
		{
			if (clip != null)
			{
				mPlaying = true;
				Player.WriteLog("sound", clip.name);
			}
		}

		public void Stop()
		{
			mPlaying = false;
		}
	}
}
