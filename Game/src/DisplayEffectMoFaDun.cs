using UnityEngine;

/// <summary>
/// The magic shield round its caster: starts at once and loops while the caster is shielded
/// (mMofadun), then goes and lets the shield be cast again (mMofadunbegin).
/// </summary>
public class DisplayEffectMoFaDun : DisplayEffectMC
{
	public void Display_EffectMoFaDun(Eff param, int part)
	{
		Display_EffectMC(param, part);
		mLoopLock = true;
	}

	public override void TheInit()
	{
		base.TheInit();
		DisplayObjectPlayer owner = FindOwner();
		if (owner == null)
		{
			return;
		}
		mCurrentDir = owner.mPlayer.mCurrentDir;
		EffectObj = owner.CloneEffect(1f);
		owner.add_effect(this);
		mPlayFlag = true;
	}

	public override void TheUpdate()
	{
		DisplayObjectPlayer owner = FindOwner();
		if (owner == null || !owner.mMofadun)
		{
			DestroyTheEnd();
			return;
		}
		base.TheUpdate();
	}

	public override void DestroyTheEnd()
	{
		DisplayObjectPlayer owner = FindOwner();
		if (owner != null)
		{
			owner.remove_effect(this);
			owner.mMofadunbegin = false;
		}
		if (EffectObj != null)
		{
			Object.Destroy(EffectObj.gameObject);
			EffectObj = null;
		}
		base.DestroyTheEnd();
	}
}
