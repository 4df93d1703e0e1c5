using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The select-server panel: an entry for each game server of the list; choosing one shows it on
/// the login screen, whose start button then connects to it.
/// </summary>
public class SelectServerPanel : MonoBehaviour
{
	public UIGrid mGrid;
	// the entry copied for each server (a label and its button)
	public GameObject mItem;

	List<ServerData> mServers;
	List<GameObject> mItems = new List<GameObject>();

	void Start()
	{
		mServers = Global.uiMsgReceive._LoginController.GetServerList();
		for (int i = 0; i < mServers.Count; i++)
		{
			GameObject item = Instantiate(mItem) as GameObject;
			item.name = "Server" + i;
			item.GetComponent<UILabel>().text = mServers[i].mName;
			item.SetActive(true);
			mGrid.AddChild(item.transform);
			mItems.Add(item);
		}
	}

	void OnServerClick(GameObject item)
	{
		UIMsgReceive ui = Global.uiMsgReceive;
		ui.uiToui(new InterSource.Msgparam(UIMsgEumn.Open_ServerList, mServers[mItems.IndexOf(item)]));
		ui.uiToui(new InterSource.Msgparam(UIMsgEumn.Close_SelectServerPanel, null));
	}
}
