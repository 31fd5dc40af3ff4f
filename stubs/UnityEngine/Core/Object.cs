// Stand-in for the Unity engine: UnityEngine.Object — Unity's null rules (a destroyed object equals null),
// Destroy at the end of the frame, DontDestroyOnLoad, Instantiate (deep copy with references remapped), FindObjectOfType.
using System;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		internal string m_Name = "";

		// a component's name is its GameObject's name
		public string name
		{
			get
			{
				Component c = this as Component;
				if (c != null)
				{
					return c.m_GameObject != null ? c.m_GameObject.m_Name : "";
				}
				return m_Name;
			}
			set
			{
				Component c = this as Component;
				if (c != null)
				{
					if (c.m_GameObject != null)
					{
						c.m_GameObject.m_Name = value;
					}
					return;
				}
				m_Name = value;
			}
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a);
			bool bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// takes effect at the end of the frame (OnDisable, OnDestroy, then the object equals null)
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.m_DestroyPending)
			{
				return;
			}
			obj.m_DestroyPending = true;
			Engine.pendingDestroy.Add(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		// keeps the object's root (with its children) through scene switches
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if (go == null && c != null)
			{
				go = c.m_GameObject;
			}
			if (IsNull(go))
			{
				return;
			}
			go.m_Transform.root.m_GameObject.m_DontDestroy = true;
		}

		// the first component of type T on an active object of the scene
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject root in Engine.roots.ToArray())
			{
				T found = FindIn<T>(root);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		static T FindIn<T>(GameObject go) where T : Object
		{
			if (go.m_Destroyed || !go.activeInHierarchy)
			{
				return null;
			}
			if (go is T)
			{
				return go as T;
			}
			foreach (Component c in go.m_Components)
			{
				if (c is T && !c.m_Destroyed)
				{
					return c as T;
				}
			}
			foreach (Transform child in go.m_Transform.m_Children)
			{
				T found = FindIn<T>(child.m_GameObject);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone.Instantiate(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone.Instantiate(original, position, rotation);
		}

		public static Object Instantiate(Object original)
		{
			return Clone.Instantiate(original, null, null);
		}

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_Destroyed = false;
			copy.m_DestroyPending = false;
			return copy;
		}
	}
}
