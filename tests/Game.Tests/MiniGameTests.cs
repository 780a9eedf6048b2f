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

	/// <summary>Where a piece is drawn, in any of its looks (plain, under the pointer, held).</summary>
	static Rect Drawn(string name) {
		return Runner.screen.Last(d => d.text == name || d.text.StartsWith(name + "_")).rect;
	}

	/// <summary>Drags a drawn piece by a point of it that no piece drawn over it covers.</summary>
	static bool DragBy(string name, float dx, float dy) {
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
	static void Answer(int slot, char letter) {
		Rect symbol = Runner.screen.First(d => d.text == "sym_" + letter).rect;
		Rect quiz = Runner.screen.Where(d => d.kind == "button" && d.rect.y == 360).Select(d => d.rect).Distinct().OrderBy(r => r.x).ElementAt(slot);
		Play.Do(string.Format("click {0} {1}", symbol.x + symbol.width / 2, symbol.y + symbol.height / 2), "wait 0.1",
			string.Format("click {0} {1}", quiz.x + 34, quiz.y + 34), "wait 0.1");
	}

	[Fact]
	public void TheRightTranslationWinsAndTheLauncherGoesBackToTheMenu() {
		Launch("translation", 1);
		Assert.Contains("box:Check", Play.Shown());
		foreach (var (slot, letter) in new[] { (0, 'h'), (1, 'e'), (2, 'l'), (3, 'p') }) Answer(slot, letter);
		Play.Do("click 908 732", "wait 0.5");
		Assert.Contains("box:Well done!", Play.Shown());
		Play.Wait(4f);
		Assert.Equal("MenuScene", Runner.sceneName);
	}

	[Fact]
	public void AWrongTranslationIsRefusedAndTimeRunningOutLoses() {
		Launch("translation", 1);
		foreach (var (slot, letter) in new[] { (0, 'h'), (1, 'e'), (2, 'l'), (3, 'l') }) Answer(slot, letter);
		Play.Do("click 908 732", "wait 0.5");
		Assert.Contains("box:Try again?", Play.Shown());
		Play.Do("click 380 460", "wait 1");
		Assert.DoesNotContain("box:Try again?", Play.Shown());
		Play.Wait(91f);
		Assert.Contains("box:Try again?", Play.Shown());
	}

	[Fact]
	public void PuzzleFragmentsSnapIntoTheStageAndWin() {
		Launch("puzzle", 1);
		foreach (float y in new[] { 300f, 80f }) {
			DragBy("01", 300 - Drawn("01").x, y - Drawn("01").y);
			if (DragBy("02", Drawn("01").x + 210 - Drawn("02").x, Drawn("01").y - 10 - Drawn("02").y)) break;
		}
		Assert.Equal(Drawn("01").x + 200, Drawn("02").x);
		// The finished picture shows for 2.5 s before the popup.
		Play.Wait(3f);
		Assert.Contains("box:Well done!", Play.Shown());
	}

	[Fact]
	public void ChapterFourPuzzlesAreDecoratedAndChapterSixPuzzlesStartWithSameLetterPiecesJoined() {
		Launch("puzzle", 4);
		Assert.Contains("texture:texCore", Play.Shown());
		Assert.Contains("box:7", Play.Shown());
		Assert.InRange(Drawn("01").x, 512, 768);

		Launch("puzzle", 6);
		Assert.Equal(Drawn("01").x + 200, Drawn("02").x);
		// The joined pair is dragged as one piece; the last piece may lie under it, then the pair moves on.
		foreach (float y in new[] { 300f, 80f }) {
			if (!DragBy("01", 100 - Drawn("01").x, y - Drawn("01").y)) DragBy("02", 300 - Drawn("02").x, y - Drawn("02").y);
			if (DragBy("03", Drawn("01").x + 400 - Drawn("03").x, Drawn("01").y - Drawn("03").y)) break;
		}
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
		DragBy("v2", 0, 68);
		DragBy("s2", 272, 0);
		Assert.Equal(376f, Drawn("s2").x);
		Play.Do("click 512 710", "wait 0.5");
		Assert.Equal(180f, Drawn("v2").y);
		DragBy("s2", 272, 0);
		Play.Wait(1f);
		Assert.Equal(580f, Drawn("s2").x);
		Assert.Contains("box:Well done!", Play.Shown());
	}

	[Fact]
	public void PickingLosesOnTime() {
		Launch("picking", 1);
		Play.Wait(106f);
		Assert.Contains("box:Try again?", Play.Shown());
	}
}
