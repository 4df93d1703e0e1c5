using UnityEngine;
using System.Collections.Generic;
using InterMsg;
using InterSource;

/// <summary>
/// The game's side of NPCs, tasks and items on the map: the NPC voices, the ring under the
/// selected target, picking up items, NPC and item talks and the "event:" links of their
/// dialogs, the fly button and the tasks (mTaskHtml is the text of the latest). Sits on the same
/// object as GameMsgReceive.
/// </summary>
public class XmlDataParse : MonoBehaviour
{
	public static XmlDataParse mInstance;
	public static bool mIsFirstOpenTask = true;
	public static bool mIsGetTask;
	public static bool PointerStatus;
	public static bool BeginPickUp;

	public GameObject mNpcTalkSound;
	public GameObject mFlyButton;
	public GameObject TargetRingObj;
	public string mTaskHtml = string.Empty;
	public string mDialogHtml = string.Empty;
	public string mTalkNPCName = string.Empty;
	public int mItemTalkID;
	public int mItemTalkSeed;
	public uint mTalkNpcID;
	public bool mIsSell;
	public int mFlyButtonState;

	/// <summary>
	/// The tabs of the task and team list: "an1" the shown one, "an2" the other.
	/// </summary>
	public UISprite TaskButtonBG;
	public UISprite TeamButtonBG;
	/// <summary>
	/// The team tab's list: a line for each member with its status.
	/// </summary>
	public UILabel TeamListLab;
	public TaskLabelData taskLabelData = new TaskLabelData();

	/// <summary>
	/// The animation on the liveness (daily activity) button, shown once the new player's tips end.
	/// </summary>
	public GameObject LivenessAnim;

	/// <summary>
	/// The short text of each task, by task id.
	/// </summary>
	Dictionary<int, string> mTasks = new Dictionary<int, string>();

	void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// Plays the voice of an NPC, Resources "Audio/&lt;name&gt;", when it has one.
	/// </summary>
	public void PlayNpcSound(string name, Vector3 position)
	{
		if (mNpcTalkSound == null)
		{
			return;
		}
		AudioClip clip = Resources.Load("Audio/" + name, typeof(AudioClip)) as AudioClip;
		AudioSource source = mNpcTalkSound.GetComponent<AudioSource>();
		if (clip == null || source == null)
		{
			return;
		}
		mNpcTalkSound.transform.position = position;
		source.clip = clip;
		source.Play();
	}

	/// <summary>
	/// Hides the target ring; with clearTarget the hero lets go of its target too.
	/// </summary>
	public void ClearTargetSelect(bool clearTarget)
	{
		ShowTargetRingObj(true);
		if (clearTarget && DisplayMap.mTarget != null)
		{
			DisplayMap.mTarget.AttackTarget = null;
		}
	}

	public void AddTargetRing()
	{
		TargetRingObj = new GameObject("TargetRing");
		TargetRingObj.AddComponent<tk2dSprite>().SetSprite("ring");
		TargetRingObj.SetActive(false);
	}

	/// <summary>
	/// Puts the ring under the hero's target, or hides it.
	/// </summary>
	public void ShowTargetRingObj(bool hide)
	{
		if (TargetRingObj == null)
		{
			return;
		}
		DisplayPixesObject target = DisplayMap.mTarget != null ? DisplayMap.mTarget.AttackTarget : null;
		if (hide || target == null)
		{
			TargetRingObj.transform.parent = transform;
			TargetRingObj.SetActive(false);
			return;
		}
		TargetRingObj.transform.parent = target.transform;
		TargetRingObj.transform.localPosition = new Vector3(0, 0, 0.5f);
		TargetRingObj.SetActive(true);
	}

	/// <summary>
	/// Picks up the items lying on a cell.
	/// </summary>
	public void TryPickupItem(int x, int y)
	{
		if (DisplayMap.mLayerMid == null || Global.mInterClient == null)
		{
			return;
		}
		foreach (DisplayPixesObject obj in DisplayMap.mLayerMid.Objects())
		{
			if (obj.mObjectType == 503 && obj.mLogicPositionX == x && obj.mLogicPositionY == y)
			{
				Global.mInterClient.PickUp(obj.mParam);
				DisplayMap.mPickUpItemID = obj.mParam;
			}
		}
	}

