/*
 * Opens the debug launcher scene and checks what each of its buttons leads to: room jumps, dialog,
 * negotiation and narration viewers, and the mini-game launcher. The room jump must build a fresh,
 * unnamed game whose journal already holds the earlier rooms' progress. The last test calls
 * DebugCheat.Load directly to check which chapters' objectives are filled in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests {
	static void Launcher() {
		// Language "0" is English, so labels are checked in their English form.
		Play.Boot(language: "0", scene: "DebugScene");
		Play.Wait(0.2f);
	}

	[Fact]
	public void ARoomJumpStartsAFreshGameWithTheEarlierRoomsJournal() {
		Launcher();
		Play.Do("click 216 84", "wait 0.5");
		Assert.Equal("PlayScene.room.1-2.rainsuitPub", Runner.sceneName);
		// A jump makes an unnamed profile, which is how game over later tells it apart from a
		// player's save.
		Assert.Equal("", Globals.profile.name);
		Assert.True(Globals.profile.travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_05));
		// The journal's first information entry is also filled in, not just the objectives.
		Assert.Equal(Information.ID_INFO_RAINSUITMATCHBOX, Globals.profile.travelogue.GetInformation(1).type);
		Play.Wait(15f);
		Assert.Contains("button:DeliveryMan", Play.Shown());
		// A losing answer: game over gives an unnamed game back its cheat journal.
		Play.Do("click 660 300", "wait 1", "click 500 600", "wait 0.5", "click 500 558", "wait 0.5", "click 500 470", "wait 0.5", "click 500 470", "wait 1.5");
		Assert.Contains("box:Try again?", Play.Shown());
		Assert.True(Globals.profile.travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_05));
	}

	[Fact]
	public void TheDialogViewerShowsAChaptersDialogsAndTheTutorials() {
		Launcher();
		Play.Do("click 808 84", "wait 0.5", "click 320 72", "wait 2");
		Assert.Contains("box:Dialogue chap01 02.", Play.Shown());
		Play.Do("click 500 680", "wait 1");
		Assert.Contains("box:2", Play.Shown());

		// A second Launcher call boots again, so this part starts from the debug screen, not from
		// the open viewer.
		Launcher();
		Play.Do("click 920 540", "wait 0.5");
		Assert.Equal("PlayScene.debug.dialog", Runner.sceneName);
		Assert.Contains("button:ID_TUTO_BASICSCONTROLS", Play.Shown());
	}

	[Fact]
	public void TheNegotiationViewerOpensANegotiation() {
		Launcher();
		Play.Do("click 920 84", "wait 0.5", "click 224 176", "wait 1", "click 500 600", "wait 0.5");
		Assert.Contains("box:Question c01 n01 s01", Play.Shown());
		Assert.Contains("button:Answer c01 n01 s01 a03", Play.Shown());
	}

	[Fact]
	public void TheNarrationViewerShowsANarration() {
		Launcher();
		Play.Do("click 808 540", "wait 0.5");
		// The buttons wait for a narration still playing from an earlier scene to end.
		Play.Line("until button:ID_CHAP1_INTRO");
		Play.Do("click 112 72", "wait 3");
		// Single also checks that exactly one box starting with "box:The" is drawn.
		Assert.StartsWith("box:The story goes on: chap1 intro", Play.Shown().Single(s => s.StartsWith("box:The")));
		Assert.DoesNotContain("button:ID_CHAP1_INTRO", Play.Shown());
	}

	[Fact]
	public void TheMiniGameLauncherOpensAPuzzleIdAndBackGoesToTheMenu() {
		Launcher();
		Play.Do("click 216 612", "wait 0.5");
		Assert.Equal("PlayScene.game.puzzle", Runner.sceneName);
		// The launcher sets the chapter and puzzle id that the puzzle scene then reads.
		Assert.Equal(2, Globals.chapter);
		Assert.Equal(1, Puzzle.debugPuzzleID);
		Play.Do("click 500 400", "wait 0.3", "click 500 400", "wait 1", "click 960 84", "wait 0.5");
		Assert.Equal("MenuScene", Runner.sceneName);

		Launcher();
		Play.Do("click 920 684", "wait 0.5");
		Assert.Equal("MenuScene", Runner.sceneName);
	}

	[Fact]
	public void CheatBlocksAddUpToTheRoomBeforeTheOneLoaded() {
		Play.Boot(language: "0");
		// A new profile before each load keeps the counts of one call from carrying into the next.
		Globals.profile = new GameProfile("");
		DebugCheat.Load(1, 1);
		Assert.Equal(0, Globals.profile.travelogue.CountObjective(1));
		Globals.profile = new GameProfile("");
		DebugCheat.Load(2, 1);
		// Loading room 2-1 completes chapter 1 up to its last objective, but adds nothing to
		// chapter 2, as the room loaded is its first.
		Assert.True(Globals.profile.travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_09));
		Assert.Equal(0, Globals.profile.travelogue.CountObjective(2));
	}
}
