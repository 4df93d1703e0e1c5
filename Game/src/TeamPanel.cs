using UnityEngine;

/// <summary>
/// The content of the team window (组队): the members of the player's team, listed again when the
/// team (setInfoData) or its members' status (setStaData) changes.
/// </summary>
public class TeamPanel : MonoBehaviour
{
	public UILabel mMembersLab;

	void Start()
	{
		setInfoData();
	}

	public void setInfoData()
	{
		mMembersLab.text = XmlDataParse.TeamText();
	}

	public void setStaData()
	{
		setInfoData();
	}
}
