// A plain stand-in for the Unity engine, not Unity: renderers, text, sound, GUI, input and levels, without drawing or playing.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture2D mainTexture;
		public Color color = new Color(1, 1, 1, 1);
	}

	// A named blank placeholder.
	public class Texture2D : Object
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Plays its clip from the moment its object appears.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying => clip && Time.time < gameObject.born + clip.length;
	}

	public class GUIStyle
	{
	}

	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// GUI rects count y from the top; each item drawn is kept, clipped to the group, in Host.Drawn.
	public static class GUI
	{
		static Rect group;

		public static void Label(Rect position, Texture2D image) => Draw(position, image ? image.name : "");
		public static void Label(Rect position, string text, GUIStyle style) => Draw(position, text);
		public static void Box(Rect position, string text, GUIStyle style) => Draw(position, text);
		public static void BeginGroup(Rect position) => group = position;
		public static void EndGroup() => group = new Rect(0, 0, Screen.width, Screen.height);

		public static bool Button(Rect position, string text)
		{
			Rect shown = Draw(position, text);
			return Input.clicked && shown.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		static Rect Draw(Rect r, string what)
		{
			float x0 = Math.Max(group.x + r.x, group.x), y0 = Math.Max(group.y + r.y, group.y);
			float x1 = Math.Min(group.x + r.x + r.width, group.x + group.width), y1 = Math.Min(group.y + r.y + r.height, group.y + group.height);
			var shown = new Rect(x0, y0, x1 - x0, y1 - y0);
			if (shown.width > 0 && shown.height > 0)
				Host.Drawn.Add((what, shown));
			return shown;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// Screen pixels, origin bottom left; set by the host for each frame.
	public static class Input
	{
		internal static bool clicked;

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
	}

	public static class Application
	{
		internal static string next;

		public static string loadedLevelName { get; internal set; }

		// The scene's objects go at the end of the frame; then the host builds the level.
		public static void LoadLevel(string name) => next = name;

		// No browser here.
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}
}
