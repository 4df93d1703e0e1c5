/*
 * Builds an event link from the clicked button's name and the mode set by Init, hands it to
 * XmlDataParse, then closes the window. ClickToFly needs Start to have found the XmlDataParse on
 * the Game object first.
 */
using UnityEngine;

/// <summary>
/// 传送点npc对话
/// </summary>
public class TransferController : CustomBehavior
{
	private int mState = -1;
	
	private XmlDataParse _xmlDataParse;
	
	void Start()
	{
		_xmlDataParse = GameObject.Find("Game").GetComponent<XmlDataParse>();
	}
	
	public override void Init (object param)
	{
	    mState = (int)param;
	}
	
	//点击飞向具体场景  *****
	public void ClickToFly( GameObject sender )
	{
		if(sender != null)
		{
			Global.OpenCloseSound();
			
			string []nameParts = sender.name.Split(new char[]{'_'});
			if( nameParts.Length>1 )
			{
				string link = "event:";
				// mState 0 adds "talk_" and 1 adds "itemtalk_"; any other value only logs and adds
				// nothing.
				switch(mState)
				{
					case 0:
					link += "talk_";
					break;
					case 1:
					link += "itemtalk_";
					break;
					default:
					Debug.Log("mTransferStateError!!!");
					break;
				}
				// The part after the first '_' picks the destination: sender "btn_tc" with mState
				// 0 plays the fly effect and gives "event:talk_tc". Some cases append "1" to the
				// name.
				switch(nameParts[1])
				{
					case "xhc":
					_xmlDataParse.PlayFlyEffect();
					link += "xhc";
					break;
					case "tc":
					_xmlDataParse.PlayFlyEffect();
					link += "tc";
					break;
					case "hc":
					link += "hc";
					break;
					case "ysgm":
					_xmlDataParse.PlayFlyEffect();
					link += "ysgm1";
					break;
					case "mwzz":
					_xmlDataParse.PlayFlyEffect();
					link += "mwzz";
					break;
					case "xlsd":
					_xmlDataParse.PlayFlyEffect();
					link += "xlsd1";
					break;
					case "ygzc":
					_xmlDataParse.PlayFlyEffect();
					link += "ygzc1";
					break;
					case "tyhj":
					link += "tyhj";
					break;
					case "bhxj":
					link += "bhxj";
					break;
					case "jylh":
					link += "jylh";
					break;
					case "gxtz":
					link += "gxtz";
					break;
					case "jysl":
					link += "jysl";
					break;
					case "zqsj":
					link += "zqsj";
					break;
					case "zzgj":
					link += "zzgj";
					break;
					case "ysdt":
					link += "ysdt";
					break;
					default:
					// An unknown name is still parsed, and the window still closes.
					Debug.Log("MapNameError!!!" + nameParts[1]);
					break;
				}
				_xmlDataParse.ParseLinkText(link, string.Empty, false, 0);
				Close();
			}
		}
	}
	
	private void Close()
	{
		Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 1, null));
	}
}
