// A plain stand-in for the Unity engine, not Unity: objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }
		internal virtual bool Gone => destroyed;

		// A destroyed object equals null and is false, as in Unity.
		public static implicit operator bool(Object o) => !(o is null) && !o.Gone;
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a ? a : null, b ? b : null);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Only destroyed GameObjects are removed at the end of a frame in this stub, so destroying
		/// a component does nothing, unlike Unity, which removes the component.
		/// </summary>
		public static void Destroy(Object o) => Host.doomed.Add(o);

		// Clones a GameObject with its children and components; references into the original point to the clone's own parts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var clone = Copy((GameObject)original, null, map);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out var own))
							f.SetValue(c, own);
				if (c is Renderer r)
					r.material = (Material)r.material.MemberwiseClone();
			}
			return clone;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name) { tag = original.tag };
			go.SetActive(original.activeSelf);
			Transform from = original.transform, to = go.transform;
			map[original] = go;
			map[from] = to;
			to.parent = parent;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (var c in original.components.Skip(1))
			{
				var own = (Component)c.MemberwiseClone();
				own.owner = go;
				map[c] = own;
				go.components.Add(own);
			}
			foreach (Transform child in from)
				Copy(child.gameObject, to, map);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly float born = Time.time;
		internal bool prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.scene.Add(this);
		}

		// In the scene, not a prefab, and active with all its parents.
		internal bool Live => !Gone && !prefab && activeSelf && (transform.parent is null || transform.parent.gameObject.Live);

		public Transform transform => (Transform)components[0];
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		/// <summary>
		/// This only sets the flag, with no OnEnable or OnDisable calls, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { owner = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public override string name { get { return owner.name; } set { owner.name = value; } }
		internal override bool Gone => owner.Gone;
		public string tag => owner.tag;
		public Transform transform => owner.transform;
		public Renderer renderer => owner.renderer;
		public Collider collider => owner.collider;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);
	}

	// A child follows its parent's position and rotation; scale is not composed.
	public sealed class Transform : Component, IEnumerable
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return up is null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up is null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }

		public void Translate(Vector3 translation) => position += rotation * translation;

		// Turns forward toward the point, keeping world up (no roll).
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 f = worldPosition - position;
			double degrees = 180 / System.Math.PI;
			rotation = Quaternion.Euler(new Vector3((float)(-System.Math.Asin(f.y / f.magnitude) * degrees), (float)(System.Math.Atan2(f.x, f.z) * degrees), 0));
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
