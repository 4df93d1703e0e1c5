/*
 * Plays the level-up animation on a sprite from owner.CloneEffect(2.5f), registers with the owner,
 * and ends itself because COMPLETE is bound to DestroyTheEnd.
 */
using UnityEngine;

public class DisplayEffectLevelUp : DisplayEffectMC
{
	private float Sp_time = 0;
	private float mTick = 0;
	public bool isAddEffect = true;
	public DisplayEffectLevelUp() { }
	public void Display_EffectLevelUp(Eff param, int resID) {
		Display_EffectMC(param, resID);
	}
	private float mGap = 0.04f;//时间间隔
	public override void TheInit() {
		base.TheInit();
		if(!isAddEffect){
			return;
		}
		DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
		if (owner != null) {
            EffectObj = owner.CloneEffect(2.5f);
			COMPLETE = DestroyTheEnd;
			mCurrentDir = owner.mPlayer.mCurrentDir;
			owner.add_effect(this);
		}
	}
	public override void TheUpdate() {
        	// Uses scaled deltaTime, unlike the mount effect, so a time scale of zero halts it;
        	// each 0.04 s step runs base.TheUpdate once, e.g. 0.1 s gives three steps.
        	Sp_time += Time.deltaTime;

	        while (mTick < Sp_time)
	        {
		base.TheUpdate();
		mTick += mGap;
	}
	}
	public override void DestroyTheEnd() {
		DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
		if (owner != null) {
			owner.remove_effect(this);
		}
		base.DestroyTheEnd();
		}
	}
