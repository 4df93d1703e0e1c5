using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Flip-book on sprites: every updateTime seconds the sprites of spriteList show the next of
/// prefix+suffixBegin .. prefix+suffixEnd, then start again.
/// </summary>
public class AFFrameAnimation : MonoBehaviour
{
	public List<UISprite> spriteList = new List<UISprite>();
	public string prefix;
	public int suffixBegin;
	public int suffixEnd;
	public float updateTime;

	int mCurrent;
	float mTime;

	void OnEnable()
	{
		mCurrent = suffixBegin;
		mTime = 0;
		ShowFrame();
	}

	void Update()
	{
		mTime += Time.deltaTime;
		if (mTime < updateTime)
		{
			return;
		}
		mTime = 0;
		mCurrent++;
		if (mCurrent > suffixEnd)
		{
			mCurrent = suffixBegin;
		}
		ShowFrame();
	}

	void ShowFrame()
	{
		foreach (UISprite sprite in spriteList)
		{
			if (sprite != null)
			{
				sprite.spriteName = prefix + mCurrent;
			}
		}
	}

	public void ChangeAnimation(string prefix, int suffixBegin, int suffixEnd, float updateTime)
	{
		this.prefix = prefix;
		this.suffixBegin = suffixBegin;
		this.suffixEnd = suffixEnd;
		this.updateTime = updateTime;
		OnEnable();
	}
}
