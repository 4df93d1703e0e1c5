using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The server-opening events window: a column of tabs (KaiFuButton), one per event the server
/// lists, of which one is selected; a tab's content comes from the server when it is clicked.
/// </summary>
public class KaiFuHuoDong : MonoBehaviour
{
	public GameObject ButtonPrefab;
	public Transform ButtonParent;
	public float ButtonGap = 70f;

	/// <summary>
	/// Index of the selected tab (tabs count from 1; 0 = none yet).
	/// </summary>
	public int SelectButton = 0;
	public Dictionary<int, KaiFuButton> AllButtons = new Dictionary<int, KaiFuButton>();
	public UILabel mContentLab;

	/// <summary>
	/// The window shows: its tabs are asked for; the reply calls SetButtons.
	/// </summary>
	void Start()
	{
		Global.mInterClient.IconTalk("KaiFu", string.Empty, "GetButtons");
	}

	/// <summary>
	/// A reply ({name, msg}) to a tab's talk: the selected tab's shows as the content.
	/// </summary>
	public void SetContent(Dictionary<object, object> reply)
	{
		KaiFuButton selected;
		if (AllButtons.TryGetValue(SelectButton, out selected) && selected.ButtonName == (string)reply["name"])
		{
			mContentLab.text = (string)reply["msg"];
		}
	}

	/// <summary>
	/// Builds the tabs from "label_window_msg_count" entries joined by '#'; the first tab is
	/// selected and asks the server for its content.
	/// </summary>
	public void SetButtons(string msg)
	{
		foreach (KaiFuButton old in AllButtons.Values)
		{
			Destroy(old.gameObject);
		}
		AllButtons.Clear();
		SelectButton = 0;
		mContentLab.text = string.Empty;
		string[] tabs = msg.Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i <= tabs.Length; i++)
		{
			GameObject go = Instantiate(ButtonPrefab) as GameObject;
			go.transform.parent = ButtonParent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0, -(i - 1) * ButtonGap, 0);
			go.SetActive(true);
			KaiFuButton button = go.GetComponent<KaiFuButton>();
			button.mTarget = this;
			AllButtons[i] = button;
		}
		for (int i = 1; i <= tabs.Length; i++)
		{
			AllButtons[i].SetButton(i, tabs[i - 1]);
		}
	}
}
