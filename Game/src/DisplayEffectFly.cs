/*
 * Fires a single flying bolt from the owner: a cloned attack effect is placed at the owner's
 * position and driven by a DisplayEffectMCFlyTarget. When that flight ends, the clone is hidden
 * and returned, completion is reported, and the effect tears itself down.
 */
using UnityEngine;

public class DisplayEffectFly : DisplayEffect 
	{
		private DisplayEffectMapFly mMapFly;
		private GameObject Effect;
		public DisplayEffectMCFlyTarget mFly = new DisplayEffectMCFlyTarget();
		public DisplayEffectFly() { }
		public void Display_EffectFly(Eff param) {
			Display_Effect(param);
			mFly.Display_EffectMCFlyTarget(param, 2);
		}
		public override void TheInit() {
			DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
			// An owner gone from the map has no place to start from: no bolt flies.
			if (owner == null)
				return;
			Effect = GameMsgReceive.CloneAttackEffect(true);
			Effect.transform.parent = Global.mGameReceive.transform;
			// The bolt starts at the owner's local position under the game root.
			Effect.transform.localPosition = owner.gameObject.transform.localPosition;
			tk2dSprite sprite = Effect.GetComponent<tk2dSprite>();
			mMapFly = Effect.GetComponent<DisplayEffectMapFly>();
			// The map-fly component gets a link back to this effect.
			mMapFly._OnlyFly = this;
			mFly.COMPLETE = processFlyComplete;
			mFly.EffectObj = sprite;
			mFly.TheInit();
		}
		public override void DestroyTheEnd() {
			mFly.DestroyTheEnd();
			mFly = null;
			base.DestroyTheEnd();
		}
		public override void TheUpdate() {
			mFly.OnlyFlyDraw();
			mFly.TheUpdate();
			base.TheUpdate();
		}
		private void SpecialDraw()
		{
			
		}
		public override void start() {
			mFly.start();
			base.start();
		}
		/// <summary>
		/// Order matters: the clone is released before dispatchComplete, and DestroyTheEnd runs
		/// last, after which mFly is null.
		/// </summary>
		private void processFlyComplete(){
			Effect.SetActive(false);
			GameMsgReceive.DestroyAttackEffect(Effect);
			Effect = null;
			dispatchComplete(mFly.EffectObj);
			DestroyTheEnd();
		}
	}
