using UnityEngine;

/// <summary>
/// An activity reminder: "&lt;HDTS&gt;id#map#x#y#npc#desp#local:id.png#drops?link" with the seed of
/// its talk; it shows the activity's picture (its id) and description. Going there with the local
/// link "||Local_Msg" goes to x, y of the map and its NPC, as the boss list does; another link is
/// followed. Both buttons close it.
/// </summary>
public class HDTS : MonoBehaviour
{
	public UISprite mPicture;
	public UILabel mContentLab;
	string mLink = string.Empty;
	string[] mParts;
	int mSeed;

	public void SetDate(string text, int seed)
	{
		mSeed = seed;
		string body = text.Replace("<HDTS>", string.Empty);
		int question = body.IndexOf('?');
		mLink = question >= 0 ? body.Substring(question + 1) : string.Empty;
		if (question >= 0)
		{
			body = body.Substring(0, question);
		}
		mParts = body.Split('#');
		mPicture.spriteName = mParts[0];
		mContentLab.text = mParts[5];
	}

	void OnGoClick()
	{
		if (mLink == "||Local_Msg")
		{
			int x;
			int y;
			int.TryParse(mParts[2], out x);
			int.TryParse(mParts[3], out y);
			DisplayMap.CrossAutoFindRoad(mParts[1], x, y, mParts[4], 1, true);
		}
		else
		{
			Global.uiMsgReceive._xmlDataParse.ParseLinkText(mLink, string.Empty, false, mSeed);
		}
		Close();
	}

	void OnCloseClick()
	{
		Close();
	}

	void Close()
	{
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Close_Tips_HdTsMsg, null));
	}
}
