using UnityEngine;

/// <summary>
/// A bolt that leaves its caster WAIT_TIME seconds after the cast and flies to the one it hits.
/// </summary>
public class DisplayEffectWaitFlyT : DisplayEffect
{
	public const float WAIT_TIME = 0.3f;

	public DisplayEffectFly mFly = new DisplayEffectFly();
	float mWait;

	public void Display_EffectWaitFlyT(Eff param)
	{
		Display_Effect(param);
		mFly.Display_EffectFly(param);
	}

	public override void TheInit()
	{
		base.TheInit();
		DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
		if (owner != null)
		{
			owner.add_effect(this);
		}
	}

	public override void TheUpdate()
	{
		if (!mPlayFlag)
		{
			return;
		}
		mWait += Time.deltaTime;
		if (mWait < WAIT_TIME)
		{
			return;
		}
		mPlayFlag = false;
		DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
		if (owner == null)
		{
			return;
		}
		owner.remove_effect(this);
		mFly.COMPLETE = Done;
		mFly.TheInit();
		mFly.start();
	}

	void Done()
	{
		dispatchComplete(null);
	}
}
