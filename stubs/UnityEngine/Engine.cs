// Stand-in for the Unity engine (not Unity): assets, scenes, time, input, resources, audio state
// and logging. Nothing is drawn or played: sizes come from file headers, audio only keeps state.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Texture : Object {
		internal int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { w = width; h = height; }
	}

	public class TextAsset : Object {
		internal string content;
		public string text { get { return content; } }
	}

	public class AudioClip : Object {
		internal float seconds;
		public float length { get { return seconds; } }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		internal float time;
		internal bool playing, paused;
		public bool isPlaying { get { return playing; } }
		/// <summary>Starts the clip, or resumes it where Pause left it.</summary>
		public void Play() { if (!paused) time = 0; playing = true; paused = false; }
		public void Pause() { if (playing) paused = true; playing = false; }
		public void Stop() { playing = paused = false; time = 0; }
	}

	public class AsyncOperation {
		internal bool done;
		public bool isDone { get { return done; } }
	}

	public static class Application {
		public static int targetFrameRate;
		public static string persistentDataPath { get { return Runner.dataPath; } }
		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void LoadLevel(string name) { Runner.RequestLoad(name, null); }
		public static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation op = new AsyncOperation();
			Runner.RequestLoad(name, op);
			return op;
		}
		public static void Quit() { Runner.quit = true; }
	}

	public static class Screen {
		static int w = 1024, h = 768;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool showCursor;
		/// <summary>
		/// The size changes at once here and fullscreen is ignored, whereas Unity applies a
		/// resolution switch only when the current frame has finished.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
	}

	public static class Input {
		internal static float mouseX, mouseY;
		internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		/// <summary>Screen pixels, y from the bottom.</summary>
		public static Vector3 mousePosition { get { return new Vector3(mouseX, Screen.height - mouseY, 0); } }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetMouseButton(int button) { return held[button]; }
	}

	public static class Time {
		/// <summary>
		/// These are plain settable fields here, so callers assign deltaTime themselves; in Unity
		/// they are read-only properties that the engine updates each frame.
		/// </summary>
		public static float deltaTime, time, smoothDeltaTime;
		public static float timeScale = 1f;
	}

	public static class Resources {
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>Looks for path with a known extension under the resources folder; null when absent.</summary>
		public static Object Load(string path) {
			Object o;
			if (cache.TryGetValue(path, out o)) return o;
			string file = Path.Combine(Runner.resourcesPath, path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".txt")) o = new TextAsset { name = name, content = File.ReadAllText(file + ".txt") };
			else if (File.Exists(file + ".png")) {
				byte[] b = File.ReadAllBytes(file + ".png");
				o = new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) { name = name };
			} else if (File.Exists(file + ".guiskin")) o = new GUISkin { name = name };
			else if (File.Exists(file + ".wav")) {
				byte[] b = File.ReadAllBytes(file + ".wav");
				o = new AudioClip { name = name, seconds = (float)BitConverter.ToInt32(b, 40) / BitConverter.ToInt32(b, 28) };
			}
			if (o != null) cache[path] = o;
			return o;
		}

		static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}
}
