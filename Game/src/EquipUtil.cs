using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using InterMsg;

/// <summary>
/// Helpers for the equipment: an item's definition when it has come, whether the hero may wear
/// it, and the marks an item cell shows (quality glow, can't-wear cross, better or worse tag).
/// </summary>
public static class EquipUtil
{
	/// <summary>
	/// Seconds a definition asked of the server is waited for.
	/// </summary>
	public const float DESP_WAIT = 10f;

	/// <summary>
	/// Calls back with the definition of an item type: at once when it is known, else once the
	/// server has sent it (it is asked for), not at all when it does not come in DESP_WAIT.
	/// </summary>
	public static void GetDesp(int typeId, Action<InterItemDef, object> callback, object param)
	{
		InterItemDef def = FindDesp(typeId);
		if (def != null)
		{
			callback(def, param);
			return;
		}
		Global.mInterClient.GetItemDesp(typeId, string.Empty);
		Global.netload.StartCoroutine(WaitDesp(typeId, callback, param));
	}

	static InterItemDef FindDesp(int typeId)
	{
		lock (Global.mInterClient.mItemDesp2)
		{
			InterItemDef def;
			Global.mInterClient.mItemDesp2.TryGetValue(typeId, out def);
			return def;
		}
	}

	static IEnumerator WaitDesp(int typeId, Action<InterItemDef, object> callback, object param)
	{
		float waited = 0;
		InterItemDef def = null;
		while (def == null && waited < DESP_WAIT)
		{
			yield return null;
			waited += Time.deltaTime;
			def = FindDesp(typeId);
		}
		if (def != null)
		{
			callback(def, param);
		}
	}

	/// <summary>
	/// Whether the hero's level reaches the level the item needs (its need parameter).
	/// </summary>
	public static bool IsEnoughLevelToEquip(InterItemDef def)
	{
		return Global.mInterClient.mMainCharacter.mLevel >= def.mNeedParam;
	}

	/// <summary>
	/// Seconds a frame of the quality glow shows, and its frames ("&lt;colour&gt;0001" on).
	/// </summary>
	public const float EFFECT_GAP = 0.1f;
	public const int EFFECT_FRAMES = 8;

	/// <summary>
	/// The glow colour of a quality (ItemQuality): green "lv", yellow "huang", orange "cheng",
	/// red "hong"; white items have none ("").
	/// </summary>
	public static string GetEffectColor(int quality, InterItem item = null)
	{
		switch ((ItemQuality)quality)
		{
			case ItemQuality.ITEM_GREEN_QUALITY:
				return "lv";
			case ItemQuality.ITEM_YELLOW_QUALITY:
				return "huang";
			case ItemQuality.ITEM_ORANGE_QUALITY:
				return "cheng";
			case ItemQuality.ITEM_RED_QUALITY:
				return "hong";
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Shows the frame of the glow of a colour that the time is at; no colour, no glow.
	/// </summary>
	public static void AddItemEffect(UISprite sprite, string color, InterItem item)
	{
		if (sprite == null)
		{
			return;
		}
		if (string.IsNullOrEmpty(color))
		{
			sprite.spriteName = string.Empty;
			return;
		}
		int frame = (int)(Time.time / EFFECT_GAP) % EFFECT_FRAMES + 1;
		sprite.spriteName = color + frame.ToString("D4");
	}

	/// <summary>
	/// The cross over an equipment the hero cannot wear (other job, level too low).
	/// </summary>
	public static void SetSpriteXActive(GameObject cross, InterItem item)
	{
		if (cross == null)
		{
			return;
		}
		InterItemDef def = item != null && InterItemDef.IsEquipment(item.mTypeID) ? FindDesp(item.mTypeID) : null;
		cross.SetActive(def != null && !CanWear(def));
	}

	static bool CanWear(InterItemDef def)
	{
		int job = Global.mInterClient.mMainCharacter.mJob;
		return (def.mNeedType == 0 || def.mNeedType == job) && IsEnoughLevelToEquip(def);
	}

	/// <summary>
	/// On a wearable equipment in the bag, "up" when its combat power is above the worn one of the
	/// same kind (or none is worn), "down" when below; else no tag.
	/// </summary>
	public static void SetEquipTag(UISprite tag, InterItem item)
	{
		if (tag == null)
		{
			return;
		}
		InterItemDef def = item != null && item.mPosition >= 0 && InterItemDef.IsEquipment(item.mTypeID) ? FindDesp(item.mTypeID) : null;
		if (def == null || !CanWear(def))
		{
			tag.gameObject.SetActive(false);
			return;
		}
		InterItem worn = FindWorn(def.SubType);
		if (worn != null && worn.mComat_effectiveness == item.mComat_effectiveness)
		{
			tag.gameObject.SetActive(false);
			return;
		}
		tag.spriteName = worn == null || item.mComat_effectiveness > worn.mComat_effectiveness ? "up" : "down";
		tag.gameObject.SetActive(true);
	}

	/// <summary>
	/// Whether gems are set in an item: the server's gem list holds the gems by the position of
	/// the item they are in.
	/// </summary>
	public static bool CheckHasStone(InterItem item)
	{
		if (item == null)
		{
			return false;
		}
		Dictionary<object, object> gems = Global.mInterClient.mGemList;
		lock (gems)
		{
			return gems.ContainsKey(item.mPosition);
		}
	}

	static InterItem FindWorn(int subType)
	{
		InterCharacter me = Global.mInterClient.mMainCharacter;
		lock (me.mItems)
		{
			foreach (object value in me.mItems.Values)
			{
				InterItem worn = value as InterItem;
				if (worn == null || worn.mPosition >= 0)
				{
					continue;
				}
				InterItemDef def = FindDesp(worn.mTypeID);
				if (def != null && def.SubType == subType)
				{
					return worn;
				}
			}
		}
		return null;
	}
}
