using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the real scenes through the host's scene table and input commands, as a player would.</summary>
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

	/// <summary>Plays host input commands (wait, move, click, drag, key, type); none may throw in the game.</summary>
	public static void Do(params string[] lines) {
		foreach (string line in lines) Program.Command(line);
		Assert.Empty(Runner.errors);
	}

	/// <summary>Plays a script of input commands from tests/Game.Tests/Scripts.</summary>
	public static void Script(string name) {
		Do(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Scripts", name + ".txt")).Where(l => l.Trim() != "").ToArray());
	}

	public static void Wait(float seconds) { Do("wait " + seconds.ToString(CultureInfo.InvariantCulture)); }
	public static void Click(float x, float y) { Do("click " + x + " " + y); }
	public static void Type(string text) { Do("type " + text); }

	/// <summary>Opens the title menu in English, with the saves given as slot and name pairs.</summary>
	public static string Title(params object[] saves) {
		string data = Boot(language: "0", scene: "MenuScene");
		for (int i = 0; i < saves.Length; i += 2) Globals.NewGame((int)saves[i], (string)saves[i + 1]);
		Wait(1.5f);
		return data;
	}

	/// <summary>A new game in slot 0, as the menu starts it: the loading screen, then the first room.</summary>
	public static void NewGame() {
		Boot(language: "0", scene: "MenuScene");
		Globals.NewGame(0, "BOB");
		Globals.SelectGame(0);
		Runner.LoadScene("LoadScene");
	}

	/// <summary>The names and texts of what the last frame drew and can be seen.</summary>
	public static string[] Shown() {
		return Runner.screen.Where(d => d.alpha > 0).Select(d => d.kind + ":" + (d.text != "" ? d.text : d.style)).ToArray();
	}
}
