using UnityEngine;

namespace AF.Game
{
	/// <summary>
	/// The voice of the NPCs: plays one of its clips, by name, through the AudioSource on the same
	/// object.
	/// </summary>
	public class NpcTalkSound : MonoBehaviour
	{
		public AudioClip openmall;
		public AudioClip closemall;

		public void PlaySound(string name)
		{
			AudioSource source = GetComponent<AudioSource>();
			if (name == "openmall")
			{
				source.clip = openmall;
			}
			else if (name == "closemall")
			{
				source.clip = closemall;
			}
			else
			{
				return;
			}
			source.Play();
		}
	}
}
