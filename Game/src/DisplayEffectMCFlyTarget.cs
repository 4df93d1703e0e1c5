using UnityEngine;

/// <summary>
/// A flying effect animation: OnlyFlyDraw moves its sprite FLY_SPEED pixels a frame toward the
/// target object (paramID), or the target cell when there is none; the TheUpdate after arrival
/// completes it.
/// </summary>
public class DisplayEffectMCFlyTarget : DisplayEffectMC
{
	public const float FLY_SPEED = 24f;

	bool mArrived;

	public void Display_EffectMCFlyTarget(Eff param, int part)
	{
		Display_EffectMC(param, part);
		mLoopLock = true;
	}

	public void OnlyFlyDraw()
	{
		if (!mPlayFlag || EffectObj == null)
		{
			return;
		}
		Vector3 to;
		DisplayPixesObject target = mParam.paramID != 0 && DisplayMap.mLayerMid != null ? DisplayMap.mLayerMid.find_object(mParam.paramID) : null;
		if (target != null)
		{
			to = target.transform.localPosition;
		}
		else
		{
			to = new Vector3(mParam.paramX * DisplayPixesObject.CELL_WIDTH, -mParam.paramY * DisplayPixesObject.CELL_HEIGHT, 0);
		}
		Transform fly = EffectObj.transform;
		Vector3 from = fly.localPosition;
		Vector3 way = new Vector3(to.x - from.x, to.y - from.y, 0);
		float length = Mathf.Sqrt(way.x * way.x + way.y * way.y);
		if (length <= FLY_SPEED)
		{
			fly.localPosition = new Vector3(to.x, to.y, from.z);
			mArrived = true;
			return;
		}
		fly.localPosition = new Vector3(from.x + way.x / length * FLY_SPEED, from.y + way.y / length * FLY_SPEED, from.z);
	}

	public override void TheUpdate()
	{
		if (mPlayFlag && mArrived)
		{
			dispatchComplete(EffectObj);
			return;
		}
		base.TheUpdate();
	}
}
