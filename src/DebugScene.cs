/*
 * Debug launcher that shows IMGUI buttons for every chapter's rooms, a dialog and a negotiation
 * test scene per chapter, two all-chapter scenes, and the mini-game puzzles. Awake fills the
 * tables and initialises the game data classes. Each button then starts a fresh empty GameProfile,
 * sets Globals.nextScene or Globals.chapter, and loads the matching scene.
 */
using UnityEngine;

public class DebugScene : MonoBehaviour {
	/// <summary>
	/// One inner array per chapter in order, holding full scene names; row i is chapter i + 1 and
	/// column j is room j + 1.
	/// </summary>
	private string[][] sceneName;
	private string[] miniName;
	private int[][] miniGame;
	
	void Awake() {
		sceneName = new string[][] {
			new string[] {
				"PlayScene.room.1-1.britishMuseum",
				"PlayScene.room.1-2.rainsuitPub",
				"PlayScene.room.1-3.britishMuseum",
			},
			new string[] {
				"PlayScene.room.2-1.archeoCampDay",
				"PlayScene.room.2-2.archeoCampNight",
				"PlayScene.room.2-3.undergroundRoom",
				"PlayScene.room.2-4.tomb",
				"PlayScene.room.2-5.meetingRoom",
			},
			new string[] {
				"PlayScene.room.3-1.louvreYard",
				"PlayScene.room.3-2.elyseePalace01",
				"PlayScene.room.3-3.elyseePalace02",
			},
			new string[] {
				"PlayScene.room.4-1.biblicalSchoolYard",
				"PlayScene.room.4-2.fatherHenrisOffice",
				"PlayScene.room.4-3.biblicalSchoolYard",
				"PlayScene.room.4-4.fatherHenrisOffice",
			},
			new string[] {
				"PlayScene.room.5-1.archeoCamp",
				"PlayScene.room.5-2.secretAirfield",
				"PlayScene.room.5-3.planeInside",
			},
			new string[] {
				"PlayScene.room.6-1.portSaidShop",
				"PlayScene.room.6-2.morenosLab",
			},
		};
		// miniName, the rows of miniGame and the switch in OnGUI share one index, so a new
		// mini-game type needs all three. Each code is chapter times 100 plus puzzle ID, so 603
		// means chapter 6, puzzle 3.
		miniName = new string[] { "translation", "puzzle", "picking" } ;
		miniGame = new int[][] { new int[] { 101, 601, 602, 603, 604, 605 }, new int[] { 101, 201, 401, 501, 601 }, new int[] { 101, 301, 401 } };
		
		// Data tables are initialised here, before any button can load a scene that reads them.
		GameItem.Init();
		GameObjective.Init();
		GameInformation.Init();
		GameObjectSymbol.Init();
		GameCharacter.Init();
		GamePlace.Init();
	}

	void Update() {
		
	}
	
	void OnGUI() {
		for (int i = 0; i < sceneName.Length; ++i) {
			for (int j = 0; j < sceneName[i].Length; ++j) {
				// Room 2-3 (i 1, j 2) sits at (280, 128). Substring(15) drops the
				// "PlayScene.room." prefix, and the dot becomes a line break, giving "2-3" over
				// "undergroundRoom". An empty name draws a box that cannot be clicked.
				Rect rc = new Rect(56 + j * 112, 56 + i * 72, 96, 56);
				if (sceneName[i][j].Length == 0) {
					GUI.Box(rc, "" + (i + 1) + "-" + (j + 1));
				} else if (GUI.Button(rc, sceneName[i][j].Substring(15).Replace('.', '\n'))) {
					Globals.profile = new GameProfile(string.Empty);
					Globals.nextScene = sceneName[i][j];
					DebugCheat.Load(i + 1, j + 1);
					Application.LoadLevel("LoadScene");
				}
			}
		}
		for (int i = 0; i < sceneName.Length; ++i) {
			// Sets Globals.chapter, which DebugNego and the dialog scene read to choose their
			// content.
			if (GUI.Button(new Rect(760, 56 + i * 72, 96, 56), "Dialog\nCh." + (i + 1))) {
				Globals.profile = new GameProfile(string.Empty);
				Globals.chapter = i + 1;
				DebugCheat.Load(i + 1, 9);
				Application.LoadLevel("PlayScene.debug.dialog");
			}
		}

		for (int i = 0; i < sceneName.Length; ++i) {
			if (GUI.Button(new Rect(872, 56 + i * 72, 96, 56), "Nego.\nCh." + (i + 1))) {
				Globals.profile = new GameProfile(string.Empty);
				Globals.chapter = i + 1;
				DebugCheat.Load(i + 1, 9);
				Application.LoadLevel("PlayScene.debug.nego");
			}
		}
		
		if (GUI.Button(new Rect(760, 512, 96, 56), "ALL\nNarration")) {
			Globals.profile = new GameProfile(string.Empty);
			Globals.chapter = 0;
			DebugCheat.Load(9, 9);
			Application.LoadLevel("PlayScene.debug.narra");
		}
		if (GUI.Button(new Rect(872, 512, 96, 56), "Unlock ALL\nTravelogue")) {
			Globals.profile = new GameProfile(string.Empty);
			Globals.chapter = 0;
			DebugCheat.Load(9, 9);
			Application.LoadLevel("PlayScene.debug.dialog");
		}

		for (int i = 0; i < miniGame.Length; ++i) {
			for (int j = 0; j < miniGame[i].Length; ++j) {
				// Mini-game rows start at y 512; the six-entry translation row ends at x 712,
				// clear of the buttons at 760 and 872. DebugCheat.Load is not called on this path.
				if (GUI.Button(new Rect(56 + j * 112, 512 + i * 72, 96, 56), miniName[i] + ":" + (j + 1))) {
					Globals.profile = new GameProfile(string.Empty);
					Globals.chapter = miniGame[i][j] / 100;
					switch (i) {
					case 0: Translation.debugPuzzleID = miniGame[i][j] % 100; break;
					case 1: Puzzle.debugPuzzleID = miniGame[i][j] % 100; break;
					case 2: Picking.debugPuzzleID = miniGame[i][j] % 100; break;
					}
					Application.LoadLevel("PlayScene.game." + miniName[i]);
				}
			}
		}

		if (GUI.Button(new Rect(872, 656, 96, 56), "Back")) {
			Application.LoadLevel("MenuScene");
		}
	}
}
