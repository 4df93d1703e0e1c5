// Stands in for UnityEngine.Texture: a picture, held only by name and size (nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
}
