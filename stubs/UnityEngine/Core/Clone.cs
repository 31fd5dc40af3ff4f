// Stand-in for the Unity engine: what Object.Instantiate does — a deep copy of a GameObject tree with its
// components, serialized fields copied and references inside the tree remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Clone
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.ShallowCopy();
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.m_GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(source, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				CopyFields(p.Key, p.Value, map, 0);
			}
			root.m_Name = source.m_Name + "(Clone)";
			// a root placed where the original is in the world, unless a place is given
			root.m_Transform.m_LocalPosition = position.HasValue ? position.Value : source.m_Transform.position;
			root.m_Transform.m_LocalRotation = (rotation.HasValue ? rotation.Value : source.m_Transform.rotation).Normalized();
			root.m_Transform.m_LocalScale = source.m_Transform.lossyScale;
			// into the scene as a root, then the life cycle of the active objects (Awake, OnEnable)
			SetAsset(root, false);
			Engine.roots.Add(root);
			Engine.RefreshActivity(root);
			return go != null ? (Object)root : map[comp];
		}

		static void SetAsset(GameObject go, bool asset)
		{
			go.m_IsAsset = asset;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				SetAsset(child.m_GameObject, asset);
			}
		}

		// copies the objects and creates the components (constructors run, no life cycle yet)
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.m_Name, true);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.m_Placeholder = src.m_Placeholder;
			map[src] = dst;
			RectTransform st = src.m_Transform;
			RectTransform dt = dst.m_Transform;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			dt.m_SizeDelta = st.m_SizeDelta;
			if (parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			foreach (Component c in src.m_Components.ToArray())
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component copy = dst.Create(c.GetType());
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					((Behaviour)copy).m_Enabled = b.m_Enabled;
				}
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.m_Transform.m_Children.ToArray())
			{
				if (!child.m_Destroyed)
				{
					CopyTree(child.m_GameObject, dt, map, pairs);
				}
			}
			return dst;
		}

		// ---- serialized fields ----

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// engine stand-in types keep all their state; the game's types only what Unity serializes
		internal static bool IsEngineType(Type t)
		{
			string ns = t.Namespace;
			return ns != null && (ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal));
		}

		static bool IsBase(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
		}

		// the fields Unity would serialize: public or [SerializeField], not static, not [NonSerialized], of a serializable type
		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; !IsBase(t); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsLiteral)
					{
						continue;
					}
					if (!engine && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.IsInitOnly))
					{
						continue;
					}
					if (IsSerializableType(f.FieldType))
					{
						list.Add(f);
					}
				}
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		internal static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static bool IsPlainClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& !IsFrameworkAssembly(t.Assembly) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsArray && t != typeof(string);
		}

		// .NET's own [Serializable] classes (Dictionary, ...) are not serialized by Unity
		static bool IsFrameworkAssembly(Assembly a)
		{
			string n = a.GetName().Name;
			return a == typeof(object).Assembly || n == "netstandard" || n == "mscorlib" || n.StartsWith("System", StringComparison.Ordinal)
				|| n.StartsWith("Microsoft", StringComparison.Ordinal);
		}

		internal static bool IsSerializableType(Type t)
		{
			// Any struct counts as serializable here. Unity serializes a struct field only when
			// its type is built in (such as Vector3) or marked [Serializable], so other struct
			// fields keep their defaults in a Unity clone.
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType)
			{
				return true;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			Type elem = null;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				elem = t.GetElementType();
			}
			else if (IsList(t))
			{
				elem = t.GetGenericArguments()[0];
			}
			if (elem != null)
			{
				return !elem.IsArray && !IsList(elem) && IsSerializableType(elem);
			}
			return IsPlainClass(t);
		}

		internal static object New(Type t)
		{
			try
			{
				return Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(t);
			}
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// In this stub, a null field of a plain [Serializable] class type stays null in the
			// copy. Unity's serializer gives such a field a new default instance instead.
			if (v == null)
			{
				return null;
			}
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Type t = v.GetType();
			// Here a struct is copied whole, including fields Unity does not serialize. Unity
			// copies only a struct's serialized fields.
			if (t.IsValueType || v is string)
			{
				return v;
			}
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					b.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				}
				return b;
			}
			if (IsList(t))
			{
				IList b = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					b.Add(CopyValue(e, map, depth));
				}
				return b;
			}
			if (IsPlainClass(t))
			{
				// Unity serializes plain classes by value, to a depth of 10
				if (depth >= 10)
				{
					return null;
				}
				object copy = New(t);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}
	}
}
