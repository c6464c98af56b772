// Stand-in for the Unity engine's screen, input and immediate-mode GUI (UnityEngine): the scene file's
// input lines drive Input; OnGUI controls answer presses by their Rect and print what they draw.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Player.Run sets these to the GUI design size for the whole run, unlike Unity, where they
		/// follow the window.
		/// </summary>
		internal static int w = 960, h = 640;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}

	public static class Input
	{
		static Vector2 pointer;
		static bool down, held;
		static readonly HashSet<string> keysDown = new HashSet<string>(), keysHeld = new HashSet<string>();

		internal static void BeginFrame() { down = false; keysDown.Clear(); }
		internal static void Move(float x, float y) { pointer = new Vector2(x, y); }
		internal static void Press() { down = true; held = true; }
		internal static void Release() { held = false; }
		internal static void KeyDown(string key) { keysDown.Add(key); keysHeld.Add(key); }
		internal static void KeyUp(string key) { keysHeld.Remove(key); }
		internal static Vector2 gui { get { return pointer; } }
		internal static bool pressed { get { return down; } }
		internal static bool isHeld { get { return held; } }

		// Screen pixels with y up.
		public static Vector3 mousePosition { get { return new Vector3(pointer.x, Screen.height - pointer.y, 0); } }
		/// <summary>
		/// Only button 0 is simulated, so any other button gives false, where Unity reports the
		/// right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
		/// <summary>
		/// Takes a key name held through the scene file's input, where Unity looks up a virtual
		/// button defined in its input settings.
		/// </summary>
		public static bool GetButton(string buttonName) { return keysHeld.Contains(buttonName); }
	}

	public enum EventType { Repaint }

	public class Event
	{
		static readonly Event repaint = new Event();
		public static Event current { get { return repaint; } }
		/// <summary>
		/// Always Repaint in this stub, while Unity also calls OnGUI for Layout and input events
		/// with other types.
		/// </summary>
		public EventType type { get { return EventType.Repaint; } }
		public Vector2 mousePosition { get { return Input.gui; } }
	}

	public enum ScaleMode { StretchToFill, ScaleToFit }

	public class GUIStyle
	{
	}

	public class GUIContent
	{
		internal string text, tip;
		public GUIContent(string text, string tooltip) { this.text = text; this.tip = tooltip; }
	}

	public static class GUI
	{
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		static bool used;
		static object owner, hot;
		static int controls;
		static string focus;
		internal static string typed;
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { set { m = value; } }
		public static string tooltip { get; private set; } = "";

		internal static void BeginFrame()
		{
			used = false;
			if (Input.pressed || !Input.isHeld) hot = null;
			StandIn.Player.gui.Clear();
		}

		internal static void EndFrame()
		{
			typed = null;
			foreach (GameObject o in StandIn.Player.objects.Where(o => !o.destroyed && o.activeInHierarchy))
				foreach (GUIText t in o.components.OfType<GUIText>())
					if (t.enabled && !string.IsNullOrEmpty(t.text)) StandIn.Player.gui.Add(t.text);
		}

		// OnGUI starts afresh for each behaviour: no group, no tooltip, the full colour, its controls counted from 0.
		internal static void BeginBehaviour(object behaviour)
		{
			owner = behaviour;
			controls = 0;
			groups.Clear();
			tooltip = "";
			color = Color.white;
			m = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		}

		static bool Under(Rect r)
		{
			Vector2 g = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
			Vector3 a = m.MultiplyPoint(new Vector3(r.x + g.x, r.y + g.y, 0));
			Vector3 b = m.MultiplyPoint(new Vector3(r.x + g.x + r.width, r.y + g.y + r.height, 0));
			return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y)).Contains(Input.gui);
		}

		static void Show(string text) { if (!string.IsNullOrEmpty(text)) StandIn.Player.gui.Add(text); }

		public static void Label(Rect position, string text) { if (color.a > 0) Show(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			if (Under(position)) tooltip = content.tip ?? "";
			Label(position, content.text);
		}
		public static void Box(Rect position, string text) { Label(position, text); }
		public static void DrawTexture(Rect position, Texture image) { if (image && color.a > 0) Show(image.name); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			DrawTexture(position, image);
		}

		// True in the frame of a press inside it; the first control that takes a press uses it up.
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			// Unity's Button answers on the release over it, not on the press as here.
			if (used || !Input.pressed || !Under(position)) return false;
			used = true;
			return true;
		}
		// True every frame that the button is held inside it, once it took the press: as the engine's hot
		// control, the first control under a press takes it, and only that one answers till the release.
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style)
		{
			var id = (owner, controls++);
			bool under = Under(position);
			if (Input.pressed && !used && under) { used = true; hot = id; }
			return Input.isHeld && under && id.Equals(hot);
		}
		public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style)
		{
			if (Under(position)) tooltip = content.tip ?? "";
			return RepeatButton(position, (Texture)null, style);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			string key = position.ToString();
			if (Input.pressed && Under(position)) focus = key;
			if (typed != null && focus == key)
			{
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
				typed = null;
			}
			Show(text);
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			Vector2 g = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
			groups.Push(new Vector2(g.x + position.x, g.y + position.y));
		}
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public enum BlendWeights { OneBone }

	public static class QualitySettings
	{
		public static int pixelLightCount { get; set; }
		public static int antiAliasing { get; set; }
		public static int vSyncCount { get; set; }
		public static BlendWeights blendWeights { get; set; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
	}
}
