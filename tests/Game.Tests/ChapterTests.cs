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

	[Theory]
	[InlineData(1, "PlayScene.room.2-2.archeoCampNight")]
	[InlineData(2, "PlayScene.room.2-3.undergroundRoom")]
	[InlineData(3, "PlayScene.room.2-4.tomb")]
	[InlineData(4, "PlayScene.room.2-5.meetingRoom")]
	[InlineData(5, "PlayScene.room.3-1.louvreYard")]
	public void ChapterTwoRoomToItsExit(int room, string next) {
		Play.Jump(2, room);
		Play.Script("room2-" + room);
		Assert.Equal(next, Runner.sceneName);
	}

	[Fact]
	public void Room25sWrongSignEndsTheGame() {
		Play.Jump(2, 5);
		Play.Line("until box:Dialogue chap02 24.");
		Play.Do("click 500 680", "wait 2", "click 445 145", "wait 2");
		Assert.Contains("box:Try again?", Play.Shown());
	}
}
