/*
 * Loads a list of boss entries from an XML file and shows those whose type matches the selected
 * tab as a paged row of items. For the selected boss it shows details, a countdown driven by the
 * server, and icons for its drop items. Start runs GetVersion, which refreshes a cached copy of
 * the XML when the remote version number is higher, then GetData and loadBossXml parse it into
 * mBossParams. ChangePanel rebuilds the row through CreatBossItem, whose first match goes through
 * SetShowDate, CreatDropItem, RefreshItem and LoadDone. SelectedBoss, mType and mTime are shared
 * by these steps, and the item views in ShowBossItem and ShowItem are pooled and reused.
 */
using AFEngine;
using InterMsg;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class Boss : CustomBehavior
{
	/// <summary>
	/// The current tab's type label. It is set by Init and by the tab click handlers, and
	/// CreatBossItem compares it with BossParam.Type.
	/// </summary>
	public string mType = string.Empty;

	public Transform ItemTran;

	public Shader Item_Shader;

	public UIPanel BossTran;

	public GameObject BossItemPrefab;

	public GameObject ItemPrefab;

	public GameObject BossItemTran;

	public GameObject LeftArrow;

	public GameObject RightArrow;

	public GameObject DownSelected;

	public UISprite JYButtonBG;

	public UISprite SJButtonBG;

	public UISprite VIPButtonBG;

	public UISprite FYButtonBG;

	public UISprite GRButtonBG;

	public UISprite SelectedEffect;

	/// <summary>
	/// Pool of boss views. CreatBossItem hides them all and then reuses a slot or appends a new
	/// instance.
	/// </summary>
	public List<BossItem> ShowBossItem = new List<BossItem>();

	/// <summary>
	/// Pool of drop item views. CreatDropItem resets and reuses them, or appends new ones.
	/// </summary>
	public List<SevenDayItem> ShowItem = new List<SevenDayItem>();

	public UITexture mBossTexture;

	public UILabel mBossName;

	public UILabel mBossMap;

	public UILabel mBossTime;

	public UILabel mRecommendLevel;

	public UILabel mCount;

	/// <summary>
	/// Number of bosses shown for the current tab. CreatBossItem uses it to compute Page.
	/// </summary>
	public int mBossNum;

	/// <summary>
	/// Page is the number of pages of seven items, and CurPage is the zero-based current page.
	/// </summary>
	public int Page;

	public int CurPage;

	private UIGrid BossGrid;

	public BossItem SelectedBoss;

	/// <summary>
	/// Remaining seconds of the countdown. ShowBossTime lowers it by one on each tick.
	/// </summary>
	private int mTime;

	public UIMsgReceive mUIMsgReceive;

	private XmlDataParse _xmlDataParse;

	/// <summary>
	/// Sprite frame index, cycled through 1 to 4 by SetSelectedEffect.
	/// </summary>
	private int SelectedState = 1;

	/// <summary>
	/// Boss entries parsed from the XML in file order. The list is cleared on each successful load.
	/// </summary>
	private List<BossParam> mBossParams = new List<BossParam>();

	private List<SevenDayItem> Items = new List<SevenDayItem>();

	/// <summary>
	/// Materials cached per icon id, so bosses showing the same icon share one material.
	/// </summary>
	private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();

	/// <summary>
	/// Maps a boxed int from 0 to 4 to a type label; null or any other value leaves mType
	/// unchanged. The cast unboxes, so a value of another type throws. The tab highlight is applied
	/// later, when loadBossXml calls ChangePanel.
	/// </summary>
	public override void Init(object param)
	{
		if (param != null)
		{
			switch ((int)param)
			{
			case 0:
				this.mType = "精英";
				return;

			case 1:
				this.mType = "世界";
				return;

			case 2:
				this.mType = "VIP";
				return;

			case 3:
				this.mType = "封印";
				return;

			case 4:
				this.mType = "个人";
				return;

			default:
				return;
			}
		}
	}

	/// <summary>
	/// Caches the parse, message and grid components. Both arrows stay hidden until CreatBossItem
	/// knows how many pages there are.
	/// </summary>
	private void Awake()
	{
		this.mBossTexture.transform.localPosition = new Vector3(0f, 40f, 0f);
		this._xmlDataParse = GameObject.Find("Game").GetComponent<XmlDataParse>();
		this.mUIMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();
		this.BossGrid = this.BossItemTran.GetComponent<UIGrid>();
		this.LeftArrow.SetActive(false);
		this.RightArrow.SetActive(false);
	}

	/// <summary>
	/// Shows the loading indicator, which CreatBossItem hides at its end, and starts the version
	/// check coroutine by name.
	/// </summary>
	private void Start()
	{
		this.SelectedEffect.gameObject.SetActive(false);
		this.mUIMsgReceive.JiaZai.SetActive(true);
		base.StartCoroutine("GetVersion");
	}

	/// <summary>
	/// Cycles through sprites "0001" to "0004" and wraps from 4 back to 1. Selected_Click repeats
	/// it every 0.2 seconds.
	/// </summary>
	private void SetSelectedEffect()
	{
		this.SelectedState++;
		if (this.SelectedState > 4)
		{
			this.SelectedState = 1;
		}
		this.SelectedEffect.spriteName = "000" + this.SelectedState.ToString();
	}

	/// <summary>
	/// Each tab handler sets the type label and then rebuilds the boss row through ChangePanel.
	/// </summary>
	public void JY_Click()
	{
		this.mType = "精英";
		this.ChangePanel();
	}

	public void SJ_Click()
	{
		this.mType = "世界";
		this.ChangePanel();
	}

	public void VIP_Click()
	{
		this.mType = "VIP";
		this.ChangePanel();
	}

	public void FY_Click()
	{
		this.mType = "封印";
		this.ChangePanel();
	}

	public void GR_Click()
	{
		this.mType = "个人";
		this.ChangePanel();
	}

	/// <summary>
	/// Highlights exactly one of the five tab backgrounds. An unrecognised type leaves the sprites
	/// as they are but still rebuilds the list.
	/// </summary>
	private void ChangePanel()
	{
		switch (this.mType)
		{
		case "精英":
			this.JYButtonBG.spriteName = "zuoan_hong";
			this.SJButtonBG.spriteName = "zuoan_hei";
			this.VIPButtonBG.spriteName = "zuoan_hei";
			this.FYButtonBG.spriteName = "zuoan_hei";
			this.GRButtonBG.spriteName = "zuoan_hei";
			break;

		case "世界":
			this.JYButtonBG.spriteName = "zuoan_hei";
			this.SJButtonBG.spriteName = "zuoan_hong";
			this.VIPButtonBG.spriteName = "zuoan_hei";
			this.FYButtonBG.spriteName = "zuoan_hei";
			this.GRButtonBG.spriteName = "zuoan_hei";
			break;

		case "VIP":
			this.JYButtonBG.spriteName = "zuoan_hei";
			this.SJButtonBG.spriteName = "zuoan_hei";
			this.VIPButtonBG.spriteName = "zuoan_hong";
			this.FYButtonBG.spriteName = "zuoan_hei";
			this.GRButtonBG.spriteName = "zuoan_hei";
			break;

		case "封印":
			this.JYButtonBG.spriteName = "zuoan_hei";
			this.SJButtonBG.spriteName = "zuoan_hei";
			this.VIPButtonBG.spriteName = "zuoan_hei";
			this.FYButtonBG.spriteName = "zuoan_hong";
			this.GRButtonBG.spriteName = "zuoan_hei";
			break;

		case "个人":
			this.JYButtonBG.spriteName = "zuoan_hei";
			this.SJButtonBG.spriteName = "zuoan_hei";
			this.VIPButtonBG.spriteName = "zuoan_hei";
			this.FYButtonBG.spriteName = "zuoan_hei";
			this.GRButtonBG.spriteName = "zuoan_hong";
			break;
		}
		// The running countdown is cancelled before the rebuild, so the previous boss's timer
		// cannot write into the cleared label.
		base.CancelInvoke("ShowBossTime");
		this.mBossTime.text = string.Empty;
		this.CreatBossItem();
	}

	/// <summary>
	/// First clears the auto-move and auto-task flags. A non-empty Event takes priority and is sent
	/// as a server script; otherwise GoPos is parsed into a route target.
	/// </summary>
	public void Go_Click()
	{
		if (this.SelectedBoss != null)
		{
			if (DisplayMap.mTarget != null)
			{
				DisplayMap.mTarget.StopMove();
			}
			DisplayMap.mIsDoTask = false;
			DisplayMap.mIsDoingTask = false;
			DisplayMap.mIsCrossAuto = false;
			DisplayMap.mAutoFightState = 0;
			if (!string.IsNullOrEmpty(this.SelectedBoss.Event))
			{
				this._xmlDataParse.PlayFlyEffect();
				Global.mInterClient.ServerScript(this.SelectedBoss.Event);
			}
			else if (!string.IsNullOrEmpty(this.SelectedBoss.GoPos))
			{
				// GoPos is split on '_': field 0 is the map, 1 is x, 2 is y, 4 is the target name,
				// and field 3 is not read. For example "MapA_120_80_k_Guard" gives MapA, 120, 80
				// and Guard. A coordinate that is not numeric stays 0 because TryParse writes 0 on
				// failure.
				string mapName = string.Empty;
				string targetName = string.Empty;
				int x = 0;
				int y = 0;
				if (this.SelectedBoss.GoPos.Split(new char[]
				{
					'_'
				}).Length > 0)
				{
					mapName = this.SelectedBoss.GoPos.Split(new char[]
					{
						'_'
					})[0];
				}
				if (this.SelectedBoss.GoPos.Split(new char[]
				{
					'_'
				}).Length > 1)
				{
					int.TryParse(this.SelectedBoss.GoPos.Split(new char[]
					{
						'_'
					})[1], out x);
				}
				if (this.SelectedBoss.GoPos.Split(new char[]
				{
					'_'
				}).Length > 2)
				{
					int.TryParse(this.SelectedBoss.GoPos.Split(new char[]
					{
						'_'
					})[2], out y);
				}
				if (this.SelectedBoss.GoPos.Split(new char[]
				{
					'_'
				}).Length > 4)
				{
					targetName = this.SelectedBoss.GoPos.Split(new char[]
					{
						'_'
					})[4];
				}
				// The destination is stored as the last search target before CrossAutoFindRoad
				// starts the route.
				DisplayMap.mLastFindMap = mapName;
				DisplayMap.mLastFindMapX = x;
				DisplayMap.mLastFindMapY = y;
				DisplayMap.mLastFindTargetName = targetName;
				DisplayMap.mWalk = 1;
				this.mUIMsgReceive._xmlDataParse.mFlyButtonState = 1;
				DisplayMap.CrossAutoFindRoad(mapName, x, y, targetName, 1, true);
			}
		}
	}

	/// <summary>
	/// Fills the labels from the selected boss. Fresh and Recommend text from the XML take
	/// precedence, and SetBossUpdateTime fills those labels only when they are empty.
	/// </summary>
	private void SetShowDate()
	{
		if (this.SelectedBoss == null)
		{
			return;
		}
		this.mBossName.text = this.SelectedBoss.Name;
		this.mBossMap.text = this.SelectedBoss.Map;
		if (string.IsNullOrEmpty(this.SelectedBoss.Fresh))
		{
			this.mBossTime.text = string.Empty;
		}
		else
		{
			this.mBossTime.text = this.SelectedBoss.Fresh;
		}
		if (string.IsNullOrEmpty(this.SelectedBoss.Recommend))
		{
			this.mRecommendLevel.text = string.Empty;
		}
		else
		{
			this.mRecommendLevel.text = this.SelectedBoss.Recommend;
		}
		// Stops any old countdown and hides the count row before requesting the relive time with
		// the id from GetMsgID. A reply carrying the same id is handled by SetBossUpdateTime.
		base.CancelInvoke("ShowBossTime");
		this.mCount.text = string.Empty;
		this.mCount.transform.parent.gameObject.SetActive(false);
		Global.mInterClient.IconTalk("BossReliveTime", string.Empty, this.GetMsgID());
		this.mBossTexture.mainTexture = Global.TextAssetToTexture("BossTexture/" + this.SelectedBoss.Icon);
		// The 0.9 scale is set after MakePixelPerfect has sized the widget to the texture.
		this.mBossTexture.MakePixelPerfect();
		this.mBossTexture.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		this.CreatDropItem();
	}

	/// <summary>
	/// Builds the id as the type's base (100 to 500) plus ID plus 1. For example, a type with base
	/// 200 and ID 4 gives "205". No selection or an unknown type gives "0".
	/// </summary>
	private string GetMsgID()
	{
		int msgId = 0;
		if (this.SelectedBoss != null)
		{
			switch (this.SelectedBoss.Type)
			{
			case "精英":
				msgId = 100 + this.SelectedBoss.ID + 1;
				break;

			case "世界":
				msgId = 200 + this.SelectedBoss.ID + 1;
				break;

			case "VIP":
				msgId = 300 + this.SelectedBoss.ID + 1;
				break;

			case "封印":
				msgId = 400 + this.SelectedBoss.ID + 1;
				break;

			case "个人":
				msgId = 500 + this.SelectedBoss.ID + 1;
				break;
			}
		}
		return msgId.ToString();
	}

	private void LoadBossUpdateTime(object date)
	{
	}

	/// <summary>
	/// Expects a string of the form "id_state_value"; any other argument type throws on the cast. A
	/// reply whose id differs from the selected boss's id is ignored, so a late reply for an
	/// earlier selection changes nothing.
	/// </summary>
	private void SetBossUpdateTime(object msg)
	{
		if (this.SelectedBoss == null)
		{
			return;
		}
		string[] parts = ((string)msg).Split(new char[]
		{
			'_'
		});
		if (parts.Length > 0)
		{
			int msgId = 0;
			if (int.TryParse(parts[0], out msgId))
			{
				int selectedMsgId = 0;
				switch (this.SelectedBoss.Type)
				{
				case "精英":
					selectedMsgId = 100 + this.SelectedBoss.ID + 1;
					break;

				case "世界":
					selectedMsgId = 200 + this.SelectedBoss.ID + 1;
					break;

				case "VIP":
					selectedMsgId = 300 + this.SelectedBoss.ID + 1;
					break;

				case "封印":
					selectedMsgId = 400 + this.SelectedBoss.ID + 1;
					break;

				case "个人":
					selectedMsgId = 500 + this.SelectedBoss.ID + 1;
					break;
				}
				if (selectedMsgId != msgId)
				{
					return;
				}
				// Needs at least three fields. When Fresh is empty, state "0" shows the refreshed
				// text, and state "1" starts a one-second countdown from value if value is above
				// 0. Other states leave the label unchanged. For example, "205_1_3600" counts down
				// from 3600 seconds.
				if (parts.Length > 2)
				{
					string stateText = parts[1];
					string valueText = parts[2];
					if (string.IsNullOrEmpty(this.SelectedBoss.Fresh))
					{
						if (stateText != null)
						{
							if (!(stateText == "0"))
							{
								if (stateText == "1")
								{
									this.mTime = 0;
									int.TryParse(valueText, out this.mTime);
									if (this.mTime > 0)
									{
										base.InvokeRepeating("ShowBossTime", 0f, 1f);
									}
								}
							}
							else
							{
								this.mBossTime.text = "已刷新";
							}
						}
					}
					// When the XML gives no recommendation, the same value field is shown as the
					// recommended level.
					if (string.IsNullOrEmpty(this.SelectedBoss.Recommend))
					{
						this.mRecommendLevel.text = valueText;
					}
					// Ids 501 to 600 cover the 500-base type with ID 0 to 99. For those, "state /
					// value" is shown as a count and its row is made visible.
					if (msgId > 500 && msgId < 601)
					{
						this.mCount.text = stateText + " / " + valueText;
						this.mCount.transform.parent.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Decrements before formatting, so the first tick shows mTime minus one. For example, 3725
	/// becomes 3724, which is 1 hour, remainder 124, which is 2 minutes and 4 seconds, shown as
	/// "01:02:04". At zero the method shows the refreshed text and cancels its own repeat.
	/// </summary>
	private void ShowBossTime()
	{
		this.mTime--;
		if (this.mTime > 0)
		{
			int hours = this.mTime / 3600;
			int rest = this.mTime - hours * 3600;
			int minutes = rest / 60;
			int seconds = rest - minutes * 60;
			string hoursText;
			if (hours < 10)
			{
				hoursText = "0" + hours.ToString();
			}
			else
			{
				hoursText = hours.ToString();
			}
			string minutesText;
			if (minutes < 10)
			{
				minutesText = "0" + minutes.ToString();
			}
			else
			{
				minutesText = minutes.ToString();
			}
			string secondsText;
			if (seconds < 10)
			{
				secondsText = "0" + seconds.ToString();
			}
			else
			{
				secondsText = seconds.ToString();
			}
			this.mBossTime.text = string.Concat(new string[]
			{
				hoursText,
				":",
				minutesText,
				":",
				secondsText
			});
		}
		else
		{
			this.mTime = 0;
			this.mBossTime.text = "已刷新";
			base.CancelInvoke("ShowBossTime");
		}
	}

	/// <summary>
	/// Fetches the remote version text. If it parses as a number higher than the stored one (8 when
	/// nothing is stored), the XML is downloaded and written to the cache. The version is stored
	/// only after a successful download. Every path ends in GetData, so the list still loads from
	/// the cache or the bundled copy.
	/// </summary>
	private IEnumerator GetVersion()
	{
		WWW Ver = new WWW(InterSource.StaticData.MAINURL + "data/xml/BossXml/version.inf");
		yield return Ver;
		if (Ver.error == null)
		{
			int newVersion = 0;
			if (int.TryParse(Ver.text, out newVersion))
			{
				int oldVersion = PlayerPrefs.GetInt("BossVersion", 8);
				if (newVersion > oldVersion)
				{
					WWW boss = new WWW(InterSource.StaticData.MAINURL + "data/xml/BossXml/boss.xml");
					yield return boss;
					if (boss.error == null)
					{
						Global.WriteBytes(InterSource.StaticData.SavePath + "/cache1/data/xml/BossXml/boss.xml", boss.bytes);
						PlayerPrefs.SetInt("BossVersion", newVersion);
					}
					else
					{
						UnityEngine.Debug.Log("GetBossXmlError: " + boss.error);
					}
				}
			}
			this.GetData();
		}
		else
		{
			UnityEngine.Debug.Log("GetBossVersionError: " + Ver.error);
			this.GetData();
		}
	}

	private void GetData()
	{
		string path = InterSource.StaticData.SavePath + "/cache1/data/xml/BossXml/boss.xml";
		if (System.IO.File.Exists(path))
		{
			path = "file://" + path;
		}
		else
		{
			path = Global.ASSERT_PATH + path.Substring(path.LastIndexOf("BossXml/"));
		}
		base.StartCoroutine(this.loadBossXml(path));
	}

	/// <summary>
	/// On a load error only a log line is written. If the "xml" node lookup throws, the exception
	/// is swallowed and nodeList stays null. In that case ChangePanel is not called, so the loading
	/// indicator shown by Start stays active.
	/// </summary>
	private IEnumerator loadBossXml(string Path)
	{
		WWW getData = new WWW(Path);
		yield return getData;
		if (getData.error != null)
		{
			UnityEngine.Debug.Log("WWWError: " + getData.error);
		}
		else
		{
			XmlDocument xmlDoc = new XmlDocument();
			string strXml = System.Text.Encoding.UTF8.GetString(getData.bytes, 0, getData.bytes.Length);
			// Only the exact byte-order-mark plus declaration prefix is removed before parsing;
			// any other prefix is passed through unchanged.
			xmlDoc.LoadXml(strXml.Replace("\ufeff<?xml version=\"1.0\" encoding=\"UTF-8\"?>", string.Empty));
			XmlNodeList nodeList = null;
			try
			{
				nodeList = Global.SelectNodeFromXmlDocument(xmlDoc, "xml").ChildNodes;
			}
			catch
			{
			}
			if (nodeList != null)
			{
				this.mBossParams.Clear();
				// Each "boss" element becomes one BossParam. Unknown or empty child elements leave
				// the default (null or 0). A repeated child element overwrites the earlier one,
				// and an id that is not numeric becomes 0.
				foreach (XmlNode node in nodeList)
				{
					if (node.Name == "boss")
					{
						BossParam bossParam = new BossParam();
						foreach (XmlNode xmlNode in node.ChildNodes)
						{
							switch (xmlNode.Name)
							{
							case "id":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									int.TryParse(xmlNode.InnerText, out bossParam.ID);
								}
								break;

							case "type":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Type = xmlNode.InnerText;
								}
								break;

							case "name":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Name = xmlNode.InnerText;
								}
								break;

							case "iconname":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Icon = xmlNode.InnerText;
								}
								break;

							case "fresh":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Fresh = xmlNode.InnerText;
								}
								break;

							case "map":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Map = xmlNode.InnerText;
								}
								break;

							case "gopos":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.GoPos = xmlNode.InnerText;
								}
								break;

							case "event":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Event = xmlNode.InnerText;
								}
								break;

							case "level":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Level = xmlNode.InnerText;
								}
								break;

							case "recommend":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Recommend = xmlNode.InnerText;
								}
								break;

							case "drop":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									bossParam.Drop = xmlNode.InnerText;
								}
								break;
							}
						}
						// BossParam is a struct, so the list receives a copy once all fields are
						// set.
						this.mBossParams.Add(bossParam);
					}
				}
				this.ChangePanel();
			}
		}
	}

	/// <summary>
	/// Hides every pooled view, then walks all parsed entries. For each entry of the current type,
	/// it fills the pool slot at the entry's own index i if that slot exists, and otherwise
	/// instantiates a view and appends it.
	/// </summary>
	private void CreatBossItem()
	{
		foreach (BossItem current in this.ShowBossItem)
		{
			current.gameObject.SetActive(false);
		}
		bool isFirst = true;
		this.mBossNum = 0;
		for (int i = 0; i < this.mBossParams.Count; i++)
		{
			if (this.mBossParams[i].Type == this.mType)
			{
				if (this.ShowBossItem != null && this.ShowBossItem.Count > i)
				{
					this.ShowBossItem[i].Type = this.mBossParams[i].Type;
					this.ShowBossItem[i].ID = this.mBossParams[i].ID;
					this.ShowBossItem[i].Name = this.mBossParams[i].Name;
					this.ShowBossItem[i].Icon = this.mBossParams[i].Icon;
					this.ShowBossItem[i].Fresh = this.mBossParams[i].Fresh;
					this.ShowBossItem[i].Map = this.mBossParams[i].Map;
					this.ShowBossItem[i].GoPos = this.mBossParams[i].GoPos;
					this.ShowBossItem[i].Event = this.mBossParams[i].Event;
					this.ShowBossItem[i].Level = this.mBossParams[i].Level;
					this.ShowBossItem[i].Recommend = this.mBossParams[i].Recommend;
					this.ShowBossItem[i].Drop = this.mBossParams[i].Drop;
					this.ShowBossItem[i].SetDate();
					this.ShowBossItem[i].gameObject.SetActive(true);
					this.mBossNum++;
					if (isFirst)
					{
						this.SelectedBoss = this.ShowBossItem[i];
					}
				}
				else
				{
					GameObject bossObj = UnityEngine.Object.Instantiate(this.BossItemPrefab);
					bossObj.name = this.mBossParams[i].ID.ToString();
					bossObj.transform.parent = this.BossItemTran.transform;
					bossObj.transform.localScale = Vector3.one;
					bossObj.transform.localPosition = Vector3.zero;
					BossItem bossItem = bossObj.GetComponent<BossItem>();
					bossItem.mTarget = base.gameObject;
					bossItem.Type = this.mBossParams[i].Type;
					bossItem.ID = this.mBossParams[i].ID;
					bossItem.Name = this.mBossParams[i].Name;
					bossItem.Icon = this.mBossParams[i].Icon;
					bossItem.Fresh = this.mBossParams[i].Fresh;
					bossItem.Map = this.mBossParams[i].Map;
					bossItem.GoPos = this.mBossParams[i].GoPos;
					bossItem.Event = this.mBossParams[i].Event;
					bossItem.Level = this.mBossParams[i].Level;
					bossItem.Recommend = this.mBossParams[i].Recommend;
					bossItem.Drop = this.mBossParams[i].Drop;
					bossItem.SetDate();
					bossItem.mBossDrag.mBOSS = this;
					this.ShowBossItem.Add(bossItem);
					this.mBossNum++;
					if (isFirst)
					{
						this.SelectedBoss = bossItem;
					}
				}
				// Only the first matching entry becomes SelectedBoss, fills the detail panel and
				// places the selection marker.
				if (isFirst)
				{
					this.SetShowDate();
					this.DownSelected.SetActive(true);
					this.DownSelected.transform.position = this.SelectedBoss.transform.position;
					isFirst = false;
				}
			}
		}
		// Sets 130-unit cell spacing and repositions the grid, then ReSetDragPanel puts the scroll
		// panel back at the first page.
		this.BossGrid.cellWidth = 130f;
		this.BossGrid.Reposition();
		this.ReSetDragPanel();
		// Computes the page count rounded up at seven per page: 14 gives 2, 15 gives 3 and 0 gives
		// 0.
		if (this.mBossNum % 7 == 0)
		{
			this.Page = this.mBossNum / 7;
		}
		else
		{
			this.Page = this.mBossNum / 7 + 1;
		}
		// The row starts on the first page, so the left arrow is shown only when there is more
		// than one page.
		this.CurPage = 0;
		this.RightArrow.SetActive(false);
		if (this.Page > 1)
		{
			this.LeftArrow.SetActive(true);
			this.LeftArrowAnim();
		}
		else
		{
			this.LeftArrow.SetActive(false);
		}
		this.mUIMsgReceive.JiaZai.SetActive(false);
	}

	/// <summary>
	/// Advances CurPage while it is below the last page. Reaching the last page swaps to the right
	/// arrow and narrows the clip width from 1020 to 910. A middle page also turns the right arrow
	/// on.
	/// </summary>
	public void Left_Click()
	{
		if (this.CurPage < this.Page - 1)
		{
			this.CurPage++;
			if (this.Page > 1)
			{
				if (this.CurPage == 0)
				{
					this.RightArrow.SetActive(false);
					this.LeftArrow.SetActive(true);
					iTween.Stop(this.RightArrow);
					this.LeftArrowAnim();
					this.BossTran.baseClipRegion = new Vector4(389f, -24f, 1020f, 178f);
				}
				else if (this.CurPage == this.Page - 1)
				{
					this.LeftArrow.SetActive(false);
					this.RightArrow.SetActive(true);
					this.RightArrowAnim();
					iTween.Stop(this.LeftArrow);
					this.BossTran.baseClipRegion = new Vector4(389f, -24f, 910f, 178f);
				}
				else if (!this.RightArrow.activeSelf)
				{
					this.RightArrow.SetActive(true);
					this.RightArrowAnim();
				}
			}
			else
			{
				this.LeftArrow.SetActive(false);
				this.RightArrow.SetActive(false);
				iTween.Stop(this.LeftArrow);
				iTween.Stop(this.RightArrow);
				this.BossTran.baseClipRegion = new Vector4(389f, -24f, 910f, 178f);
			}
		}
	}

	/// <summary>
	/// Mirrors Left_Click. It steps CurPage back while it is at least 1, and returning to page 0
	/// restores the left arrow and the 1020 clip width.
	/// </summary>
	public void Right_Click()
	{
		if (this.CurPage >= 1)
		{
			this.CurPage--;
			if (this.Page > 1)
			{
				if (this.CurPage == 0)
				{
					this.RightArrow.SetActive(false);
					this.LeftArrow.SetActive(true);
					iTween.Stop(this.RightArrow);
					this.LeftArrowAnim();
					this.BossTran.baseClipRegion = new Vector4(389f, -24f, 1020f, 178f);
				}
				else if (this.CurPage == this.Page - 1)
				{
					this.LeftArrow.SetActive(false);
					this.RightArrow.SetActive(true);
					this.RightArrowAnim();
					iTween.Stop(this.LeftArrow);
					this.BossTran.baseClipRegion = new Vector4(389f, -24f, 910f, 178f);
				}
				else if (!this.LeftArrow.activeSelf)
				{
					this.LeftArrow.SetActive(true);
					this.LeftArrowAnim();
				}
			}
			else
			{
				this.LeftArrow.SetActive(false);
				this.RightArrow.SetActive(false);
				iTween.Stop(this.LeftArrow);
				iTween.Stop(this.RightArrow);
				this.BossTran.baseClipRegion = new Vector4(389f, -24f, 910f, 178f);
			}
		}
	}

	/// <summary>
	/// Puts the arrow at x -473 and then tweens it to -493 and back in 0.3-second legs. The reset
	/// makes every restart begin from the same point.
	/// </summary>
	public void LeftArrowAnim()
	{
		this.LeftArrow.transform.localPosition = new Vector3(-473f, 0f, 0f);
		iTween.MoveTo(this.LeftArrow, iTween.Hash(new object[]
		{
			"position",
			new Vector3(-493f, 0f, 0f),
			"time",
			0.3f,
			"EaseType",
			iTween.EaseType.linear,
			"loopType",
			iTween.LoopType.pingPong,
			"islocal",
			true
		}));
	}

	/// <summary>
	/// Same motion as LeftArrowAnim, mirrored to move between x 473 and 493.
	/// </summary>
	public void RightArrowAnim()
	{
		this.RightArrow.transform.localPosition = new Vector3(473f, 0f, 0f);
		iTween.MoveTo(this.RightArrow, iTween.Hash(new object[]
		{
			"position",
			new Vector3(493f, 0f, 0f),
			"time",
			0.3f,
			"EaseType",
			iTween.EaseType.linear,
			"loopType",
			iTween.LoopType.pingPong,
			"islocal",
			true
		}));
	}

	/// <summary>
	/// Restores the grid, marker and panel position, clip offset and clip region to the first-page
	/// values. The 1020 width matches what the arrow handlers use for page 0.
	/// </summary>
	private void ReSetDragPanel()
	{
		this.BossItemTran.transform.localPosition = Vector3.zero;
		this.DownSelected.transform.localPosition = Vector3.zero;
		this.BossTran.transform.localPosition = new Vector3(-385f, 25f, 0f);
		this.BossTran.clipOffset = new Vector2(-5f, 0f);
		this.BossTran.baseClipRegion = new Vector4(389f, -24f, 1020f, 178f);
		this.BossTran.clipSoftness = new Vector2(1f, 1f);
	}

	/// <summary>
	/// Resets every pooled drop view to TypeID 0 and hides it. The ids are then split on '_' and
	/// shown.
	/// </summary>
	private void CreatDropItem()
	{
		if (this.SelectedBoss == null)
		{
			return;
		}
		this.Items.Clear();
		foreach (SevenDayItem current in this.ShowItem)
		{
			current.TypeID = 0;
			current.gameObject.SetActive(false);
		}
		if (!string.IsNullOrEmpty(this.SelectedBoss.Drop))
		{
			string[] dropIds = this.SelectedBoss.Drop.Split(new char[]
			{
				'_'
			});
			for (int i = 0; i < dropIds.Length; i++)
			{
				if (!string.IsNullOrEmpty(dropIds[i]))
				{
					// Only indices 0 to 11 are shown, so at most twelve drops appear. Empty
					// entries are skipped but still use up their index.
					if (i > 11)
					{
						break;
					}
					if (this.ShowItem != null && this.ShowItem.Count > i)
					{
						int.TryParse(dropIds[i], out this.ShowItem[i].TypeID);
						base.StartCoroutine(this.RefreshItem(this.ShowItem[i], 0f));
						this.ShowItem[i].gameObject.SetActive(true);
					}
					else
					{
						GameObject itemObj = UnityEngine.Object.Instantiate(this.ItemPrefab);
						itemObj.name = dropIds[i];
						itemObj.transform.parent = this.ItemTran;
						itemObj.transform.localScale = new Vector3(0.791667f, 0.791667f, 1f);
						// Lays items out six per row at 92 by 90 units. For example, index 7 goes
						// to x 92, y -90.
						float x = (i % 6) * 92f;
						float y = -(float)(i / 6) * 90f;
						itemObj.transform.localPosition = new Vector3(x, y, 0f);
						SevenDayItem dropItem = itemObj.GetComponent<SevenDayItem>();
						if (dropItem.ItemBG != null)
						{
							dropItem.ItemBG.gameObject.SetActive(true);
						}
						if (dropItem.UpGradeCount != null)
						{
							dropItem.UpGradeCount.text = string.Empty;
						}
						if (dropItem.Tips != null)
						{
							dropItem.Tips.gameObject.SetActive(false);
						}
						int.TryParse(dropIds[i], out dropItem.TypeID);
						// int.MaxValue is used as the position for these views, and RefreshItem
						// passes it to GetMainCharacterItem.
						dropItem.Pos = int.MaxValue;
						if (dropItem.Num != null)
						{
							dropItem.Num.text = string.Empty;
						}
						dropItem.init(base.gameObject, int.MaxValue);
						base.StartCoroutine(this.RefreshItem(dropItem, 0f));
						this.ShowItem.Add(dropItem);
					}
				}
			}
		}
	}

	/// <summary>
	/// After the wait, if the item's description is not yet in mItemDesp2, it requests it and
	/// retries every 0.5 seconds until the description is present. It then picks a random effect
	/// from 0 to 3, sets the color from the item's quality, turns the effect off when the color is
	/// empty, and loads the icon asynchronously into LoadDone.
	/// </summary>
	private IEnumerator RefreshItem(SevenDayItem dropItem, float waitCount = 0f)
	{
		yield return new WaitForSeconds(waitCount);
		if (dropItem != null)
		{
			lock (Global.mInterClient.mItemDesp2)
			{
				if (!Global.mInterClient.mItemDesp2.ContainsKey(dropItem.TypeID))
				{
					Global.mInterClient.GetItemDesp(dropItem.TypeID, string.Empty);
					base.StartCoroutine(this.RefreshItem(dropItem, 0.5f));
				}
				else
				{
					this.Items.Add(dropItem);
					string iconId = ToolsID2String.tran(Global.mInterClient.mItemDesp2[dropItem.TypeID].mIconID);
					dropItem.ItemEffect.atlas = this.mUIMsgReceive.Res_ItemEffect;
					dropItem.ItemEffect.spriteName = string.Empty;
					dropItem.OpenEffect = true;
					dropItem.StartLoading = true;
					dropItem.mEffectID = UnityEngine.Random.Range(0, 4);
					int quality = Global.mInterClient.mItemDesp2[dropItem.TypeID].mQuality;
					dropItem.EffectColor = EquipUtil.GetEffectColor(quality, ItemUtil.GetMainCharacterItem(dropItem.Pos));
					if (dropItem.EffectColor.Equals(string.Empty))
					{
						dropItem.OpenEffect = false;
					}
					string path = "data/i/" + iconId + ".png";
					LoadParam lp = new LoadParam();
					lp.IconID = iconId;
					lp.ItemTex = dropItem.ItemTex;
					Global.netload.LoadData(path, this.LoadDone, lp, false);
				}
			}
		}
	}

	/// <summary>
	/// Converts the bytes to a texture. If a material for the icon id is cached, it is reused and
	/// the new texture is destroyed; otherwise a new material is created and cached. Null data or a
	/// failed conversion leaves the target texture unchanged.
	/// </summary>
	private void LoadDone(object retValue, object param)
	{
		byte[] data = (byte[])retValue;
		LoadParam loadParam = (LoadParam)param;
		if (data != null)
		{
			Texture2D texture = Global.byte2texture(data);
			if (texture != null)
			{
				if (this.ItemMat.ContainsKey(loadParam.IconID))
				{
					loadParam.ItemTex.material = this.ItemMat[loadParam.IconID];
					UnityEngine.Object.Destroy(texture);
				}
				else
				{
					Material material = new Material(this.Item_Shader);
					material.mainTexture = texture;
					loadParam.ItemTex.material = material;
					this.ItemMat[loadParam.IconID] = material;
				}
				texture = null;
			}
			data = null;
		}
	}

	/// <summary>
	/// Clicking the boss that is already selected does nothing, so no duplicate relive-time request
	/// is sent.
	/// </summary>
	private void Boss_Click(BossItem boss)
	{
		if (this.SelectedBoss == boss)
		{
			return;
		}
		this.SelectedBoss = boss;
		this.DownSelected.SetActive(true);
		this.DownSelected.transform.position = boss.transform.position;
		this.SetShowDate();
	}

	/// <summary>
	/// Views with TypeID 0 (reset or not yet set) are ignored. For others it opens the item tip and
	/// moves the effect onto the clicked item with the same parent, scale and position. The effect
	/// is toggled off and on to restart it, and the repeat is cancelled first so only one timer
	/// runs.
	/// </summary>
	private void Selected_Click(GameObject obj)
	{
		SevenDayItem dropItem = obj.GetComponent<SevenDayItem>();
		if (dropItem != null && dropItem.TypeID != 0)
		{
			this.mUIMsgReceive.itemTipPanel.Init(null, dropItem.TypeID, string.Empty, true, true, -1);
			this.mUIMsgReceive.itemTipPanel.mTargetTip = this.SelectedEffect.gameObject;
			this.SelectedEffect.gameObject.transform.parent = obj.transform.parent;
			this.SelectedEffect.gameObject.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
			this.SelectedEffect.gameObject.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
			this.SelectedEffect.atlas = this.mUIMsgReceive.SelectedEffect;
			this.SelectedEffect.gameObject.SetActive(false);
			this.SelectedEffect.gameObject.SetActive(true);
			base.CancelInvoke("SetSelectedEffect");
			base.InvokeRepeating("SetSelectedEffect", 0f, 0.2f);
		}
	}

	public void PlaySound()
	{
		Global.OpenCloseSound();
	}

	/// <summary>
	/// Carries the icon id and target texture through the asynchronous load to LoadDone.
	/// </summary>
	private class LoadParam
	{
		public string IconID;

		public UITexture ItemTex;
	}

	/// <summary>
	/// One parsed boss entry. Its fields are copied into a BossItem by CreatBossItem.
	/// </summary>
	private struct BossParam
	{
		public string Type;

		public int ID;

		public string Name;

		public string Icon;

		public string Fresh;

		public string Map;

		public string GoPos;

		public string Event;

		public string Level;

		public string Recommend;

		public string Drop;
	}
}
