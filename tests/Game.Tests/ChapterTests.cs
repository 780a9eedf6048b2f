using UnityEngine;
using Xunit;

/// <summary>Each room played from its start to its exit, with the input a player would give.</summary>
public class ChapterTests {
	[Fact]
	public void Room11FromTheLoadingScreenToRoom12() {
		Play.NewGame();
		Play.Script("room1-1");
		Assert.Equal("PlayScene.room.1-2.rainsuitPub", Runner.sceneName);
		Assert.True(Globals.GetGame(0).travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_05));
	}

	[Fact]
	public void Room13ToChapterTwo() {
		Play.Jump(1, 3);
		Play.Script("room1-3");
		Assert.Equal("PlayScene.room.2-1.archeoCampDay", Runner.sceneName);
	}

	[Fact]
	public void Room12sTimerRunningOutEndsTheGame() {
		Play.Jump(1, 2);
		Play.Script("room1-2-to-timer");
		Play.Wait(76f);
		Assert.Contains("box:Try again?", Play.Shown());
	}
}
