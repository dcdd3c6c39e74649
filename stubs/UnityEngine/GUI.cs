// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, Font), written from
// the scripts' calls and Unity's documented behaviour; not Unity's code. Nothing is rendered: each
// control is recorded in Host.Drawn with its rect on the screen (after GUI.matrix and scroll
// views) and its GUI.depth, and a button is true when the frame's click falls inside that rect.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Font : Object { }

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public TextAnchor alignment;
		public Font font;
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle("box"), label = new GUIStyle("label"), button = new GUIStyle("button"), toggle = new GUIStyle("toggle");
		public GUIStyle GetStyle(string styleName)
		{
			return new[] { box, label, button, toggle }.FirstOrDefault(s => string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) ?? new GUIStyle(styleName);
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static Color color, backgroundColor;
		/// <summary>The current behaviour's sorting depth: lower depth is drawn on top.</summary>
		public static int depth;
		static Vector2? click;
		static readonly Stack<Rect> clips = new Stack<Rect>();
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		internal static float scrollWheel;

		static GUI() { Reset(); }

		internal static void Reset()
		{
			skin = new GUISkin();
			scrollWheel = 0;
			BeginCall();
		}

		internal static void BeginFrame()
		{
			click = null;
			if (Input.GetMouseButtonDown(0)) click = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}

		internal static void BeginCall()
		{
			matrix = Matrix4x4.identity;
			depth = 0;
			color = backgroundColor = Color.white;
			clips.Clear();
			offsets.Clear();
			clips.Push(new Rect(0, 0, Screen.width, Screen.height));
			offsets.Push(Vector2.zero);
			GUILayout.BeginCall();
		}

		internal static void EndFrame() { scrollWheel = 0; }

		// Where a rect of the current GUI space lies on the screen.
		internal static Rect ToScreen(Rect r)
		{
			Vector2 o = offsets.Peek();
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x + o.x, r.y + o.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(r.xMax + o.x, r.yMax + o.y, 0));
			return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
		}

		internal static bool Draw(string kind, Rect r, string text, Texture image)
		{
			Rect s = ToScreen(r);
			Host.Drawn.Add(new GuiItem { Kind = kind, Rect = s, Text = text, Image = image, Color = color, Depth = depth });
			// The first button or toggle that the click falls in takes it.
			if (kind != "Button" && !kind.StartsWith("Toggle")) return false;
			if (click == null || !s.Contains(click.Value) || !clips.Peek().Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Draw("Button", position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Draw("Button", position, text, null); }
		public static bool Button(Rect position, Texture image) { return Draw("Button", position, null, image); }
		public static void Label(Rect position, string text) { Draw("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, null); }
		public static void Label(Rect position, Texture image) { Draw("Label", position, null, image); }
		public static void Box(Rect position, string text) { Draw("Box", position, text, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text, null); }
		public static void Box(Rect position, Texture image) { Draw("Box", position, null, image); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, null, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Draw("Texture", position, null, image); }

		// Controls inside are shifted by the view's position less the scroll position, and a click
		// counts only inside the view.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			Rect view = ToScreen(position);
			Vector2 o = offsets.Peek();
			offsets.Push(new Vector2(o.x + position.x - scrollPosition.x, o.y + position.y - scrollPosition.y));
			clips.Push(view);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			offsets.Pop();
			clips.Pop();
		}
	}

	// Lays its controls out top to bottom across the screen, each a row; Space leaves a gap.
	public static class GUILayout
	{
		const float LineHeight = 20, CharWidth = 7;
		static float y, scrollTop, contentHeight;

		internal static void BeginCall() { y = 0; }

		static float Rows(string text, float width)
		{
			int perLine = Math.Max(1, (int)(width / CharWidth));
			return text.Split('\n').Sum(l => Math.Max(1, (int)Math.Ceiling(l.Length / (double)perLine)));
		}

		static Rect Next(string text)
		{
			float w = Screen.width - 20;
			Rect r = new Rect(0, y, w, Rows(text, w) * LineHeight);
			y += r.height;
			return r;
		}

		// The wheel moves the view within the content laid out last frame.
		public static Vector2 BeginScrollView(Vector2 scrollPosition)
		{
			scrollPosition.y = Mathf.Clamp(scrollPosition.y + GUI.scrollWheel, 0, Math.Max(0, contentHeight - Screen.height));
			scrollTop = y;
			GUI.BeginScrollView(new Rect(0, y, Screen.width, Screen.height - y), scrollPosition, new Rect(), null, null);
			y = 0;
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			contentHeight = y;
			y = scrollTop;
			GUI.EndScrollView();
		}

		public static void Label(string text) { GUI.Draw("Label", Next(text), text, null); }
		public static void Label(string text, GUIStyle style) { Label(text); }
		public static bool Button(string text) { return GUI.Draw("Button", Next(text), text, null); }
		public static void Space(float pixels) { y += pixels; }

		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style)
		{
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Draw(i == selected ? "Toggle (on)" : "Toggle", Next(texts[i]), texts[i], null)) result = i;
			return result;
		}
	}
}
