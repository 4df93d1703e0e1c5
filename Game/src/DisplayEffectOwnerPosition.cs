/*
 * Plays the caster's animation first, and its end starts the place animation. The place animation
 * runs on the sprite of a map-effect object put on the target cell and is driven each frame by
 * that object's DisplayEffectMapFly. When it ends, Done removes the object and completes the
 * effect.
 */
using UnityEngine;

/// <summary>
/// A skill effect on its caster, then on the cell it is cast at (paramX, paramY), on a map-effect
/// object placed there.
/// </summary>
public class DisplayEffectOwnerPosition : DisplayEffect
{
	public DisplayEffectOwner mOwner = new DisplayEffectOwner();
	public DisplayEffectMCPosition mPosition = new DisplayEffectMCPosition();
	GameObject mPlace;

	public void Display_EffectOwnerPosition(Eff param)
	{
		Display_Effect(param);
		mOwner.Display_EffectOwner(param);
		mPosition.Display_EffectMCPosition(param, 2);
	}

	public override void TheInit()
	{
		base.TheInit();
		mOwner.COMPLETE = mPosition.start;
		mOwner.TheInit();
		mPlace = GameMsgReceive.CloneAttackEffect(false);
		mPlace.transform.parent = Global.mGameReceive.transform;
		// Cells become pixels with y negated, so cell (3, 2) sits at (3 × CELL_WIDTH, −2 ×
		// CELL_HEIGHT).
		mPlace.transform.localPosition = new Vector3(mParam.paramX * DisplayPixesObject.CELL_WIDTH, -mParam.paramY * DisplayPixesObject.CELL_HEIGHT, -200);
		DisplayEffectMapFly mapFly = mPlace.GetComponent<DisplayEffectMapFly>();
		mapFly._MCPosition = mPosition;
		mapFly.startPos = mPlace.transform.localPosition;
		// This must be set before mPosition.TheInit, which reads it; the caster then never plays
		// this animation.
		mPosition.isAddEffect = false;
		mPosition.EffectObj = mPlace.GetComponent<tk2dSprite>();
		mPosition.COMPLETE = Done;
		mPosition.TheInit();
		// The object stays hidden until mPosition.start activates its sprite's game object, which
		// is mPlace.
		mPlace.SetActive(false);
	}

	public override void start()
	{
		mOwner.start();
		base.start();
	}

	void Done()
	{
		GameMsgReceive.DestroyAttackEffect(mPlace);
		mPosition.DestroyTheEnd();
		dispatchComplete(null);
	}
}
