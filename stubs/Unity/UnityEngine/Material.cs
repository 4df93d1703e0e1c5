// Stands in for UnityEngine.Material: a shader and its named textures, held only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Shader shader { get; set; }

		public void SetTexture(string propertyName, Texture texture)
		{
			mTextures[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			mTextures.TryGetValue(propertyName, out texture);
			return texture;
		}

		/// <summary>The texture named "_MainTex".</summary>
		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}
	}
}
