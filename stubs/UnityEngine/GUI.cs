// Stand-in for the Unity 4 engine (UnityEngine): immediate-mode GUI that records what each frame
// drew, and input from the host. Not the engine: a plain replacement with the members that the game
// and its host call.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		/// One thing drawn: its kind (texture, label, box, button), its text or texture name and its rect.
		public class Drawn
		{
			public string kind, text;
			public Rect rect;

			public override string ToString() { return kind + " \"" + text + "\" " + rect; }
		}

		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current;
		static List<Drawn> drawing = new List<Drawn>();

		/// What the last frame drew.
		public static List<Drawn> drawn = new List<Drawn>();

		/// This frame's click, in GUI points (y down from the top); the first button that takes it uses it up.
		public static Vector2? click;

		public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }

		internal static void begin() { drawing = new List<Drawn>(); }

		internal static void end()
		{
			drawn = drawing;
			click = null;
		}

		static void draw(string kind, string text, Rect rect) { drawing.Add(new Drawn { kind = kind, text = text, rect = rect }); }

		public static void DrawTexture(Rect position, Texture image) { draw("texture", image == null ? "null" : image.name, position); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }
		public static void Label(Rect position, string text) { draw("label", text, position); }
		public static void Box(Rect position, string text) { draw("box", text, position); }

		public static bool Button(Rect position, string text)
		{
			draw("button", text, position);
			if (click.HasValue && position.Contains(click.Value))
			{
				click = null;
				return true;
			}
			return false;
		}
	}

	public enum EventType { Repaint }

	/// The GUI event that OnGUI is handling: the stand-in runs OnGUI once a frame, as its repaint.
	public class Event
	{
		public static readonly Event current = new Event();

		public EventType type { get { return EventType.Repaint; } }
	}

	public enum KeyCode { A, D, E, Q, S, W, UpArrow, DownArrow, LeftArrow, RightArrow, Keypad1, Keypad3, Keypad7, Keypad9 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// A desktop's input: keys and the mouse, which the host sets; no touches.
	public static class Input
	{
		static readonly Touch[] touches = new Touch[0];

		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool mouseHeld;

		/// In pixels, y up from the bottom of the screen.
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return touches.Length; } }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static Touch GetTouch(int index) { return touches[index]; }
	}
}
