using UnityEngine;

/// <summary>
/// 传送点npc对话
/// </summary>
public class TransferController : CustomBehavior
{
	/// <summary>
	/// Stays -1 until Init runs; any value other than 0 or 1 adds no prefix to the event string.
	/// </summary>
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
			
			// Destination is the text after the first underscore in the button name, e.g. "btn_tc"
			// gives "tc".
			string []_strarr = sender.name.Split(new char[]{'_'});
			if( _strarr.Length>1 )
			{
				string str = "event:";
				switch(mState)
				{
					case 0:
					str += "talk_";
					break;
					case 1:
					str += "itemtalk_";
					break;
					default:
					Debug.Log("mTransferStateError!!!");
					break;
				}
				// Only some destinations play the fly effect, and three of them map to event names
				// ending in "1".
				switch(_strarr[1])
				{
					case "xhc":
					_xmlDataParse.PlayFlyEffect();
					str += "xhc";
					break;
					case "tc":
					_xmlDataParse.PlayFlyEffect();
					str += "tc";
					break;
					case "hc":
					str += "hc";
					break;
					case "ysgm":
					_xmlDataParse.PlayFlyEffect();
					str += "ysgm1";
					break;
					case "mwzz":
					_xmlDataParse.PlayFlyEffect();
					str += "mwzz";
					break;
					case "xlsd":
					_xmlDataParse.PlayFlyEffect();
					str += "xlsd1";
					break;
					case "ygzc":
					_xmlDataParse.PlayFlyEffect();
					str += "ygzc1";
					break;
					case "tyhj":
					str += "tyhj";
					break;
					case "bhxj":
					str += "bhxj";
					break;
					case "jylh":
					str += "jylh";
					break;
					case "gxtz":
					str += "gxtz";
					break;
					case "jysl":
					str += "jysl";
					break;
					case "zqsj":
					str += "zqsj";
					break;
					case "zzgj":
					str += "zzgj";
					break;
					case "ysdt":
					str += "ysdt";
					break;
					default:
					Debug.Log("MapNameError!!!" + _strarr[1]);
					break;
				}
				// An unknown state or map still sends the partial event string and closes the
				// panel.
				_xmlDataParse.ParseLinkText(str, string.Empty, false, 0);
				Close();
			}
		}
	}
	
	private void Close()
	{
		InterSource.Msgparam _Send = new InterSource.Msgparam(1, 1, null);
		Global.mUIReceive.SendMessage("uiToui", _Send);
	}
}
