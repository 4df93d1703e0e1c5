using UnityEngine;
using InterMsg;

/// <summary>
/// One good of the mall, NPC shop or guild shop: name, price and currency, the hot-sale mark, the
/// guild's remaining count, the icon and its quality glow. The buy button inside (mBuyButton,
/// its click wired to BuyClick) asks the shop that owns the item (the target of the item's
/// UIButtonMessage) to buy it.
/// </summary>
public class MallItem : MonoBehaviour
{
	public string Name = string.Empty;
	public UITexture tex;
	public UISprite mEffectSP;
	public int mLimitNum;
	public InterGoods Ig;

	/// <summary>The child "5_Name".</summary>
	public UILabel mNameLabel;
	public UILabel mPriceLabel;
	public UISprite mPriceTypeSprite;
	public GameObject mBoundLock;
	public GameObject mHotSell;
	public UILabel mLimitLabel;
	public GameObject mBuyButton;
	/// <summary>The item's background, narrowed to mNpcShopWidth in the NPC shop.</summary>
	public UIWidget mBg;
	public int mNpcShopWidth;

	string mEffectColor = string.Empty;
	int mLimitMax;
	bool mGuild;

	/// <summary>
	/// priceType's last digit is the currency (0 gold, 1 yuanbao, 2 bound yuanbao, 3 bound gold);
	/// the guild shop prices in contribution and shows limit as the most that may be bought.
	/// </summary>
	public void Init(string name, int price, int priceType, string iconUrl, bool hot, bool guild, int limit, InterGoods ig)
	{
		Name = name;
		Ig = ig;
		mGuild = guild;
		mLimitMax = limit;
		mNameLabel.text = name;
		mPriceLabel.text = price.ToString();
		int currency = Mall.HandlePriceType(priceType, 1);
		if (guild)
		{
			mPriceTypeSprite.spriteName = "gongxiandu";
		}
		else if (currency == 1 || currency == 2)
		{
			mPriceTypeSprite.spriteName = "yuanbao";
		}
		else
		{
			mPriceTypeSprite.spriteName = "jinbi";
		}
		mBoundLock.SetActive(!guild && (currency == 2 || currency == 3));
		mHotSell.SetActive(hot);
		mLimitLabel.gameObject.SetActive(guild);
		lock (Global.mInterClient.mItemDesp2)
		{
			foreach (InterItemDef def in Global.mInterClient.mItemDesp2.Values)
			{
				if (def.mName == name)
				{
					mEffectColor = EquipUtil.GetEffectColor(def.mQuality);
					break;
				}
			}
		}
		Global.netload.LoadData(iconUrl, LoadDone, null, false);
	}

	void LoadDone(object retValue, object param)
	{
		byte[] data = retValue as byte[];
		if (data != null && tex != null)
		{
			tex.mainTexture = Global.byte2texture(data);
		}
	}

	public void deleteTexture()
	{
		if (tex.mainTexture != null)
		{
			Destroy(tex.mainTexture);
			tex.mainTexture = null;
		}
	}

	public string getEffectColor()
	{
		return mEffectColor;
	}

	public void ChangeItemTransformForNPCShop()
	{
		mBg.width = mNpcShopWidth;
	}

	public void BuyClick()
	{
		GetComponent<UIButtonMessage>().target.SendMessage("BuyButtonClick", mBuyButton);
	}

	void Update()
	{
		if (mGuild)
		{
			mLimitLabel.text = mLimitNum.ToString() + "/" + mLimitMax.ToString();
		}
		mEffectSP.gameObject.SetActive(!string.IsNullOrEmpty(mEffectColor));
		EquipUtil.AddItemEffect(mEffectSP, mEffectColor, null);
	}
}
