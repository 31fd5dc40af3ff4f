// Stand-in for the Unity engine: ParticleSystem, GUI, GUIStyle, GUIStyleState, Gizmos, SystemInfo and
// Profiler, plus the empty namespace UnityEngine.SceneManagement that src/ names in a using line.
// Plain holders: nothing is simulated or drawn, the device figures are fixed values and the memory figures
// are the .NET runtime's.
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

	/// <summary>
	/// Memory figures in bytes, from the .NET runtime: the managed objects in use (GC.GetTotalMemory) stand for
	/// the used and allocated memory, the GC heap's size at the last collection (at least what is in use) for the
	/// Mono heap, the process's working set for the reserved memory. No profiler log is written.
	/// </summary>
	public static class Profiler
	{
		public static string logFile { get; } = string.Empty;

		public static uint usedHeapSize
		{
			get { return Bytes(System.GC.GetTotalMemory(false)); }
		}

		public static uint GetMonoHeapSize()
		{
			return Bytes(System.Math.Max(System.GC.GetGCMemoryInfo().HeapSizeBytes, System.GC.GetTotalMemory(false)));
		}

		public static uint GetMonoUsedSize()
		{
			return Bytes(System.GC.GetTotalMemory(false));
		}

		public static uint GetTotalAllocatedMemory()
		{
			return Bytes(System.GC.GetTotalMemory(false));
		}

		public static uint GetTotalReservedMemory()
		{
			return Bytes(System.Environment.WorkingSet);
		}

		public static uint GetTotalUnusedReservedMemory()
		{
			return Bytes(System.Environment.WorkingSet - System.GC.GetTotalMemory(false));
		}

		static uint Bytes(long n)
		{
			return (uint)System.Math.Clamp(n, 0L, uint.MaxValue);
		}
	}
}
