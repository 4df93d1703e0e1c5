/*
 * Drives a revival panel. SetDieDate fills the killer name, the time and a colored drop list from
 * a server message. Update counts Sce seconds down and then triggers a back-to-city revival, and
 * the two buttons request revival in place or in the city. Start sets the in-place gate through
 * CheckCanInPositionRelive. Each Relive call is followed by CloseThis.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using InterMsg;
using InterSource;

public class RevivalController : MonoBehaviour {
	public List<GameObject> AllAnchor = new List<GameObject>();
	public GameObject Top;
	public GameObject Bottom;
	public GameObject LeftButton;
	public GameObject RightButton;
	public UISprite rightButtonSprite;
    public UILabel inPositionReliveTips;
	
	public UILabel Name;
	public UILabel Times;
	public UILabel Items;
	public UILabel Label_Sce;
	
	public UIMsgReceive _UIMsgReceive;
	
	/// <summary>
	/// Stays true until the countdown reaches zero and is then cleared, so ReliveWait starts only
	/// once.
	/// </summary>
	private bool CountDown = true; 
	public int Sce ;
	
	private float Sce_time;

    private bool canInPositionRelive;

	// Use this for initialization
	void Start () {

        // The collider is sized to twice the screen's width and height.
        gameObject.GetComponent<BoxCollider> ().size = new Vector3 (Screen.width*2, Screen.height*2,1);
		
        // Top sits 105 units below the first anchor and Bottom 8 units below the second, both
        // centered horizontally.
        Top.transform.localPosition = new Vector3(0, AllAnchor[0].transform.localPosition.y - 105,0);
        Bottom.transform.localPosition = new Vector3(0,AllAnchor[1].transform.localPosition.y - 8,0);
        CheckCanInPositionRelive();
	}

    void CheckCanInPositionRelive()
    {
        int level = Global.mInterClient.mInpositionReliveLevel;
        // A reborn character qualifies at any level; otherwise mLevel must reach the threshold.
        // For example, with a threshold of 30, a level-25 character with no rebirth is refused and
        // the tip shows the threshold.
        if (Global.mInterClient.mMainCharacter.mRebornLevel >0)
        {
            canInPositionRelive = true;
        }
        else if (Global.mInterClient.mMainCharacter.mLevel >= level)
        {
            canInPositionRelive = true;
        }
        else
        {
            canInPositionRelive = false;
        }

        if (!canInPositionRelive)
        {
            inPositionReliveTips.text = "Lv." + level +  " 以上方可使用";
            inPositionReliveTips.gameObject.SetActive(true);
        }
        else
        {
            inPositionReliveTips.gameObject.SetActive(false);
        }
    }

    public void NowRevival()
	{
        // A refused request shows an alert and leaves the panel open without sending Relive.
        if (!canInPositionRelive)
        {            
            Global.Alert("人物等级不足" + Global.mInterClient.mInpositionReliveLevel + "级，无法使用");
            return;
        }
		Global.mInterClient.Relive((int)ReliveType.in_position_normal,(int)ReliveItemType.none);
		CloseThis();
	}
	
	public void BackCityRevival()
	{
		Global.mInterClient.Relive((int)ReliveType.back_city_normal,0);
		CloseThis();
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if(CountDown )
		{
			// The countdown runs in real seconds even when the game is slowed or paused.
			Sce_time += Time.unscaledDeltaTime;
			if(Sce > (int)Sce_time)
			{
				// Shows the whole seconds left, truncated: Sce 10 with 3.4 s elapsed gives 6, and
				// during the last second the label already reads 0.
				Label_Sce.text = (Mathf.RoundToInt((int)(Sce - Sce_time))).ToString();
			}
			else
			{
				Label_Sce.text = "0";
                // Once the elapsed whole seconds reach Sce, the automatic revival is scheduled.
                StartCoroutine(ReliveWait());
				CountDown = false;				
			}
		}
	}

    /// <summary>
    /// 自动复活倒计时结束
    /// </summary>
    IEnumerator ReliveWait()
    {
        // WaitForSeconds counts scaled time, unlike the countdown in Update.
        yield return new WaitForSeconds(1);
        Global.mInterClient.Relive((int)ReliveType.back_city_normal, 0);
        CloseThis();
    }
	
	private void CloseThis()
	{
		// The close message goes out only when the client or main character is missing or the
		// character is not alive.
		if (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null || Global.mInterClient.mMainCharacter.mDead != (int)DeadType.Alive)
		{
			Msgparam param = new Msgparam();
			param.msgType = (int)GameMessageType.UIRevival;
	        Global.uiMsgReceive.uiToui(param);  
		}
	}
	
	public void ClickSound()
    {
        Global.OpenCloseSound();
	}
	
	public void SetDieDate(string msg)
	{
        // After "||" is removed, the expected form is "name?drops_id".
        msg = msg.Replace("||", string.Empty);

        string name = string.Empty;
        string gId = string.Empty;
        string time = DateTime.Now.ToString("HH : mm : ss");
        string drops = string.Empty;

        if (msg.Split('?').Length > 1)
        {
            name = msg.Split('?')[0];
            if (string.IsNullOrEmpty(name))
            {
                name = "未知目标";
            }
            string dropsAndId = msg.Split('?')[1];
            // Without '_' in the second field, drops and the ID stay empty and the no-drop text is
            // shown.
            if (dropsAndId.Contains("_") && dropsAndId.Split('_').Length > 1)
            {
                drops = dropsAndId.Split('_')[0];
                gId = dropsAndId.Split('_')[1];
                // An ID of "-1" passes the name through RemoveNumber and appends a fixed suffix.
                if (gId == "-1")
                {
                    name = _UIMsgReceive.RemoveNumber(name) +" (怪物)";
                }
            }
                
        }
        
        Name.text = name;
		Times.text = "战败时间 : " + time;

        if (!string.IsNullOrEmpty(drops))
        {
            string items = string.Empty;            
            int index = 0;
            if (drops.Contains(","))
            {
                string[] dropEntries = drops.Split(',');
                for (int i = 0; i < dropEntries.Length; i++)
                {
                    if (!string.IsNullOrEmpty(dropEntries[i]) && dropEntries[i].Contains("x") && dropEntries[i].Split('x').Length > 1)
                    {
                        string tName = dropEntries[i].Split('x')[0];
                        string tNumber = dropEntries[i].Split('x')[1];                        
                        string tempStr = GetItemColor(tName) + tName + "[-] [ebb703]x" + tNumber + "[-]  ";
                        // Entries are laid out two per line, with a newline after each odd i, and
                        // index counts those lines. With all entries well formed, the tenth ends
                        // the list with "..."; i also counts skipped entries, so a malformed entry
                        // shifts the pairing.
                        if (i % 2 == 1)
                        {
                            index++;
                            if (index == 5)
                            {
                                tempStr += "[ebb703]...[-]";
                                items += tempStr;
                                break;
                            }
                            else
                            {
                                tempStr += "\n";
                            }
                        }
                        items += tempStr;
                    }
                }
            }
            else if (drops.Contains("x") && drops.Split('x').Length > 1)
            {
                string tName = drops.Split('x')[0];
                string tNumber = drops.Split('x')[1];
                // A single entry gets no trailing spacing or line break.
                items = GetItemColor(tName) + tName + "[-] [ebb703]x" + tNumber + "[-]";
            }

            Items.text = items;
        }
        else
        {
            Items.text = "[ebb703]无掉落[-]";
        }
	}

    string GetItemColor(string ItemName)
    {
        string color = "[ffffff]";
        // Under the lock, scans every description and stops at the first exact name match; no
        // match, or a quality not listed below, keeps white.
        lock (Global.mInterClient.mItemDesp2)
        {
            foreach (InterItemDef itemDef in Global.mInterClient.mItemDesp2.Values)
            {
                if (ItemName == itemDef.mName)
                {
                    switch (itemDef.mQuality)
                    {
                        case (int)ItemQuality.ITEM_WHITE_QUALITY:
                            color = "[00b1ff]";//蓝色
                            break;
                        case (int)ItemQuality.ITEM_GREEN_QUALITY:
                            color = "[f100ff]";//紫色
                            break;
                        case (int)ItemQuality.ITEM_YELLOW_QUALITY:
                            color = "[fffa00]";//黄色
                            break;
                        case (int)ItemQuality.ITEM_ORANGE_QUALITY:
                            color = "[ff8400]";//橙色
                            break;
                        case (int)ItemQuality.ITEM_RED_QUALITY:
                            color = "[ff0000]";//红色
                            break;
                        default: break;
                    }
                    break;
                }
            }
        }
        return color;
    }
}
