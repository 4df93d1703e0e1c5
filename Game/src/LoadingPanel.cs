using UnityEngine;

/// <summary>
/// The loading screen, also the reconnect tip (mType). Its bar shows the stage of the loading;
/// with Hide set the bar is not shown.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
	public enum MyType
	{
		LoadingPanel,
		ConnectAgainTips,
	}

	public MyType mType = MyType.LoadingPanel;
	public UIMsgReceive _uiMsgRce;
	public bool Hide;
	public UISlider mBar;
	public UILabel mTipLabel;

	// the share of the bar each stage fills
	const int STAGES = 2;

	/// <summary>
	/// Shows the stage; as the reconnect tip it connects again, and once signed in the game is
	/// entered again by itself (auto login).
	/// </summary>
	public void StartLoadProcess(int stage, bool hide)
	{
		mBar.gameObject.SetActive(!hide);
		mBar.value = Mathf.Clamp01((float)stage / STAGES);
		mTipLabel.text = mType == MyType.ConnectAgainTips ? "正在重新连接..." : "正在加载...";
		if (mType == MyType.ConnectAgainTips)
		{
			DisplayMap.mIsAutoLogin = true;
			Global.mInterClient.DestroyTheEnd();
			_uiMsgRce._LoginController.ConnectServer();
		}
	}
}
