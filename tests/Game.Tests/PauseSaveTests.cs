using System.Linq;
using UnityEngine;
using Xunit;

public class PauseSaveTests {
	static readonly string[] QUIT_TO_MENU = { "key Escape", "wait 1", "click 500 496", "wait 1", "click 380 460", "wait 2" };
	static readonly string[] CONTINUE_SLOT_0 = { "wait 1", "click 490 500", "wait 1", "click 500 245", "wait 1", "click 350 600", "wait 2" };

	static float TimerWidth() {
		return Runner.screen.Single(d => d.text == "timeLife").rect.width;
	}

	[Fact]
	public void PauseStopsTheRoomAndItsQuitGoesBackToTheMenu() {
		Play.NewGame();
		Play.Do("wait 15", "click 500 400", "wait 0.5", "click 500 400", "wait 1", "key Escape", "wait 1");
		Assert.Contains("box:Pause", Play.Shown());
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click 500 410", "wait 0.5");
		Assert.DoesNotContain("box:You see the bodies.", Play.Shown());
		Play.Do("click 500 437", "wait 1");
		Assert.Contains("toggle(on):Full screen", Runner.screen.Select(d => d.kind + ":" + d.text));
		Play.Do("key Escape", "wait 1");
		Assert.Contains("box:Pause", Play.Shown());
		Play.Do("click 500 496", "wait 1");
		Assert.Contains("box:Quit to the title menu?", Play.Shown());
		Play.Do("click 380 460", "wait 2");
		Assert.Equal("MenuScene", Runner.sceneName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ASavedRoomContinuesAtItsStepWithItsLayersAndInventory() {
		Play.NewGame();
		Play.Do("wait 15", "click 500 400", "wait 0.5", "click 500 400", "wait 1", "click 670 380", "wait 2.5", "click 500 400", "wait 0.5", "click 500 400", "wait 1.5");
		Assert.Equal(2, Runner.Find<WalkThrough>().step);
		Play.Do(QUIT_TO_MENU);
		Play.Do(CONTINUE_SLOT_0);
		Assert.Equal("PlayScene.room.1-1.britishMuseum", Runner.sceneName);
		Play.Wait(5f);
		Assert.Equal(2, Runner.Find<WalkThrough>().step);
		Assert.True(Globals.profile.inventory.ContainsItem(Item.Ch1_Handkerchief));
		Assert.Contains("button:Legist", Play.Shown());
		Assert.DoesNotContain("texture:Handkerchief", Play.Shown());
	}

	[Fact]
	public void ARunningTimerIsSavedAndRestored() {
		Play.NewGame();
		Globals.nextScene = "PlayScene.room.1-2.rainsuitPub";
		Runner.LoadScene("LoadScene");
		Play.Script("room1-2-to-timer");
		Play.Wait(5f);
		float width = TimerWidth();
		Play.Do(QUIT_TO_MENU);
		Play.Do(CONTINUE_SLOT_0);
		Assert.Equal("PlayScene.room.1-2.rainsuitPub", Runner.sceneName);
		Play.Wait(5f);
		// The save was made as the timer started, so the continued timer starts again from there.
		Assert.InRange(TimerWidth(), width, 1002);
		Assert.Contains("BGM B&M_crisis_event (loop) volume 1.00", Runner.Playing());
	}

	[Fact]
	public void ALostNegotiationOffersARetryFromTheLastSaveOrTheMenu() {
		Play.NewGame();
		Play.Script("room1-1-to-negotiation");
		Play.Do("click 500 632", "wait 0.5", "click 500 470", "wait 0.5", "click 500 470", "wait 1.5");
		Assert.Contains("box:Try again?", Play.Shown());
		Play.Do("click 380 460", "wait 1");
		Assert.Equal("PlayScene.room.1-1.britishMuseum", Runner.sceneName);
		Play.Wait(6f);
		Assert.Equal(8, Runner.Find<WalkThrough>().step);
		Assert.Contains("button:ThirdBody", Play.Shown());

		Play.Do("click 320 280", "wait 1", "click 500 600", "wait 0.5", "click 500 632", "wait 0.5", "click 500 470", "wait 0.5", "click 500 470", "wait 1.5");
		Play.Do("click 640 460", "wait 1");
		Assert.Contains("box:Give up?", Play.Shown());
		Play.Do("click 380 460", "wait 1");
		Assert.Equal("MenuScene", Runner.sceneName);
	}
}
