// Stand-in for the Unity engine: Camera, Screen, Resolution and SleepTimeout. Nothing is drawn; the
// camera maps points between the world and a fixed screen (1280 x 720) with a plain perspective
// projection from its transform (looking along its forward, y up).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		/// <summary>Distance of the near plane, where ScreenPointToRay starts its rays.</summary>
		private const float NearClipPlane = 0.3f;

		private static Camera lastMain;

		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get; } = 60f;

		/// <summary>Width over height of the screen.</summary>
		public float aspect
		{
			get { return (float)pixelWidth / pixelHeight; }
		}

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		/// <summary>A new camera may be the main one: the next Camera.main looks again.</summary>
		public Camera()
		{
			lastMain = null;
		}

		/// <summary>
		/// The enabled camera of an active scene object tagged "MainCamera", the last in scene order when
		/// several are (a level's own camera rather than one kept from an earlier scene); failing that, the
		/// first enabled camera of an active scene object; null when there is none.
		/// </summary>
		public static Camera main
		{
			get
			{
				if (lastMain != null && lastMain.Usable() && lastMain.CompareTag("MainCamera"))
				{
					return lastMain;
				}
				lastMain = null;
				Camera first = null;
				foreach (GameObject root in new List<GameObject>(EngineHost.RootObjects))
				{
					if (root == null)
					{
						continue;
					}
					foreach (Camera camera in root.GetComponentsInChildren<Camera>(false))
					{
						if (!camera.Usable())
						{
							continue;
						}
						if (camera.CompareTag("MainCamera"))
						{
							lastMain = camera;
						}
						if (first == null)
						{
							first = camera;
						}
					}
				}
				return lastMain ?? first;
			}
		}

		/// <summary>Viewport x and y run 0..1 from the bottom left; z is the distance in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = HalfHeightAt(position.z);
			Vector3 local = new Vector3((position.x * 2f - 1f) * halfHeight * aspect, (position.y * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>Screen x and y are pixels from the bottom left; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		/// <summary>Pixels from the bottom left, and z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = HalfHeightAt(local.z);
			float x = local.x / (halfHeight * aspect) * 0.5f + 0.5f;
			float y = local.y / halfHeight * 0.5f + 0.5f;
			return new Vector3(x * pixelWidth, y * pixelHeight, local.z);
		}

		/// <summary>A ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClipPlane));
			return new Ray(near, near - transform.position);
		}

		private float HalfHeightAt(float distance)
		{
			return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		private bool Usable()
		{
			return enabled && gameObject.activeInHierarchy;
		}
	}

	/// <summary>The fixed screen: 1280 x 720 pixels.</summary>
	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}

		/// <summary>SleepTimeout.NeverSleep keeps the screen on; kept only.</summary>
		public static int sleepTimeout { get; set; }

		/// <summary>The screen here is fixed: the request changes nothing.</summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
		}
	}

	public struct Resolution
	{
		public int width { get; set; }

		public int height { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
