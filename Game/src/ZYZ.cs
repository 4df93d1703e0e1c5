using UnityEngine;

/// <summary>
/// The scene's blackboard: the text the server put on it.
/// </summary>
public class ZYZ : MonoBehaviour
{
	public UILabel mContentLab;

	public void setData(string text)
	{
		mContentLab.text = text;
	}
}
