using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the real scenes through the host's scene table and the stand-in's runner, as a player would.</summary>
static class Play {
	/// <summary>Starts the game afresh on a new empty data folder, with an options file when a language is given.</summary>
	public static string Boot(string language = null, string scene = null) {
		Runner.Reset();
		Globals.language = Globals.Language.Max;
		string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		if (language != null) File.WriteAllLines(Path.Combine(data, "options.bin"), new[] { language, "1", "1", "True" });
		Runner.dataPath = data;
		Scenes.Start(scene);
		return data;
	}

	public static void Wait(float seconds) {
		for (int i = 0; i < Math.Round(seconds * 60); i++) Runner.Frame();
		Assert.Empty(Runner.errors);
	}

	public static void Click(float x, float y) {
		Runner.SetMouse(x, y);
		Runner.Queue(EventType.MouseDown);
		Runner.Frame();
		Runner.Queue(EventType.MouseUp);
		Runner.Frame();
	}

	public static void Drag(float x1, float y1, float x2, float y2) {
		Runner.SetMouse(x1, y1);
		Runner.Queue(EventType.MouseDown);
		Runner.Frame();
		Runner.SetMouse(x2, y2);
		Runner.Queue(EventType.MouseDrag);
		Runner.Frame();
		Runner.Queue(EventType.MouseUp);
		Runner.Frame();
	}

	public static void Type(string text) {
		foreach (char c in text) {
			Runner.Queue(EventType.KeyDown, KeyCode.None, c);
			Runner.Frame();
		}
	}

	/// <summary>Opens the title menu in English, with the saves given as slot and name pairs.</summary>
	public static string Title(params object[] saves) {
		string data = Boot(language: "0", scene: "MenuScene");
		for (int i = 0; i < saves.Length; i += 2) Globals.NewGame((int)saves[i], (string)saves[i + 1]);
		Wait(1.5f);
		return data;
	}

	/// <summary>The names and texts of what the last frame drew and can be seen.</summary>
	public static string[] Shown() {
		return Runner.screen.Where(d => d.alpha > 0).Select(d => d.kind + ":" + (d.text != "" ? d.text : d.style)).ToArray();
	}
}
