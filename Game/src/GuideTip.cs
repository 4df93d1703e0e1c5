using UnityEngine;

/// <summary>
/// The beginner's guide: a frame ("kuang" square, "yuan" round) put over the control the player
/// should press, an arrow pointing at it and a hint. A press on the frame sends the step's
/// method, with its param, to the receiver, which goes on to the next step.
/// </summary>
public class GuideTip : MonoBehaviour
{
	public UISprite mFrame;
	public UISprite mArrow;
	public UILabel mTextLabel;
	/// <summary>Darkens the rest of the screen while a step is shown.</summary>
	public GameObject mMask;
	public XmlDataParse _XmlDataParse;

	GameObject mReceiver;
	string mMethod;
	object mParam;

	/// <summary>
	/// arrowDir: 1 up, 2 right, 3 down, 4 left of the frame, arrowOffset pixels further out;
	/// depth: the depth the frame is drawn at; noMask leaves the rest of the screen usable.
	/// </summary>
	public void ShowGuide(Transform target, string frame, int width, int height, int arrowDir, GameObject receiver, string method, object param, string text, int depth, int arrowOffset = 0, bool noMask = false)
	{
		transform.parent = target;
		transform.localPosition = Vector3.zero;
		mFrame.spriteName = frame;
		mFrame.width = width;
		mFrame.height = height;
		mFrame.depth = depth;
		mArrow.depth = depth + 1;
		mTextLabel.depth = depth + 1;
		float dx = width / 2 + mArrow.width / 2 + arrowOffset;
		float dy = height / 2 + mArrow.height / 2 + arrowOffset;
		switch (arrowDir)
		{
			case 1:
				mArrow.transform.localPosition = new Vector3(0f, dy, 0f);
				break;
			case 2:
				mArrow.transform.localPosition = new Vector3(dx, 0f, 0f);
				break;
			case 3:
				mArrow.transform.localPosition = new Vector3(0f, -dy, 0f);
				break;
			default:
				mArrow.transform.localPosition = new Vector3(-dx, 0f, 0f);
				break;
		}
		mTextLabel.text = text;
		mTextLabel.transform.localPosition = new Vector3(mArrow.transform.localPosition.x * 2f, mArrow.transform.localPosition.y * 2f, 0f);
		mMask.SetActive(!noMask);
		mReceiver = receiver;
		mMethod = method;
		mParam = param;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Wired to the frame's click.
	/// </summary>
	public void FrameClick()
	{
		GameObject receiver = mReceiver;
		mReceiver = null;
		if (receiver != null)
		{
			receiver.SendMessage(mMethod, mParam);
		}
	}

	/// <summary>
	/// Hides the guide; over, the guide is finished and the panel is destroyed, so the next
	/// guide makes a new one.
	/// </summary>
	public void CloseGuide(bool over = false)
	{
		mReceiver = null;
		gameObject.SetActive(false);
		if (over)
		{
			if (Global.uiMsgReceive.GuidePanel == this)
			{
				Global.uiMsgReceive.GuidePanel = null;
			}
			Destroy(gameObject);
		}
	}
}
