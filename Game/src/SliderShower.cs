using UnityEngine;

/// <summary>
/// The cool-down of a button (the sort button of the bag, a slot of the shortcut wheel): Restart
/// darkens it with a fill that empties over mTime seconds, and the button takes no clicks until
/// then.
/// </summary>
public class SliderShower : MonoBehaviour
{
	public UISlider mSlider;
	public float mTime = 5f;

	float mLeft;

	public void Restart()
	{
		mLeft = mTime;
		Show();
	}

	void Update()
	{
		if (mLeft <= 0f)
		{
			return;
		}
		mLeft -= Time.deltaTime;
		Show();
	}

	void Show()
	{
		bool cooling = mLeft > 0f;
		mSlider.gameObject.SetActive(cooling);
		mSlider.value = cooling ? mLeft / mTime : 0f;
		GetComponent<Collider>().enabled = !cooling;
	}
}
