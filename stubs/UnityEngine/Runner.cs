// Stand-in for the Unity engine (not Unity): the frame loop that the host drives. It keeps the
// live objects, sends Unity's messages in Unity's order, loads scenes at the end of a frame,
// delivers queued input to OnGUI and records what the last Repaint drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Runner {
		/// <summary>Scene builders by name, registered by the host.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");
		public static bool quit;
		public static string sceneName;
		/// <summary>What the last Repaint drew, in draw order, and the scene that drew it.</summary>
		public static List<DrawItem> screen = new List<DrawItem>();
		public static string screenScene;
		/// <summary>Exceptions thrown by the game's messages; each is also printed, as Unity logs them.</summary>
		public static List<Exception> errors = new List<Exception>();

		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static List<Event> queue = new List<Event>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static int serials;
		static string pending;
		static AsyncOperation pendingOp;

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			b.serial = ++serials;
			behaviours.Add(b);
			if (building) toAwake.Add(b);
			else Send(b, "Awake");
		}

		internal static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in go.components.ToArray()) Destroy(c);
				go.destroyed = true;
				objects.Remove(go);
			} else if (obj is Component && !obj.destroyed) {
				Component c = (Component)obj;
				c.destroyed = true;
				if (c is AudioSource) ((AudioSource)c).Stop();
				if (c is MonoBehaviour) {
					Send((MonoBehaviour)c, "OnDestroy");
					behaviours.Remove((MonoBehaviour)c);
				}
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Destroys every object, persistent ones too, and forgets pending input and loads.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) Destroy(go);
			coroutines.Clear();
			queue.Clear();
			errors.Clear();
			screen.Clear();
			pending = null;
			quit = false;
			Time.timeScale = 1f;
		}

		internal static void RequestLoad(string name, AsyncOperation op) {
			if (!scenes.ContainsKey(name)) throw new ArgumentException("unknown scene: " + name);
			pending = name;
			pendingOp = op;
		}

		/// <summary>Replaces every object not kept by DontDestroyOnLoad with the named scene's, then wakes them.</summary>
		public static void LoadScene(string name) {
			if (!scenes.ContainsKey(name)) throw new ArgumentException("unknown scene: " + name);
			foreach (GameObject go in objects.ToArray()) if (!Root(go).persistent) Destroy(go);
			coroutines.RemoveAll(kv => kv.Key.destroyed);
			GUIUtility.hotControl = 0;
			sceneName = name;
			Build(scenes[name]);
		}

		/// <summary>Runs a builder, then sends Awake to every behaviour it added, in the order added.</summary>
		public static void Build(Action builder) {
			building = true;
			try { builder(); } finally { building = false; }
			List<MonoBehaviour> wake = new List<MonoBehaviour>(toAwake);
			toAwake.Clear();
			foreach (MonoBehaviour b in wake) Send(b, "Awake");
		}

		static GameObject Root(GameObject go) {
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			return go;
		}

		/// <summary>Moves the mouse, in game pixels with y from the top.</summary>
		public static void SetMouse(float x, float y) { Input.mouseX = x; Input.mouseY = y; }

		/// <summary>Queues one input event for the next frame, at the current mouse position.</summary>
		public static void Queue(EventType type, KeyCode key = KeyCode.None, char character = '\0') {
			queue.Add(new Event(type, new Vector2(Input.mouseX, Input.mouseY)) { keyCode = key, character = character });
		}

		/// <summary>Runs one 1/60 s frame: Starts, coroutines, Updates, OnGUI per event, Repaint, audio, then a pending load.</summary>
		public static void Frame() {
			Time.deltaTime = Time.smoothDeltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			for (int i = 0; i < 3; i++) Input.down[i] = Input.up[i] = false;
			foreach (Event e in queue) {
				if (e.raw == EventType.MouseDown) Input.down[0] = Input.held[0] = true;
				if (e.raw == EventType.MouseUp) { Input.up[0] = true; Input.held[0] = false; }
			}

			foreach (MonoBehaviour b in Live()) {
				if (b.started) continue;
				b.started = true;
				IEnumerator routine = Send(b, "Start") as IEnumerator;
				if (routine != null) coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(b, routine));
			}
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> kv in coroutines.ToArray()) {
				AsyncOperation op = kv.Value.Current as AsyncOperation;
				if (kv.Key.destroyed || (op != null && !op.isDone)) continue;
				if (!Step(kv.Value)) coroutines.Remove(kv);
			}
			foreach (MonoBehaviour b in Live()) Send(b, "Update");

			List<MonoBehaviour> order = Live().OrderBy(b => b.guiDepth).ThenBy(b => b.serial).ToList();
			foreach (Event e in queue) Gui(order, e);
			queue.Clear();
			screen = new List<DrawItem>();
			screenScene = sceneName;
			order.Reverse();
			Gui(order, new Event(EventType.Repaint, new Vector2(Input.mouseX, Input.mouseY)));

			foreach (AudioSource a in objects.SelectMany(o => o.components).OfType<AudioSource>()) {
				if (!a.playing) continue;
				a.time += 1f / 60f;
				if (a.clip == null || (!a.loop && a.time >= a.clip.length)) a.Stop();
				else if (a.loop && a.clip.length > 0) a.time %= a.clip.length;
			}

			if (pending != null) {
				string name = pending;
				AsyncOperation op = pendingOp;
				pending = null;
				pendingOp = null;
				LoadScene(name);
				if (op != null) op.done = true;
			}
		}

		/// <summary>The first live behaviour of a type, for a driver that looks into a scene.</summary>
		public static T Find<T>() where T : class {
			return Live().OfType<T>().FirstOrDefault();
		}

		/// <summary>Every clip playing now, with its object's name.</summary>
		public static List<string> Playing() {
			return objects.SelectMany(o => o.components).OfType<AudioSource>().Where(a => a.playing)
				.Select(a => a.gameObject.name + " " + a.clip.name + (a.loop ? " (loop)" : "") + " volume " + a.volume.ToString("0.00")).ToList();
		}

		static IEnumerable<MonoBehaviour> Live() {
			return behaviours.ToArray().Where(b => !b.destroyed && b.gameObject.active);
		}

		static void Gui(List<MonoBehaviour> order, Event e) {
			Event.current = e;
			foreach (MonoBehaviour b in order) {
				if (b.destroyed || Find(b.GetType(), "OnGUI") == null) continue;
				GUI.Begin(b.serial);
				GUI.depth = b.guiDepth;
				Send(b, "OnGUI");
				b.guiDepth = GUI.depth;
			}
		}

		static bool Step(IEnumerator routine) {
			try { return routine.MoveNext(); } catch (Exception ex) { Report(ex); return false; }
		}

		static object Send(MonoBehaviour b, string message) {
			MethodInfo m = Find(b.GetType(), message);
			if (m == null) return null;
			try {
				object r = m.Invoke(b, null);
				IEnumerator routine = r as IEnumerator;
				if (routine != null && !Step(routine)) return null;
				return r;
			} catch (TargetInvocationException ex) { Report(ex.InnerException); return null; }
		}

		static void Report(Exception ex) {
			errors.Add(ex);
			string[] trace = (ex.StackTrace ?? "").Split('\n');
			Console.Error.WriteLine("exception: " + ex.GetType().Name + ": " + ex.Message + " " + trace[0].Trim());
		}

		/// <summary>A message is the most derived declared method of that name, private ones of base classes included.</summary>
		static MethodInfo Find(Type type, string message) {
			string key = type.FullName + ":" + message;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return methods[key] = m;
		}
	}
}
