// Stands in for NGUI's UIWidget: the base of what NGUI draws, with its size, depth, pivot and
// alpha. Nothing is drawn here.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

	[SerializeField]
	protected int mWidth = 100;
	[SerializeField]
	protected int mHeight = 100;
	[SerializeField]
	protected int mDepth;
	[SerializeField]
	protected Pivot mPivot = Pivot.Center;

	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight
	}

	public float alpha = 1f;
	public Color color = Color.white;

	float mAspectRatio = 1f;
	AspectRatioSource mKeepAspectRatio = AspectRatioSource.Free;

	/// <summary>
	/// Set to a side, the widget keeps its present width/height ratio: setting that side sets
	/// the other.
	/// </summary>
	public AspectRatioSource keepAspectRatio
	{
		get { return mKeepAspectRatio; }
		set
		{
			mKeepAspectRatio = value;
			if (value != AspectRatioSource.Free && mHeight > 0)
				mAspectRatio = (float)mWidth / mHeight;
		}
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = value;
			if (mKeepAspectRatio == AspectRatioSource.BasedOnWidth)
				mHeight = Mathf.RoundToInt(mWidth / mAspectRatio);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = value;
			if (mKeepAspectRatio == AspectRatioSource.BasedOnHeight)
				mWidth = Mathf.RoundToInt(mHeight * mAspectRatio);
		}
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	/// <summary>Puts the widget on whole pixels at scale one.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		transform.localScale = Vector3.one;
	}

	/// <summary>When set, ResizeCollider fits the object's box collider to the widget.</summary>
	public bool autoResizeBoxCollider;

	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null)
			box.size = new Vector3(mWidth, mHeight, box.size.z);
	}
}
