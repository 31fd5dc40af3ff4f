// Stand-in for the Unity engine: Rigidbody, colliders, Collision, RaycastHit and Physics.
// Plain holders of their values: nothing is simulated, no collision events are raised, and the
// physics queries find nothing.
namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse,
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public bool useGravity { get; set; } = true;

		/// <summary>Nothing is simulated, so a force changes nothing.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }

		public float radius { get; } = 0.5f;

		public float height { get; } = 2f;

		/// <summary>Axis of the capsule: 0 x, 1 y, 2 z.</summary>
		public int direction { get; } = 1;
	}

	/// <summary>What OnCollisionEnter receives; no collisions happen here.</summary>
	public class Collision
	{
		public GameObject gameObject { get; private set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; }

		public Transform transform { get; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return new Collider[0];
		}
	}
}
