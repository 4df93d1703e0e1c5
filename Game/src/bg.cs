/*
 * Lays out a framed panel from nine sprites, using each transform's localScale as its size: the
 * background, four corners and four stretched edges. Start does this only when isLarge is set, and
 * it also places the close button and the title. Init first assigns pivots and fixes the edge
 * thickness at 5. Start sets no pivots, so its positions line up only with pivots like the ones
 * Init assigns.
 */
using UnityEngine;

/// <summary>
/// 公用背景
/// </summary>
public class bg : MonoBehaviour {
	public UISprite bgSprite;//背景
	public UISprite BSprite;//下
	public UISprite LBSprite;//左下
	public UISprite LSprite;//左
	public UISprite LTSprite;//左上
	public UISprite RBSprite;//右下
	public UISprite RSprite;//右
	public UISprite RTSprite;//右上
	public UISprite TSprite;//上
	public UISprite title;
	
	public	UISprite	Close;
	
	public float  width;
	public float height;
	
	//是否大界面
	public bool isLarge = true;
	void Start () {
		if(isLarge)
		{
			bgSprite.transform.localScale = new Vector3(width,height,1.0f);
			bgSprite.transform.localPosition = Vector3.zero;
			LTSprite.transform.localPosition = Vector3.zero;
			// Each edge overlaps its corners by 10 at each end. With height 300 and corner heights
			// of 40, LSprite starts at y -30 and is 300 - 40 - 40 + 20 = 240 long, so it reaches
			// -270 while LBSprite's top is at -260.
			LSprite.transform.localPosition = new Vector3(0f,-(LTSprite.transform.localScale.y - 10),0);
			LSprite.transform.localScale = new Vector3(LSprite.transform.localScale.x,bgSprite.transform.localScale.y - LTSprite.transform.localScale.y - LBSprite.transform.localScale.y + 20);
			LBSprite.transform.localPosition = new Vector3(0f,-bgSprite.transform.localScale.y,1.0f);
			BSprite.transform.localPosition = new Vector3(LBSprite.transform.localScale.x - 10,-bgSprite.transform.localScale.y,0f);
			BSprite.transform.localScale = new Vector3(bgSprite.transform.localScale.x - LBSprite.transform.localScale.x - RBSprite.transform.localScale.x + 20,BSprite.transform.localScale.y,1.0f);
			RBSprite.transform.localPosition = new Vector3(bgSprite.transform.localScale.x,-bgSprite.transform.localScale.y,0.0f);
			RSprite.transform.localPosition = new Vector3(bgSprite.transform.localScale.x,-bgSprite.transform.localScale.y + RBSprite.transform.localScale.y - 10,0.0f);
			RSprite.transform.localScale = new Vector3(RSprite.transform.localScale.x,LSprite.transform.localScale.y,LSprite.transform.localScale.z);
			RTSprite.transform.localPosition = new Vector3(bgSprite.transform.localScale.x,0.0f,0.0f);
			// The top edge overlaps by 15 instead. Width 400 and corner widths of 40 put its right
			// end at 375 and give a length of 400 - 40 - 40 + 30 = 350, so it spans 25 to 375.
			TSprite.transform.localPosition = new Vector3(RTSprite.transform.localPosition.x - RTSprite.transform.localScale.x + 15,0,0);
			TSprite.transform.localScale = new Vector3(bgSprite.transform.localScale.x - RTSprite.transform.localScale.x - LTSprite.transform.localScale.x + 30,TSprite.transform.localScale.y,1.0f);
			if(Close != null)
			{
				// Close sits 4 in from the right edge and 6 down; the title is centred
				// horizontally.
				Close.transform.localPosition = new Vector3(bgSprite.transform.localScale.x - 4,-6,0);
			}
			if(title != null)
			{
				title.transform.localPosition = new Vector3(bgSprite.transform.localScale.x / 2,-10,0);
			}
            // The background shrinks by 10 and moves down 10 only after every edge has been
            // measured from its full height; moving these lines earlier would shorten the frame
            // too.
            bgSprite.transform.localScale = new Vector3(bgSprite.transform.localScale.x, bgSprite.transform.localScale.y - 10, 1f);
            bgSprite.transform.localPosition = new Vector3(0, -10, 0f);
		}
	}
	
	public void Init()
	{
		// Unlike Start, Init neither moves Close and title nor applies the final shrink of 10.
		bgSprite.pivot = UIWidget.Pivot.TopLeft;
		BSprite.pivot = UIWidget.Pivot.BottomLeft;
		LBSprite.pivot = UIWidget.Pivot.BottomLeft;
		LSprite.pivot = UIWidget.Pivot.TopRight;
		LTSprite.pivot = UIWidget.Pivot.TopLeft;
		RBSprite.pivot = UIWidget.Pivot.BottomRight;
		RSprite.pivot = UIWidget.Pivot.BottomLeft;
		RTSprite.pivot = UIWidget.Pivot.TopRight;
		TSprite.pivot = UIWidget.Pivot.TopRight;
		bgSprite.transform.localScale = new Vector3(width,height,1.0f);
		bgSprite.transform.localPosition = Vector3.zero;
		LTSprite.transform.localPosition = Vector3.zero;
		LSprite.transform.localPosition = new Vector3(0f,-(LTSprite.transform.localScale.y - 10),0);
		// The side is 5 thick, its length in y as in Start.
		LSprite.transform.localScale = new Vector3(5,bgSprite.transform.localScale.y - LTSprite.transform.localScale.y - LBSprite.transform.localScale.y + 20,1);
		LBSprite.transform.localPosition = new Vector3(0f,-bgSprite.transform.localScale.y,1.0f);
		BSprite.transform.localPosition = new Vector3(LBSprite.transform.localScale.x - 10,-bgSprite.transform.localScale.y,0f);
		BSprite.transform.localScale = new Vector3(bgSprite.transform.localScale.x - LBSprite.transform.localScale.x - RBSprite.transform.localScale.x + 20,5,1.0f);
		RBSprite.transform.localPosition = new Vector3(bgSprite.transform.localScale.x,-bgSprite.transform.localScale.y,0.0f);
		RSprite.transform.localPosition = new Vector3(bgSprite.transform.localScale.x,-bgSprite.transform.localScale.y + RBSprite.transform.localScale.y - 10,0.0f);
		// The right edge copies the left edge's whole scale, thickness included.
		RSprite.transform.localScale = LSprite.transform.localScale;
		RTSprite.transform.localPosition = new Vector3(bgSprite.transform.localScale.x,0.0f,0.0f);
		TSprite.transform.localPosition = new Vector3(RTSprite.transform.localPosition.x - RTSprite.transform.localScale.x + 15,0,0);
		TSprite.transform.localScale = new Vector3(bgSprite.transform.localScale.x - RTSprite.transform.localScale.x - LTSprite.transform.localScale.x + 30,5,1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
