// Stand-in for the Unity 3 engine (UnityEngine): sphere colliders, sphere casts, layers and the
// perspective camera.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal virtual float Radius { get { return 0; } }

		public Bounds bounds
		{
			get { return new Bounds { center = transform.position, extents = Vector3.one * Radius }; }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction * (1 / direction.magnitude);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class LayerMask
	{
		/// The project's layers; the host names its own.
		public static string[] layerNames = { "Default" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(layerNames, layerName); }
	}

	public static class Physics
	{
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo)
		{
			return SphereCast(ray, radius, out hitInfo, Mathf.Infinity, -1);
		}

		/// The nearest active collider, on a layer of layerMask, that the sphere meets as it moves
		/// along the ray; colliders that the sphere starts in are not hit.
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 toCenter = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction), reach = c.Radius + radius;
				float disc = reach * reach - (Vector3.Dot(toCenter, toCenter) - along * along);
				float hit = along - MathF.Sqrt(disc);
				if (disc >= 0 && hit >= 0 && hit <= distance)
				{
					distance = hit;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// A perspective camera looking along its z axis; screen points are in pixels from the
	/// bottom left.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// The first active camera.
		public static Camera main
		{
			get { Camera[] cameras = Object.FindObjectsOfType<Camera>(); return cameras.Length > 0 ? cameras[0] : null; }
		}

		float PixelSize { get { return MathF.Tan(fieldOfView * MathF.PI / 360) / (Screen.height / 2f); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - Screen.width / 2f) * PixelSize, (position.y - Screen.height / 2f) * PixelSize, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + local.x / local.z / PixelSize, Screen.height / 2f + local.y / local.z / PixelSize, local.z);
		}
	}
}
