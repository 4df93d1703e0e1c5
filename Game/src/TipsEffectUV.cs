/*
 * Animates sprites by setting their sprite name to mHead followed by a frame number, either on a
 * list of UISprites or on one tk2dSprite, as mSpriteType chooses. Update moves to the next frame
 * every mSpeed seconds. With mEffectPlayTimeCount above 0, the animation plays for that long;
 * then, if mDelay is set, the sprites are hidden for mDelayTime and play starts again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsEffectUV : MonoBehaviour
{
	
	public enum SpriteType
	{
	    UIsprite,
	    TK2DSprite,
	}
	
	public SpriteType mSpriteType;
	
	//Tk2D精灵
	public tk2dSprite mEffecTk2DSprite;
	
	//UI精灵
	public List<UISprite> mEffectSprites;
	
	public bool mDelay;
	
	public float mDelayTime;
	
	//播放时间
	public float mEffectPlayTimeCount = 0;
	
	private float mEffectPlayTime;
	
	public string mHead = string.Empty;
	
	public int mCount;
		
	public float mSpeed;
	
	public int mEffectFrame;
	
	private float mEffectTime;
	
	public bool mIsMakePixelPerfect;
	
	// Update is called once per frame
	void Update () 
	{
		// Real time keeps the frame rate independent of game slow-down, and a pause (timeScale 0) stops nothing.
		mEffectTime += Time.unscaledDeltaTime;
		
		//一直循环播放
		//其他时间
		if(mEffectPlayTimeCount == 0 || mEffectPlayTime < mEffectPlayTimeCount)
		{
			if(mEffectTime >= mSpeed)
			{
				// Play time grows only when a frame changes, by the time since the previous
				// change.
				mEffectPlayTime += mEffectTime;
				if(mSpriteType == SpriteType.UIsprite)
				{
                    ReSetEffectSpriteNames();
				}
				else
				{
					mEffecTk2DSprite.SetSprite(mHead + mEffectFrame);
				}
				mEffectTime = 0;
				mEffectFrame++;
				// Frames run from 0 to mCount inclusive: mCount 3 gives 0, 1, 2, 3, 0.
				if(mEffectFrame > mCount) mEffectFrame = 0;
			}
	
		}
		else if(mDelay)
		{
			if(mSpriteType == SpriteType.UIsprite)
			{
				HideEffectSprites();
			}
			else
			{
				mEffecTk2DSprite.enabled = false;
			}
			if(mEffectTime >= mDelayTime)
			{
				// Without mDelay, play stops on the last frame shown. The frame number is not
				// reset here, so the next run continues from where it stopped.
				mEffectTime = 0;
				mEffectPlayTime = 0;
				if(mSpriteType == SpriteType.UIsprite)
				{
					ShowEffectSprites();
				}
				else
				{
					mEffecTk2DSprite.enabled = true;
				}
			}
		}
	}
	
	private void ShowEffectSprites()
	{
		foreach(UISprite effectSprite in mEffectSprites)
		{
			effectSprite.enabled = true;
		}
	}
	
	private void HideEffectSprites()
	{
		foreach(UISprite effectSprite in mEffectSprites)
		{
			effectSprite.enabled = false;
		}
	}

    private void ReSetEffectSpriteNames()
    {
        string spriteName = mHead + mEffectFrame;
        foreach (UISprite effectSprite in mEffectSprites)
        {
            effectSprite.spriteName = spriteName;
            if (mIsMakePixelPerfect)
            {
                effectSprite.MakePixelPerfect();
            }
        }
    }
}
