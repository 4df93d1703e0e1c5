using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AFEngine
{
	/// <summary>
	/// Fetches files of the resource server by their path under InterSource.StaticData.MAINURL and
	/// hands the bytes, or null when the fetch fails, to a callback with the caller's param. Sits
	/// on an object of the scene and is reached through Global.netload.
	/// </summary>
	public class NetLoaderMaster : MonoBehaviour
	{
		/// <summary>
		/// Files asked for with keep set, so a second load answers at once.
		/// </summary>
		Dictionary<string, byte[]> mKept = new Dictionary<string, byte[]>();

		/// <summary>
		/// Portals of the maps of a session: the cell that leads to each other map, by its name.
		/// </summary>
		public Dictionary<string, Vector2> mMapconnVDD = new Dictionary<string, Vector2>();

		/// <summary>
		/// Base URL of a loader made for a session (TheInit); null loads under MAINURL.
		/// </summary>
		string mBaseUrl;

		/// <summary>
		/// Readies a loader for a session: files come from the resource server of the setting
		/// AFEngine.NetLoaderMaster.address, in place of the address given, under path; all
		/// versions of the resources are fetched alike.
		/// </summary>
		public void TheInit(string path, string version, string address)
		{
			mBaseUrl = "http://" + GameSettings.Get("AFEngine.NetLoaderMaster.address") + "/" + (path.Length > 0 ? path + "/" : path);
			mKept.Clear();
			mMapconnVDD.Clear();
		}

		/// <summary>
		/// Drops what the loader keeps and the loads under way.
		/// </summary>
		public void DestroyTheEnd()
		{
			mKept.Clear();
			mMapconnVDD.Clear();
			StopAllCoroutines();
		}

		void Awake()
		{
			Global.netload = this;
		}

		public void LoadData(string path, LoadCallback callback, object param, bool keep = false)
		{
			byte[] bytes;
			if (mKept.TryGetValue(path, out bytes))
			{
				callback(bytes, param);
				return;
			}
			StartCoroutine(Load(path, callback, param, keep));
		}

		IEnumerator Load(string path, LoadCallback callback, object param, bool keep)
		{
			string url = (mBaseUrl ?? InterSource.StaticData.MAINURL) + path;
			WWW www = new WWW(url);
			yield return www;
			byte[] bytes = null;
			if (www.error == null)
			{
				bytes = www.bytes;
				if (keep)
				{
					mKept[path] = bytes;
				}
			}
			else
			{
				Debug.Log(www.error + "\nURL = " + url);
			}
			callback(bytes, param);
		}
	}
}
