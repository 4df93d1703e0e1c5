using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AFEngine
{
	/// <summary>
	/// Loads files by URL and keeps what it loaded. Load returns the asset at once when it is
	/// already kept (and does not call the callback then); otherwise the file is fetched in the
	/// background, tried up to LoadInfo.TryTimes times, and every request waiting for that URL
	/// gets its callback with the asset. A load that fails every try is logged and calls nothing.
	/// </summary>
	public class Loader : MonoBehaviour
	{
		static Loader mInstance;

		Dictionary<string, Object> mLoaded = new Dictionary<string, Object>();
		Dictionary<string, List<LoadInfo>> mWaiting = new Dictionary<string, List<LoadInfo>>();

		public static Loader Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = new GameObject("Loader").AddComponent<Loader>();
				}
				return mInstance;
			}
		}

		public object Load(LoadInfo info)
		{
			Object asset;
			if (mLoaded.TryGetValue(info.Url, out asset))
			{
				return asset;
			}
			List<LoadInfo> waiting;
			if (mWaiting.TryGetValue(info.Url, out waiting))
			{
				waiting.Add(info);
				return null;
			}
			mWaiting[info.Url] = new List<LoadInfo>() { info };
			StartCoroutine(Fetch(info));
			return null;
		}

		IEnumerator Fetch(LoadInfo info)
		{
			WWW www = null;
			for (int i = 0; i < Mathf.Max(1, info.TryTimes); i++)
			{
				www = new WWW(info.Url);
				yield return www;
				if (www.error == null)
				{
					break;
				}
			}
			List<LoadInfo> waiting = mWaiting[info.Url];
			mWaiting.Remove(info.Url);
			if (www.error != null)
			{
				Debug.LogWarning("Loader: " + info.Url + ": " + www.error);
				yield break;
			}
			Object asset = AssetBundle.CreateFromMemoryImmediate(www.bytes).mainAsset;
			// the prefab is named after its bundle ("login" for login.assetbundle)
			asset.name = System.IO.Path.GetFileNameWithoutExtension(new System.Uri(info.Url).AbsolutePath);
			mLoaded[info.Url] = asset;
			foreach (LoadInfo request in waiting)
			{
				if (request.Callback != null)
				{
					request.Callback(asset, request.Param);
				}
			}
		}
	}
}
