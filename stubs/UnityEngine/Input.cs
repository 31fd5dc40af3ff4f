// Stand-in for the Unity engine: Input, KeyCode, Touch and TouchPhase. There is no keyboard, mouse or
// touch screen here: keys are pressed through EngineHost.PressKey, which the frame step hands to
// Input; the mouse stays at (0,0) with no button held; a finger held on the screen (one touch,
// moving) is put down and lifted through EngineHost.HoldTouch.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The keys src/ reads.</summary>
	public enum KeyCode
	{
		Escape,
		Space,
		Alpha1,
		A,
		D,
		J,
		K,
		L,
		M,
	}

	public enum TouchPhase
	{
		Moved,
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }

		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		private static HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> released = new HashSet<KeyCode>();
		private static readonly List<Touch> touches = new List<Touch>();

		/// <summary>Held this frame: a pressed key is held for the one frame it goes down in.</summary>
		public static bool GetKey(KeyCode key)
		{
			return down.Contains(key);
		}

		/// <summary>Went down this frame.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		/// <summary>Let go this frame: the frame after the one it went down in.</summary>
		public static bool GetKeyUp(KeyCode key)
		{
			return released.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		/// <summary>Pixels from the bottom left of the screen.</summary>
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		/// <summary>For EngineHost.PressKey: the key goes down in the next frame.</summary>
		internal static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		/// <summary>For the frame step, at the start of each frame: keys pressed since the last frame go down, and the keys that were down are let go.</summary>
		internal static void NextFrame()
		{
			released = down;
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		/// <summary>For EngineHost.HoldTouch: one finger held at position until it is lifted (down false).</summary>
		internal static void HoldTouch(bool down, Vector2 position)
		{
			touches.Clear();
			if (down)
			{
				touches.Add(new Touch { position = position, phase = TouchPhase.Moved });
			}
		}

		/// <summary>For EngineHost.Reset: no key pressed, down or let go, no finger held.</summary>
		internal static void Reset()
		{
			pressed.Clear();
			down.Clear();
			released.Clear();
			touches.Clear();
		}
	}
}
