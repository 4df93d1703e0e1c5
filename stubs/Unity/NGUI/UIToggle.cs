// Stands in for NGUI's UIToggle: a check box. A click flips value and calls the onChange
// receiver (a method by name on a target object), as NGUI's event delegate would.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value;
	public GameObject eventReceiver;
	public string functionName;

	void OnClick()
	{
		value = !value;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver);
	}

	internal override string Describe()
	{
		return "toggle " + (value ? "on" : "off");
	}
}
