using UnityEngine;
using System.IO;
using AFEngine;

/// <summary>
/// Services every part of the game reaches: the paths it writes to, file and picture helpers,
/// the best resource server and the interface sounds. Members of the message receivers live in
/// other parts of this class.
/// </summary>
public static partial class Global
{
	static UIAtlas mItemAtlas;

	/// <summary>
	/// Client of the game server.
	/// </summary>
	public static InterMsg.InterClient mInterClient = new InterMsg.InterClient();

	/// <summary>
	/// Loader of the resource server's files, set by the NetLoaderMaster of the scene.
	/// </summary>
	public static NetLoaderMaster netload;

	/// <summary>
	/// The object that carries GameMsgReceive, set by its Awake.
	/// </summary>
	public static GameObject mGameReceive;

	/// <summary>
	/// The object that carries UIMsgReceive, set by its Awake (the component is in Global.Core.cs).
	/// </summary>
	public static GameObject mUIReceive;

	/// <summary>
	/// Base URL of the server resources (config.serverRes).
	/// </summary>
	public static string serverRes
	{
		get { return config.serverRes; }
	}

	/// <summary>
	/// Base URL of the asset bundles ("name.assetbundle") and the data files beside them.
	/// </summary>
	public static string ASSERT_PATH = GameSettings.Get("Global.ASSERT_PATH");

	/// <summary>
	/// The player told the anti-addiction check that they are under age.
	/// </summary>
	public static bool isChild;

	/// <summary>
	/// The welcome text is to name the character again (set on each way back to login).
	/// </summary>
	public static bool ReplaceWelcomeName;

	/// <summary>
	/// Sound of a panel opening.
	/// </summary>
	public static void UIOpenSound()
	{
		NGUITools.PlaySound(Resources.Load("Sound/UIOpen", typeof(AudioClip)) as AudioClip);
	}

	/// <summary>
	/// Folder the game keeps its caches and saved files in.
	/// </summary>
	public static string APP_Path
	{
		get { return Application.persistentDataPath; }
	}

	/// <summary>
	/// Atlas of the item icons, loaded from Resources on first use.
	/// </summary>
	public static UIAtlas ItemAtlas
	{
		get
		{
			if (mItemAtlas == null)
			{
				mItemAtlas = Resources.Load("ItemAtlas/ItemAtlas", typeof(UIAtlas)) as UIAtlas;
			}
			return mItemAtlas;
		}
	}

	/// <summary>
	/// Host and port of the cheapest server in Initializer's list, e.g. "127.0.0.1:9001".
	/// </summary>
	public static string GetBestIP()
	{
		IpAddr best = null;
		foreach (IpAddr ip in Initializer.GetInstance().GetAllIps())
		{
			if (best == null || ip.Cost < best.Cost)
			{
				best = ip;
			}
		}
		return best.ToString();
	}

	/// <summary>
	/// Shows a message box with the text.
	/// </summary>
	public static void Alert(string text)
	{
		GameObject box = Object.Instantiate(Resources.Load("Alert")) as GameObject;
		box.name = "Alert";
		box.GetComponent<AlertBox>().Show(text);
	}

	/// <summary>
	/// Whether bit pos of flag is set, counting from 1 at the lowest bit.
	/// </summary>
	public static bool CheckBinary(int flag, int pos)
	{
		return pos >= 1 && pos <= 32 && ((flag >> (pos - 1)) & 1) == 1;
	}

	/// <summary>
	/// The first node of the document with the name, depth first, or null.
	/// </summary>
	public static System.Xml.XmlNode SelectNodeFromXmlDocument(System.Xml.XmlDocument doc, string name)
	{
		return SelectNode(doc, name);
	}

	static System.Xml.XmlNode SelectNode(System.Xml.XmlNode node, string name)
	{
		foreach (System.Xml.XmlNode child in node.ChildNodes)
		{
			if (child.Name == name)
			{
				return child;
			}
			System.Xml.XmlNode found = SelectNode(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static byte[] ReadBytes(string path)
	{
		return File.ReadAllBytes(path);
	}

	/// <summary>
	/// Creates the missing folders of the path first.
	/// </summary>
	public static void WriteBytes(string path, byte[] data)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, data);
	}

	/// <summary>
	/// Null when the bytes are not a picture.
	/// </summary>
	public static Texture2D byte2texture(byte[] bytes)
	{
		Texture2D texture = new Texture2D(2, 2);
		if (!texture.LoadImage(bytes))
		{
			return null;
		}
		return texture;
	}

	/// <summary>
	/// A picture kept in Resources as a data file (path without extension).
	/// </summary>
	public static Texture TextAssetToTexture(string path)
	{
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
		{
			return null;
		}
		Texture2D texture = byte2texture(asset.bytes);
		if (texture != null)
		{
			texture.name = asset.name;
		}
		return texture;
	}

	/// <summary>
	/// Click sound of the open and close buttons.
	/// </summary>
	public static void OpenCloseSound()
	{
		NGUITools.PlaySound(Resources.Load("Sound/OpenClose", typeof(AudioClip)) as AudioClip);
	}
}
