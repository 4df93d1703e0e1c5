// Stands in for the MiniJSON library (namespace miniJSON), which the game names in a using but
// of which it calls nothing; so the class holds no member.
namespace miniJSON
{
	public static class Json
	{
	}
}
