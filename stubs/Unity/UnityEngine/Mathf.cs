// Stands in for UnityEngine.Mathf.
namespace UnityEngine
{
	public static class Mathf
	{
		public static float Round(float f)
		{
			return (float)System.Math.Round(f);
		}

		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)System.Math.Round(f);
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}

		public static float Sqrt(float f)
		{
			return (float)System.Math.Sqrt(f);
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : (value > max ? max : value);
		}
	}
}
