using UnityEngine;

namespace AFUI
{
	/// <summary>
	/// The recommendation of an item (param: its text); the button opens the bag.
	/// </summary>
	public class ItemRecommendPanel : MonoBehaviour
	{
		public UILabel mContentLab;

		public void AFUIInit(object param)
		{
			mContentLab.text = param == null ? string.Empty : param.ToString();
		}

		void OnGoClick()
		{
			Global.uiMsgReceive.uiToui(new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("角色", "背包", null)));
		}
	}
}
