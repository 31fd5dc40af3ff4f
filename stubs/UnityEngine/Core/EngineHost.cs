// Stand-in for the Unity engine: EngineHost, the handle the host program, the tests and the other stand-ins
// use to play the engine's part (the frame step, scenes, UnitySendMessage, settings of the stand-in).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string s_PrefsPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly string s_ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, string> s_PrefabClassNames = new Dictionary<string, string>();
		static bool s_QuitRequested;

		// one frame of dt seconds: input, time, Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate,
		// end of frame (WaitForEndOfFrame, scene switch, Destroy)
		public static void Step(float dt)
		{
			Engine.Step(dt);
		}

		// the builder that creates a scene's objects once Application.LoadLevelAsync(name) switches to it
		public static void RegisterScene(string name, Action build)
		{
			Engine.sceneBuilders[name] = build;
		}

		// UnitySendMessage: the active GameObject of that name (or path); the method on each MonoBehaviour that has it
		public static void SendMessage(string objectName, string methodName, object arg)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
			{
				Debug.Log("SendMessage: no active object named '" + objectName + "' for " + methodName);
				return;
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && Engine.HasMethod(mb, methodName))
				{
					Engine.Message(mb, methodName, arg, true);
				}
			}
		}

		// a call into the game that the host makes for the player (a click, a pressed method): an exception is printed
		// and kept, as with the engine's own callbacks
		public static void Run(Action action)
		{
			Engine.Run(action);
		}

		// the PlayerPrefs file; set it before the first use (each test its own)
		public static string PrefsPath
		{
			get { return s_PrefsPath; }
			set { s_PrefsPath = value; }
		}

		// the PlayerPrefs keys and a value as text (for the host's prefs command)
		public static IEnumerable<string> PrefsKeys
		{
			get { return PlayerPrefs.Keys(); }
		}

		public static string PrefsValue(string key)
		{
			return PlayerPrefs.ValueText(key);
		}

		// a setting: the device reaches a network (the host sets it from its device settings)
		public static bool InternetReachable;

		// where Resources.Load looks for data files (Resources/ beside the program)
		public static string ResourcesRoot
		{
			get { return s_ResourcesRoot; }
		}

		// prefab name -> the game's component class, for placeholders whose name differs from their class (the host
		// fills it from its settings' prefabClasses)
		public static Dictionary<string, string> PrefabClassNames
		{
			get { return s_PrefabClassNames; }
		}

		// raised once per path when Resources.Load creates a placeholder prefab (the path given to Load, the prefab)
		public static event Action<string, GameObject> PrefabLoaded;

		internal static void RaisePrefabLoaded(string path, GameObject prefab)
		{
			Action<string, GameObject> handler = PrefabLoaded;
			if (handler != null)
			{
				Engine.Run(() => handler(path, prefab));
			}
		}

		// marks go and its children as placeholders and gives their components' null serialized references blanks
		public static void FillPlaceholder(GameObject go)
		{
			Placeholders.Fill(go);
		}

		// every object gone (no callbacks); scenes, time, input, prefab cache and the exceptions list cleared
		public static void Reset()
		{
			Engine.Reset();
			s_QuitRequested = false;
		}

		public static bool QuitRequested
		{
			get { return s_QuitRequested; }
		}

		// the application quits: OnApplicationQuit on every MonoBehaviour that has awoken, PlayerPrefs saved
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
			{
				if (!mb.m_Destroyed && mb.m_Awoken && Engine.HasMethod(mb, "OnApplicationQuit"))
				{
					Engine.Message(mb, "OnApplicationQuit");
				}
			}
			PlayerPrefs.Save();
			s_QuitRequested = true;
		}

		// the key is down during the next Step
		public static void PressKey(KeyCode key)
		{
			Input.PressKey(key);
		}

		// a finger held on the screen at position (Input.touchCount 1) until it is lifted (down false)
		public static void HoldTouch(bool down, Vector2 position)
		{
			Input.HoldTouch(down, position);
		}

		// exceptions caught from game callbacks (each also printed)
		public static List<Exception> Exceptions
		{
			get { return Engine.exceptions; }
		}

		// the scene's root objects, in creation order
		public static IEnumerable<GameObject> RootObjects
		{
			get { return Engine.roots.ToArray(); }
		}
	}
}
