using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part for this game: one entry per scene that the scripts load, each creating the
/// scene's objects and setting what a Unity scene would set (references, inspector textures and
/// skins as blank placeholders). No game logic lives here.
/// </summary>
public static class Scenes {
	public const string FIRST = "InitScene";

	public static void Register() {
		Runner.scenes[FIRST] = () => { Persistent(); Add<Init>("Init"); };
		Runner.scenes["LogoScene"] = () => {
			Logo logo = Add<Logo>("Logo");
			logo.logoFR = new Texture[] { Tex("logo_studio", 400, 200), Tex("logo_publisher", 400, 200) };
			logo.logoEN = logo.logoFR;
		};
		Runner.scenes["LangScene"] = () => {
			Lang lang = Add<Lang>("Lang");
			lang.bgBlack = Tex("bgBlack", 1024, 768);
			lang.bgBoard = Tex("bgBoard", 616, 293);
			lang.fog = Tex("fog", 1024, 768);
			lang.langSkin = Skin("langSkin");
		};
		Runner.scenes["MenuScene"] = Menu;
		Runner.scenes["LoadScene"] = () => {
			Inspect(Add<Narration>("Narration"));
			Add<Load>("Load");
		};
		// The debug launcher (started with --scene DebugScene) and its viewers.
		Runner.scenes["DebugScene"] = () => Add<DebugScene>("DebugScene");
		Runner.scenes["PlayScene.debug.dialog"] = () => { Inspect(Add<DialogTuto>("DialogTuto")); Viewer<DebugDialog>(); };
		Runner.scenes["PlayScene.debug.nego"] = () => { Inspect(Add<NegociateDeduct>("NegociateDeduct")); Viewer<DebugNego>(); };
		Runner.scenes["PlayScene.debug.narra"] = () => { Inspect(Add<Narration>("Narration")); Viewer<DebugNarra>(); };
		// The debug launcher's mini-games: puzzleID 0 runs the one that the launcher picked.
		Runner.scenes["PlayScene.game.translation"] = () => { Inspect(Add<DialogTuto>("DialogTuto")); MiniGame(Add<Translation>("Translation"), true, 0); };
		Runner.scenes["PlayScene.game.puzzle"] = () => { Inspect(Add<DialogTuto>("DialogTuto")); MiniGame(Add<PuzzleEX>("Puzzle"), true, 0); };
		Runner.scenes["PlayScene.game.picking"] = () => { Inspect(Add<DialogTuto>("DialogTuto")); MiniGame(Add<Picking>("Picking"), true, 0); };
		foreach (string room in ROOMS) {
			string name = room;
			Runner.scenes[name] = () => Room(name);
		}
	}

	/// <summary>The room scenes, as Load.cs names them.</summary>
	public static readonly string[] ROOMS = {
		"PlayScene.room.1-1.britishMuseum", "PlayScene.room.1-2.rainsuitPub", "PlayScene.room.1-3.britishMuseum",
		"PlayScene.room.2-1.archeoCampDay", "PlayScene.room.2-2.archeoCampNight", "PlayScene.room.2-3.undergroundRoom",
		"PlayScene.room.2-4.tomb", "PlayScene.room.2-5.meetingRoom",
		"PlayScene.room.3-1.louvreYard", "PlayScene.room.3-2.elyseePalace01", "PlayScene.room.3-3.elyseePalace02",
		"PlayScene.room.4-1.biblicalSchoolYard", "PlayScene.room.4-2.fatherHenrisOffice",
		"PlayScene.room.4-3.biblicalSchoolYard", "PlayScene.room.4-4.fatherHenrisOffice",
		"PlayScene.room.5-1.archeoCamp", "PlayScene.room.5-2.secretAirfield", "PlayScene.room.5-3.planeInside",
		"PlayScene.room.6-1.portSaidShop", "PlayScene.room.6-2.morenosLab" };

	/// <summary>Rooms that open a negotiation, by their X-Y.</summary>
	static readonly string[] NEGOTIATING = { "1-1", "1-2", "1-3", "2-1", "2-4", "3-1", "3-3", "4-2", "4-3", "5-1", "6-1" };

