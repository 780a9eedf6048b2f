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
		Globals.player = Actor.Main.FrancisBlake;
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

	/// <summary>Plays a script of lines (see Line) from tests/Game.Tests/Scripts.</summary>
	public static void Script(string name) {
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Scripts", name + ".txt"))) Line(line);
	}

	/// <summary>One script line: a host input command, or "solve GAME [WORD]", "script NAME", or
	/// "until KIND:TEXT", which waits (a minute at most) until such a draw, by its start, can be seen.</summary>
	public static void Line(string line) {
		string[] w = line.Trim().Split(new[] { ' ' }, 2);
		if (w[0] == "solve") Solve(w[1].Split(' ')[0], w[1].Contains(" ") ? w[1].Split(' ')[1] : null);
		else if (w[0] == "script") Script(w[1]);
		else if (w[0] == "until") {
			for (int i = 0; i < 600 && !Shown().Any(s => s.StartsWith(w[1])); i++) Do("wait 0.1");
			Assert.Contains(Shown(), s => s.StartsWith(w[1]));
		} else if (w[0] != "") Do(line);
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

	/// <summary>Where a piece is drawn, in any of its looks (plain, under the pointer, held).</summary>
	public static Rect Drawn(string name) {
		return Runner.screen.Last(d => d.text == name || d.text.StartsWith(name + "_")).rect;
	}

	/// <summary>Drags a drawn piece by a point of it that no piece drawn over it covers.</summary>
	public static bool DragBy(string name, float dx, float dy) {
		DrawItem piece = Runner.screen.Last(d => d.text == name || d.text.StartsWith(name + "_"));
		var above = Runner.screen.Skip(Runner.screen.LastIndexOf(piece) + 1).Where(d => d.kind == "texture" && d.rect.width < 1024);
		for (float x = piece.rect.x + 4; x < piece.rect.xMax; x += 8)
			for (float y = piece.rect.y + 4; y < piece.rect.yMax; y += 8)
				if (!above.Any(d => d.rect.Contains(new Vector2(x, y)))) {
					Play.Do(string.Format("drag {0} {1} {2} {3}", x, y, x + dx, y + dy), "wait 0.3");
					return true;
				}
		return false;
	}

	/// <summary>Drags a symbol of the rotated dictionary onto an answer slot, both found by their drawn place.</summary>
	public static void Answer(int slot, char letter) {
		Rect symbol = Runner.screen.First(d => d.kind == "texture" && d.text.Length == 5 && d.text[3] == '_' && d.text[4] == letter).rect;
		Rect quiz = Runner.screen.Where(d => d.kind == "button" && d.rect.x >= 500 && d.rect.y >= 360 && d.rect.y < 702).Select(d => d.rect)
			.Distinct().OrderBy(r => r.y).ThenBy(r => r.x).ElementAt(slot);
		Assert.True(quiz.xMax <= 1024 && quiz.yMax <= 768, "slot off screen: " + quiz);
		Play.Do(string.Format("click {0} {1}", symbol.x + symbol.width / 2, symbol.y + symbol.height / 2), "wait 0.1",
			string.Format("click {0} {1}", quiz.x + quiz.width / 2, quiz.y + quiz.height / 2), "wait 0.1");
	}

	/// <summary>Solves the mini-game on screen with this project's data: the puzzle's pieces joined
	/// left to right, the picking's start block slid to its target, the translation's word typed in.</summary>
	public static void Solve(string game, string word = null) {
		if (game == "puzzle") {
			string[] pieces = Runner.screen.Where(d => d.text.Length >= 2 && char.IsDigit(d.text[0]) && char.IsDigit(d.text[1])).Select(d => d.text.Substring(0, 2)).Distinct().OrderBy(n => n).ToArray();
			foreach (float y in new[] { 300f, 80f }) {
				if (!DragBy(pieces[0], 100 - Drawn(pieces[0]).x, y - Drawn(pieces[0]).y)) DragBy(pieces[1], 300 - Drawn(pieces[1]).x, y - Drawn(pieces[1]).y);
				bool moved = true;
				for (int i = 1; i < pieces.Length && moved; i++)
					moved = DragBy(pieces[i], Drawn(pieces[0]).x + 200 * i - Drawn(pieces[i]).x, Drawn(pieces[0]).y - Drawn(pieces[i]).y);
				if (moved) break;
			}
		} else if (game == "picking") {
			DragBy("s2", 272, 0);
		} else {
			for (int i = 0; i < word.Length; i++) Answer(i, char.ToLower(word[i]));
			Do("click 908 732");
		}
	}

	/// <summary>Jumps to a room from the debug launcher's grid (chapter and room from 1), as a fresh unnamed game.</summary>
	public static void Jump(int chapter, int room) {
		Boot(language: "0", scene: "DebugScene");
		Do("wait 0.1", string.Format("click {0} {1}", 104 + (room - 1) * 112, 84 + (chapter - 1) * 72), "wait 0.1");
	}

	/// <summary>The names and texts of what the last frame drew and can be seen.</summary>
	public static string[] Shown() {
		return Runner.screen.Where(d => d.alpha > 0).Select(d => d.kind + ":" + (d.text != "" ? d.text : d.style)).ToArray();
	}
}
