// Stands in for UnityEngine.TextAsset: a data file under Resources, as bytes and as text.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] mBytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			mBytes = bytes;
		}

		public byte[] bytes
		{
			get { return mBytes; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(mBytes); }
		}

		public override string ToString()
		{
			return text;
		}
	}
}
