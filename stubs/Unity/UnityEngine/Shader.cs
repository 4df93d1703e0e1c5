// Stands in for UnityEngine.Shader: held by name only.
namespace UnityEngine
{
	public class Shader : Object
	{
		internal Shader(string name)
		{
			this.name = name;
		}
	}
}
