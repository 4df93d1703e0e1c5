/*
 * Plays an effect on the owner and steps its animation in fixed 0.03 s steps of real time,
 * registering with the owner in TheInit unless isAddEffect is false.
 */
using UnityEngine;

public class DisplayEffectLaunchedMount : DisplayEffectMC
{
	public DisplayEffectLaunchedMount() { }
	private float Sp_time = 0;
    	private float mTick = 0;
	public bool isAddEffect = true;
	public void Display_EffectLaunchedMount(Eff param, int resID) {
		Display_EffectMC(param, resID);
	}

	public override void TheInit() {
		base.TheInit();
		if(!isAddEffect){
			return;
		}
		DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
		if (owner != null) {
			mCurrentDir = owner.mPlayer.mCurrentDir;
			owner.add_effect(this);
			
		}
	}
	private float mGap = 0.03f;//时间间隔
	public override void TheUpdate() {
        	// Real-time pacing as in the death effect.
        	Sp_time += Time.unscaledDeltaTime;

	        // Catches up on all steps that are due: 0.1 s of frame time starting from zero runs
	        // base.TheUpdate four times and leaves mTick at 0.12.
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
