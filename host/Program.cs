using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game and plays a player's input, one command a line on standard input:
/// wait SECONDS, move X Y, click X Y, drag X1 Y1 X2 Y2, key NAME, type TEXT, screen, quit.
/// X and Y are game pixels (1024x768, y from the top).
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		string scene = null;
		string data = "data";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--scene") scene = args[i + 1];
			else if (args[i] == "--data") data = args[i + 1];
			else { Console.Error.WriteLine("usage: [--scene NAME] [--data DIR]"); return 2; }
		}
		Directory.CreateDirectory(data);
		Runner.dataPath = Path.GetFullPath(data);
		try {
			Scenes.Start(scene);
		} catch (ArgumentException ex) {
			Console.Error.WriteLine(ex.Message);
			return 2;
		}

		string line;
		while (!Runner.quit && (line = Console.ReadLine()) != null) {
			if (line.Trim() == "") continue;
			Console.WriteLine("> " + line.Trim());
			if (!Command(line)) break;
		}
		return 0;
	}

	/// <summary>Plays one input command; false for quit.</summary>
	public static bool Command(string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, 2);
		string rest = w.Length > 1 ? w[1] : "";
		float[] n = Numbers(rest);
		switch (w[0]) {
		case "wait": Frames((int)Math.Round(n[0] * 60)); break;
		case "move": Runner.SetMouse(n[0], n[1]); Frames(1); break;
		case "click":
			// A quick tap: press and release reach the game in the same frame.
			Runner.SetMouse(n[0], n[1]);
			Runner.Queue(EventType.MouseDown);
			Runner.Queue(EventType.MouseUp);
			Frames(1);
			break;
		case "drag":
			Runner.SetMouse(n[0], n[1]);
			Runner.Queue(EventType.MouseDown);
			Frames(1);
			for (int i = 1; i <= 10; i++) {
				Runner.SetMouse(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10);
				Runner.Queue(EventType.MouseDrag);
				Frames(1);
			}
			Runner.Queue(EventType.MouseUp);
			Frames(1);
			break;
		case "key":
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), rest);
			Runner.Queue(EventType.KeyDown, key);
			Frames(1);
			Runner.Queue(EventType.KeyUp, key);
			Frames(1);
			break;
		case "type":
			foreach (char c in rest) {
				Runner.Queue(EventType.KeyDown, KeyCode.None, c);
				Frames(1);
			}
			break;
		case "screen": Print(); break;
		case "quit": return false;
		default: Console.WriteLine("unknown command: " + w[0]); break;
		}
		return true;
	}

	static float[] Numbers(string text) {
		string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float[] n = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++) float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
		return n;
	}

	static void Frames(int count) {
		for (int i = 0; i < count && !Runner.quit; i++) Runner.Frame();
	}

	/// <summary>The scene, every item the last Repaint drew that can be seen, then what plays.</summary>
	static void Print() {
		Console.WriteLine("scene " + Runner.screenScene);
		foreach (DrawItem item in Runner.screen) if (item.alpha > 0f) Console.WriteLine("  " + item);
		foreach (string clip in Runner.Playing()) Console.WriteLine("  audio " + clip);
	}
}
