// Stand-in for the Unity engine: UnityEngine.Application (an Android device; no network unless EngineHost.InternetReachable),
// RuntimePlatform and NetworkReachability; scene loading by name (the scene's builder is registered by the host).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android,
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork,
	}

	public static class Application
	{
		// the game was built for Android; only that path keeps its purchase check in force
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static NetworkReachability internetReachability
		{
			get { return EngineHost.InternetReachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		// the switch happens at the end of the frame: roots not kept by DontDestroyOnLoad are destroyed,
		// then the registered builder makes the new scene; the operation is done after that
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.pendingScenes.Enqueue(new KeyValuePair<string, AsyncOperation>(levelName, op));
			return op;
		}
	}
}
