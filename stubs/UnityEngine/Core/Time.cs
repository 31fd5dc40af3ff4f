// Stand-in for the Unity engine: UnityEngine.Time, advanced by the frame step (EngineHost.Step).
namespace UnityEngine
{
	/// <summary>
	/// Clocks move only when Advance is called, so realtimeSinceStartup follows the frame steps
	/// here, whereas Unity's follows the wall clock.
	/// </summary>
	public static class Time
	{
		static float s_Time;
		static float s_DeltaTime;
		static float s_UnscaledTime;
		static float s_UnscaledDeltaTime;
		static float s_Realtime;
		static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float deltaTime { get { return s_DeltaTime; } }
		public static float time { get { return s_Time; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return s_Realtime; } }
		public static int frameCount { get { return s_FrameCount; } }

		// 0 pauses scaled time (deltaTime, time, WaitForSeconds, Invoke)
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float dt)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = dt;
			s_UnscaledTime += dt;
			s_Realtime += dt;
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void Reset()
		{
			s_Time = 0f;
			s_DeltaTime = 0f;
			s_UnscaledTime = 0f;
			s_UnscaledDeltaTime = 0f;
			s_Realtime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
