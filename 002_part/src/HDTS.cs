using UnityEngine;

/// <summary>
/// An activity reminder: "&lt;HDTS&gt;picture#text?link" with the seed of its talk. Going there
/// follows the link; both buttons close it.
/// </summary>
public class HDTS : MonoBehaviour
{
	public UISprite mPicture;
	public UILabel mContentLab;
	string mLink = string.Empty;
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
		string[] parts = body.Split('#');
		mPicture.spriteName = parts[0];
		mContentLab.text = parts.Length > 1 ? parts[1] : string.Empty;
	}

	void OnGoClick()
	{
		if (mLink != string.Empty)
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
