// Stand-in for Unity's Input, Time, Screen, Application and Debug, written from the scripts'
// calls and Unity's documented behaviour; not Unity's code. Input answers from the state that the
// host feeds through Host (Click, MoveMouse, Press, Hold).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Backspace, Escape, A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, F4, F12 }

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsNext = new HashSet<int>(), buttonsDown = new HashSet<int>();
		static Vector2? mouseNext;
		static Vector2 mouseDelta;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }

		/// <summary>
		/// Only "Mouse X" and "Mouse Y" are known here, and each returns the raw change in pixels
		/// since the previous frame; any other name gives 0, whereas Unity reports an error for an
		/// axis that is not set up in its Input Manager.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return mouseDelta.x;
			if (axisName == "Mouse Y") return mouseDelta.y;
			return 0f;
		}

		internal static void Reset()
		{
			held.Clear(); next.Clear(); down.Clear(); tapped.Clear(); buttonsNext.Clear(); buttonsDown.Clear();
			mouseNext = null; mouseDelta = Vector2.zero; mousePosition = Vector3.zero;
		}

		internal static void Click(Vector2 screen, int button) { mouseNext = screen; buttonsNext.Add(button); }
		internal static void Move(Vector2 screen) { mouseNext = screen; }
		internal static void Press(KeyCode key) { next.Add(key); }
		internal static void Hold(KeyCode key, bool on)
		{
			if (on && !held.Contains(key)) next.Add(key);
			if (on) held.Add(key); else held.Remove(key);
		}

		internal static void BeginFrame()
		{
			down.Clear(); down.UnionWith(next);
			tapped.Clear(); tapped.UnionWith(next); tapped.ExceptWith(held);
			held.UnionWith(next);
			next.Clear();
			buttonsDown.Clear(); buttonsDown.UnionWith(buttonsNext);
			buttonsNext.Clear();
			mouseDelta = Vector2.zero;
			if (mouseNext.HasValue)
			{
				mouseDelta = mouseNext.Value - (Vector2)mousePosition;
				mousePosition = mouseNext.Value;
				mouseNext = null;
			}
		}

		internal static void EndFrame()
		{
			held.ExceptWith(tapped);
		}
	}

	public static class Time
	{
		public static float time { get { return Host.inFixedStep ? Host.fixedTime : Host.time; } }
		// Inside FixedUpdate, deltaTime is the fixed step, as in Unity.
		public static float deltaTime { get { return Host.inFixedStep ? Host.FixedDeltaTime : Host.deltaTime; } }
		public static int frameCount { get { return Host.frameCount; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 and never updated by this stub, whereas Unity reports the size of
		/// the current window or screen.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public static class Application
	{
		internal static string level = "";
		public static string loadedLevelName { get { return level; } }
		/// <summary>
		/// Always true here; Unity returns false while the editor is not in play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Host.pendingLoad = name; }
		public static void Quit() { Host.Quit = true; }
	}

	public static class Debug
	{
		static void Write(string text)
		{
			Host.Log.Add(text);
			Console.WriteLine(text);
		}
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		/// <summary>
		/// These do nothing in this stub, whereas Unity draws the lines in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
