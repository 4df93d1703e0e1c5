/*
 * Runs the same two-stage pattern as DisplayEffectJinZhongZhao, using the owner's KuangBao and
 * KuangBaoEffect slots and the mKBbegin flag. This object's animation plays first on a cloned
 * attack effect attached to the owner, then Nextstart starts the owner stage on the same sprite.
 */
using UnityEngine;

public class DisplayEffectKuangBao : DisplayEffectMC
{
	private GameObject Effect;
	private DisplayObjectPlayer owner;

	private DisplayEffectMCOwner MCOwner = new DisplayEffectMCOwner();
	public DisplayEffectKuangBao() { }
		
	public void Display_EffectKuangBao(Eff param, int resID) {
		Display_EffectMC(param, 1);
		MCOwner.Display_EffectMCOwner(param, 0);
		MCOwner.mLoopLock = true;
	}
	public override void TheInit() {
		base.TheInit();
		owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
		if (owner != null) {
			mCurrentDir = owner.mPlayer.mCurrentDir;
			owner.add_effect(this);
			Effect = GameMsgReceive.CloneAttackEffect(false);
			Effect.transform.parent = owner.gameObject.transform;
			Effect.transform.localPosition = new Vector3(0, 0, -100);
			EffectObj = Effect.GetComponent<tk2dSprite>();
			//MC
			MCOwner.EffectObj = EffectObj;
			COMPLETE = Nextstart;
			// Any earlier KuangBao effect on this owner is destroyed and its stage ended before
			// the new one is stored, so an owner holds one at a time.
			if (owner.KuangBaoEffect != null) {
				UnityEngine.Object.Destroy(owner.KuangBaoEffect);
			}
			if (owner.KuangBao != null) {
				owner.KuangBao.DestroyTheEnd();
			}
			owner.KuangBao = MCOwner;
			owner.KuangBaoEffect = Effect;
			
			mPlayFlag = true;
		}
	}
	/// <summary>
	/// If the clone is missing, the effect ends instead of starting the owner stage; otherwise
	/// COMPLETE is rebound to DestroyTheEnd.
	/// </summary>
	private void Nextstart(){
		if(Effect != null){
			Effect.name = "KuangBao";
			MCOwner.start();
			MCOwner.TheInit();
			COMPLETE = DestroyTheEnd;
		}else{
			DestroyTheEnd();
		}
	}				
	public override void DestroyTheEnd() {
		DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
		if (owner != null) {
			owner.remove_effect(this);
			owner.mKBbegin = false;
		}
		if (Effect != null)
		{
			Effect.SetActive(false);
			GameMsgReceive.DestroyAttackEffect(Effect);
		}
		base.DestroyTheEnd();
	}
}
