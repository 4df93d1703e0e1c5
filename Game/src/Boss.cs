using AFEngine;
using InterMsg;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class Boss : CustomBehavior
{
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

	public List<BossItem> ShowBossItem = new List<BossItem>();

	public List<SevenDayItem> ShowItem = new List<SevenDayItem>();

	public UITexture mBossTexture;

	public UILabel mBossName;

	public UILabel mBossMap;

	public UILabel mBossTime;

	public UILabel mRecommendLevel;

	public UILabel mCount;

	public int mBossNum;

	public int Page;

	public int CurPage;

	private UIGrid BossGrid;

	public BossItem SelectedBoss;

	private int mTime;

	public UIMsgReceive mUIMsgReceive;

	private XmlDataParse _xmlDataParse;

	private int SelectedState = 1;

	private List<Boss.BossParam> mBossItem = new List<Boss.BossParam>();

	private List<SevenDayItem> Items = new List<SevenDayItem>();

	private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();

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

	private void Awake()
	{
		this.mBossTexture.transform.localPosition = new Vector3(0f, 40f, 0f);
		this._xmlDataParse = GameObject.Find("Game").GetComponent<XmlDataParse>();
		this.mUIMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();
		this.BossGrid = this.BossItemTran.GetComponent<UIGrid>();
		this.LeftArrow.SetActive(false);
		this.RightArrow.SetActive(false);
	}

	private void Start()
	{
		this.SelectedEffect.gameObject.SetActive(false);
		this.mUIMsgReceive.JiaZai.SetActive(true);
		base.StartCoroutine("GetVersion");
	}

	private void SetSelectedEffect()
	{
		this.SelectedState++;
		if (this.SelectedState > 4)
		{
			this.SelectedState = 1;
		}
		this.SelectedEffect.spriteName = "000" + this.SelectedState.ToString();
	}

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

	private void ChangePanel()
	{
		string text = this.mType;
		switch (text)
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
		base.CancelInvoke("ShowBossTime");
		this.mBossTime.text = string.Empty;
		this.CreatBossItem();
	}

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
				string text = string.Empty;
				string targetName = string.Empty;
				int x = 0;
				int y = 0;
				if (this.SelectedBoss.GoPos.Split(new char[]
				{
					'_'
				}).Length > 0)
				{
					text = this.SelectedBoss.GoPos.Split(new char[]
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
				DisplayMap.mLastFindMap = text;
				DisplayMap.mLastFindMapX = x;
				DisplayMap.mLastFindMapY = y;
				DisplayMap.mLastFindTargetName = targetName;
				DisplayMap.mWalk = 1;
				this.mUIMsgReceive._xmlDataParse.mFlyButtonState = 1;
				DisplayMap.CrossAutoFindRoad(text, x, y, targetName, 1, true);
			}
		}
	}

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
		base.CancelInvoke("ShowBossTime");
		this.mCount.text = string.Empty;
		this.mCount.transform.parent.gameObject.SetActive(false);
		Global.mInterClient.IconTalk("BossReliveTime", string.Empty, this.GetMsgID());
		this.mBossTexture.mainTexture = Global.TextAssetToTexture("BossTexture/" + this.SelectedBoss.Icon);
		this.mBossTexture.MakePixelPerfect();
		this.mBossTexture.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		this.CreatDropItem();
	}

	private string GetMsgID()
	{
		int num = 0;
		if (this.SelectedBoss != null)
		{
			string type = this.SelectedBoss.Type;
			switch (type)
			{
			case "精英":
				num = 100 + this.SelectedBoss.ID + 1;
				break;

			case "世界":
				num = 200 + this.SelectedBoss.ID + 1;
				break;

			case "VIP":
				num = 300 + this.SelectedBoss.ID + 1;
				break;

			case "封印":
				num = 400 + this.SelectedBoss.ID + 1;
				break;

			case "个人":
				num = 500 + this.SelectedBoss.ID + 1;
				break;
			}
		}
		return num.ToString();
	}

	private void LoadBossUpdateTime(object date)
	{
	}

	private void SetBossUpdateTime(object msg)
	{
		if (this.SelectedBoss == null)
		{
			return;
		}
		string[] array = ((string)msg).Split(new char[]
		{
			'_'
		});
		if (array.Length > 0)
		{
			int num = 0;
			if (int.TryParse(array[0], out num))
			{
				int num2 = 0;
				string type = this.SelectedBoss.Type;
				switch (type)
				{
				case "精英":
					num2 = 100 + this.SelectedBoss.ID + 1;
					break;

				case "世界":
					num2 = 200 + this.SelectedBoss.ID + 1;
					break;

				case "VIP":
					num2 = 300 + this.SelectedBoss.ID + 1;
					break;

				case "封印":
					num2 = 400 + this.SelectedBoss.ID + 1;
					break;

				case "个人":
					num2 = 500 + this.SelectedBoss.ID + 1;
					break;
				}
				if (num2 != num)
				{
					return;
				}
				if (array.Length > 2)
				{
					string text = array[1];
					string text2 = array[2];
					if (string.IsNullOrEmpty(this.SelectedBoss.Fresh))
					{
						string text3 = text;
						if (text3 != null)
						{
							if (!(text3 == "0"))
							{
								if (text3 == "1")
								{
									this.mTime = 0;
									int.TryParse(text2, out this.mTime);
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
					if (string.IsNullOrEmpty(this.SelectedBoss.Recommend))
					{
						this.mRecommendLevel.text = text2;
					}
					if (num > 500 && num < 601)
					{
						this.mCount.text = text + " / " + text2;
						this.mCount.transform.parent.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	private void ShowBossTime()
	{
		this.mTime--;
		if (this.mTime > 0)
		{
			int num = this.mTime / 3600;
			int num2 = this.mTime - num * 3600;
			int num3 = num2 / 60;
			int num4 = num2 - num3 * 60;
			string text;
			if (num < 10)
			{
				text = "0" + num.ToString();
			}
			else
			{
				text = num.ToString();
			}
			string text2;
			if (num3 < 10)
			{
				text2 = "0" + num3.ToString();
			}
			else
			{
				text2 = num3.ToString();
			}
			string text3;
			if (num4 < 10)
			{
				text3 = "0" + num4.ToString();
			}
			else
			{
				text3 = num4.ToString();
			}
			this.mBossTime.text = string.Concat(new string[]
			{
				text,
				":",
				text2,
				":",
				text3
			});
		}
		else
		{
			this.mTime = 0;
			this.mBossTime.text = "已刷新";
			base.CancelInvoke("ShowBossTime");
		}
	}

	private IEnumerator GetVersion()
	{
		WWW Ver = new WWW(InterSource.StaticData.MAINURL + "data/xml/BossXml/version.inf");
		yield return Ver;
		if (Ver.error == null)
		{
			int newVersion = 0;
			if (int.TryParse(Ver.text, out newVersion))
			{
				int oldVersion = 0;
				oldVersion = PlayerPrefs.GetInt("BossVersion", 8);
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
		string text = InterSource.StaticData.SavePath + "/cache1/data/xml/BossXml/boss.xml";
		if (System.IO.File.Exists(text))
		{
			text = "file://" + text;
		}
		else
		{
			text = Global.ASSERT_PATH + text.Substring(text.LastIndexOf("BossXml/"));
		}
		base.StartCoroutine(this.loadBossXml(text));
	}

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
				this.mBossItem.Clear();
				foreach (XmlNode node in nodeList)
				{
					if (node.Name == "boss")
					{
						XmlNode xn = node;
						Boss.BossParam item = new Boss.BossParam();
						foreach (XmlNode xmlNode in xn.ChildNodes)
						{
							switch (xmlNode.Name)
							{
							case "id":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									int.TryParse(xmlNode.InnerText, out item.ID);
								}
								break;

							case "type":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Type = xmlNode.InnerText;
								}
								break;

							case "name":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Name = xmlNode.InnerText;
								}
								break;

							case "iconname":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Icon = xmlNode.InnerText;
								}
								break;

							case "fresh":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Fresh = xmlNode.InnerText;
								}
								break;

							case "map":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Map = xmlNode.InnerText;
								}
								break;

							case "gopos":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.GoPos = xmlNode.InnerText;
								}
								break;

							case "event":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Event = xmlNode.InnerText;
								}
								break;

							case "level":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Level = xmlNode.InnerText;
								}
								break;

							case "recommend":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Recommend = xmlNode.InnerText;
								}
								break;

							case "drop":
								if (!string.IsNullOrEmpty(xmlNode.InnerText))
								{
									item.Drop = xmlNode.InnerText;
								}
								break;
							}
						}
						this.mBossItem.Add(item);
					}
				}
				this.ChangePanel();
			}
		}
	}

	private void CreatBossItem()
	{
		foreach (BossItem current in this.ShowBossItem)
		{
			current.gameObject.SetActive(false);
		}
		bool flag = true;
		this.mBossNum = 0;
		for (int i = 0; i < this.mBossItem.Count; i++)
		{
			if (this.mBossItem[i].Type == this.mType)
			{
				if (this.ShowBossItem != null && this.ShowBossItem.Count > i)
				{
					this.ShowBossItem[i].Type = this.mBossItem[i].Type;
					this.ShowBossItem[i].ID = this.mBossItem[i].ID;
					this.ShowBossItem[i].Name = this.mBossItem[i].Name;
					this.ShowBossItem[i].Icon = this.mBossItem[i].Icon;
					this.ShowBossItem[i].Fresh = this.mBossItem[i].Fresh;
					this.ShowBossItem[i].Map = this.mBossItem[i].Map;
					this.ShowBossItem[i].GoPos = this.mBossItem[i].GoPos;
					this.ShowBossItem[i].Event = this.mBossItem[i].Event;
					this.ShowBossItem[i].Level = this.mBossItem[i].Level;
					this.ShowBossItem[i].Recommend = this.mBossItem[i].Recommend;
					this.ShowBossItem[i].Drop = this.mBossItem[i].Drop;
					this.ShowBossItem[i].SetDate();
					this.ShowBossItem[i].gameObject.SetActive(true);
					this.mBossNum++;
					if (flag)
					{
						this.SelectedBoss = this.ShowBossItem[i];
					}
				}
				else
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(this.BossItemPrefab) as GameObject;
					gameObject.name = this.mBossItem[i].ID.ToString();
					gameObject.transform.parent = this.BossItemTran.transform;
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localPosition = Vector3.zero;
					BossItem component = gameObject.GetComponent<BossItem>();
					component.mTarget = base.gameObject;
					component.Type = this.mBossItem[i].Type;
					component.ID = this.mBossItem[i].ID;
					component.Name = this.mBossItem[i].Name;
					component.Icon = this.mBossItem[i].Icon;
					component.Fresh = this.mBossItem[i].Fresh;
					component.Map = this.mBossItem[i].Map;
					component.GoPos = this.mBossItem[i].GoPos;
					component.Event = this.mBossItem[i].Event;
					component.Level = this.mBossItem[i].Level;
					component.Recommend = this.mBossItem[i].Recommend;
					component.Drop = this.mBossItem[i].Drop;
					component.SetDate();
					component.mBossDrag.mBOSS = this;
					this.ShowBossItem.Add(component);
					this.mBossNum++;
					if (flag)
					{
						this.SelectedBoss = component;
					}
				}
				if (flag)
				{
					this.SetShowDate();
					this.DownSelected.SetActive(true);
					this.DownSelected.transform.position = this.SelectedBoss.transform.position;
					flag = false;
				}
			}
		}
		this.BossGrid.cellWidth = 130f;
		this.BossGrid.Reposition();
		this.ReSetDragPanel();
		if (this.mBossNum % 7 == 0)
		{
			this.Page = this.mBossNum / 7;
		}
		else
		{
			this.Page = this.mBossNum / 7 + 1;
		}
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

	private void ReSetDragPanel()
	{
		Transform transform = this.DownSelected.transform;
		Vector3 localPosition = Vector3.zero;
		this.BossItemTran.transform.localPosition = localPosition;
		transform.localPosition = localPosition;
		this.BossTran.transform.localPosition = new Vector3(-385f, 25f, 0f);
		this.BossTran.clipOffset = new Vector2(-5f, 0f);
		this.BossTran.baseClipRegion = new Vector4(389f, -24f, 1020f, 178f);
		this.BossTran.clipSoftness = new Vector2(1f, 1f);
	}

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
			string[] array = this.SelectedBoss.Drop.Split(new char[]
			{
				'_'
			});
			for (int i = 0; i < array.Length; i++)
			{
				if (!string.IsNullOrEmpty(array[i]))
				{
					if (i > 11)
					{
						break;
					}
					if (this.ShowItem != null && this.ShowItem.Count > i)
					{
						int.TryParse(array[i], out this.ShowItem[i].TypeID);
						base.StartCoroutine(this.RefreshItem(this.ShowItem[i], 0f));
						this.ShowItem[i].gameObject.SetActive(true);
					}
					else
					{
						GameObject gameObject = UnityEngine.Object.Instantiate(this.ItemPrefab) as GameObject;
						gameObject.name = array[i];
						gameObject.transform.parent = this.ItemTran;
						gameObject.transform.localScale = new Vector3(0.791667f, 0.791667f, 1f);
						float x = 0f;
						float y = 0f;
						x = (float)(i % 6) * 92f;
						y = -(float)(i / 6) * 90f;
						gameObject.transform.localPosition = new Vector3(x, y, 0f);
						SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
						if (component.ItemBG != null)
						{
							component.ItemBG.gameObject.SetActive(true);
						}
						if (component.UpGradeCount != null)
						{
							component.UpGradeCount.text = string.Empty;
						}
						if (component.Tips != null)
						{
							component.Tips.gameObject.SetActive(false);
						}
						int.TryParse(array[i], out component.TypeID);
						component.Pos = 2147483647;
						if (component.Num != null)
						{
							component.Num.text = string.Empty;
						}
						component.init(base.gameObject, 2147483647);
						base.StartCoroutine(this.RefreshItem(component, 0f));
						this.ShowItem.Add(component);
					}
				}
			}
		}
	}

	private IEnumerator RefreshItem(SevenDayItem mItem, float waitCount = 0f)
	{
		yield return new WaitForSeconds(waitCount);
		if (mItem != null)
		{
			lock (Global.mInterClient.mItemDesp2)
			{
				if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
				{
					Global.mInterClient.GetItemDesp(mItem.TypeID, string.Empty);
					base.StartCoroutine(this.RefreshItem(mItem, 0.5f));
				}
				else
				{
					this.Items.Add(mItem);
					string item = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);
					mItem.ItemEffect.atlas = this.mUIMsgReceive.Res_ItemEffect;
					mItem.ItemEffect.spriteName = string.Empty;
					mItem.OpenEffect = true;
					mItem.StartLoading = true;
					mItem.mEffectID = UnityEngine.Random.Range(0, 4);
					int mQuality = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;
					mItem.EffectColor = EquipUtil.GetEffectColor(mQuality, ItemUtil.GetMainCharacterItem(mItem.Pos));
					if (mItem.EffectColor.Equals(string.Empty))
					{
						mItem.OpenEffect = false;
					}
					string path = "data/i/" + item + ".png";
					Boss.LoadParam lp = new Boss.LoadParam();
					lp.IconID = item;
					lp.ItemTex = mItem.ItemTex;
					Global.netload.LoadData(path, new LoadCallback(this.LoadDone), lp, false);
				}
			}
		}
	}

	private void LoadDone(object retValue, object param)
	{
		byte[] array = (byte[])retValue;
		Boss.LoadParam loadParam = (Boss.LoadParam)param;
		if (array != null)
		{
			Texture2D texture2D = Global.byte2texture(array);
			if (texture2D != null)
			{
				if (this.ItemMat.ContainsKey(loadParam.IconID))
				{
					loadParam.ItemTex.material = this.ItemMat[loadParam.IconID];
					UnityEngine.Object.Destroy(texture2D);
				}
				else
				{
					Material material = new Material(this.Item_Shader);
					material.mainTexture = texture2D;
					loadParam.ItemTex.material = material;
					this.ItemMat[loadParam.IconID] = material;
				}
				texture2D = null;
			}
			array = null;
		}
	}

	private void Boss_Click(BossItem mBoss)
	{
		if (this.SelectedBoss == mBoss)
		{
			return;
		}
		this.SelectedBoss = mBoss;
		this.DownSelected.SetActive(true);
		this.DownSelected.transform.position = mBoss.transform.position;
		this.SetShowDate();
	}

	private void Selected_Click(GameObject obj)
	{
		SevenDayItem component = obj.GetComponent<SevenDayItem>();
		if (component != null && component.TypeID != 0)
		{
			this.mUIMsgReceive.itemTipPanel.Init(null, component.TypeID, string.Empty, true, true, -1);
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

	private class LoadParam
	{
		public string IconID;

		public UITexture ItemTex;
	}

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
