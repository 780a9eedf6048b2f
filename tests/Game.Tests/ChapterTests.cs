/*
 * Each test jumps to a chapter's room, replays player input from named scripts or single driver
 * lines, and checks where the room leads. Success paths are checked by the next scene's name.
 * Losing paths (a timer running out, a wrong answer or sign, a wrong valve) must end on a "Try
 * again?" box.
 */
using UnityEngine;
using Xunit;

/// <summary>Each room played from its start to its exit, with the input a player would give.</summary>
public class ChapterTests {
	[Fact]
	public void Room11FromTheLoadingScreenToRoom12() {
		Play.NewGame();
		Play.Script("room1-1");
		// Besides reaching the next room, game slot 0 must have the room's last objective marked
		// done.
		Assert.Equal("PlayScene.room.1-2.rainsuitPub", Runner.sceneName);
		Assert.True(Globals.GetGame(0).travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_05));
	}

	[Fact]
	public void Room12sTimerRunningOutEndsTheGame() {
		Play.Jump(1, 2);
		Play.Script("room1-2-to-timer");
		// The script stops with the room's timer running; 76 more seconds must let it run out.
		Play.Wait(76f);
		Assert.Contains("box:Try again?", Play.Shown());
	}

	/// <summary>
	/// Each row names a room by chapter and number and the scene its exit must load; the room's
	/// script is named "room&lt;chapter&gt;-&lt;room&gt;".
	/// </summary>
	[Theory]
	[InlineData(1, 2, "PlayScene.room.1-3.britishMuseum")]
	[InlineData(1, 3, "PlayScene.room.2-1.archeoCampDay")]
	[InlineData(2, 1, "PlayScene.room.2-2.archeoCampNight")]
	[InlineData(2, 2, "PlayScene.room.2-3.undergroundRoom")]
	[InlineData(2, 3, "PlayScene.room.2-4.tomb")]
	[InlineData(2, 4, "PlayScene.room.2-5.meetingRoom")]
	[InlineData(2, 5, "PlayScene.room.3-1.louvreYard")]
	[InlineData(3, 1, "PlayScene.room.3-2.elyseePalace01")]
	[InlineData(3, 2, "PlayScene.room.3-3.elyseePalace02")]
	[InlineData(3, 3, "PlayScene.room.4-1.biblicalSchoolYard")]
	[InlineData(4, 1, "PlayScene.room.4-2.fatherHenrisOffice")]
	[InlineData(4, 2, "PlayScene.room.4-3.biblicalSchoolYard")]
	[InlineData(4, 3, "PlayScene.room.4-4.fatherHenrisOffice")]
	[InlineData(4, 4, "PlayScene.room.5-1.archeoCamp")]
	[InlineData(5, 1, "PlayScene.room.5-2.secretAirfield")]
	[InlineData(5, 2, "PlayScene.room.5-3.planeInside")]
	[InlineData(5, 3, "PlayScene.room.6-1.portSaidShop")]
	[InlineData(6, 1, "PlayScene.room.6-2.morenosLab")]
	public void ARoomPlayedToItsExit(int chapter, int room, string next) {
		Play.Jump(chapter, room);
		Play.Script("room" + chapter + "-" + room);
		Assert.Equal(next, Runner.sceneName);
	}

	[Fact]
	public void Room25sWrongSignEndsTheGame() {
		Play.Jump(2, 5);
		// "until" waits for the named box; the clicks that follow dismiss it and then pick the
		// wrong sign.
		Play.Line("until box:Dialogue chap02 24.");
		Play.Do("click 500 680", "wait 2", "click 445 145", "wait 2");
		Assert.Contains("box:Try again?", Play.Shown());
	}

	[Fact]
	public void Room31sTimerRunningOutEndsTheGame() {
		Play.Jump(3, 1);
		Play.Script("room3-1-to-timer");
		Play.Wait(61f);
		Assert.Contains("box:Try again?", Play.Shown());
	}

	[Fact]
	public void Room42sWrongAnswerEndsTheGame() {
		Play.Jump(4, 2);
		// The click at 500,558 gives the losing answer, and the "Lost" box that follows is
		// dismissed before game over shows.
		foreach (string line in new[] { "until box:Question c04 d01 s01", "click 500 470", "wait 0.5", "click 500 558", "until box:Lost c04 d01 s01 l01", "click 500 470", "wait 1.5" }) Play.Line(line);
		Assert.Contains("box:Try again?", Play.Shown());
	}

	[Fact]
	public void Room53sTimerRunningOutEndsTheGame() {
		Play.Jump(5, 3);
		Play.Line("wait 8");
		Play.Line("click 100 100");
		Play.Line("until box:Dialogue chap05 19.");
		Play.Do("click 500 680", "wait 121");
		Assert.Contains("box:Try again?", Play.Shown());
	}

	[Fact]
	public void Room62EndsTheGameOnTheCreditsAndAWrongValveCostsFifteenSeconds() {
		Play.Jump(6, 2);
		Play.Script("room6-2-to-valves");
		// The timer is measured by the width of the drawn "timeLife" bar, read before the wrong
		// valve is clicked.
		float before = Runner.screen.Find(d => d.text == "timeLife").rect.width;
		Play.Do("click 630 430");
		Play.Line("until box:Dialogue chap06 23.");
		Play.Do("click 500 680", "wait 0.1");
		// A wrong valve costs fifteen seconds, which the bar shows as a loss of 125 to 140 pixels.
		Assert.InRange(Runner.screen.Find(d => d.text == "timeLife").rect.width, before - 140, before - 125);
		Play.Do("wait 2");
		Play.Script("room6-2-end");
		Assert.Equal("MenuScene", Runner.sceneName);
		Assert.Contains("texture:headCredits_EN", Play.Shown());
	}

	[Fact]
	public void Room61sWrongAnswerEndsTheGame() {
		Play.Jump(6, 1);
		// After 15 s the click at 660,310 starts the conversation; the rest answers wrongly, as in
		// Room42sWrongAnswerEndsTheGame.
		foreach (string line in new[] { "wait 15", "click 660 310", "until box:Dialogue chap06 01.", "click 500 680", "until box:Question c06 n01 s01",
			"click 500 470", "wait 0.5", "click 500 558", "until box:Lost c06 n01 s01 l01", "click 500 470", "wait 1.5" }) Play.Line(line);
		Assert.Contains("box:Try again?", Play.Shown());
	}
}
