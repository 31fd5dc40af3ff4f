// Stand-in for the Unity engine: UnityEngine.GameObject — components, activity (SetActive with
// OnEnable/OnDisable down the tree), layer/tag, Find; placeholders (see Placeholders.cs) add missing components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal RectTransform m_Transform;
		internal bool m_ActiveSelf = true;
		// the activity the life cycle has last been told about (see Engine.RefreshActivity)
		internal bool m_ActiveCached;
		// an asset (a Resources placeholder prefab): outside the scene, never awake
		internal bool m_IsAsset;
		internal bool m_DontDestroy;
		// a stand-in for a missing prefab's object: GetComponent<T>() adds a blank T it lacks
		internal bool m_Placeholder;
		string m_Tag = "Untagged";

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool asset)
		{
			m_Name = name;
			m_IsAsset = asset;
			GameObject saved = Engine.nextOwner;
			Engine.nextOwner = this;
			try
			{
				m_Transform = new RectTransform();
			}
			finally
			{
				Engine.nextOwner = saved;
			}
			m_Components.Add(m_Transform);
			if (!asset)
			{
				Engine.roots.Add(this);
				m_ActiveCached = true;
			}
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_IsAsset)
				{
					return false;
				}
				Transform p = m_Transform.m_Parent;
				return p == null || p.m_GameObject.activeInHierarchy;
			}
		}

		// active with every parent active, whether in the scene or in an asset
		internal bool ActiveChain()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.m_ActiveSelf)
				{
					return false;
				}
			}
			return true;
		}

		public int layer { get; set; }

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			m_ActiveSelf = value;
			Engine.RefreshActivity(this);
		}

		// sets the object and all its children
		public void SetActiveRecursively(bool state)
		{
			SetFlags(this, state);
			Engine.RefreshActivity(this);
		}

		static void SetFlags(GameObject go, bool state)
		{
			go.m_ActiveSelf = state;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				SetFlags(child.m_GameObject, state);
			}
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return AddComponentInternal(componentType, null);
		}

		// adds the component (and the ones it requires); beforeAwake runs before its Awake
		internal Component AddComponentInternal(Type type, Action<Component> beforeAwake)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				return m_Transform;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.Type != null && GetComponentNoPlaceholder(req.Type) == null)
				{
					AddComponentInternal(req.Type, null);
				}
			}
			Component c = Create(type);
			if (beforeAwake != null)
			{
				beforeAwake(c);
			}
			Awaken(c);
			return c;
		}

		// a new component on this object, no life cycle yet
		internal Component Create(Type type)
		{
			GameObject saved = Engine.nextOwner;
			Engine.nextOwner = this;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
			finally
			{
				Engine.nextOwner = saved;
			}
			c.m_GameObject = this;
			m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Engine.behaviours.Add(mb);
			}
			return c;
		}

		// Awake then OnEnable when the object is active in the scene; otherwise they wait for its activation
		internal void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !m_ActiveCached || !activeInHierarchy || mb.m_Awoken)
			{
				return;
			}
			mb.m_Awoken = true;
			Engine.Message(mb, "Awake");
			Engine.RefreshEnabled(mb);
		}

		internal Component GetComponentNoPlaceholder(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			Component c = GetComponentNoPlaceholder(type);
			if (c == null && m_Placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
				&& !Placeholders.IsOtherKind(this, type))
			{
				c = Placeholders.AddBlank(this, type);
			}
			return c;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		// this object or a child, depth first; active objects only. A placeholder that finds none gets a blank T
		// itself, as the missing prefab would have held one in some child.
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			if (all.Length > 0)
			{
				return all[0];
			}
			if (m_Placeholder && ActiveChain())
			{
				return (T)(object)GetComponent(typeof(T));
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			if (includeInactive || ActiveChain())
			{
				Collect(this, includeInactive, list);
			}
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf))
			{
				return;
			}
			foreach (Component c in go.m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					list.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children)
			{
				Collect(child.m_GameObject, includeInactive, list);
			}
		}

		// this object or a parent; active objects only
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				GameObject go = t.m_GameObject;
				if (!go.ActiveChain())
				{
					continue;
				}
				foreach (Component c in go.m_Components)
				{
					if (c is T && !c.m_Destroyed)
					{
						return (T)(object)c;
					}
				}
			}
			return default(T);
		}

		// an active object of the scene by name, or by path "a/b" ("/a/b": a is a root)
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject root in Engine.roots.ToArray())
			{
				GameObject found = FindFrom(root, first, rest, rooted);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		static GameObject FindFrom(GameObject go, string first, string rest, bool rootOnly)
		{
			if (go.m_Destroyed || !go.activeInHierarchy)
			{
				return null;
			}
			if (go.m_Name == first)
			{
				if (rest == null)
				{
					return go;
				}
				Transform t = go.m_Transform.Find(rest);
				if (t != null && t.m_GameObject.activeInHierarchy)
				{
					return t.m_GameObject;
				}
			}
			if (rootOnly)
			{
				return null;
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				GameObject found = FindFrom(child.m_GameObject, first, rest, false);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
