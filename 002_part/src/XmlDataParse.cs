using UnityEngine;
using InterSource;

/// <summary>
/// The game's side of NPCs, tasks and items on the map: the NPC voices, the ring under the
/// selected target, picking up items, item talks, the fly button and the task text (mTaskHtml).
/// Sits on the same object as GameMsgReceive.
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
}
