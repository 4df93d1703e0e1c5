using UnityEngine;

/// <summary>
/// Message box made by Global.Alert: shows its text until its button is clicked.
/// </summary>
public class AlertBox : MonoBehaviour
{
	public UILabel mText;

	public void Show(string text)
	{
		mText.text = text;
	}

	void Close()
	{
		Destroy(gameObject);
	}
}
