using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The content of the guild window (公会): the server's guilds, one name a line, listed again when
/// the server's guild list changes.
/// </summary>
public class GuildPanel : MonoBehaviour
{
	public UILabel mGuildsLab;

	void Start()
	{
		SetGuildList(null);
	}

	public void SetGuildList(object param)
	{
		List<string> names = new List<string>(Global.mInterClient.mGuildList.Keys);
		mGuildsLab.text = string.Join("\n", names.ToArray());
	}
}
