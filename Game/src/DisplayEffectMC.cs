using UnityEngine;
using InterSource;

/// <summary>
/// One animation of a skill effect, played frame by frame on a sprite (EffectObj): the art is
/// "e/&lt;resID&gt;/&lt;part&gt;" (part 1 on the caster, 2 where it hits, 0 the lasting loop), with
/// frames "1" to FRAMES. Each TheUpdate shows the next frame while it plays; at the end it loops
/// mLoop more times, or for ever with mLoopLock, else completes.
/// </summary>
public class DisplayEffectMC : DisplayEffect
{
	public const int FRAMES = 8;

	public tk2dSprite EffectObj;
	public int mCurrentDir;
	public int mLoop;
	public bool mLoopLock;
	protected int mPart;
	protected int mFrame = 1;
	protected DisplayAnim mAnim;

	public void Display_EffectMC(Eff param, int part)
	{
		Display_Effect(param);
		mPart = part;
	}

	public override void TheInit()
	{
		base.TheInit();
		mAnim = DisplayMap.mAnimLoader.LoadAnim("e/" + mParam.resID + "/" + mPart, true, false);
	}

	public override void start()
	{
		base.start();
		mFrame = 1;
		if (EffectObj != null)
		{
			EffectObj.gameObject.SetActive(true);
		}
	}

	public override void TheUpdate()
	{
		if (!mPlayFlag)
		{
			return;
		}
		tk2dSpriteCollectionData frames = mAnim != null ? mAnim.GetGameObject() : null;
		if (frames != null && EffectObj != null)
		{
			EffectObj.SetSprite(frames, mFrame.ToString());
		}
		mFrame++;
		if (mFrame <= FRAMES)
		{
			return;
		}
		mFrame = 1;
		if (mLoopLock)
		{
			return;
		}
		if (mLoop > 0)
		{
			mLoop--;
			return;
		}
		dispatchComplete(EffectObj);
	}

	public override void DestroyTheEnd()
	{
		mAnim = null;
		base.DestroyTheEnd();
	}

	protected DisplayObjectPlayer FindOwner()
	{
		if (mParam == null || DisplayMap.mLayerMid == null)
		{
			return null;
		}
		return DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
	}
}
