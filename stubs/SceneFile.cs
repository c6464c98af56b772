// Stand-in for the Unity player's scene loading (not an engine API): reads a scene text file
// (objects, components, field values, input lines, run length; see README) into live objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
	/// <summary>
	/// Builds a scene from a text file and replays scripted input against it. Load splits each line
	/// into words and makes objects and components as it reads. It sets component values only after
	/// every line is read, once all objects and components of the file exist. Input lines are kept
	/// by frame, counted from the frame at load time, and ApplyInput runs those of one frame; a
	/// click queues its own release for the next frame. Parse turns text into the type of the
	/// member it fills, and Show writes an object's state to the trace.
	/// </summary>
	static class SceneFile
	{
		static readonly List<(int frame, string[] words)> inputs = new List<(int, string[])>();
		static string sceneFolder;

		internal static void Load(string path)
		{
			sceneFolder = Path.GetDirectoryName(path);
			string name = Path.GetFileNameWithoutExtension(path);
			Player.levelName = name;
			if (!Player.levels.Contains(name)) Player.levels.Add(name);
			int start = Player.frame;
			inputs.RemoveAll(i => i.frame > start);
			var fields = new List<(Component component, string[] words)>();
			GameObject current = null;
			foreach (string raw in File.ReadAllLines(path))
			{
				string[] w = Words(raw);
				if (w.Length == 0) continue;
				switch (w[0])
				{
					case "object":
						current = new GameObject(w[1]);
						foreach (string opt in w.Skip(2)) ObjectOption(current, opt);
						break;
					case "component":
						Type type = FindType(w[1]) ?? throw new Exception("no component type " + w[1]);
						Component c = type == typeof(Transform)
							? current.transform : current.AddComponent((Component)Activator.CreateInstance(type, true));
						Serialized(c);
						fields.Add((c, w.Skip(2).ToArray()));
						break;
					case "at":
						inputs.Add((start + int.Parse(w[1]), w.Skip(2).ToArray()));
						break;
					case "run":
						Player.endFrame = start + int.Parse(w[1]);
						break;
					default:
						throw new Exception("scene line not understood: " + raw);
				}
			}
			foreach (var (component, words) in fields)
				foreach (string word in words)
				{
					if (word == "disabled") { SetMember(component, "enabled", "false"); continue; }
					int eq = word.IndexOf('=');
					SetMember(component, word.Substring(0, eq), word.Substring(eq + 1));
				}
		}

		// As the engine's serializer leaves a behaviour: public text empty, arrays empty, styles made.
		static void Serialized(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			// Only public fields whose type is string, an array or GUIStyle are filled here.
			// Public List<T> fields and fields of serializable classes stay null, and private
			// [SerializeField] fields are left alone, whereas Unity's serializer fills all of
			// these.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsNotSerialized || f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
			}
		}

		static void ObjectOption(GameObject o, string opt)
		{
			if (opt == "inactive") { o.activeSelf = false; return; }
			int eq = opt.IndexOf('=');
			string key = opt.Substring(0, eq), value = opt.Substring(eq + 1);
			switch (key)
			{
				case "tag": o.tag = value; break;
				case "layer": o.layer = int.Parse(value); break;
				case "parent": o.transform.SetParent(Named(value).transform); break;
				case "pos": o.transform.localPosition = (Vector3)Parse(typeof(Vector3), value); break;
				case "rot": o.transform.localRotation = Quaternion.Euler((Vector3)Parse(typeof(Vector3), value)); break;
				case "scale": o.transform.localScale = (Vector3)Parse(typeof(Vector3), value); break;
				default: throw new Exception("object option not understood: " + opt);
			}
		}

		static GameObject Named(string name)
		{
			return Player.objects.LastOrDefault(o => o.name == name && !o.destroyed) ?? throw new Exception("no object " + name);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// Splits on blanks; double quotes hold blanks and are dropped.
		static string[] Words(string line)
		{
			var words = new List<string>();
			var word = new System.Text.StringBuilder();
			bool quoted = false, any = false;
			foreach (char ch in line)
			{
				if (ch == '"') { quoted = !quoted; any = true; continue; }
				if (!quoted && ch == '#') break;
				if (!quoted && char.IsWhiteSpace(ch))
				{
					if (any) words.Add(word.ToString());
					word.Clear();
					any = false;
					continue;
				}
				word.Append(ch);
				any = true;
			}
			if (any) words.Add(word.ToString());
			return words.ToArray();
		}

		static void SetMember(Component c, string member, string text)
		{
			FieldInfo f = c.GetType().GetField(member, BindingFlags.Public | BindingFlags.Instance);
			if (f != null) { f.SetValue(c, Parse(f.FieldType, text)); return; }
			PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.CanWrite) { p.SetValue(c, Parse(p.PropertyType, text)); return; }
			throw new Exception(c.GetType().Name + " has no settable " + member);
		}

		// A value read by the type it goes into.
		internal static object Parse(Type type, string text)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (type.IsArray)
			{
				Type e = type.GetElementType();
				string[] items = text.Length == 0 ? new string[0] : text.Split(';');
				Array a = Array.CreateInstance(e, items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(Parse(e, items[i]), i);
				return a;
			}
			if (type == typeof(string) || type == typeof(object)) return text;
			if (type == typeof(bool)) return bool.Parse(text);
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type.IsPrimitive) return Convert.ChangeType(double.Parse(text, inv), type, inv);
			float[] n = null;
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color) || type == typeof(Rect))
				n = text.Split(',').Select(s => float.Parse(s, inv)).ToArray();
			if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
			if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
			if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
			if (type == typeof(LayerMask)) return new LayerMask { value = int.Parse(text) };
			if (type == typeof(GameObject)) return Named(text);
			if (typeof(Component).IsAssignableFrom(type))
				return Named(text).GetComponent(type) ?? throw new Exception(text + " has no " + type.Name);
			if (type == typeof(TextAsset))
			{
				string file = Path.Combine(sceneFolder, text);
				return new TextAsset { name = text, text = File.Exists(file) ? File.ReadAllText(file) : "" };
			}
			if (type == typeof(GUIStyle)) return new GUIStyle();
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
				asset.name = text;
				return asset;
			}
			throw new Exception("cannot read a " + type.Name + " from " + text);
		}

		internal static void ApplyInput(int frame)
		{
			foreach (var (at, w) in inputs.Where(i => i.frame == frame).ToList())
			{
				switch (w[0])
				{
					case "mouse": Input.Move(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
					case "press": Input.Press(); break;
					case "release": Input.Release(); break;
					case "click":
						Input.Move(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
						Input.Press();
						inputs.Add((frame + 1, new[] { "release" }));
						break;
					case "keydown": Input.KeyDown(w[1]); break;
					case "keyup": Input.KeyUp(w[1]); break;
					case "type": GUI.typed = string.Join(" ", w.Skip(1)); break;
					case "send": Send(Named(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
					case "show":
						GameObject shown = Player.objects.LastOrDefault(o => o.name == w[1] && !o.destroyed);
						if (shown) Show(shown); else Player.Trace("[show] " + w[1] + " (none)");
						break;
					default: throw new Exception("input line not understood: " + string.Join(" ", w));
				}
			}
		}

		// GameObject.SendMessage: every behaviour of the object that has the method gets it.
		static void Send(GameObject o, string method, string arg)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Player.FindMethod(b.GetType(), method, arg == null ? 0 : 1);
				// A method that no behaviour has is skipped silently here, whereas Unity's
				// SendMessage, with its default options, logs an error when nothing receives the
				// message.
				if (m == null) continue;
				Player.Run(b, m, arg == null ? null : new[] { Parse(m.GetParameters()[0].ParameterType, arg) });
			}
		}

		static void Show(GameObject o)
		{
			var parts = new List<string>
			{
				o.name + " pos=" + o.transform.position + " rot=" + o.transform.eulerAngles + " active=" + o.activeInHierarchy.ToString().ToLower()
			};
			foreach (Component c in o.components.Skip(1))
			{
				var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
					.Where(f => f.DeclaringType.Assembly != typeof(Player).Assembly || c is Collider || c is Rigidbody)
					.Select(f => f.Name + "=" + Describe(f.GetValue(c)));
				parts.Add(c.GetType().Name + (c is Behaviour b && !b.enabled ? "(disabled)" : "") + " " + string.Join(" ", fields));
			}
			Player.Trace("[show] " + string.Join(" | ", parts).Replace("  ", " ").TrimEnd());
		}

		static string Describe(object v)
		{
			if (v is UnityEngine.Object u) return u ? u.name : "null";
			if (v is string s) return "\"" + s + "\"";
			if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
			if (v is bool b) return b ? "true" : "false";
			if (v is Array a && !(v is string)) return "[" + string.Join(";", a.Cast<object>().Select(Describe)) + "]";
			return v == null ? "null" : v.ToString();
		}
	}
}
