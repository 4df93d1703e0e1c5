// Stands in for UnityEngine.AudioClip: a sound, held by name (nothing is played).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip(string name)
		{
			this.name = name;
		}
	}
}
