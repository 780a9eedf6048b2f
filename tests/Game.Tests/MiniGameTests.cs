/*
 * Checks the translation, puzzle and picking mini-games end to end. Each test opens a mini-game
 * through Launch, then solves it or lets it stall with the Play helpers. It then checks what the
 * last frame showed or which scene is loaded. Launch sets the chapter and all three debug puzzle
 * ids before the scene loads. Its clicks then get past the tutorial. The time-limit tests wait
 * just past each limit, so those wait lengths matter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGameTests {
	/// <summary>Opens a mini-game's scene as the debug launcher does, past its tutorial.</summary>
	static void Launch(string game, int chapter) {
		Play.Boot(language: "0");
		Globals.chapter = chapter;
		Translation.debugPuzzleID = Puzzle.debugPuzzleID = Picking.debugPuzzleID = 1;
		Runner.LoadScene("PlayScene.game." + game);
		Play.Do("wait 1", "click 500 400", "wait 0.3", "click 500 400", "wait 1");
	}

	[Fact]
	public void TheRightTranslationWinsAndTheLauncherGoesBackToTheMenu() {
		Launch("translation", 1);
		Assert.Contains("box:Check", Play.Shown());
		// HELP is the accepted word for puzzle 1. The other test types HELL, one letter off, to
		// get a refusal.
		Play.Solve("translation", "HELP");
		Play.Wait(0.5f);
		Assert.Contains("box:Well done!", Play.Shown());
		Play.Wait(4f);
		Assert.Equal("MenuScene", Runner.sceneName);
	}

	[Fact]
	public void AWrongTranslationIsRefusedAndTimeRunningOutLoses() {
		Launch("translation", 1);
		Play.Solve("translation", "HELL");
		Play.Wait(0.5f);
		Assert.Contains("box:Try again?", Play.Shown());
		Play.Do("click 380 460", "wait 1");
		Assert.DoesNotContain("box:Try again?", Play.Shown());
		// The 91 s wait outlasts the translation's time limit, so the Try again? box shown now
		// comes from the loss on time.
		Play.Wait(91f);
		Assert.Contains("box:Try again?", Play.Shown());
	}

	[Fact]
	public void PuzzleFragmentsSnapIntoTheStageAndWin() {
		Launch("puzzle", 1);
		Play.Solve("puzzle");
		// Solve lays the pieces 200 px apart, left to right, so after snapping piece 02 sits
		// exactly 200 px right of 01.
		Assert.Equal(Play.Drawn("01").x + 200, Play.Drawn("02").x);
		// The finished picture shows for 2.5 s before the popup.
		Play.Wait(3f);
		Assert.Contains("box:Well done!", Play.Shown());
	}

	[Fact]
	public void ChapterFourPuzzlesAreDecoratedAndChapterSixPuzzlesStartWithSameLetterPiecesJoined() {
		Launch("puzzle", 4);
		Assert.Contains("texture:texCore", Play.Shown());
		Assert.Contains("box:7", Play.Shown());
		// In chapter 4 the first piece starts inside x 512 to 768.
		Assert.InRange(Play.Drawn("01").x, 512, 768);
		Assert.DoesNotContain("texture:texObjs0", Play.Shown());
		// Every two stages done show one more object and take one from the counter; an odd stage's
		// first piece starts where the previous stage's first piece lies.
		for (int stage = 0; stage < 4; stage++) {
			Play.Solve("puzzle");
			// Records the stage's first piece (01, 03, 05, 07) right after solving, before the
			// next stage replaces it.
			Rect first = Play.Drawn((stage * 2 + 1).ToString("00"));
			Play.Wait(1.5f);
			// For stages 0 and 2, the next stage's first piece (03 or 07) must lie exactly where
			// 01 or 05 lay.
			if (stage % 2 == 0) Assert.Equal(first, Play.Drawn((stage * 2 + 3).ToString("00")));
		}
		Assert.Contains("texture:texObjs1", Play.Shown());
		// Four stages done: the counter went down twice from 7 to 5, and object image 1 shows.
		Assert.Contains("box:5", Play.Shown());
		Play.Solve("puzzle");
		Play.Wait(3f);
		Assert.Contains("box:Well done!", Play.Shown());

		Launch("puzzle", 6);
		// In chapter 6 the same-letter pieces start joined, so 02 is already 200 px right of 01
		// before any drag.
		Assert.Equal(Play.Drawn("01").x + 200, Play.Drawn("02").x);
		Play.Solve("puzzle");
		Play.Wait(3f);
		Assert.Contains("box:Well done!", Play.Shown());
	}

	[Fact]
	public void APuzzleLeftUndoneLosesOnTime() {
		Launch("puzzle", 1);
		Play.Wait(121f);
		Assert.Contains("box:Try again?", Play.Shown());
	}

	[Fact]
	public void PickingBlocksCollideAndTheStartBlockReachesItsTarget() {
		Launch("picking", 1);
		Play.DragBy("v2", 0, 68);
		Play.DragBy("s2", 272, 0);
		// s2 collides and stops at x 376, short of the full 272 px drag.
		Assert.Equal(376f, Play.Drawn("s2").x);
		Play.Do("click 512 710", "wait 0.5");
		// After the click v2 is drawn at y 180, and the repeated drag then brings s2 to 580.
		Assert.Equal(180f, Play.Drawn("v2").y);
		Play.DragBy("s2", 272, 0);
		Play.Wait(1f);
		Assert.Equal(580f, Play.Drawn("s2").x);
		Assert.Contains("box:Well done!", Play.Shown());
		// Winning must not have started any sound whose name holds crisis.
		Assert.DoesNotContain(Runner.Playing(), s => s.Contains("crisis"));
	}

	[Fact]
	public void PickingLosesOnTime() {
		Launch("picking", 1);
		// 106 s outlasts the picking time limit.
		Play.Wait(106f);
		Assert.Contains("box:Try again?", Play.Shown());
	}
}
