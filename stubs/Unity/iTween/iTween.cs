// Stands in for the iTween library: MoveTo slides an object to a position, ScaleTo grows it to a
// scale, over a time, once or back and forth (LoopType.pingPong), by a component it adds to the
// object, after a delay if given; Stop removes it. The linear and easeOutQuart eases and local
// positions ("islocal" true) are used by the game.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutQuart
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	Vector3 mFrom;
	Vector3 mTo;
	float mTime;
	float mElapsed;
	LoopType mLoop;
	EaseType mEase;
	bool mScale;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[((string)args[i]).ToLower()] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Keys: "position" (a local Vector3) or "y" (the local y alone), "time" (seconds), "delay"
	/// (seconds before it starts), "looptype", "easetype" (an ease named by a string is linear).
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.mFrom = target.transform.localPosition;
		tween.mTo = args.ContainsKey("position") ? (Vector3)args["position"] : new Vector3(tween.mFrom.x, System.Convert.ToSingle(args["y"]), tween.mFrom.z);
		tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.mElapsed = args.ContainsKey("delay") ? -System.Convert.ToSingle(args["delay"]) : 0f;
		tween.mLoop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tween.mEase = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.linear;
	}

	/// <summary>Keys: "scale" (a local Vector3), "time" (seconds), "easetype".</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.mScale = true;
		tween.mTo = (Vector3)args["scale"];
		tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.mEase = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.mFrom = target.transform.localScale;
	}

	void Apply(Vector3 value)
	{
		if (mScale)
			transform.localScale = value;
		else
			transform.localPosition = value;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponentsInChildren<iTween>(true))
		{
			if (tween.gameObject == target)
				Destroy(tween);
		}
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		if (mElapsed < 0f)
			return;
		float t = mTime <= 0f ? 1f : mElapsed / mTime;
		if (mLoop == LoopType.none && t >= 1f)
		{
			Apply(mTo);
			Destroy(this);
			return;
		}
		t = t % 2f;
		if (mLoop == LoopType.pingPong && t > 1f)
			t = 2f - t;
		else if (mLoop == LoopType.loop)
			t = t % 1f;
		if (mEase == EaseType.easeOutQuart)
			t = 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
		Apply(new Vector3(mFrom.x + (mTo.x - mFrom.x) * t, mFrom.y + (mTo.y - mFrom.y) * t, mFrom.z + (mTo.z - mFrom.z) * t));
	}
}
