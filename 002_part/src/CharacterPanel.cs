using UnityEngine;

namespace mCharacter
{
	/// <summary>
	/// The character screen: creating a character or choosing one, with the server's answers to
	/// a creation or a deletion.
	/// </summary>
	public class CharacterPanel : MonoBehaviour
	{
		public CharPanelType mType = CharPanelType.None;
		public GameObject mCreateRoot;
		public GameObject mSelectRoot;
		public UILabel mTipLabel;
		public UILabel mNameLabel;

		public void InitType(CharPanelType type)
		{
			mType = type;
			mCreateRoot.SetActive(type == CharPanelType.Create);
			mSelectRoot.SetActive(type == CharPanelType.Select);
			mTipLabel.text = string.Empty;
			// selection shows the account's first character, the one entered with
			if (type == CharPanelType.Select && Global.mInterClient.mCharList.Count > 0)
			{
				mNameLabel.text = Global.mInterClient.mCharList[0].mName;
				Global.uiMsgReceive._LoginController.mCharName = mNameLabel.text;
			}
		}

		/// <summary>
		/// The enter button: enters the game with the character shown.
		/// </summary>
		void OnEnterClick()
		{
			LoginController login = Global.uiMsgReceive._LoginController;
			if (login.mLoginLock || mNameLabel.text == string.Empty)
			{
				return;
			}
			login.EnterGame();
		}

		public void SuccessDelete()
		{
			mTipLabel.text = "角色已删除";
			mNameLabel.text = string.Empty;
		}

		public void FailedDelete()
		{
			mTipLabel.text = "删除角色失败";
		}

		/// <summary>
		/// The new character (its name) is chosen.
		/// </summary>
		public void SuccessCreate(string name)
		{
			mNameLabel.text = name;
			mTipLabel.text = string.Empty;
			Global.uiMsgReceive._LoginController.mCharName = name;
		}

		public void FailCreate(int result)
		{
			mTipLabel.text = "创建角色失败 (" + result + ")";
		}
	}
}
