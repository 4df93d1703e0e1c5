/*
 * Plays an effect on the owner in two stages that share one sprite, a cloned attack effect
 * parented to the owner at z -100. The first stage is this object's own animation; its completion
 * runs Nextstart, which starts a DisplayEffectMCOwner with mLoopLock set that the owner keeps in
 * JinZhongZhao. A newer instance destroys the older game object and ends the older stage.
 */
using UnityEngine;

public class DisplayEffectJinZhongZhao : DisplayEffectMC
		{
			private GameObject Effect;
			private DisplayObjectPlayer owner;
			private DisplayEffectMCOwner MCOwner = new DisplayEffectMCOwner();
		public DisplayEffectJinZhongZhao() { }	
		/// <summary>
		/// The resID argument is not read; the first stage is always set up with 1.
		/// </summary>
		public void Display_EffectJinZhongZhao(Eff param, int resID) {
			Display_EffectMC(param, 1);
			MCOwner.Display_EffectMCOwner(param, 0);
			MCOwner.mLoopLock = true;
		}
		public override void TheInit() {
			base.TheInit();
			// Nothing is built and mPlayFlag stays false when the owner is not on the map.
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
				if (owner.JinZhongZhaoEffect != null) {
					UnityEngine.Object.Destroy(owner.JinZhongZhaoEffect);
				}
				if (owner.JinZhongZhao != null) {
					owner.JinZhongZhao.DestroyTheEnd();
				}
				owner.JinZhongZhao = MCOwner;
				owner.JinZhongZhaoEffect = Effect;

				mPlayFlag = true;
			}
		}
		private void Nextstart(){
			if(Effect != null){
				Effect.name = "JinZhongZhao";
				MCOwner.start();
				MCOwner.TheInit();
				COMPLETE = DestroyTheEnd;
			}else{
				DestroyTheEnd();
			}
		}				
		public override void DestroyTheEnd() {
			// Looks the owner up again by ID, since it may have left the map; if found, this
			// effect is unregistered and mJZZbegin is cleared.
			DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
			if (owner != null) {
				owner.remove_effect(this);
				owner.mJZZbegin = false;
			}
			if (Effect != null)
			{
				Effect.SetActive(false);
				GameMsgReceive.DestroyAttackEffect(Effect);
			}
			base.DestroyTheEnd();
			}
		}
