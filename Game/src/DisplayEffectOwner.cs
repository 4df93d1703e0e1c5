using UnityEngine;

/// <summary>
/// A skill effect played once on its caster, on a copy of the caster's effect sprite that goes
/// when it ends.
/// </summary>
public class DisplayEffectOwner : DisplayEffect
{
	public DisplayEffectMCOwner mOwner = new DisplayEffectMCOwner();

	public void Display_EffectOwner(Eff param)
	{
		Display_Effect(param);
		mOwner.Display_EffectMCOwner(param, 1);
	}

	public override void TheInit()
	{
		base.TheInit();
		mOwner.COMPLETE = Finish;
		mOwner.TheInit();
		DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mOwner.mParam.ownerID) as DisplayObjectPlayer;
		if (owner != null)
		{
			mOwner.EffectObj = owner.CloneEffect(1f);
			mOwner.EffectObj.gameObject.SetActive(false);
		}
	}

	public override void start()
	{
		mOwner.start();
		base.start();
	}

	public override void DestroyTheEnd()
	{
		if (mOwner.EffectObj != null)
		{
			Object.Destroy(mOwner.EffectObj.gameObject);
			mOwner.EffectObj = null;
		}
		mOwner.DestroyTheEnd();
		base.DestroyTheEnd();
	}

	void Finish()
	{
		DestroyTheEnd();
		dispatchComplete(null);
	}
}
