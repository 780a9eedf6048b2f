// Stand-in for the Unity engine (not Unity): the immediate-mode GUI. Controls follow Unity's
// event rules (hot control, used events, focus); each draw during Repaint is recorded as text.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Event {
		EventType t;
		internal EventType raw;
		internal Vector2 screenPos;
		public KeyCode keyCode;
		public char character;
		public static Event current;

		internal Event(EventType type, Vector2 pos) { t = raw = type; screenPos = pos; }
		public EventType type { get { return t; } set { t = value; } }
		public EventType rawType { get { return raw; } }
		public bool isKey { get { return t == EventType.KeyDown || t == EventType.KeyUp; } }
		/// <summary>GUI coordinates (y from the top) through the inverse of GUI.matrix.</summary>
		public Vector2 mousePosition { get { return GUI.matrix.Inverse().Apply(screenPos); } }
		public void Use() { t = EventType.Used; }
	}

	public class GUIContent {
		public string text = "", tooltip = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public string name;
		public GUIStyleState normal, hover, active, focused, onNormal, onHover, onActive, onFocused;
		public int fontSize = 14;

		/// <summary>A style whose states all share one blank 64x64 background named after it.</summary>
		internal GUIStyle(string name) {
			this.name = name;
			GUIStyleState s = new GUIStyleState { background = new Texture2D(64, 64) { name = name } };
			normal = hover = active = focused = onNormal = onHover = onActive = onFocused = s;
		}

		/// <summary>Word-wraps at the width with characters fontSize/2 wide and lines fontSize+4 high.</summary>
		public float CalcHeight(GUIContent content, float width) {
			// Unity measures the style's real font glyphs and padding; this stub estimates from
			// fontSize alone, which starts at 14 here, while in Unity 0 means the font's own size.
			int maxChars = Math.Max(1, (int)((width - 8) / (fontSize * 0.5f)));
			int lines = 0;
			foreach (string hard in content.text.Split('\n')) {
				int n = 1, len = 0;
				foreach (string word in hard.Split(' ')) {
					int w = word.Length;
					int need = len == 0 ? w : len + 1 + w;
					if (need <= maxChars) { len = need; continue; }
					if (len > 0) n++;
					while (w > maxChars) { n++; w -= maxChars; }
					len = w;
				}
				lines += n;
			}
			return lines * (fontSize + 4) + 8;
		}
	}

	/// <summary>Hands out a style for any name it is asked for.</summary>
	public class GUISkin : Object {
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle GetStyle(string styleName) {
			GUIStyle s;
			if (!styles.TryGetValue(styleName, out s)) styles[styleName] = s = new GUIStyle(styleName);
			return s;
		}
		public GUIStyle button { get { return GetStyle("button"); } }
		public GUIStyle window { get { return GetStyle("window"); } }
		public GUIStyle box { get { return GetStyle("box"); } }
		public GUIStyle label { get { return GetStyle("label"); } }
		public GUIStyle toggle { get { return GetStyle("toggle"); } }
		public GUIStyle textField { get { return GetStyle("textField"); } }
		public GUIStyle horizontalSlider { get { return GetStyle("horizontalSlider"); } }
		public GUIStyle horizontalSliderThumb { get { return GetStyle("horizontalSliderThumb"); } }
	}

	public class TextEditor {
		internal int pos;
		public void MoveLeft() { if (pos > 0) pos--; }
	}

	/// <summary>One recorded draw: what "the screen" is made of.</summary>
	public class DrawItem {
		public string kind, text, style;
		public Rect rect;
		public float alpha;
		public override string ToString() {
			return string.Format("{0} [{1},{2} {3}x{4}] \"{5}\"{6}{7}", kind, Mathf.RoundToInt(rect.x), Mathf.RoundToInt(rect.y),
				Mathf.RoundToInt(rect.width), Mathf.RoundToInt(rect.height), text.Replace("\n", "\\n"),
				style == null ? "" : " style=" + style, alpha < 1f ? " alpha=" + alpha.ToString("0.00") : "");
		}
	}

	public static class GUIUtility {
		public static int hotControl;
		public static int keyboardControl;
		static Dictionary<string, object> states = new Dictionary<string, object>();

		public static object GetStateObject(Type t, int controlID) {
			object o;
			string key = t.Name + controlID;
			if (!states.TryGetValue(key, out o)) states[key] = o = Activator.CreateInstance(t);
			return o;
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) {
			GUI.matrix = Matrix4x4.Affine(scale.x, 0, pivot.x - scale.x * pivot.x, 0, scale.y, pivot.y - scale.y * pivot.y) * GUI.matrix;
		}

		/// <summary>Degrees, clockwise on screen.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot) {
			float c = (float)Math.Cos(angle * Math.PI / 180), s = (float)Math.Sin(angle * Math.PI / 180);
			GUI.matrix = Matrix4x4.Affine(c, -s, pivot.x - c * pivot.x + s * pivot.y, s, c, pivot.y - s * pivot.x - c * pivot.y) * GUI.matrix;
		}
	}

	public static class GUI {
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static string tooltip = "";
		static GUISkin current, builtin = new GUISkin { name = "default" };
		public static GUISkin skin { get { return current ?? builtin; } set { current = value; } }

		static int owner, seq;
		static string nextName;
		static Dictionary<int, string> names = new Dictionary<int, string>();

		/// <summary>Resets the per-call state, as Unity does before each behaviour's OnGUI.</summary>
		internal static void Begin(int serial) {
			owner = serial; seq = 0; nextName = null;
			current = null; tooltip = ""; matrix = Matrix4x4.identity;
		}

		static int ControlID() {
			int id = owner * 100000 + ++seq;
			if (nextName != null) {
				foreach (int old in new List<int>(names.Keys)) if (names[old] == nextName) names.Remove(old);
				names[id] = nextName;
				nextName = null;
			}
			return id;
		}

		static void Record(string kind, Rect r, string text, GUIStyle style) {
			if (Event.current.type != EventType.Repaint) return;
			Vector2 a = matrix.Apply(new Vector2(r.x, r.y)), b = matrix.Apply(new Vector2(r.xMax, r.y));
			Vector2 c = matrix.Apply(new Vector2(r.x, r.yMax)), d = matrix.Apply(new Vector2(r.xMax, r.yMax));
			float x0 = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), x1 = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
			float y0 = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), y1 = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
			Runner.screen.Add(new DrawItem { kind = kind, rect = new Rect(x0, y0, x1 - x0, y1 - y0), text = text,
				style = style == null ? null : style.name, alpha = color.a });
		}

		static void Tip(Rect r, GUIContent c) {
			if (c.tooltip != "" && r.Contains(Event.current.mousePosition)) tooltip = c.tooltip;
		}

		static bool DoButton(Rect r, GUIContent c, GUIStyle s, string shown, string kind) {
			int id = ControlID();
			Event e = Event.current;
			Tip(r, c);
			switch (e.type) {
			case EventType.MouseDown:
				if (r.Contains(e.mousePosition)) { GUIUtility.hotControl = id; e.Use(); }
				break;
			case EventType.MouseUp:
				if (GUIUtility.hotControl == id) {
					GUIUtility.hotControl = 0;
					e.Use();
					return r.Contains(e.mousePosition);
				}
				break;
			case EventType.Repaint:
				Record(kind, r, shown, s);
				break;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture image) {
			Record("texture", position, image == null ? "(none)" : image.name, null);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) {
			// texCoords is ignored and the item names the whole texture, while Unity draws only
			// the given part of it.
			DrawTexture(position, image);
		}

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) {
			return DoButton(position, content, style, content.text, "button");
		}
		public static bool Button(Rect position, Texture image, GUIStyle style) {
			return DoButton(position, new GUIContent(), style, image == null ? "(none)" : image.name, "button");
		}

		public static void Box(Rect position, string text) { Box(position, new GUIContent(text), skin.box); }
		public static void Box(Rect position, string text, GUIStyle style) { Box(position, new GUIContent(text), style); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) {
			Tip(position, content);
			Record("box", position, content.text, style);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Record("label", position, text, style);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) {
			return Toggle(position, value, new GUIContent(text), style);
		}
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) {
			return DoButton(position, content, style, content.text, value ? "toggle(on)" : "toggle(off)") ? !value : value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			int id = ControlID();
			Event e = Event.current;
			bool inside = position.Contains(e.mousePosition);
			if ((e.type == EventType.MouseDown && inside) || (e.type == EventType.MouseDrag && GUIUtility.hotControl == id)) {
				GUIUtility.hotControl = id;
				value = leftValue + Mathf.Clamp((e.mousePosition.x - position.x) / position.width, 0f, 1f) * (rightValue - leftValue);
				e.Use();
			} else if (e.type == EventType.MouseUp && GUIUtility.hotControl == id) {
				GUIUtility.hotControl = 0;
				e.Use();
			} else Record("slider", position, value.ToString("0.00"), slider);
			return value;
		}

		public static string TextField(Rect position, string text, int maxLength) {
			int id = ControlID();
			Event e = Event.current;
			TextEditor ed = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), id);
			if (GUIUtility.keyboardControl != id || ed.pos > text.Length) ed.pos = text.Length;
			if (e.type == EventType.MouseDown && position.Contains(e.mousePosition)) {
				GUIUtility.keyboardControl = id;
				e.Use();
			} else if (e.type == EventType.KeyDown && GUIUtility.keyboardControl == id) {
				if (e.keyCode == KeyCode.Backspace && ed.pos > 0) text = text.Remove(--ed.pos, 1);
				else if (e.character >= ' ' && text.Length < maxLength) text = text.Insert(ed.pos++, e.character.ToString());
				e.Use();
			} else Record("textfield", position, text, skin.textField);
			return text;
		}

		public static void SetNextControlName(string name) { nextName = name; }

		public static string GetNameOfFocusedControl() {
			string n;
			return names.TryGetValue(GUIUtility.keyboardControl, out n) ? n : string.Empty;
		}

		/// <summary>
		/// A name that no control carries leaves keyboard focus unchanged here, while in Unity it
		/// removes focus, which is why FocusControl with an empty name is commonly used to unfocus.
		/// </summary>
		public static void FocusControl(string name) {
			foreach (KeyValuePair<int, string> kv in names)
				if (kv.Value == name) { GUIUtility.keyboardControl = kv.Key; return; }
		}
	}
}
