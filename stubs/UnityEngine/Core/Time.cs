// Stand-in for Unity's UnityEngine.Time (not Unity's code): simulated time, 1/60 s a frame, scaled by timeScale; FixedUpdate every 0.02 s.
namespace UnityEngine
{
	public static class Time
	{
		internal const float k_FrameTime = 1f / 60f;
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static double s_FixedTime;
		internal static bool s_InFixed;
		private static float s_DeltaTime;

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float deltaTime => s_InFixed ? fixedDeltaTime : s_DeltaTime;

		public static float unscaledDeltaTime { get; private set; }

		public static float unscaledTime => (float)s_UnscaledTime;

		/// <summary>
		/// This is simulated unscaled time, not wall-clock time as in Unity, so it stands still
		/// between Step calls.
		/// </summary>
		public static float realtimeSinceStartup => (float)s_UnscaledTime;

		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = k_FrameTime;
			s_UnscaledTime += k_FrameTime;
			s_DeltaTime = k_FrameTime * timeScale;
			s_Time += s_DeltaTime;
		}

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = s_FixedTime = 0;
			s_DeltaTime = unscaledDeltaTime = 0f;
			s_InFixed = false;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
