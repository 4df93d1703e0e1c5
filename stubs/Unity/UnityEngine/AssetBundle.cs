// Stands in for UnityEngine.AssetBundle: a bundle made from downloaded bytes. The bundles here
// are plain view files (see StandIn.ViewLoader), so the bundle's main asset is that view, a
// GameObject that is not in the scene.
using System.Text;
using StandIn;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		Object mMainAsset;

		public Object mainAsset
		{
			get { return mMainAsset; }
		}

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			AssetBundle bundle = new AssetBundle();
			bundle.mMainAsset = ViewLoader.Load(Encoding.UTF8.GetString(binary).TrimStart((char)0xFEFF), "AssetBundle");
			return bundle;
		}
	}
}
