// Stand-in for the Unity engine: UnityEngine.Random.
namespace UnityEngine
{
	public static class Random
	{
		internal static System.Random rng = new System.Random();

		// the same seed gives the same rolls again (for tests; src/ doesn't seed)
		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		// max excluded (min when max <= min)
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return rng.Next(min, max);
		}

		// both ends included
		public static float Range(float min, float max)
		{
			double t = rng.Next(0, 1 << 24) / (double)((1 << 24) - 1);
			return (float)(min + (max - min) * t);
		}
	}
}
