using UnityEngine;

/// <summary>
/// An effect animation standing on a cell of its own: TheInit puts a map object (mObj) under the
/// game root, placed with mObj.set_position, with the sprite it plays on; the caster plays it.
/// </summary>
public class DisplayEffectMCAirPosition : DisplayEffectMC
{
	public DisplayPixesObject mObj;

	public void Display_EffectMCAirPosition(Eff param, int part)
	{
		Display_EffectMC(param, part);
	}

	public override void TheInit()
	{
		base.TheInit();
		GameObject go = GameMsgReceive.CloneAttackEffect(false);
		go.transform.parent = Global.mGameReceive.transform;
		mObj = go.AddComponent<DisplayPixesObject>();
		mObj.set_position(mParam.paramX, mParam.paramY);
		EffectObj = go.GetComponent<tk2dSprite>();
		go.SetActive(false);
		DisplayObjectPlayer owner = FindOwner();
		if (owner != null)
		{
			owner.add_effect(this);
		}
	}

	public override void DestroyTheEnd()
	{
		DisplayObjectPlayer owner = FindOwner();
		if (owner != null)
		{
			owner.remove_effect(this);
		}
		if (mObj != null)
		{
			GameMsgReceive.DestroyAttackEffect(mObj.gameObject);
			mObj = null;
		}
		base.DestroyTheEnd();
	}
}
