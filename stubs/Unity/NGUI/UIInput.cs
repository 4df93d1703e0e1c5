// Stands in for NGUI's UIInput: a text field; typing sets value, which its label (if any) shows.
// The screen shows the value.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField]
	string mValue = string.Empty;

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			if (label != null)
				label.text = value;
		}
	}

	internal override string Describe()
	{
		return "input \"" + mValue + "\"";
	}

	/// <summary>The label that shows the text typed.</summary>
	public UILabel label;
}
