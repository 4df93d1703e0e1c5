using System.Collections.Generic;
using InterMsg;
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
		// the name of the character to create
		public UIInput mNameInput;
		// the account's characters to choose from, one a slot, in the list's order
		public UILabel[] mCharLabels;

		public void InitType(CharPanelType type)
		{
			mType = type;
			mCreateRoot.SetActive(type == CharPanelType.Create);
			mSelectRoot.SetActive(type == CharPanelType.Select);
			mTipLabel.text = string.Empty;
			// selection shows the account's first character, the one entered with
			if (type == CharPanelType.Select && Global.mInterClient.mCharList.Count > 0)
			{
				ShowCharacters();
				Choose(Global.mInterClient.mCharList[0].mName);
			}
		}

		void ShowCharacters()
		{
			List<InterChar> chars = Global.mInterClient.mCharList;
			for (int i = 0; i < mCharLabels.Length; i++)
			{
				mCharLabels[i].gameObject.SetActive(i < chars.Count);
				if (i < chars.Count)
				{
					mCharLabels[i].text = chars[i].mName;
				}
			}
		}

		void Choose(string name)
		{
			mNameLabel.text = name;
			Global.uiMsgReceive._LoginController.mCharName = name;
		}

		/// <summary>
		/// A character of the list: it is the one entered with or deleted.
		/// </summary>
		void OnCharClick(GameObject slot)
		{
			Choose(slot.GetComponent<UILabel>().text);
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
			login.StartGame();
		}

		/// <summary>
		/// The create button: asks the server for a character of the name typed.
		/// </summary>
		void OnCreateClick()
		{
			if (mNameInput.value.Trim() == string.Empty)
			{
				return;
			}
			Global.mInterClient.CreateCharacter(mNameInput.value.Trim());
		}

		/// <summary>
		/// The delete button: asks the server to delete the character shown.
		/// </summary>
		void OnDeleteClick()
		{
			if (mNameLabel.text == string.Empty)
			{
				return;
			}
			Global.mInterClient.DeleteCharacter(mNameLabel.text);
		}

		public void SuccessDelete()
		{
			ShowCharacters();
			mTipLabel.text = "角色已删除";
			mNameLabel.text = string.Empty;
		}

		public void FailedDelete()
		{
			mTipLabel.text = "删除角色失败";
		}

		/// <summary>
		/// The new character is listed and chosen, ready to enter the game with.
		/// </summary>
		public void SuccessCreate(string name)
		{
			InitType(CharPanelType.Select);
			Choose(name);
		}

		public void FailCreate(int result)
		{
			mTipLabel.text = "创建角色失败 (" + result + ")";
		}
	}
}
