/*
 * Shows two rows of reward icons, each with a claim button, filled from one text message. The
 * message arrives through Init, which stores it for Start to send on as an IconTalk, or through
 * the GameEventMsg listener, which is registered only while the component is enabled and passes
 * matching messages to SetUI. SetUI hides every item slot, parses the message, fills up to four
 * slots per row through SetIconInfo and sets each button with SetBtnState. The click handlers send
 * back the event ids that SetUI kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 黄城战役奖励
/// </summary>
public class HuangchengJiangli : CustomBehavior {
	
	/// <summary>
	/// 奖励物品列表
	/// </summary>
	public List<EquipItem> upItemList = new List<EquipItem>();
	public List<EquipItem> downItemList = new List<EquipItem>();
	public List<UILabel> shuliangUp = new List<UILabel>();
	public List<UILabel> shuliangDown = new List<UILabel>();
	
	/// <summary>
	/// 领取按钮
	/// </summary>
	public UISprite lingquBtn1;
	public UISprite lingquBtn2;
	public GameObject yilingqu1;
	public GameObject yilingqu2;
	
	/// <summary>
	/// 战役标题
	/// </summary>
	public UILabel title1;
	public UILabel title2;
	
	/// <summary>
	/// onclick返回话语 传送用的
	/// </summary>
	private string buttonEvent1Id;
	private string buttonEvent2Id;
	// 初始话语
	private string msg;
	
	// Use this for initialization
	void Start () 
	{
		// msg is non-null only if Init got a string before Start ran; a non-string param becomes
		// null through the as cast.
		if(msg != null)
			Global.mInterClient.IconTalk("WarKing", string.Empty, msg);
	}

	void OnEnable()
	{
		AFEngine.MsgDispatch.AddListener( (int)InterMsg.InterMsgType.GameEventMsg, InterUpdateUI );
	}
	
	void OnDisable()
    {
		AFEngine.MsgDispatch.RemoveListener( (int)InterMsg.InterMsgType.GameEventMsg, InterUpdateUI );
    }
	
	private void InterUpdateUI( object msgParam )
	{
		Dictionary< object, object > _param = (Dictionary< object, object >)msgParam;
		int _windowid = (int)_param["windowid"];
		// Only messages for WID_HuangchengRenwu with talkid 1 reach the UI; every other
		// GameEventMsg is ignored.
		if( _windowid != (int)WindowID.WID_HuangchengRenwu )return;
		int _talkid = (int)_param["talkid"];
		if( _talkid != 1)return;
		UpdateUI((string)_param["msg"]);
	}
	
	private void UpdateUI(string msg)
	{
		SetUI(msg);		
	}
	
	public override void Init (object param)
	{
		if(param == null) return;
		msg = param as string;
	}
	
    public void LingquBtn1Click()
    {
		if(!string.IsNullOrEmpty(buttonEvent1Id))
		{
        	Global.mInterClient.IconTalk("WarKing", string.Empty, buttonEvent1Id);
		}
    }
	
    public void LingquBtn2Click()
    {
		if(!string.IsNullOrEmpty(buttonEvent2Id))
		{
        	Global.mInterClient.IconTalk("WarKing", string.Empty, buttonEvent2Id);
		}
    }
	
	/// <summary>
	/// 设置界面
	/// </summary>
	public void SetUI(string msg)
	{
		// 找出所有隐藏的进行重置
		for(int i = 0; i < upItemList.Count; i++)
		{
			upItemList[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < downItemList.Count; i++)
		{
			downItemList[i].gameObject.SetActive(false);
		}
		
		int id = 0;
		int num = 0;
		// 保存按钮状态
		string state1 = null;
		string state2 = null;
	
		int indexJingjiehao = 0;
		indexJingjiehao = msg.IndexOf("?");
		// Everything from a '?' on is dropped, so "12_E#1001_3#1002_1:13_O#2001_5?x" becomes
		// "12_E#1001_3#1002_1:13_O#2001_5"; the part before ':' feeds the upper row and the part
		// after it feeds the lower row.
		if(indexJingjiehao > 0)
		{
			msg = msg.Split(new char[]{'?'})[0];	
		}
		
		string []parts = msg.Split(new char[]{':'});
		string left = parts[0];
		string right = parts[1];
		
		// 处理上栏按钮，按钮对应按钮状态
		parts = left.Split(new char[]{'#'});
		// The first '#' field is "id_state": for "12_E", buttonEvent1Id is "12" and state1 is "E".
		buttonEvent1Id = parts[0].Split(new char[]{'_'})[0];
		state1 = parts[0].Split(new char[]{'_'})[1];
		if(parts.Length > 1)
		{
			for(int i = 1; i < parts.Length; i++)
			{
				// Fields past the fourth are skipped. In the example, "1001_3" puts item 1001 with
				// label 3 in slot 0, and "1002_1" puts item 1002 in slot 1 with a blank label.
				if(i<= 4)//最多上栏就<=4个
				{
					try
					{
						id = System.Convert.ToInt32(parts[i].Split(new char[]{'_'})[0]);
						num = System.Convert.ToInt32(parts[i].Split(new char[]{'_'})[1]);
					}
					catch(System.Exception e)
					{
						Debug.Log(e.ToString());
						// A field that fails to parse ends this row, so its remaining slots stay
						// hidden from the reset above.
						break;
					}
					SetIconInfo(upItemList[i - 1],id,shuliangUp[i - 1],num);
				}
			}
		}
		
		// 处理下栏按钮，按钮对应按钮状态
		parts = right.Split(new char[]{'#'});
		buttonEvent2Id = parts[0].Split(new char[]{'_'})[0];
		state2 = parts[0].Split(new char[]{'_'})[1];
		if(parts.Length > 1)
		{
			for(int i = 1; i < parts.Length; i++)
			{
				if(i <= 4)//最多下栏就<=4个
				{
					try
					{
						id = System.Convert.ToInt32(parts[i].Split(new char[]{'_'})[0]);
						num = System.Convert.ToInt32(parts[i].Split(new char[]{'_'})[1]);
					}
					catch(System.Exception e)
					{
						Debug.Log(e.ToString());
						break;
					}
					SetIconInfo(downItemList[i - 1],id,shuliangDown[i - 1],num);
				}
			}	
		}
		SetBtnState(state1, yilingqu1, lingquBtn1);
		SetBtnState(state2, yilingqu2, lingquBtn2);
	}
	private void SetBtnState(string btnState, GameObject yilingqu, UISprite lingquBtn)
	{
		// "E" and "D" both show the button and differ only in sprite; "O" shows yilingqu and hides
		// the button; any other value, null included, hides both.
		switch(btnState)
		{
			case "E":
				yilingqu.SetActive(false);
				lingquBtn.spriteName = "lvanniu";
				lingquBtn.gameObject.SetActive(true);
			break;
			case "D":
				yilingqu.SetActive(false);
				lingquBtn.spriteName = "huianniu";
				lingquBtn.gameObject.SetActive(true);
			break;
			case "O":
				yilingqu.SetActive(true);
				lingquBtn.gameObject.SetActive(false);
			break;
			default:
				yilingqu.SetActive(false);	
				lingquBtn.gameObject.SetActive(false);
			break;
		}
	}
	private void SetIconInfo(EquipItem equipItem ,int id, UILabel lbl, int num)
	{
		// An id of 0 or less hides the slot; a count of 0 or 1 leaves the label blank.
		if(id > 0)
		{    	
			equipItem.gameObject.SetActive(true);
			StartCoroutine(Hczb_LoadIcon(equipItem ,id));
        }
        else
        {
			equipItem.gameObject.SetActive(false);
        }
		if(num > 1)
		{
			lbl.text = num.ToString();
		}
		else
		{
			lbl.text = string.Empty;
		}
	}
	
	private IEnumerator Hczb_LoadIcon(EquipItem equipItem ,int id)
    {
        // After one frame, a missing item description is requested and checked again every 0.5
        // seconds in a fresh coroutine until it is present, and then the slot is filled.
        yield return null;
		if (!Global.mInterClient.mItemDesp2.ContainsKey(id))
        {
            Global.mInterClient.GetItemDesp(id, string.Empty);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(Hczb_LoadIcon(equipItem ,id));
            yield break;
        }
		equipItem.SetEquipInfo(id);
	}
}
