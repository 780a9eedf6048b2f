/*
 * Checks pausing, quitting and save slots by playing real scenes. A new game goes into slot 0.
 * Input commands play it, then the tests quit to the menu and continue slot 0. They compare the
 * room, walk-through step, layers, inventory and timer with what they were before. QUIT_TO_MENU
 * and CONTINUE_SLOT_0 must be played in that order, because the second's clicks land on the menu
 * the first leaves open. Two tests skip play: one writes a GameProfile file and reads it back, and
 * the other round-trips every room's save string through non-public methods.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseSaveTests {
	/// <summary>
	/// Escape opens the pause. The click at 500 496 asks to quit, as in the pause test, and 380 460
	/// confirms. The last wait lets the menu load.
	/// </summary>
	static readonly string[] QUIT_TO_MENU = { "key Escape", "wait 1", "click 500 496", "wait 1", "click 380 460", "wait 2" };
	/// <summary>
	/// Clicks through the title menu to continue slot 0, the slot NewGame fills. The final wait
	/// lets the saved room load.
	/// </summary>
	static readonly string[] CONTINUE_SLOT_0 = { "wait 1", "click 490 500", "wait 1", "click 500 245", "wait 1", "click 350 600", "wait 2" };

	static float TimerWidth() {
		// Single throws unless exactly one timeLife draw is on screen. The bar's width is the
		// reading compared after a continue.
		return Runner.screen.Single(d => d.text == "timeLife").rect.width;
	}

	[Fact]
	public void PauseStopsTheRoomAndItsQuitGoesBackToTheMenu() {
		Play.NewGame();
		// The 15 s wait covers the loading narration, the two clicks close the tutorial, and
		// Escape then pauses.
		Play.Do("wait 15", "click 500 400", "wait 0.5", "click 500 400", "wait 1", "key Escape", "wait 1");
		Assert.Contains("box:Pause", Play.Shown());
		// The pause freezes game time by setting timeScale to 0. Quitting to the menu puts it back
		// to 1, as checked below.
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click 500 410", "wait 0.5");
		// The same click shows this caption outside the pause; under the pause it has no effect.
		Assert.DoesNotContain("box:You see the bodies.", Play.Shown());
		Play.Do("click 500 437", "wait 1");
		Assert.Contains("toggle(on):Full screen", Runner.screen.Select(d => d.kind + ":" + d.text));
		Play.Do("click 650 494", "wait 0.3", "click 650 494", "wait 0.3");
		Assert.False(Globals.IsFullScreen());
		Play.Do("key Escape", "wait 1");
		Assert.Contains("box:Pause", Play.Shown());
		Play.Do("click 500 496", "wait 1");
		Assert.Contains("box:Quit to the title menu?", Play.Shown());
		// Escape closes the question alone, and the pause stays.
		Play.Do("key Escape", "wait 1");
		Assert.Contains("box:Pause", Play.Shown());
		Assert.DoesNotContain("box:Quit to the title menu?", Play.Shown());
		Play.Do("click 500 496", "wait 1", "click 380 460", "wait 2");
		Assert.Equal("MenuScene", Runner.sceneName);
		Assert.Equal(1f, Time.timeScale);
		// Full screen is a global setting that outlives the test, so it is switched back on for
		// the tests that follow.
		Globals.SetFullScreen(true);
	}

	[Fact]
	public void ASavedRoomContinuesAtItsStepWithItsLayersAndInventory() {
		Play.NewGame();
		// Past the tutorial, the clicks pick up the handkerchief and close the boxes that follow,
		// which brings the walk-through to step 2.
		Play.Do("wait 15", "click 500 400", "wait 0.5", "click 500 400", "wait 1", "click 670 380", "wait 2.5", "click 500 400", "wait 0.5", "click 500 400", "wait 1.5");
		Assert.Equal(2, Runner.Find<WalkThrough>().step);
		Play.Do(QUIT_TO_MENU);
		Play.Do(CONTINUE_SLOT_0);
		Assert.Equal("PlayScene.room.1-1.britishMuseum", Runner.sceneName);
		Play.Wait(5f);
		Assert.Equal(2, Runner.Find<WalkThrough>().step);
		// The handkerchief is back in the inventory and no longer drawn in the room, so the layer
		// state was restored along with it.
		Assert.True(Globals.profile.inventory.ContainsItem(Item.Ch1_Handkerchief));
		Assert.Contains("button:Legist", Play.Shown());
		Assert.DoesNotContain("texture:Handkerchief", Play.Shown());
	}

	[Fact]
	public void ARunningTimerIsSavedAndRestoredAndAStoppedOneIsNot() {
		Play.NewGame();
		// Sets the room the loading scene goes to next, so no play is needed to reach room 1-2.
		Globals.nextScene = "PlayScene.room.1-2.rainsuitPub";
		Runner.LoadScene("LoadScene");
		// The script plays up to the moment the timer starts, which is when the game saves.
		Play.Script("room1-2-to-timer");
		Play.Wait(5f);
		float width = TimerWidth();
		Play.Do(QUIT_TO_MENU);
		Play.Do(CONTINUE_SLOT_0);
		Assert.Equal("PlayScene.room.1-2.rainsuitPub", Runner.sceneName);
		Play.Wait(5f);
		// The save was made as the timer started, so the continued timer starts again from there.
		Assert.InRange(TimerWidth(), width, 1002);
		// The crisis music that plays with the timer is restored along with it.
		Assert.Contains("BGM B&M_crisis_event (loop) volume 1.00", Runner.Playing());

		// Room 2-5 saves as its doors close, while the stopped timer's bar slides out.
		Globals.nextScene = "PlayScene.room.2-5.meetingRoom";
		Runner.LoadScene("LoadScene");
		// Plays until the doors close, the save point, so the slot holds a stopped timer.
		Play.Script("room2-5-to-doors");
		Play.Do(QUIT_TO_MENU);
		Play.Do(CONTINUE_SLOT_0);
		Play.Wait(5f);
		// With no timeLife draw at all, the stopped timer was not restored.
		Assert.DoesNotContain(Runner.screen, d => d.text == "timeLife");
	}

	[Fact]
	public void ALostNegotiationOffersARetryFromTheLastSaveOrTheMenu() {
		Play.NewGame();
		Play.Script("room1-1-to-negotiation");
		// Picks negotiation answers that lose.
		Play.Do("click 500 632", "wait 0.5", "click 500 470", "wait 0.5", "click 500 470", "wait 1.5");
		Assert.Contains("box:Try again?", Play.Shown());
		// The retry reloads the last save in room 1-1, which resumes at walk-through step 8.
		Play.Do("click 380 460", "wait 1");
		Assert.Equal("PlayScene.room.1-1.britishMuseum", Runner.sceneName);
		Play.Wait(6f);
		Assert.Equal(8, Runner.Find<WalkThrough>().step);
		Assert.Contains("button:ThirdBody", Play.Shown());

		// Plays the same losing negotiation again, and this time turns the retry down.
		Play.Do("click 320 280", "wait 1", "click 500 600", "wait 0.5", "click 500 632", "wait 0.5", "click 500 470", "wait 0.5", "click 500 470", "wait 1.5");
		// 640 460 is the other choice on Try again?. It asks Give up?, and confirming that leads
		// to the menu.
		Play.Do("click 640 460", "wait 1");
		Assert.Contains("box:Give up?", Play.Shown());
		Play.Do("click 380 460", "wait 1");
		Assert.Equal("MenuScene", Runner.sceneName);
	}

	[Fact]
	public void AProfileReadsBackEveryFieldItSaved() {
		Play.NewGame();
		Play.Wait(0.1f);
		GameProfile profile = new GameProfile("MAX");
		profile.inventory.allowCombine = true;
		profile.inventory.AddItem(Item.Ch2_Rope, true);
		profile.inventory.AddItem(Item.Ch1_Hook, true);
		profile.travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_01);
		profile.travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_01);
		profile.travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_02);
		profile.travelogue.AddInformation(Information.ID_INFO_LEGISTRAPPORT);
		profile.travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_BULL);
		profile.travelogue.AddCharacter(Character.ID_CHARACTER_OLRIK);
		profile.travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SUEZCANAL);
		// The player is a global. It is set before saving and changed afterwards, so reading back
		// must bring PhilipMortimer back.
		Globals.player = Actor.Main.PhilipMortimer;
		profile.sceneName = "PlayScene.room.2-3.undergroundRoom";
		profile.roomName = RoomName.Room.UndergroundRoom;
		profile.roomProperty = "0|100Bg";
		profile.saveStep = 7;
		profile.saveProperty = "1010";
		profile.saveMaximumTime = 90f;
		profile.saveRemainTime = 42.5f;
		// A file in this test's own fresh data folder, so no earlier save can be read.
		string file = System.IO.Path.Combine(Runner.dataPath, "savDat4.bin");
		profile.SaveGame(file);
		Globals.player = Actor.Main.FrancisBlake;

		GameProfile loaded = GameProfile.PreLoad(file);
		loaded.Reset();
		Assert.Equal("MAX", loaded.name);
		Assert.True(loaded.inventory.allowCombine);
		// allowSwitch was never set, so it must read back false.
		Assert.False(loaded.inventory.allowSwitch);
		Assert.Equal(new[] { Item.Ch2_Rope, Item.Ch1_Hook }, new[] { loaded.inventory.GetItem(0).type, loaded.inventory.GetItem(1).type });
		Assert.True(loaded.travelogue.IsCompletedObjective(2, Objective.ID_OBJECTIVE_CHAP02_01));
		// Chapter 6's objective was added but not completed, and it still counts as one.
		Assert.False(loaded.travelogue.IsCompletedObjective(6, Objective.ID_OBJECTIVE_CHAP06_02));
		Assert.Equal(1, loaded.travelogue.CountObjective(6));
		Assert.Equal(Information.ID_INFO_LEGISTRAPPORT, loaded.travelogue.GetInformation(0).type);
		Assert.Equal(ObjectSymbol.ID_SYMBOLE_BULL, loaded.travelogue.GetObjectSymbol(Map.ID_MAP_PARIS, 0).type);
		Assert.Equal(Character.ID_CHARACTER_OLRIK, loaded.travelogue.GetCharacter(0).type);
		Assert.Equal(Place.ID_PLACE_SUEZCANAL, loaded.travelogue.GetPlace(Map.ID_MAP_PORTSAID, 0).type);
		Assert.Equal(Actor.Main.PhilipMortimer, Globals.player);
		Assert.Equal("PlayScene.room.2-3.undergroundRoom", loaded.sceneName);
		Assert.Equal(RoomName.Room.UndergroundRoom, loaded.roomName);
		Assert.Equal("0|100Bg", loaded.roomProperty);
		Assert.Equal(7, loaded.saveStep);
		Assert.Equal("1010", loaded.saveProperty);
		Assert.Equal(90f, loaded.saveMaximumTime);
		Assert.Equal(42.5f, loaded.saveRemainTime);
		// The loaded profile is flagged loadProgress, though the saved one never set it.
		Assert.True(loaded.loadProgress);
	}

	[Fact]
	public void AContinuedRoom43SwapsTheLighterOnAPlayerSwitch() {
		Play.NewGame();
		Globals.nextScene = "PlayScene.room.4-3.biblicalSchoolYard";
		Runner.LoadScene("LoadScene");
		Play.Wait(16f);
		Play.Do(QUIT_TO_MENU);
		Play.Do(CONTINUE_SLOT_0);
		// Opens the bar and clicks the player switch. Afterwards Philip Mortimer is the player,
		// and the old lighter and oil bottle are among 4 items.
		Play.Do("wait 5", "move 500 760", "wait 0.7", "click 30 730", "wait 1");
		Assert.Equal(Actor.Main.PhilipMortimer, Globals.player);
		GameInventory inventory = Globals.profile.inventory;
		Assert.True(inventory.ContainsItem(Item.Ch4_OldLighter));
		Assert.True(inventory.ContainsItem(Item.Ch4_OilBottle));
		Assert.Equal(4, inventory.CountItem());
	}

	[Fact]
	public void EveryRoomReadsBackTheStateItWrites() {
		// Instance non-public flags, because GetSaveString and SetSaveString are looked up by
		// reflection on the walk-through.
		System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		foreach (string scene in Scenes.ROOMS) {
			// A name such as PlayScene.room.1-1.britishMuseum splits to 1 and 1: the chapter, then
			// the room.
			string[] id = scene.Split('.')[2].Split('-');
			Play.Jump(int.Parse(id[0]), int.Parse(id[1]));
			Play.Wait(1f);
			WalkThrough game = Runner.Find<WalkThrough>();
			System.Reflection.MethodInfo get = game.GetType().GetMethod("GetSaveString", hidden);
			string saved = (string)get.Invoke(game, null);
			game.GetType().GetMethod("SetSaveString", hidden).Invoke(game, new object[] { saved });
			// Writing the saved string back and reading it again must give the same string.
			Assert.Equal(saved, (string)get.Invoke(game, null));
			Play.Wait(0.1f);
		}
	}
}
