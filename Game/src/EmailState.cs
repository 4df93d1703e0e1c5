/// <summary>
/// States of a mail in the mail list ("istate").
/// </summary>
public enum EmailState
{
	Unread = 0,
}
