/// <summary>
/// Window ids the server names in its window events ({windowid, talkid, msg}).
/// </summary>
public enum WindowID
{
	/// <summary>
	/// The imperial-city battle window (皇城争霸), whose rewards HuangchengJiangli shows.
	/// </summary>
	WID_HuangchengRenwu = 53,
	/// <summary>
	/// The growth fund window (成长基金): talk 1 lists the offers, talk 2 names an offer bought.
	/// </summary>
	WID_JiJin = 54,
}
