using UnityEngine;

/// <summary>
/// The body of the full-screen window: holds the one content shown (curContent) and replaces it.
/// </summary>
public class AfContent : MonoBehaviour
{
	public GameObject curContent;

	/// <summary>
	/// Shows a new content made from prefab and hands it the window's data: its CustomBehavior's
	/// Init runs at once, before the content's Start.
	/// </summary>
	public void Show(GameObject prefab, object param)
	{
		Clear();
		curContent = Instantiate(prefab) as GameObject;
		curContent.transform.parent = transform;
		curContent.transform.localScale = Vector3.one;
		curContent.transform.localPosition = Vector3.zero;
		CustomBehavior behavior = curContent.GetComponent<CustomBehavior>();
		if (behavior != null)
		{
			behavior.Init(param);
		}
	}

	public void Clear()
	{
		if (curContent != null)
		{
			Destroy(curContent);
			curContent = null;
		}
	}
}