	/// <summary>
	/// An item talks: its text opens in the dialog panel, and the item and seed are kept for the
	/// answer.
	/// </summary>
	public void ShowItemTask(string msg, int itemId, int seed)
	{
		mDialogHtml = msg;
		mItemTalkID = itemId;
		mItemTalkSeed = seed;
		Msgparam param = new Msgparam();
		param.msgType = UIMsgEumn.Open_DialogPanel;
		param.param = msg;
		Global.uiMsgReceive.uiToui(param);
	}

	public void HideFlyButton()
	{
		mFlyButtonState = 0;
		if (mFlyButton != null)
		{
			mFlyButton.SetActive(false);
		}
	}

	/// <summary>
	/// The target a task text names: the text of its first link ("&lt;a ...&gt;name&lt;/a&gt;"), or
	/// empty.
	/// </summary>
	public string FindTaskTargetName(string html)
	{
		if (string.IsNullOrEmpty(html))
		{
			return string.Empty;
		}
		int open = html.IndexOf("<a");
		int start = open < 0 ? -1 : html.IndexOf('>', open);
		int end = start < 0 ? -1 : html.IndexOf("</a>", start);
		if (end < 0)
		{
			return string.Empty;
		}
		return html.Substring(start + 1, end - start - 1);
	}

	/// <summary>
	/// An NPC talks: its text opens in the dialog panel, and the NPC is kept for the answer.
	/// </summary>
	public void GetTalkData(string title, string msg, uint npcId)
	{
		mTalkNPCName = title;
		mDialogHtml = msg;
		mTalkNpcID = npcId;
		Msgparam param = new Msgparam();
		param.msgType = UIMsgEumn.Open_DialogPanel;
		param.param = msg;
		Global.uiMsgReceive.uiToui(param);
	}

	/// <summary>
	/// Answers a dialog through one of its links: "event:&lt;answer&gt;" tells the answer (with
	/// extra after it) to the NPC talked with, or to the item for an "itemtalk" answer or one with a
	/// seed; closeDialog closes the dialog panel. Other links carry no answer. The answer "sell"
	/// sets the sell mode (mIsSell), any other clears it.
	/// </summary>
	public void ParseLinkText(string link, string extra, bool closeDialog = false, int seed = 0)
	{
		if (closeDialog)
		{
			Msgparam close = new Msgparam();
			close.msgType = UIMsgEumn.Close_DialogPanel;
			Global.uiMsgReceive.uiToui(close);
		}
		if (string.IsNullOrEmpty(link) || !link.StartsWith("event:"))
		{
			return;
		}
		string answer = link.Substring("event:".Length) + extra;
		// the sell answer: the NPC's shop that comes back opens as the sell window
		mIsSell = answer == "sell";
		if (answer.StartsWith("itemtalk") || seed != 0)
		{
			Global.mInterClient.NpcTalk(mItemTalkID, answer);
		}
		else
		{
			Global.mInterClient.NpcTalk((int)mTalkNpcID, answer);
		}
	}

	/// <summary>
	/// A task is added or changes: its text becomes the latest task text.
	/// </summary>
	public void GetTaskData(string shortDesp, string name, int taskId, int state, int param1, int param2, int param3, int param4)
	{
		mTasks[taskId] = shortDesp;
		mTaskHtml = shortDesp;
		UpdateTaskData();
	}

	/// <summary>
	/// The latest task text again, from the tasks held (empty when there are none).
	/// </summary>
	public void UpdateTaskData()
	{
		if (!mTasks.ContainsValue(mTaskHtml))
		{
			mTaskHtml = string.Empty;
			foreach (string text in mTasks.Values)
			{
				mTaskHtml = text;
			}
		}
	}

