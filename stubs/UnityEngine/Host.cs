// A plain stand-in for the Unity engine, not Unity: the members that the host (the start and the tests) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float time)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		/// <summary>What OnGUI drew in the last frame: a text or a texture's name, and the visible part of its rect.</summary>
		public static readonly List<(string what, Rect rect)> Drawn = new List<(string, Rect)>();

		/// <summary>Called with a level's name once its scene is empty, so that the host builds it.</summary>
		public static Action<string> LevelLoaded;

		/// <summary>The active scene objects, prefabs left out.</summary>
		public static GameObject[] Objects => scene.Where(o => o.Live).ToArray();

		/// <summary>Marks an object as a prefab: it and its children never run and are never found, hit or touched.</summary>
		public static void Prefab(GameObject go) => go.prefab = true;

		/// <summary>This frame's click (null for none) and touches.</summary>
		public static void SetInput(Vector3? click, Touch[] touches)
		{
			Input.clicked = click.HasValue;
			Input.mousePosition = click ?? Input.mousePosition;
			Input.touches = touches;
		}

		/// <summary>Empties the scene and has the host build the level.</summary>
		public static void Load(string level)
		{
			foreach (var o in scene)
				o.destroyed = true;
			scene.Clear();
			doomed.Clear();
			routines.Clear();
			started.Clear();
			touching.Clear();
			Physics.ignored.Clear();
			Application.next = null;
			Application.loadedLevelName = level;
			LevelLoaded(level);
		}

		/// <summary>Runs one frame: Start, Update, coroutines, OnTriggerEnter, OnGUI, then Destroy and LoadLevel.</summary>
		public static void Frame(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Call("Update");
			foreach (var r in routines.ToArray())
				if (r.owner && r.frame <= frame && r.time <= Time.time)
				{
					routines.Remove(r);
					Resume(r.owner, r.routine);
				}
			Behaviours();
			Trigger();
			Drawn.Clear();
			GUI.EndGroup();
			Call("OnGUI");
			foreach (var o in doomed.OfType<GameObject>())
				Remove(o);
			doomed.Clear();
			routines.RemoveAll(r => !r.owner);
			if (Application.next != null)
				Load(Application.next);
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits in game time.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, frame + 1, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// The active behaviours; Start goes once to each before anything else does.
		static MonoBehaviour[] Behaviours()
		{
			var behaviours = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (var b in behaviours)
				if (started.Add(b))
					Send(b, "Start");
			return behaviours;
		}

		static void Call(string message)
		{
			foreach (var b in Behaviours())
				if (b.gameObject.Live)
					Send(b, message);
		}

		static void Trigger()
		{
			var now = new HashSet<(Collider, Collider)>();
			var colliders = Physics.Colliders().ToArray();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || Physics.ignored.Contains((a, b)) || !a.Overlaps(b) || !now.Add((a, b)) || touching.Contains((a, b)))
						continue;
					foreach (var m in a.gameObject.components.OfType<MonoBehaviour>())
						Send(m, "OnTriggerEnter", b);
					foreach (var m in b.gameObject.components.OfType<MonoBehaviour>())
						Send(m, "OnTriggerEnter", a);
				}
			touching = now;
		}

		// Messages are found by name, private or public.
		static void Send(MonoBehaviour b, string message, params object[] args)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
				messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Remove(GameObject o)
		{
			o.destroyed = true;
			o.transform.parent?.children.Remove(o.transform);
			foreach (Transform child in o.transform)
				Remove(child.gameObject);
			scene.Remove(o);
		}
	}
}
