using UnityEngine;
using System.Collections.Generic;
using InterMsg;

/// <summary>
/// Other players as the hero meets them: the status bar of the player the hero is fighting (name,
/// level, HP, following the hero's attack target), the panel of a player looked at, and the trade
/// invitations waiting for an answer.
/// </summary>
public class OtherPlayerStatus : MonoBehaviour
{
	public GameObject mStatusPanel;
	public UILabel mStatusName;
	public UILabel mStatusLevel;
	public UISlider mStatusHp;
	public GameObject mInfoPanel;
	public UILabel mInfoName;
	public UILabel mInfoLevel;

	List<string> mTradeList = new List<string>();
	uint mStatusId;
	bool mFollow;

	/// <summary>
	/// Opens the panel of the player with that id.
	/// </summary>
	public void loadMsg(uint playerId)
	{
		InterGhost ghost = FindGhost(playerId);
		if (ghost == null)
		{
			return;
		}
		mInfoName.text = ghost.mName;
		mInfoLevel.text = ghost.mLevel.ToString();
		mInfoPanel.SetActive(true);
	}

	static InterGhost FindGhost(uint playerId)
	{
		lock (Global.mInterClient.mMap.mGhosts)
		{
			InterGhost ghost;
			Global.mInterClient.mMap.mGhosts.TryGetValue(playerId.ToString(), out ghost);
			return ghost;
		}
	}

	/// <summary>
	/// Shows or hides the status bar of the hero's attack target; follow keeps it on whatever the
	/// hero attacks next.
	/// </summary>
	public void OpenOtherPlayer(bool open, bool follow)
	{
		mFollow = open && follow;
		mStatusId = 0;
		if (open && DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget != null)
		{
			mStatusId = DisplayMap.mTarget.AttackTarget.mParam;
		}
		mStatusPanel.SetActive(open);
		ShowStatus();
	}

	void Update()
	{
		if (!mStatusPanel.activeSelf)
		{
			return;
		}
		if (mFollow && DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget != null)
		{
			mStatusId = DisplayMap.mTarget.AttackTarget.mParam;
		}
		ShowStatus();
	}

	void ShowStatus()
	{
		InterGhost ghost = mStatusId != 0 ? FindGhost(mStatusId) : null;
		if (ghost == null)
		{
			return;
		}
		mStatusName.text = ghost.mName;
		mStatusLevel.text = ghost.mLevel.ToString();
		mStatusHp.value = ghost.mMaxHp > 0 ? (float)ghost.mHp / ghost.mMaxHp : 0f;
	}

	public void CloseAllPanel()
	{
		mStatusPanel.SetActive(false);
		mInfoPanel.SetActive(false);
		mStatusId = 0;
		mFollow = false;
		mTradeList.Clear();
	}

	/// <summary>
	/// A player asked the hero to trade; the invitation waits until the trade icon is pressed.
	/// </summary>
	public void SaveTransactionLis(string name)
	{
		if (!mTradeList.Contains(name))
		{
			mTradeList.Add(name);
		}
	}

	/// <summary>
	/// Asks the hero about the oldest invitation waiting and sends the answer.
	/// </summary>
	public void ShowConfirmPanel()
	{
		if (mTradeList.Count == 0)
		{
			return;
		}
		string name = mTradeList[0];
		mTradeList.RemoveAt(0);
		Global.uiMsgReceive.confirmWindow.Init(name + " 邀请你交易，是否同意？", delegate(bool ok)
		{
			Global.mInterClient.TradeReply(name, ok ? 1 : 0);
		}, null, "交易");
	}
}
