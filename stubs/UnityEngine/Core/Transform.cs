// Stand-in for the Unity engine: UnityEngine.Transform and RectTransform — the hierarchy (parent, children,
// Find by name or path) and local/world position, rotation and scale kept consistent through the parents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position, rotation and scale are worked out from the parent chain on each read.
	/// SetParent also keeps Engine.roots and the asset flag of the moved subtree in step with the
	/// hierarchy.
	/// </summary>
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		// ---- hierarchy ----

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null)
				{
					t = t.m_Parent;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count)
			{
				// Unity throws UnityException with this message, while this stub throws
				// ArgumentOutOfRangeException, so a catch for UnityException won't see it here.
				throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
			}
			return m_Children[index];
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
			{
				return;
			}
			for (Transform t = parent; t != null; t = t.m_Parent)
			{
				if (t == this)
				{
					Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
					return;
				}
			}
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = lossyScale;
			GameObject go = m_GameObject;
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			else
			{
				Engine.roots.Remove(go);
			}
			m_Parent = parent;
			bool asset;
			if (parent != null)
			{
				parent.m_Children.Add(this);
				asset = parent.m_GameObject.m_IsAsset;
			}
			else
			{
				asset = go.m_IsAsset;
				if (!asset)
				{
					Engine.roots.Add(go);
				}
			}
			SetAsset(this, asset);
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				Vector3 ps = parent != null ? parent.lossyScale : Vector3.one;
				m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			Engine.RefreshActivity(go);
		}

		static void SetAsset(Transform t, bool asset)
		{
			t.m_GameObject.m_IsAsset = asset;
			foreach (Transform c in t.m_Children)
			{
				SetAsset(c, asset);
			}
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		// a child by name, or a path "a/b" of children; inactive children too
		public Transform Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			return FindPath(this, name.Split('/'), 0);
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		static Transform FindPath(Transform from, string[] parts, int index)
		{
			if (index == parts.Length)
			{
				return from;
			}
			if (parts[index].Length == 0)
			{
				return FindPath(from, parts, index + 1);
			}
			foreach (Transform child in from.m_Children)
			{
				if (child.m_GameObject.m_Name == parts[index] && !child.m_Destroyed)
				{
					Transform found = FindPath(child, parts, index + 1);
					if (found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		// ---- local and world values ----

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value.Normalized(); }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
			set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
			set { m_LocalRotation = (m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value).Normalized(); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// the scale in the world, ignoring the skew of rotated parents
		public Vector3 lossyScale
		{
			get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return m_Parent != null ? m_Parent.TransformPoint(v) : v;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 v = m_Parent != null ? m_Parent.InverseTransformPoint(point) : point;
			v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}

		// a direction from this transform's space to the world (rotation only)
		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		// moves in this transform's own space
		public void Translate(Vector3 translation)
		{
			position = position + TransformDirection(translation);
		}

		// rotates in this transform's own space
		public void Rotate(Vector3 eulers)
		{
			localRotation = m_LocalRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		// rotates about the world axis through point, by angle degrees
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f)
			{
				rotation = Quaternion.LookRotation(dir, Vector3.up);
			}
		}

		public void LookAt(Transform target)
		{
			if (target != null)
			{
				LookAt(target.position);
			}
		}
	}

	// every GameObject's transform; the anchored position is the local position (anchors and pivot at the centre)
	public sealed class RectTransform : Transform
	{
		// the size of the rectangle: 100 x 100 unless the settings give it
		internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

		internal RectTransform()
		{
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Rect rect
		{
			get { return new Rect(-m_SizeDelta.x * 0.5f, -m_SizeDelta.y * 0.5f, m_SizeDelta.x, m_SizeDelta.y); }
		}
	}
}
