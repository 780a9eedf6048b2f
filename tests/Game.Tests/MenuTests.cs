/*
 * Drives the title menu by screen clicks: new game with name entry, erasing and continuing a save,
 * options, credits and quit. Play.Title returns the data folder, whose save and options files are
 * read to check what was written. The last test uses Globals directly to save, reload, select and
 * delete one slot. Clicks at 380,530 confirm a question box and 640,530 decline it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void ANewGameKeepsAnUpperCasedNameOfLettersAndDigitsAndStartsChapterOne() {
		string data = Play.Title();
		Assert.Contains("texture:bgLock", Play.Shown());
		Play.Click(500, 410);
		Play.Wait(1f);
		Play.Click(500, 245);
		Play.Wait(1f);
		Assert.Contains("box:OK", Play.Shown());
		Play.Type("ab-c");
		Play.Wait(0.1f);
		// "ab-c" comes out as "ABC": letters are upper-cased and the hyphen is dropped.
		Assert.Contains("textfield:ABC", Play.Shown());
		Assert.Contains("button:OK", Play.Shown());
		Play.Click(510, 530);
		Play.Wait(1f);
		// The OK at 510,530 asks for confirmation; 380,530 accepts it and writes the save at once.
		Play.Click(380, 530);
		Assert.Equal("ABC", File.ReadAllLines(Path.Combine(data, "savDat0.bin"))[0]);
		Play.Wait(1f);
		Assert.Equal("PlayScene.room.1-1.britishMuseum", Runner.sceneName);
		Assert.Equal("ABC", Globals.profile.name);
	}

	[Fact]
	public void ErasingASaveAsksFirstAndThenEmptiesTheSlot() {
		string data = Play.Title(2, "ANN");
		Play.Click(500, 410);
		Play.Wait(1f);
		Assert.Contains("box:ANN", Play.Shown());
		Play.Click(736, 422);
		Play.Wait(1f);
		// Declining leaves the save file in place.
		Play.Click(640, 530);
		Play.Wait(1f);
		Assert.True(File.Exists(Path.Combine(data, "savDat2.bin")));
		Play.Click(736, 422);
		Play.Wait(1f);
		Play.Click(380, 530);
		Play.Wait(1f);
		Assert.False(File.Exists(Path.Combine(data, "savDat2.bin")));
		Play.Click(510, 530);
		Play.Wait(1f);
		// Once the save is erased, five slots show as empty.
		Assert.Equal(5, Play.Shown().Count(s => s == "button:Empty slot"));
	}

	[Fact]
	public void ContinueListsTheSavesAndLoadsThePickedOne() {
		Play.Title(1, "ZOE");
		Play.Click(490, 500);
		Play.Wait(1f);
		Assert.Contains("button:ZOE", Play.Shown());
		Play.Click(500, 333);
		Play.Wait(1f);
		Assert.Contains("box:British Museum", Play.Shown());
		Assert.Contains("texture:BritishMuseum", Play.Shown());
		Play.Click(350, 600);
		// In the frame of the load, the screen print names the scene whose draws follow.
		for (int i = 0; i < 600 && Runner.sceneName == "MenuScene"; i++) Runner.Frame();
		// Console output is captured so the "screen" print can be checked, then the old writer is
		// put back.
		TextWriter console = System.Console.Out;
		StringWriter printed = new StringWriter();
		System.Console.SetOut(printed);
		Play.Do("screen");
		System.Console.SetOut(console);
		Assert.Equal("LoadScene", Runner.sceneName);
		Assert.StartsWith("scene MenuScene", printed.ToString());
		Assert.Contains("\"bgSand\"", printed.ToString());
		Play.Wait(1f);
		Assert.Equal("ZOE", Globals.profile.name);
		Assert.Equal("PlayScene.room.1-1.britishMuseum", Runner.sceneName);
	}

	[Fact]
	public void OptionsChangeVolumeDisplayAndLanguageAndSaveThem() {
		string data = Play.Title();
		Play.Click(340, 460);
		Play.Wait(1f);
		Play.Click(650, 582);
		Play.Wait(0.2f);
		Assert.False(Globals.IsFullScreen());
		Play.Click(650, 582);
		Play.Wait(0.2f);
		Assert.False(Globals.IsFullScreen());
		Play.Click(500, 333);
		Play.Wait(1f);
		Play.Do("drag 400 380 560 380");
		// Dragging the slider from x 400 to 560 sets the title music to half volume.
		Assert.Contains("BGM B&M_maintitle (loop) volume 0.50", Runner.Playing());
		Play.Click(100, 690);
		Play.Wait(1f);
		Play.Click(500, 421);
		Play.Wait(1f);
		Play.Click(500, 510);
		Play.Wait(0.1f);
		Assert.Contains("box:Langue", Play.Shown());
		Play.Click(100, 690);
		string[] options = File.ReadAllLines(Path.Combine(data, "options.bin"));
		Assert.Equal("1", options[0]);
		Assert.Equal(0.5f, float.Parse(options[1]));
		Assert.Equal("False", options[3]);
		// Full screen is global state shared with later tests, so it is put back on.
		Globals.SetFullScreen(true);
	}

	[Fact]
	public void CreditsRollBackToTheTitleAndOpenTheMenuAfterTheEnding() {
		Play.Title();
		Play.Click(660, 600);
		Play.Wait(3f);
		Assert.Contains("texture:logo_zentano", Play.Shown());
		Play.Wait(12f);
		Assert.Contains("button:New Game-EN", Play.Shown());
		// With setWin set, opening the title again shows the ending's credits first.
		Menu.setWin = true;
		Play.Title();
		Assert.Contains("texture:headCredits_EN", Play.Shown());
	}

	[Fact]
	public void QuitAsksThenEndsTheRun() {
		Play.Title();
		Play.Click(670, 545);
		Play.Wait(1f);
		Assert.Contains("box:Leave the game?", Play.Shown());
		Play.Click(380, 530);
		Play.Wait(1f);
		Assert.True(Runner.quit);
	}

	[Fact]
	public void ASavedSlotPreloadsWithItsNameAndRoom() {
		Play.Boot();
		Assert.Null(Globals.GetGame(3));
		Globals.NewGame(3, "KIM");
		Globals.GetGame(3).roomName = RoomName.Room.Rainsuit;
		Globals.SaveGame(3);
		Globals.Init();
		GameProfile loaded = Globals.GetGame(3);
		Assert.Equal("KIM", loaded.name);
		Assert.Equal(RoomName.Room.Rainsuit, loaded.roomName);
		// A slot saved in a later room still reloads with the scene name of room 1-1.
		Assert.Equal("PlayScene.room.1-1.britishMuseum", loaded.sceneName);
		Globals.LoadGame(3);
		Globals.SelectGame(3);
		Assert.True(Globals.profile.loadProgress);
		Assert.Equal("PlayScene.room.1-1.britishMuseum", Globals.nextScene);
		Globals.DeleteGame(3);
		Assert.Null(Globals.GetGame(3));
		// A second Init still finds no game in slot 3, so the delete also removed it from disk.
		Globals.Init();
		Assert.Null(Globals.GetGame(3));
	}
}
