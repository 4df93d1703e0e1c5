/*
 * Shows a reward panel built from a colon-separated message. SetData removes old slots, adds up
 * "typeIDxcount" entries per type, spawns one slot per type and starts SetTexture for each slot.
 * SetTexture waits for the item description and then hands the icon load to LoadDone. Start runs a
 * looping frame animation on SelectedEffect, and Selected_Click moves that highlight onto a
 * clicked slot. Guide text kept by SetData is read again by ButtonClick, which sends the claim
 * request and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InterMsg;
using AFEngine;

public class DeadGift : MonoBehaviour {

	public UISprite SelectedEffect;

    public UILabel Content;

    public GameObject ItemPrefab;

    public Transform ItemTran;

    public Transform mButton;

    public UIGrid mGrid;

    /// <summary>
    /// Current frame of the highlight animation, kept in 1 to 4 and shown as the sprite names
    /// "0001" to "0004".
    /// </summary>
    private int selectedFrame = 1;

    private string guideText = string.Empty;

    private void Start()
    {
        SelectedEffect.gameObject.SetActive(false);
        // Starts at once and repeats every SelectedEffectTime seconds for as long as the panel
        // lives.
        InvokeRepeating("SelectEffect", 0, Global.uiMsgReceive.SelectedEffectTime);
    }

    void SelectEffect()
    {
        // Frames advance only after SetData has assigned the atlas.
        if (SelectedEffect.atlas != null)
        {
            SelectedEffect.spriteName = "000" + selectedFrame.ToString();
            selectedFrame++;
            if (selectedFrame > 4) selectedFrame = 1;
        }
    }

	public void SetData(string msg)
	{
        // Old slots go first so that repeated SetData calls don't stack items.
        ClearItem();

        SelectedEffect.atlas = Global.uiMsgReceive.SelectedEffect;
		// Field 0 of msg is the label text, field 1 holds the items and an optional field 2 holds
		// guide text.
		Content.text = msg.Split(':')[0];
		string msgItems = msg.Split(':')[1];
		
		Dictionary<int, int> itemCounts = new Dictionary<int, int>();
		// Several items are separated by commas, and a single entry with a trailing comma also
		// takes this path.
		if (msgItems.Contains(","))
		{
			string[] items = msgItems.Split(',');
			for (int i = 0; i < items.Length; i++)
			{
				// Empty entries, such as those from ",," or a trailing comma, are skipped, and so
				// are entries without an 'x'.
				if (!string.IsNullOrEmpty(items[i]) && items[i].Contains("x"))
				{
					int tid = 0;
					int number = 0;
					// A failed parse leaves 0, so a malformed type ID or count becomes 0 instead
					// of throwing.
					int.TryParse(items[i].Split('x')[0], out tid);
					int.TryParse(items[i].Split('x')[1], out number);
					// Repeated type IDs are summed: "101x2,101x3,205x1" gives 101 → 5 and 205 → 1,
					// so two slots are made.
					if (!itemCounts.ContainsKey(tid))
					{
						itemCounts.Add(tid, number);
					}
					else
					{
                        itemCounts[tid] += number;
					}
				}
			}
		}
		else
		{
			int tid = 0;
			int number = 0;
			int.TryParse(msgItems.Split('x')[0], out tid);
			int.TryParse(msgItems.Split('x')[1], out number);
			itemCounts.Add(tid, number);
		}
		if (itemCounts != null && itemCounts.Count > 0 && ItemPrefab != null)
		{
			foreach (int typeID in itemCounts.Keys)
			{
				GameObject obj = GameObject.Instantiate(ItemPrefab);
                obj.transform.parent = ItemTran;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;

				SevenDayItem item = obj.GetComponent<SevenDayItem>();
				item.init(this.gameObject, int.MaxValue);
				// Naming each slot by its type ID keeps it apart from the "Selected" child that
				// ClearItem preserves.
				obj.name = typeID.ToString();
				item.TypeID = typeID;
				item.Num.text = itemCounts[typeID].ToString();

                StartCoroutine(SetTexture(item));
			}
            // Fewer than four slots get 180-wide cells so a short row spreads out; four or more
            // get 120.
            if (itemCounts.Count < 4)
            {
                mGrid.cellWidth = 180;
            }
            else
            {
                mGrid.cellWidth = 120;
            }
			// Layout is delayed because objects passed to Destroy in ClearItem leave the hierarchy
			// only after the current frame, and the grid would otherwise still count them.
			Invoke("Reposition", 0.1f);
		}
        if (msg.Split(':').Length > 2)
        {
            // A third field containing local_guide_buycom keeps it in guideText so ButtonClick can
            // chain the next guide step to the mall button.
            if (msg.Split(':')[2].Contains("local_guide_buycom"))
            {
                guideText = msg.Split(':')[2];
                // The guide panel is shared through Global.uiMsgReceive and is created from
                // resources only the first time; later calls reuse it.
                if (Global.uiMsgReceive.GuidePanel == null)
                {
                    Object guideRes = Resources.Load("GuideTips/GuideTips", typeof(GameObject)) as GameObject;
                    GameObject go = GameObject.Instantiate(guideRes) as GameObject;
                    go.transform.parent = Global.uiMsgReceive.fullShiledMgr.transform;
                    go.transform.localScale = new Vector3(UICamera.mainCamera.orthographicSize, UICamera.mainCamera.orthographicSize, 1);
                    go.transform.localPosition = Vector3.zero;

                    Global.uiMsgReceive.GuidePanel = go.GetComponent<GuideTip>();
                    Global.uiMsgReceive.GuidePanel._XmlDataParse = Global.uiMsgReceive._xmlDataParse;
                }
                Global.uiMsgReceive.GuidePanel.ShowGuide(mButton, "kuang", 220, 110, 2, gameObject, "ButtonClick", null, "点击领取", 102, 3);
            }
        }
    }

    IEnumerator SetTexture(SevenDayItem mItem, float wait = 0)
    {
        // The first call waits 0 seconds and each retry waits 0.5, so a missing description is
        // polled twice a second.
        yield return new WaitForSeconds(wait);
        if (mItem != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                // Each miss sends another GetItemDesp request and schedules another attempt, which
                // repeats until the description is present.
                if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
                {
                    Global.mInterClient.GetItemDesp(mItem.TypeID, string.Empty);
                    StartCoroutine(SetTexture(mItem, 0.5f));
                }
                else
                {
                    mItem.ItemEffect.atlas = Global.uiMsgReceive.Res_ItemEffect;
                    mItem.OpenEffect = true;
                    mItem.StartLoading = true;
                    int quality = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;
                    mItem.EffectColor = EquipUtil.GetEffectColor(quality);
                    // A quality with no effect color turns the glow off.
                    if (mItem.EffectColor.Equals(string.Empty))
                    {
                        mItem.OpenEffect = false;
                    }
                    string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);
                    string key = "data/i/" + IconID + ".png";
 					// The load is asynchronous; LoadDone gets the bytes with this slot as its
 					// param.
 					Global.netload.LoadData(key , new LoadCallback(LoadDone) , mItem, false);
                }
            }
        }
    }

    void LoadDone(object retValue, object param)
    {
        // A null result or bytes that don't decode leave the slot without an icon.
        if (retValue != null)
        {
            byte[] bytes = (byte[])retValue;
            if (bytes != null)
            {
                Texture2D mTexture = Global.byte2texture(bytes);
                if (mTexture != null)
                {
                    SevenDayItem mItem = (SevenDayItem)param;
                    mItem.ItemTex.mainTexture = mTexture;
                    mTexture = null;
                }
                bytes = null;
            }
        }
    }

	void Reposition()
	{
		mGrid.Reposition();
	}

    void ClearItem()
    {
        foreach (Transform child in ItemTran)
        {
            // Every child except the one named "Selected" is destroyed.
            if (child.name != "Selected") { Destroy(child.gameObject); }
        }
    }

    public void ButtonClick()
    {        
        // The guide step must be shown before the panel is destroyed, because it still reads
        // guideText.
        if (!string.IsNullOrEmpty(guideText))
        {
            Global.uiMsgReceive.GuidePanel.ShowGuide(Global.uiMsgReceive.littleMap.MallButton, "kuang", 80, 80, 1, Global.uiMsgReceive.littleMap.MallButton.gameObject, "GuideMall", guideText, "打开商城", 102, 3);
        }
		Global.mInterClient.ServerScript("compensation");
		On_Destroy();
	}

	void Selected_Click(GameObject obj)
	{
		SevenDayItem item = obj.GetComponent<SevenDayItem>();
		Global.uiMsgReceive.itemTipPanel.Init(null,item.TypeID, string.Empty,true,true,-1);
        Global.uiMsgReceive.itemTipPanel.mTargetTip = SelectedEffect.gameObject;
		// Reparenting the highlight to the slot's parent and copying the slot's local scale and
		// position places it exactly over the clicked slot.
		SelectedEffect.gameObject.transform.parent = obj.transform.parent;
		SelectedEffect.gameObject.transform.localScale = new Vector3(obj.transform.localScale.x,obj.transform.localScale.y,obj.transform.localScale.z);
		SelectedEffect.gameObject.transform.localPosition = new Vector3(obj.transform.localPosition.x,obj.transform.localPosition.y,obj.transform.localPosition.z);
		SelectedEffect.gameObject.SetActive(true);
	}

	void On_Destroy()
	{
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}

	public void ButtonSound()
    {
        Global.OpenCloseSound();
	}
}
