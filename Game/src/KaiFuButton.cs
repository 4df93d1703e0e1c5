/*
 * One tab button in a KaiFuHuoDong list. SetButton fills it from an underscore-separated string,
 * Button_Click makes it the only highlighted tab and sends its request, and RefreshNum counts down
 * its badge.
 */
using UnityEngine;

public class KaiFuButton : MonoBehaviour {
	
	public UISprite ButtonBG;
	public UILabel ButtonFont;
	public UILabel NumLabel;
	public GameObject NumBG;
	public KaiFuHuoDong mTarget;
	
	public int mIndex = -1;
	public string ButtonName = string.Empty;
	public string ButtonMSG = string.Empty;
	public int mNum = 0;
	
	void Awake () {
		ButtonBG.gameObject.SetActive(false);
		NumBG.SetActive(false);
		NumLabel.text = string.Empty;
	}
	
	/// <summary>
	/// Expects Text_Name_Msg_Count; with fewer than four parts the text fields keep their previous
	/// values. The button at index 1 is selected and clicked at once, so its request goes out as
	/// soon as the list is built.
	/// </summary>
	public void SetButton (int index, string msg) {
		if(msg.Contains ("_")
		&& msg.Split(new char[]{'_'}).Length > 3)
		{	
			ButtonFont.text = msg.Split(new char[]{'_'})[0];
			ButtonName = msg.Split(new char[]{'_'})[1];
			ButtonMSG = msg.Split(new char[]{'_'})[2];
			int.TryParse(msg.Split(new char[]{'_'})[3],out mNum);
			if(mNum>0){
				NumBG.SetActive(true);
				NumLabel.text = msg.Split(new char[]{'_'})[3];
			}else{
				NumBG.SetActive(false);
				NumLabel.text = string.Empty;
			}
		}
		mIndex = index;
		if(mIndex == 1){
			ButtonBG.spriteName = "zianniu";
			Button_Click();
		}else{
			ButtonBG.spriteName = "zuoan_hei";
		}
		ButtonBG.gameObject.SetActive(true);
	}
	
	public void Button_Click () {
		// Clicking the tab that is already selected sends nothing.
		if(mIndex == mTarget.SelectButton){
			return;
		}
		mTarget.SelectButton = mIndex;
		foreach(KaiFuButton mBtn in mTarget.AllButtons.Values){
			if(mBtn.mIndex == mIndex){
				mBtn.ButtonBG.spriteName = "zianniu";
			}else{
				mBtn.ButtonBG.spriteName = "zuoan_hei";
			}
		}

		Global.mInterClient.IconTalk(ButtonName,string.Empty,ButtonMSG);
	}
	
	/// <summary>
	/// Lowers the badge count by one and hides the badge once it reaches 0 or below.
	/// </summary>
	public void RefreshNum () {
		mNum--;
		if(mNum>0){
			NumBG.SetActive(true);
			NumLabel.text = mNum.ToString();
		}else{
			NumBG.SetActive(false);
			NumLabel.text = string.Empty;
		}
	}
	
	public void ButtonSound () {
		Global.OpenCloseSound();
	}
}
