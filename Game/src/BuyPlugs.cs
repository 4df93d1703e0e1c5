using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop page of the plug-ins (NPC shop pages 20 and 21): the goods of the page, and its
/// close button. A goods line is its item type, number and price.
/// </summary>
public class BuyPlugs : MonoBehaviour
{
	public UILabel mTitleLab;
	public UILabel mGoodsLab;

	public void SetData(object param)
	{
		Dictionary<object, object> shop = (Dictionary<object, object>)param;
		mTitleLab.text = shop.ContainsKey("msg") ? (string)shop["msg"] : string.Empty;
		List<string> names = new List<string>();
		foreach (KeyValuePair<object, object> entry in shop)
		{
			InterMsg.InterGoods goods = entry.Value as InterMsg.InterGoods;
			if (goods != null)
			{
				names.Add(goods.type_id + " x" + goods.number + "  " + goods.price);
			}
		}
		mGoodsLab.text = string.Join("\n", names.ToArray());
		gameObject.SetActive(true);
	}

	public void Close_Click()
	{
		gameObject.SetActive(false);
	}
}
