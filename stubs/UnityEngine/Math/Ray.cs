// Stand-in for the Unity engine: UnityEngine.Ray (its normalized direction; nothing reads the origin).
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Direction = direction.normalized;
		}

		public Vector3 direction { get { return m_Direction; } }
	}
}
