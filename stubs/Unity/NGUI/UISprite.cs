// Stands in for NGUI's UISprite: a picture named spriteName out of an atlas. The screen shows
// its sprite name.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField]
	UIAtlas mAtlas;
	[SerializeField]
	string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	internal override string Describe()
	{
		return "sprite " + mSpriteName;
	}
}
