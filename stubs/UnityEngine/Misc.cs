// Stand-in for the Unity engine: ParticleSystem, GUI, GUIStyle, GUIStyleState, Gizmos, SystemInfo and
// Profiler, plus the empty namespace UnityEngine.SceneManagement that src/ names in a using line.
// Plain holders: nothing is simulated or drawn, and the device and memory figures are fixed values.
namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine
{
	/// <summary>Plays from the start (as with play on awake) until Stop; no particles are made.</summary>
	public class ParticleSystem : Component
	{
		private bool playing = true;

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		/// <summary>True while playing, that is until Stop.</summary>
		public bool IsAlive(bool withChildren)
		{
			return playing;
		}
	}

	public static class GUI
	{
		/// <summary>Nothing is drawn.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
		}
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }

		public Color textColor { get; set; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		/// <summary>Nothing is drawn.</summary>
		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "Stand-in device"; }
		}

		public static string deviceUniqueIdentifier
		{
			get { return "0000000000000000"; }
		}

		/// <summary>Memory in megabytes.</summary>
		public static int systemMemorySize
		{
			get { return 2048; }
		}
	}

	/// <summary>Memory figures in bytes: all 0 here.</summary>
	public static class Profiler
	{
		public static string logFile { get; set; } = string.Empty;

		public static uint usedHeapSize
		{
			get { return 0; }
		}

		public static uint GetMonoHeapSize()
		{
			return 0;
		}

		public static uint GetMonoUsedSize()
		{
			return 0;
		}

		public static uint GetTotalAllocatedMemory()
		{
			return 0;
		}

		public static uint GetTotalReservedMemory()
		{
			return 0;
		}

		public static uint GetTotalUnusedReservedMemory()
		{
			return 0;
		}
	}
}
