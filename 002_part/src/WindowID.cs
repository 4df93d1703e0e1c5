/// <summary>
/// Window ids the server names in its window events ({windowid, talkid, msg}).
/// </summary>
public enum WindowID
{
	/// <summary>
	/// The imperial-city battle window (皇城争霸), whose rewards HuangchengJiangli shows.
	/// </summary>
	WID_HuangchengRenwu = 53,
}
