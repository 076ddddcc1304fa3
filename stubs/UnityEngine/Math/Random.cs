// Stand-in for Unity's UnityEngine.Random (not Unity's code): Range with Unity's bounds (int max excluded, float max included), seedable by InitState.
namespace UnityEngine
{
	public static class Random
	{
		private const int k_FloatSteps = 1 << 24;
		private static System.Random s_Random = new System.Random();

		public static void InitState(int seed) { s_Random = new System.Random(seed); }

		public static int Range(int min, int max) => max > min ? min + s_Random.Next(max - min) : min;

		public static float Range(float min, float max) => min + (max - min) * (s_Random.Next(k_FloatSteps + 1) / (float)k_FloatSteps);
	}
}
