// Stand-in for the Unity engine's missing assets: blank placeholders for prefabs and their serialized references
// (a null field gets a blank child carrying its component, a blank asset, or an empty array or list).
// EngineHost.FillPlaceholder and Resources.Load use them.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		// how deep component references create child objects carrying components (they may refer to each other)
		const int MaxDepth = 3;

		// marks go and its children as placeholders and fills the null serialized references of their components
		internal static void Fill(GameObject go)
		{
			Fill(go, 0);
		}

		static void Fill(GameObject go, int depth)
		{
			go.m_Placeholder = true;
			Transform[] children = go.m_Transform.m_Children.ToArray();
			foreach (Component c in go.m_Components.ToArray())
			{
				FillComponent(c, depth);
			}
			foreach (Transform child in children)
			{
				Fill(child.m_GameObject, depth);
			}
		}

		// GetComponent<T>() on a placeholder that lacks T
		internal static Component AddBlank(GameObject go, Type type)
		{
			return go.AddComponentInternal(type, c => FillComponent(c, 1));
		}

		// a game class asked of an object that carries another of its family (an Enemy of a Player, both Bionts; a
		// BossFly of a LandEnemy): code testing what the object is, which the prefab answers with none
		internal static bool IsOtherKind(GameObject go, Type type)
		{
			if (Clone.IsEngineType(type))
			{
				return false;
			}
			foreach (Component c in go.m_Components)
			{
				for (Type b = c.GetType().BaseType; b != null && !Clone.IsEngineType(b); b = b.BaseType)
				{
					if (b.IsAssignableFrom(type))
					{
						return true;
					}
				}
			}
			return false;
		}

		static void FillComponent(Component c, int depth)
		{
			if (c is Transform || Clone.IsEngineType(c.GetType()))
			{
				return;
			}
			FillFields(c, c.m_GameObject, depth, 0);
		}

		static void FillFields(object target, GameObject owner, int depth, int plainDepth)
		{
			foreach (FieldInfo f in Clone.SerializedFields(target.GetType()))
			{
				object v = f.GetValue(target);
				if (v is Object ? (Object)v != null : v != null)
				{
					continue;
				}
				object blank = Blank(f.FieldType, f.Name, owner, depth, plainDepth);
				if (blank != null)
				{
					f.SetValue(target, blank);
				}
			}
		}

		static object Blank(Type t, string name, GameObject owner, int depth, int plainDepth)
		{
			if (t == typeof(string))
			{
				return "";
			}
			if (t.IsValueType)
			{
				return null;
			}
			if (t.IsArray)
			{
				return Array.CreateInstance(t.GetElementType(), 0);
			}
			if (Clone.IsList(t))
			{
				return (IList)Activator.CreateInstance(t);
			}
			if (t == typeof(GameObject))
			{
				return Child(owner, name);
			}
			if (typeof(Transform).IsAssignableFrom(t))
			{
				return Child(owner, name).m_Transform;
			}
			if (typeof(Component).IsAssignableFrom(t))
			{
				// a part pointing to one of the game's components that it or an object above carries (its panel) gets that one
				if (!Clone.IsEngineType(t))
				{
					for (Transform p = owner.m_Transform; p != null; p = p.m_Parent)
					{
						Component up = p.m_GameObject.GetComponentNoPlaceholder(t);
						if (up != null)
						{
							return up;
						}
					}
				}
				if (depth >= MaxDepth || t.IsAbstract)
				{
					return null;
				}
				GameObject child = Child(owner, name);
				return child.AddComponentInternal(t, c => FillComponent(c, depth + 1));
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (t.IsAbstract)
				{
					return null;
				}
				Object asset = (Object)Clone.New(t);
				asset.m_Name = name;
				return asset;
			}
			if (Clone.IsPlainClass(t))
			{
				object plain = Clone.New(t);
				if (plainDepth < 10)
				{
					FillFields(plain, owner, depth, plainDepth + 1);
				}
				return plain;
			}
			return null;
		}

		// a blank child object named like the field, in the owner's scene or asset, itself a placeholder
		static GameObject Child(GameObject owner, string name)
		{
			GameObject child = new GameObject(name, owner.m_IsAsset);
			child.m_Placeholder = true;
			child.m_Transform.SetParent(owner.m_Transform, false);
			return child;
		}
	}
}
