using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The full-screen window and its manager. A window is opened by name (FullShieldWindowMsg): its
/// content is the view "AfWindow/&lt;tab or window name&gt;", its side menu the menu file
/// "AfMenu/&lt;menu group or window name&gt;" when there is one (for a window opened on a tab, the
/// file of the window's name lists its tabs, shown as the tab row). A side-menu entry or a tab
/// replaces the content; updates call a method, by name, on the content of the open window.
/// Closing sends the window's roll-back message, so the screen the player came from opens again.
/// </summary>
public class AfWindow : MonoBehaviour
{
	public Vector2 size = new Vector2(1000f, 600f);
	public string curMainMenu = string.Empty;
	public string curSubMenu = string.Empty;
	public AfContent afContent;
	public AfMenuController mMenu;
	public AfSubMenu mSubMenu;
	public Transform mCloseButton;

	string mContentName = string.Empty;
	InterSource.Msgparam mRollBack;

	public void Open(FullShieldWindowMsg msg)
	{
		curMainMenu = msg.windowName;
		curSubMenu = msg.tabName ?? string.Empty;
		mRollBack = msg.messageRollBack;
		gameObject.SetActive(true);
		mMenu.gameObject.SetActive(true);
		// the menu's Start makes it the one AfMenuController's static calls reach (Mall.Init uses them
		// before the next frame would start it)
		mMenu.SendMessage("Start");
		mMenu.ShowBg(msg.windowName);
		mMenu.SetTitle(msg.windowName);
		string menuName = msg.menuGroup ?? msg.windowName;
		mSubMenu.Close();
		if (msg.menuGroup == null && curSubMenu.Length > 0)
		{
			// a window opened on a tab: its menu file lists its tabs
			ShowTabs(msg.windowName, curSubMenu);
		}
		else if (Resources.Load("AfMenu/" + menuName, typeof(TextAsset)) != null)
		{
			Menu menu = mMenu.ReadJson(menuName);
			AfMenuItem selected = FindItem(menu, curSubMenu) ?? FindItem(menu, msg.windowName);
			if (selected != null)
			{
				mMenu.Show(menu, selected);
			}
		}
		mMenu.Reshape();
		string content = string.IsNullOrEmpty(curSubMenu) ? msg.windowName : curSubMenu;
		// the shop of an NPC on the map is titled with its name and shows the NPC shop
		Dictionary<object, object> shop = msg.param as Dictionary<object, object>;
		if (shop != null && shop.ContainsKey("srcid") && Resources.Load("AfWindow/" + content, typeof(GameObject)) == null)
		{
			content = "npc商店";
		}
		ShowContent(content, msg.param);
	}

	static AfMenuItem FindItem(Menu menu, string name)
	{
		if (menu == null || menu.menus == null)
		{
			return null;
		}
		foreach (AfMenuItem item in menu.menus)
		{
			if (item.Name == name)
			{
				return item;
			}
		}
		return null;
	}

	void ShowContent(string name, object param)
	{
		GameObject prefab = Resources.Load("AfWindow/" + name, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("no window content AfWindow/" + name);
			afContent.Clear();
			return;
		}
		mContentName = name;
		afContent.Show(prefab, param);
	}

	/// <summary>
	/// A side-menu entry: its content replaces the current one.
	/// </summary>
	public void ClickMenuItem(string name)
	{
		curSubMenu = string.Empty;
		ShowContent(name, null);
	}

	/// <summary>
	/// A tab of the sub menu of root: its content replaces the current one and the tab is lit.
	/// </summary>
	public void ClickSub(string root, string sub)
	{
		curSubMenu = sub;
		ShowContent(sub, null);
		ShowTabs(root, sub);
	}

	/// <summary>
	/// The tab row of root (its menu file), sub lit.
	/// </summary>
	void ShowTabs(string root, string sub)
	{
		Menu tabs = Resources.Load("AfMenu/" + root, typeof(TextAsset)) != null ? mMenu.ReadJson(root) : null;
		if (tabs != null && tabs.menus != null)
		{
			string[] names = new string[tabs.menus.Length];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = tabs.menus[i].Name;
			}
			mSubMenu.Show(names, sub);
			mSubMenu.SetCurMenu(root);
		}
	}

	/// <summary>
	/// True while the window, or the content, of that name is shown.
	/// </summary>
	public bool isOpen(string name)
	{
		return gameObject.activeSelf && afContent.curContent != null && (curMainMenu == name || mContentName == name);
	}

	/// <summary>
	/// Calls the method on the content of the window named in msg, if that window is open.
	/// </summary>
	public void UpdateUI(FullShieldUpdateMsg msg)
	{
		if (isOpen(msg.windowName))
		{
			afContent.curContent.SendMessage(msg.methodName, msg.param, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The pending counts of the side-menu entries changed.
	/// </summary>
	public void UpdateActivitCount()
	{
		if (gameObject.activeSelf)
		{
			mMenu.UpdateActivityMenuCount();
		}
	}

	public Transform GetCloseTransform()
	{
		return mCloseButton;
	}

	public void Close()
	{
		afContent.Clear();
		mSubMenu.Close();
		curMainMenu = string.Empty;
		curSubMenu = string.Empty;
		mContentName = string.Empty;
		gameObject.SetActive(false);
		InterSource.Msgparam rollBack = mRollBack;
		mRollBack = null;
		if (rollBack != null)
		{
			Global.mUIReceive.SendMessage("uiToui", rollBack);
		}
	}
}
