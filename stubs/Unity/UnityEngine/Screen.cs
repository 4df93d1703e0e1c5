// Stands in for UnityEngine.Screen: the size of the screen in pixels. Nothing is drawn, so the
// screen has the fixed size of the stand-in's window.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}
}
