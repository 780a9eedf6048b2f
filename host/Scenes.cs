using System;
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
