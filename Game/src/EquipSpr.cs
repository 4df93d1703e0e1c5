using UnityEngine;
using InterMsg;

/// <summary>
/// One item cell of the bag, depot or treasure store: the icon, the stack count, the "+N" of its
/// upgrades, the quality glow, the bound lock and the mark that compares it with the worn gear.
/// </summary>
public class EquipSpr : MonoBehaviour
{
	public InterItem it;
	public bool Binding;
	public bool OpenEffect;
	public string EffectColor = string.Empty;
	public EquipButton EquipBt;
	public UITexture TheTexture;
	public UILabel TheLabel;
	public UILabel mUpgradeLabel;
	public UISprite mEffectSprite;
	public GameObject mLock;
	/// <summary>The compare mark; its sprite for each state is in mTitleSprites.</summary>
	public UISprite mTitleSprite;
	/// <summary>Sprites of the states 0 worse, 1 better (or an empty slot), 2 can't be worn, 3 equal; an empty name shows no mark.</summary>
	public string[] mTitleSprites;
	public UIMsgReceive _UiMsgReceive;

	public void SetUpgradeCount(int count)
	{
		mUpgradeLabel.text = count > 0 ? "+" + count.ToString() : string.Empty;
	}

	/// <summary>
	/// -1: not equipment, no mark.
	/// </summary>
	public void EquipTitleInit(int state)
	{
		if (state < 0 || state >= mTitleSprites.Length || string.IsNullOrEmpty(mTitleSprites[state]))
		{
			mTitleSprite.gameObject.SetActive(false);
			return;
		}
		mTitleSprite.spriteName = mTitleSprites[state];
		mTitleSprite.gameObject.SetActive(true);
	}

	public void SetEquipItemLockStatus(bool locked)
	{
		mLock.SetActive(locked);
	}

	void Update()
	{
		mEffectSprite.gameObject.SetActive(OpenEffect);
		if (OpenEffect)
		{
			mEffectSprite.atlas = _UiMsgReceive.Res_ItemEffect;
			EquipUtil.AddItemEffect(mEffectSprite, EffectColor, it);
		}
	}
}
