// A plain stand-in for the Unity engine, not Unity: colliders, rays and triggers without motion, and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A box of size 1 times |localScale| at its object's position.
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		internal Vector3 Half
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			}
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position, h = Half + other.Half;
			return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
		}
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// The motion is applied in full with no collision, unlike Unity, where Move stops at
		/// colliders.
		/// </summary>
		public void Move(Vector3 motion) => transform.position += motion;
	}

	[Flags]
	public enum RigidbodyConstraints { FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32 }

	// Keeps what it is given and moves nothing.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 force;
		public RigidbodyConstraints constraints;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
		public void AddRelativeForce(Vector3 relativeForce) => force += transform.rotation * relativeForce;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		internal static IEnumerable<Collider> Colliders() => Host.Objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		// The nearest collider whose box the ray enters within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			foreach (var c in Colliders())
			{
				Vector3 centre = c.transform.position, half = c.Half;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = centre[i] - half[i], hi = centre[i] + half[i];
					if (d == 0)
					{
						if (o < lo || o > hi)
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter >= 0 && enter <= maxDistance)
				{
					maxDistance = enter;
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * enter };
				}
			}
			return hitInfo.collider;
		}
	}

	// An orthographic view of orthographicSize half-height around the camera, looking along +z.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 offset = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, 0);
			// The ray always points along world +z from the camera's position, ignoring camera
			// rotation, unlike Unity, which casts along the camera's facing.
			return new Ray(transform.position + offset, Vector3.forward);
		}
	}
}
