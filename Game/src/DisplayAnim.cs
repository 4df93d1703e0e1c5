using UnityEngine;

namespace InterSource
{
	/// <summary>
	/// One animation of the game's art ("e/&lt;effect&gt;/&lt;part&gt;", "in/&lt;wing&gt;", ...): a
	/// sprite collection whose sprites are its frames, there once its file has loaded.
	/// </summary>
	public class DisplayAnim
	{
		public string mPath;
		tk2dSpriteCollectionData mCollection;

		public DisplayAnim(string path)
		{
			mPath = path;
		}

		/// <summary>
		/// The frames, or null while the file is loading or when it could not be had.
		/// </summary>
		public tk2dSpriteCollectionData GetGameObject()
		{
			return mCollection;
		}

		public void SetLoaded(tk2dSpriteCollectionData collection)
		{
			mCollection = collection;
		}
	}
}
