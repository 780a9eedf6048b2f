/*
 * Plays room 1-1 as a player would: the loading narration and fade-in, hotspot captions and
 * cursor, using and combining items from the bar, and opening the travelogue. Room11 starts a new
 * game and gets past the narration and the first tutorial. Each later step is an input command
 * followed by a wait long enough for its animation. The assertions read the last frame drawn, the
 * music playing or the profile.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests {
	const string ROOM_1_1 = "PlayScene.room.1-1.britishMuseum";

	/// <summary>A new game in room 1-1, past the narration and its first tutorial.</summary>
	static void Room11() {
		Play.NewGame();
		Play.Do("wait 15", "click 500 400", "wait 0.5", "click 500 400", "wait 1");
	}

	[Fact]
	public void TheLoadingScreenNarratesThenTheRoomFadesIn() {
		Play.NewGame();
		Play.Wait(2.5f);
		Assert.Contains("box:Chapter 1", Play.Shown());
		Assert.Contains("box:British Museum", Play.Shown());
		Assert.Contains("BGM B&M_maintitle (loop) volume 1.00", Runner.Playing());
		// Polls in 0.01 s steps, for up to 6 s, until a narration box appears. Before the click it
		// is not yet the full line.
		for (int i = 0; i < 600 && !Play.Shown().Any(s => s.StartsWith("box:The")); i++) Play.Do("wait 0.01");
		Assert.NotEqual("box:The story goes on: chap1 intro.", Play.Shown().First(s => s.StartsWith("box:The")));
		Play.Click(500, 400);
		Play.Wait(0.1f);
		Assert.Contains("box:The story goes on: chap1 intro.", Play.Shown());
		Play.Wait(12f);
		// The further 12 s covers the rest of the narration and the fade into room 1-1.
		Assert.Equal(ROOM_1_1, Runner.sceneName);
		Assert.Contains("box:Tutorial: basicscontrols. Click to close.", Play.Shown());
		Assert.Contains("texture:Bg", Play.Shown());
		Assert.Contains("BGM crowd (loop) volume 1.00", Runner.Playing());
	}

	[Fact]
	public void AHotSpotShowsItsCaptionAndTheCursorChangesOverIt() {
		Room11();
		Play.Do("move 500 410", "wait 0.1");
		// Over the bodies the cursor is the examine texture.
		Assert.Contains("texture:cursor" + Globals.CURSOR_EXAMINE, Play.Shown());
		Play.Do("click 500 410", "wait 0.5");
		Assert.Contains("box:You see the bodies.", Play.Shown());
	}

	[Fact]
	public void AnItemIsPickedFromTheBarAndUsedOnALayer() {
		Room11();
		// The room click picks up the handkerchief, the next clicks close the boxes, and moving to
		// the bottom opens the item bar.
		Play.Do("click 670 380", "wait 2.5", "click 500 400", "wait 0.5", "click 500 400", "wait 1.5", "move 500 760", "wait 0.7");
		Assert.Contains("button:Ch1_Handkerchief", Play.Shown());
		// Clicking the bar slot puts the item on the pointer, where it is drawn as a texture.
		Play.Do("click 212 718", "wait 0.3", "move 300 440", "wait 0.3");
		Assert.Contains("texture:Ch1_Handkerchief", Play.Shown());
		// Using it on the layer starts the dialogue and uses up the handkerchief.
		Play.Do("click 300 440", "wait 2");
		Assert.Contains("box:Dialogue chap01 01.", Play.Shown());
		Assert.False(Globals.profile.inventory.ContainsItem(Item.Ch1_Handkerchief));
	}

	[Fact]
	public void TwoItemsCombineIntoOne() {
		Room11();
		GameInventory inventory = Globals.profile.inventory;
		inventory.allowCombine = true;
		inventory.AddItem(Item.Ch1_Hook, true);
		inventory.AddItem(Item.Ch1_BrokenChairLeg, true);
		Play.Do("move 500 760", "wait 0.7", "click 212 718", "wait 0.3", "click 312 718", "wait 0.5");
		// The result's name shows at once, but the item is only held after the 2.5 s wait.
		Assert.Contains("box:Boat hook", Play.Shown());
		Play.Wait(2.5f);
		Assert.True(inventory.ContainsItem(Item.Ch1_BoatHook));
		Assert.Equal(1, inventory.CountItem());
	}

	[Fact]
	public void TheTravelogueOpensOnItsCategoriesAndShowsAPage() {
		Room11();
		Play.Do("move 500 760", "wait 0.7", "click 915 700", "wait 3");
		Assert.Contains("texture:trvl_icon_normal_en_objective", Play.Shown());
		Play.Do("click 220 207", "wait 2");
		Assert.Contains("box:Objectives", Play.Shown());
		Assert.Contains("button:Chapter 1", Play.Shown());
		// The close button hides the travelogue.
		Play.Do("click 953 69", "wait 3");
		Assert.False(Globals.profile.travelogue.isVisible);
	}
}
