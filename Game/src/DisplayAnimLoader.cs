using UnityEngine;
using System.Collections.Generic;

namespace InterSource
{
	/// <summary>
	/// Loads the animations of the game's art from the resource server ("data/&lt;path&gt;.png"):
	/// each file becomes a sprite collection named after its path. Animations asked for with keep
	/// are kept and shared.
	/// </summary>
	public class DisplayAnimLoader
	{
		Dictionary<string, DisplayAnim> mKept = new Dictionary<string, DisplayAnim>();

		/// <summary>
		/// The animation of a path, loading in the background; with reload a kept one is fetched
		/// again.
		/// </summary>
		public DisplayAnim LoadAnim(string path, bool keep, bool reload)
		{
			DisplayAnim anim;
			if (!reload && mKept.TryGetValue(path, out anim))
			{
				return anim;
			}
			anim = new DisplayAnim(path);
			if (keep)
			{
				mKept[path] = anim;
			}
			if (Global.netload != null)
			{
				Global.netload.LoadData("data/" + path + ".png", LoadDone, anim, keep);
			}
			return anim;
		}

		void LoadDone(object retValue, object param)
		{
			DisplayAnim anim = (DisplayAnim)param;
			if (retValue == null)
			{
				return;
			}
			GameObject go = new GameObject(anim.mPath);
			go.SetActive(false);
			tk2dSpriteCollectionData collection = go.AddComponent<tk2dSpriteCollectionData>();
			collection.texture = Global.byte2texture((byte[])retValue);
			anim.SetLoaded(collection);
		}
	}
}
