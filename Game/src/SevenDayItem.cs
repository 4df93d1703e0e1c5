using UnityEngine;

/// <summary>
/// One reward cell (boss drops, gifts, feature rewards): the item's icon and count, a spinner
/// while the icon loads and the quality glow. A click sends the cell to the panel that made it
/// (Selected_Click).
/// </summary>
public class SevenDayItem : MonoBehaviour
{
	public int TypeID;
	public int Pos;
	public UILabel Num;
	public UILabel UpGradeCount;
	public Component ItemBG;
	public Component Tips;
	public UISprite ItemEffect;
	public UITexture ItemTex;
	public GameObject mLoading;
	public bool OpenEffect;
	/// <summary>Set when the icon starts loading; the spinner turns until it arrives.</summary>
	public bool StartLoading;
	/// <summary>Frames of 0.2 s the glow waits before it starts, so cells don't glow in step.</summary>
	public int mEffectID;
	public string EffectColor = string.Empty;

	GameObject mTarget;
	float mEffectWait;

	public void init(GameObject target, int pos)
	{
		mTarget = target;
		Pos = pos;
	}

	void OnClick()
	{
		if (mTarget != null)
		{
			mTarget.SendMessage("Selected_Click", gameObject);
		}
	}

	void Update()
	{
		bool loading = StartLoading && ItemTex.mainTexture == null && ItemTex.material == null;
		mLoading.SetActive(loading);
		if (loading)
		{
			mLoading.transform.Rotate(new Vector3(0f, 0f, -8f));
		}
		if (!OpenEffect)
		{
			ItemEffect.gameObject.SetActive(false);
			return;
		}
		mEffectWait += Time.deltaTime;
		if (mEffectWait >= mEffectID * 0.2f)
		{
			ItemEffect.gameObject.SetActive(true);
			EquipUtil.AddItemEffect(ItemEffect, EffectColor, ItemUtil.GetMainCharacterItem(Pos));
		}
	}
}