	/// <summary>
	/// One recipe for every room: the dialog, narration, hot spot, pause and negotiation layers,
	/// the mini-games the walkthrough has fields for, the RoomLoader with its xyData (Resources
	/// Play/Room/xyData/X-Y), and the walkthrough, joined both ways. The RoomLoader comes before the
	/// walkthrough so that its Start runs first.
	/// </summary>
	static void Room(string scene) {
		string id = scene.Split('.')[2];
		Inspect(Add<DialogTuto>("DialogTuto"));
		Inspect(Add<Narration>("Narration"));
		Inspect(Add<SystHotSpot>("SystHotSpot"));
		Inspect(Add<PauseGame>("PauseGame"));
		if (Array.IndexOf(NEGOTIATING, id) >= 0) Inspect(Add<NegociateDeduct>("NegociateDeduct"));
		Type walkType = typeof(WalkThrough).Assembly.GetType("WalkThrough_" + id.Replace('-', '_'));
		GameObject go = new GameObject(walkType.Name);
		Dictionary<FieldInfo, object> games = new Dictionary<FieldInfo, object>();
		// The story meets the translation in room 1-1, the puzzle and the picking in room 1-3.
		bool first = id == "1-1" || id == "1-3";
		foreach (FieldInfo f in walkType.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (f.FieldType == typeof(Translation[])) {
				Translation[] all = new Translation[4];
				for (int i = 0; i < all.Length; i++) all[i] = MiniGame(go.AddComponent<Translation>(), first, i + 2);
				games[f] = all;
			} else if (f.FieldType == typeof(Translation)) games[f] = MiniGame(go.AddComponent<Translation>(), first);
			else if (f.FieldType == typeof(Picking)) games[f] = MiniGame(go.AddComponent<Picking>(), first);
			else if (f.FieldType == typeof(Puzzle))
				games[f] = MiniGame(id == "4-3" || id == "6-2" ? go.AddComponent<PuzzleEX>() : go.AddComponent<Puzzle>(), first);
		}
		RoomLoader loader = Inspect(Add<RoomLoader>("RoomLoader"));
		loader.xyData = Resources.Load("Play/Room/xyData/" + id) as TextAsset;
		WalkThrough game = (WalkThrough)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(walkType).Invoke(go, null);
		foreach (KeyValuePair<FieldInfo, object> kv in games) kv.Key.SetValue(game, kv.Value);
		Join(loader, game);
	}

	/// <summary>A viewer of the debug launcher: a walkthrough in a room with no layers, and the pause.</summary>
	static void Viewer<T>() where T : WalkThrough, new() {
		Inspect(Add<PauseGame>("PauseGame"));
		Join(Inspect(Add<RoomLoader>("RoomLoader")), Add<T>(typeof(T).Name));
	}

	static void Join(RoomLoader loader, WalkThrough game) {
		Inspect(game);
		game.room = loader;
		loader.game = game;
	}

	/// <summary>A mini-game with its puzzle id; firstTime, where the player meets it, shows its tutorial.</summary>
	static T MiniGame<T>(T game, bool firstTime, int id = 1) where T : Component {
		Inspect(game);
		game.GetType().GetField("puzzleID").SetValue(game, id);
		game.GetType().GetField("firstTime").SetValue(game, firstTime);
		return game;
	}

	static readonly Dictionary<string, int[]> SIZES = new Dictionary<string, int[]> {
		{ "paper", new[] { 800, 600 } }, { "bigBoard", new[] { 616, 293 } }, { "optBoard", new[] { 535, 159 } },
		{ "ctrlBoard", new[] { 854, 642 } }, { "pauseBase", new[] { 576, 377 } }, { "hotSpotTexL", new[] { 16, 40 } },
		{ "hotSpotTexR", new[] { 16, 40 } }, { "hotSpotTexD", new[] { 24, 16 } }, { "negoItemTex", new[] { 200, 150 } } };
	static readonly Dictionary<string, int> LENGTHS = new Dictionary<string, int> {
		{ "ctrlHead", 2 }, { "tooltip", 3 }, { "texObjs", 8 }, { "texItem", 4 } };

