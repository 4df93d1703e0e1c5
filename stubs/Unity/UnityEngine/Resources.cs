// Stands in for UnityEngine.Resources: loads from the folder StandIn.Player.ResourcesRoot.
// "path.view" is a view (a prefab: an object tree, see StandIn.ViewLoader) and loads as a
// GameObject that is not in the scene, or as one of its root's components when a component
// type is asked for; "path.shader" loads as a Shader; "path.png" as a Texture2D; "path.wav" or
// "path.ogg" as an AudioClip; any other
// "path.*" as a TextAsset. Loaded views are kept, so loading one twice gives the same object.
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		internal static void Clear()
		{
			sCache.Clear();
		}

		/// <summary>
		/// Forgets what was loaded; the next Load reads the file again. Objects the game still
		/// holds stay as they are.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
			Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!sCache.TryGetValue(path, out asset))
			{
				asset = LoadFile(path);
				if (asset != null)
					sCache[path] = asset;
			}
			if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
				return ((GameObject)asset).GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		static Object LoadFile(string path)
		{
			string file = Path.Combine(Player.ResourcesRoot, path);
			string dir = Path.GetDirectoryName(file);
			if (!Directory.Exists(dir))
				return null;
			string name = Path.GetFileName(file);
			foreach (string found in Directory.GetFiles(dir, name + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(found) != name)
					continue;
				switch (Path.GetExtension(found))
				{
					case ".view":
						return ViewLoader.Load(found);
					case ".shader":
						return new Shader(name);
					case ".wav":
					case ".ogg":
						return new AudioClip(name);
					case ".png":
						Texture2D texture = new Texture2D(0, 0);
						texture.name = name;
						texture.LoadImage(File.ReadAllBytes(found));
						return texture;
					default:
						return new TextAsset(name, File.ReadAllBytes(found));
				}
			}
			return null;
		}
	}
}
