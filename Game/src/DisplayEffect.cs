/*
 * Base for skill effects: it holds the Eff record and a play flag, and subclasses override
 * TheInit, TheUpdate, start and DestroyTheEnd and report their end through dispatchComplete.
 */
using UnityEngine;

public class DisplayEffect 
{	
	public DisplayEffect()
	{ 
	}
	public Eff mParam;
		public bool mPlayFlag = false;
		public delegate void DOComplete();
		public DOComplete COMPLETE = null;
		protected bool isOwnerEffect = false;
		public void Display_Effect(Eff param) {
			mParam = param;
		}
		public virtual void TheInit(){}
		public virtual void TheUpdate(){}
		public virtual void start(){
			mPlayFlag = true;
		}
		public virtual void DestroyTheEnd(){
			mParam = null;
			mPlayFlag = false;
		}
		/// <summary>
		/// Order: the play flag goes off, the sprite is hidden if given, then the COMPLETE callback
		/// runs if one is set.
		/// </summary>
		internal void dispatchComplete(tk2dSprite EffectObj)
		{
			mPlayFlag = false;
			if (EffectObj != null)
				EffectObj.gameObject.SetActive(false);
			
			if (COMPLETE != null)
				COMPLETE();
		}
		
}