	/// <summary>
	/// What a scene's inspector would hold: every unset public texture, texture array and skin of
	/// a component gets a blank placeholder named after the field (full-screen for backgrounds,
	/// fog, mist and dark covers).
	/// </summary>
	static T Inspect<T>(T component) where T : Component {
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue(component) != null) continue;
			if (f.FieldType == typeof(GUISkin)) f.SetValue(component, Skin(f.Name));
			else if (f.FieldType == typeof(Texture)) f.SetValue(component, Placeholder(f.Name));
			else if (f.FieldType == typeof(Texture[])) {
				int length;
				Texture[] texs = new Texture[LENGTHS.TryGetValue(f.Name, out length) ? length : 1];
				for (int i = 0; i < texs.Length; i++) texs[i] = Placeholder(f.Name + i);
				f.SetValue(component, texs);
			}
		}
		return component;
	}

	static Texture Placeholder(string name) {
		int[] size;
		string low = name.ToLower();
		if (SIZES.TryGetValue(name, out size)) return Tex(name, size[0], size[1]);
		if (low.Contains("dark") || low.Contains("fog") || low.Contains("mist") || low == "bg") return Tex(name, 1024, 768);
		return Tex(name, 64, 64);
	}

	/// <summary>Starts at the first scene, or, with a scene name, builds the first scene's persistent
	/// objects and runs what Init.Awake runs, then loads that scene instead of the logos.</summary>
	public static void Start(string scene) {
		Register();
		if (scene == null) {
			Runner.LoadScene(FIRST);
			return;
		}
		Runner.Build(Persistent);
		Globals.Init();
		Runner.LoadScene(scene);
	}

	/// <summary>The CursorManager with one Cursor per Globals.CURSOR_* id (0..8).</summary>
	static void Persistent() {
		CursorManager manager = Add<CursorManager>("CursorManager");
		manager.cursors = new Cursor[9];
		for (int i = 0; i < 9; i++) {
			GameObject go = new GameObject("Cursor" + i);
			go.transform.parent = manager.transform;
			manager.cursors[i] = go.AddComponent<Cursor>();
			manager.cursors[i].texs = new Texture[] { Tex("cursor" + i, 32, 32) };
			manager.cursors[i].speed = 0.1f;
		}
	}

	static void Menu() {
		Menu menu = Add<Menu>("Menu");
		menu.bgBlack = Tex("bgBlack", 1024, 768);
		menu.bgFog = Tex("bgFog", 1024, 768);
		menu.bgSand = Tex("bgSand", 1024, 768);
		menu.bgStone = Tex("bgStone", 498, 418);
		menu.bgLock = Tex("bgLock", 188, 104);
		menu.headLabel = Tex("headLabel", 378, 47);
		menu.deleteBin = Tex("deleteBin", 59, 59);
		menu.bigBoard = Tex("bigBoard", 616, 293);
		menu.optBoard = Tex("optBoard", 535, 159);
		menu.contPlace = Tex("contPlace", 532, 36);
		menu.ctrlBoard = Tex("ctrlBoard", 854, 642);
		menu.volBGM = Tex("volBGM", 89, 89);
		menu.volSFX = Tex("volSFX", 89, 89);
		menu.langCheck = Tex("langCheck", 45, 45);
		menu.headNewGame = PerLanguage("headNewGame", 532, 80);
		menu.headContinue = PerLanguage("headContinue", 532, 80);
		menu.headOptions = PerLanguage("headOptions", 532, 80);
		menu.headCredits = PerLanguage("headCredits", 532, 80);
		menu.headQuit = PerLanguage("headQuit", 532, 80);
		menu.ctrlHead = PerLanguage("ctrlHead", 788, 80);
		menu.logo = PerLanguage("logo", 572, 200);
		menu.titleSkin = Skin("titleSkin");
		menu.subSkin = Skin("subSkin");
		menu.creditSkin = Skin("creditSkin");
	}

	public static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	public static Texture Tex(string name, int width, int height) {
		return new Texture2D(width, height) { name = name };
	}

	static Texture[] PerLanguage(string name, int width, int height) {
		return new Texture[] { Tex(name + "_EN", width, height), Tex(name + "_FR", width, height) };
	}

	public static GUISkin Skin(string name) {
		return new GUISkin { name = name };
	}
}
