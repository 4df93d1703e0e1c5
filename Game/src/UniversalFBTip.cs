using UnityEngine;

namespace ClientSystem
{
	/// <summary>
	/// A dungeon's tip (param: its text).
	/// </summary>
	public class UniversalFBTip : MonoBehaviour
	{
		public UILabel mContentLab;

		public void Init(object param)
		{
			mContentLab.text = param == null ? string.Empty : param.ToString();
		}
	}
}