	/// <summary>
	/// Shows the task tab of the task and team list.
	/// </summary>
	public void TaskButtonClick()
	{
		if (TaskButtonBG != null)
		{
			TaskButtonBG.spriteName = "an1";
		}
		if (TeamButtonBG != null)
		{
			TeamButtonBG.spriteName = "an2";
		}
		if (TeamListLab != null)
		{
			TeamListLab.gameObject.SetActive(false);
		}
		UpdateTaskData();
	}

	/// <summary>
	/// Shows the team tab of the task and team list.
	/// </summary>
	public void TeamButtonClick()
	{
		if (TaskButtonBG != null)
		{
			TaskButtonBG.spriteName = "an2";
		}
		if (TeamButtonBG != null)
		{
			TeamButtonBG.spriteName = "an1";
		}
		if (TeamListLab != null)
		{
			TeamListLab.gameObject.SetActive(true);
		}
		GetTeamData();
	}

	/// <summary>
	/// The team's members changed: the team tab lists them again.
	/// </summary>
	public void GetTeamInfo()
	{
		GetTeamData();
	}

	/// <summary>
	/// The team tab lists the members of the player's team, the leader marked, each with its level
	/// and HP, or offline; without a team it says so.
	/// </summary>
	public void GetTeamData()
	{
		if (TeamListLab != null)
		{
			TeamListLab.text = TeamText();
		}
	}

	/// <summary>
	/// The members of the player's team, one a line, or "没有队伍".
	/// </summary>
	public static string TeamText()
	{
		InterCharacter hero = Global.mInterClient.mMainCharacter;
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		lock (hero.mTeamMembers)
		{
			foreach (Dictionary<object, object> member in hero.mTeamMembers)
			{
				string name = (string)member["name"];
				text.Append(name == hero.mTeamLeader ? "[队长]" : string.Empty).Append(name);
				text.Append(" Lv.").Append((int)member["level"]);
				if ((int)member["online"] == 1)
				{
					text.Append(" ").Append((int)member["hp"]).Append("/").Append((int)member["maxhp"]);
				}
				else
				{
					text.Append(" 离线");
				}
				text.Append("\n");
			}
		}
		return text.Length > 0 ? text.ToString().TrimEnd('\n') : "没有队伍";
	}

	/// <summary>
	/// Leads a new player to the latest task: its target becomes the one to find and the task tab
	/// shows.
	/// </summary>
	public void GuideTask()
	{
		DisplayMap.mIsDoTask = true;
		DisplayMap.mLastFindTargetName = FindTaskTargetName(mTaskHtml);
		TaskButtonClick();
	}

	public void doAddLivenessAnim()
	{
		if (LivenessAnim != null)
		{
			LivenessAnim.SetActive(true);
		}
	}

	/// <summary>
	/// The hero blinks away to another place: it stops and stays WINKING until the server puts it
	/// down again.
	/// </summary>
	public void PlayFlyEffect()
	{
		if (DisplayMap.mTarget == null)
		{
			return;
		}
		DisplayMap.mTarget.StopMove();
		DisplayMap.mTarget.mState = (int)Motion.STATE.WINKING;
	}

	/// <summary>
	/// The tip of an item, found by its name.
	/// </summary>
	public void ShowItemTips(string itemName)
	{
		lock (Global.mInterClient.mItemDesp2)
		{
			foreach (InterItemDef def in Global.mInterClient.mItemDesp2.Values)
			{
				if (def.mName == itemName)
				{
					Global.uiMsgReceive.itemTipPanel.Init(null, def.mTypeID, string.Empty, false, true);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Forgets the session: tasks, talks, the sell mode, the fly button and the target ring.
	/// </summary>
	public void CleanData()
	{
		mTasks.Clear();
		mTaskHtml = string.Empty;
		mDialogHtml = string.Empty;
		mTalkNPCName = string.Empty;
		mTalkNpcID = 0;
		mIsSell = false;
		HideFlyButton();
		ShowTargetRingObj(true);
	}
}
