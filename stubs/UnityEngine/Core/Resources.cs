// Stand-in for the Unity engine: UnityEngine.Resources — data files under EngineHost.ResourcesRoot as TextAssets;
// any other path is a blank placeholder prefab carrying the game's component of that name (or of the class
// EngineHost.PrefabClassNames gives for it), its null references filled by Placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] dataExtensions = { ".xml", ".txt", ".json", ".bytes" };
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Type> componentTypes;

		public static Object Load(string path)
		{
			if (path == null)
			{
				return null;
			}
			string last = path.Substring(path.LastIndexOf('/') + 1);
			foreach (string ext in dataExtensions)
			{
				string file = Path.Combine(EngineHost.ResourcesRoot, path + ext);
				if (File.Exists(file))
				{
					return new TextAsset(last, File.ReadAllText(file));
				}
			}
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab) && prefab != null)
			{
				return prefab;
			}
			prefab = new GameObject(last, true);
			string className;
			if (!EngineHost.PrefabClassNames.TryGetValue(last, out className))
			{
				className = last;
			}
			Type type = ComponentType(className);
			if (type != null)
			{
				prefab.AddComponentInternal(type, null);
			}
			Placeholders.Fill(prefab);
			prefabs[path] = prefab;
			EngineHost.RaisePrefabLoaded(path, prefab);
			return prefab;
		}

		// the game's component class of that name (one of the game's own before an engine one)
		static Type ComponentType(string name)
		{
			if (componentTypes == null)
			{
				componentTypes = new Dictionary<string, Type>();
				foreach (Type t in typeof(EngineHost).Assembly.GetTypes())
				{
					if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition)
					{
						continue;
					}
					Type known;
					if (!componentTypes.TryGetValue(t.Name, out known) || (Clone.IsEngineType(known) && !Clone.IsEngineType(t)))
					{
						componentTypes[t.Name] = t;
					}
				}
			}
			Type type;
			componentTypes.TryGetValue(name, out type);
			return type;
		}

		internal static void Reset()
		{
			prefabs.Clear();
		}
	}
}
