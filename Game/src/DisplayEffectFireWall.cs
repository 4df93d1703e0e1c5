/*
 * Plays a fire wall in two stages: an owner animation on a clone of the owner's sprite, then five
 * fire pieces laid out in a plus shape around the cell (paramX, paramY). When the owner stage
 * completes, every piece starts; when the first piece completes, the whole effect reports
 * completion and all pieces are hidden, handed back through GameMsgReceive.DestroyAttackEffect and
 * dropped from the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DisplayEffectFireWall : DisplayEffect
	{
		public DisplayEffectMCOwner mOwner;
		public List<DisplayEffectMCPosition> mPositions = new List<DisplayEffectMCPosition>();

		/// <summary>
		/// Index i reads entry i of both arrays; together they form a plus, where index 2 is the
		/// target cell itself and the others are its four neighbours.
		/// </summary>
		private static int[] X_DIFF = {0, -1, 0, 1, 0};
		private static int[] Y_DIFF = {-1, 0, 0, 0, 1};
		public void Display_EffectFireWall(Eff param) {
			Display_Effect(param);
			DisplayEffectMCPosition position;
			mOwner = new DisplayEffectMCOwner();
			mOwner.Display_EffectMCOwner(param, 1);
			for (int i = 0; i < 5; i++)
			{
				position = new DisplayEffectMCPosition();
				position.Display_EffectMCPosition(param, 2);
				position.mLoop = 26;		
				// mForHuoqiang is the index into X_DIFF and Y_DIFF that TheInit uses to place this
				// piece.
				position.mForHuoqiang = i;
				mPositions.Add(position);
			}
		}
		public override void TheInit() {
			base.TheInit();

			// Only the first piece gets a completion callback; its end closes the whole wall.
			if (mPositions.Count > 0)
				mPositions[0].COMPLETE = processWallComplete;

			mOwner.COMPLETE = processOwnerComplete;
			mOwner.TheInit();

			UnityEngine.Transform parent = Global.mGameReceive.transform;
			DisplayObjectPlayer owner = DisplayMap.mLayerMid.find_object(mParam.ownerID) as DisplayObjectPlayer;
			tk2dSprite ownerEffect = owner.CloneEffect(0.7f);
			mOwner.EffectObj = ownerEffect;

			GameObject go = null;
			foreach (DisplayEffectMCPosition position in mPositions)
			{
				position.isAddEffect = false;
				go = GameMsgReceive.CloneAttackEffect(false);
				go.transform.parent = parent;
				// Cells become pixels at 48 by 32 with y negated; e.g. paramX 10, paramY 5, piece
				// 0 lands at (480, -128, -200).
				go.transform.localPosition = new Vector3((mParam.paramX + X_DIFF[position.mForHuoqiang])*48, -(mParam.paramY + Y_DIFF[position.mForHuoqiang])*32, -200);
				DisplayEffectMapFly mapFly = go.GetComponent<DisplayEffectMapFly>();
				mapFly._MCPosition = position;
				mapFly.startPos = go.transform.localPosition;
				tk2dSprite sprite = go.GetComponent<tk2dSprite>();
				position.EffectObj = sprite;
				position.TheInit();
			}
			// go is the last piece cloned, so only that piece carries the looping sound.
			if(go!=null){
				go.AddComponent<AudioSource>();
				go.GetComponent<AudioSource> ().clip = Global.mGameReceive.GetComponent<GameMsgReceive> ()._SkillSound._10217;
				go.GetComponent<AudioSource> ().loop = true;
			}
		}

		public override void DestroyTheEnd() {
			mOwner.DestroyTheEnd();
			mOwner = null;
			foreach (DisplayEffectMCPosition position in mPositions)
			{
				UnityEngine.Object.Destroy(position.EffectObj.GetComponent<AudioSource>());
				position.EffectObj.gameObject.SetActive(false);
				GameMsgReceive.DestroyAttackEffect(position.EffectObj.gameObject);
				position.DestroyTheEnd();
			}
			mPositions.Clear();
			base.DestroyTheEnd();
		}
		public override void TheUpdate() {
			mOwner.TheUpdate();
			foreach (DisplayEffectMCPosition position in mPositions)
			{
				position.TheUpdate();
			}
			base.TheUpdate();
		}
		public override void start() {
			mOwner.start();
			base.start();
		}

		private void processOwnerComplete(){
			if (mPositions.Count > 0)
			{
				foreach (DisplayEffectMCPosition position in mPositions)
				{
					position.start();
				}
			}
			else 
			{
				dispatchComplete(mOwner.EffectObj);
			}
		}
		
		/// <summary>
		/// Clears mPositions, so a later DestroyTheEnd only releases the owner stage.
		/// </summary>
		private void processWallComplete(){
			dispatchComplete(mOwner.EffectObj);
			foreach (DisplayEffectMCPosition position in mPositions)
			{
				UnityEngine.Object.Destroy(position.EffectObj.GetComponent<AudioSource>());
				position.EffectObj.gameObject.SetActive(false);
				GameMsgReceive.DestroyAttackEffect(position.EffectObj.gameObject);
				position.DestroyTheEnd();
			}
			mPositions.Clear();
		}
	}
