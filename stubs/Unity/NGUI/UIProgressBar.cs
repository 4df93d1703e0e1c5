// Stands in for NGUI's UIProgressBar: a value from 0 to 1 shown by a foreground widget. The
// base of UISlider and UIScrollBar.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;

	[SerializeField]
	protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
