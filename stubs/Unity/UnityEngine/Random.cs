// Stands in for UnityEngine.Random: random numbers.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random sRandom = new System.Random();

		/// <summary>An int from min up to max, max left out.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : sRandom.Next(min, max);
		}
	}
}
