/*
 * Tests the rules under the rooms directly on live objects: layer flags in a room save string,
 * item recipes, the inventory's delayed adds and player switch, the travelogue's save flag, and
 * the negotiation text graph. Room11 plays a new game into room 1-1 past its tutorial and returns
 * the walk-through. The tests then change its room, inventory and travelogue by hand. The recipe
 * and negotiation tests use static tables and need no scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomRuleTests {
	static WalkThrough Room11() {
		Play.NewGame();
		Play.Do("wait 15", "click 500 400", "wait 0.5", "click 500 400", "wait 1");
		return Runner.Find<WalkThrough>();
	}

	[Fact]
	public void ARoomSaveStringRestoresEachLayersFlags() {
		RoomLoader room = Room11().room;
		string saved = room.GetSaveString();
		// The string opens with a field before the first bar, then holds one entry per layer, such
		// as 101Bodies.
		Assert.StartsWith("0|", saved);
		Assert.Contains("|101Bodies", saved);
		room.Hide("Bodies");
		room.DisableHotSpot("Bodies");
		room.Show("OpenDoor");
		Assert.NotEqual(saved, room.GetSaveString());
		room.SetSaveString(saved);
		// After the restore, everything but the first character must match; the first may differ.
		Assert.Equal(saved.Substring(1), room.GetSaveString().Substring(1));
		Assert.False(room.Get("OpenDoor").visible);
		Assert.True(room.Get("Bodies").hotSpot);
	}

	[Fact]
	public void ItemsCombineOnlyByTheirRecipesInEitherOrder() {
		Assert.Equal(Item.Ch1_BoatHook, GameItem.Combine(Item.Ch1_BrokenChairLeg, Item.Ch1_Hook));
		Assert.Equal(Item.Ch2_UnlitTorch, GameItem.Combine(Item.Ch2_Rope, Item.Ch2_StickAndHandkerchief));
		Assert.Equal(Item.Ch2_LitTorch, GameItem.Combine(Item.Ch2_UnlitTorch, Item.Ch2_Matchbox));
		// A pair with no recipe gives Item.Max.
		Assert.Equal(Item.Max, GameItem.Combine(Item.Ch2_WoodStick, Item.Ch2_Rope));
	}

	[Fact]
	public void AnInventoryTakesItemsAfterTheirPopUpAndSwitchesThePlayer() {
		WalkThrough game = Room11();
		GameInventory inventory = game.inventory;
		// A plain add waits for its pop-up, covered by the 1.6 s wait, before the item is held. An
		// add with true is held at once.
		inventory.AddItem(Item.Ch1_Hook);
		Assert.False(inventory.ContainsItem(Item.Ch1_Hook));
		Play.Wait(1.6f);
		Assert.True(inventory.ContainsItem(Item.Ch1_Hook));
		inventory.AddItem(Item.Ch1_MetalRod, true);
		inventory.AddItem(Item.Ch1_Hook, true);
		// The inventory holds Hook, MetalRod and Hook. One RemoveItem takes a single hook and
		// leaves a hook first, 2 items in all.
		inventory.RemoveItem(Item.Ch1_Hook);
		Assert.Equal(Item.Ch1_Hook, inventory.GetItem(0).type);
		Assert.Equal(2, inventory.CountItem());
		// SwitchItem replaces the item in place, keeping its slot 0.
		inventory.SwitchItem(inventory.GetItem(0), new GameItem(Item.Ch1_BoatHook));
		Assert.Equal(Item.Ch1_BoatHook, inventory.GetItem(0).type);

		// Without allowSwitch, the switch click leaves Francis Blake as the player.
		Play.Do("move 30 760", "wait 0.7", "click 30 730", "wait 0.5");
		Assert.Equal(Actor.Main.FrancisBlake, Globals.player);
		inventory.allowSwitch = true;
		Play.Do("click 30 730");
		System.Collections.Generic.HashSet<string> frames = new System.Collections.Generic.HashSet<string>();
		// Fifteen single frames catch the switch animation, which one longer wait could pass over.
		for (int i = 0; i < 15; i++) {
			Runner.Frame();
			frames.UnionWith(Runner.screen.Select(d => d.text));
		}
		Assert.Contains("b_manX_ani4", frames);
		Play.Wait(0.5f);
		Assert.Equal(Actor.Main.PhilipMortimer, Globals.player);
	}

	[Fact]
	public void TheTravelogueFlagsASaveOnEachChangeAndTheRoomSavesWhenIdle() {
		WalkThrough game = Room11();
		GameTravelogue travelogue = game.travelogue;
		// Cleared first, so any true reading can only come from the calls below.
		travelogue.needToSave = false;
		travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);
		Assert.True(travelogue.needToSave);
		// Completing an objective that was never added still flags a save, but does not complete
		// it.
		Assert.False(travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_11));
		travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);
		travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);
		Assert.True(travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_11));
		Play.Wait(0.1f);
		// A frame later the idle room has saved and cleared the flag. Rereading slot 0 then shows
		// the completed objective.
		Assert.False(travelogue.needToSave);
		Globals.GetGame(0).Reset();
		Assert.True(Globals.GetGame(0).travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_11));
	}

	[Fact]
	public void ANegotiationLeadsToVictoryOnTheRightPathAndToGameOverFromALosingLine() {
		NegociateDeduct.Text id = NegociateDeduct.Text.ID_C01_N01_S01;
		// Each round takes the chosen reply to the current line, then the first line that reply
		// leads to. Answers 0, 1, 0 reach ID_VICTORY, which has no next.
		foreach (int answer in new[] { 0, 1, 0 }) id = NegociateDeduct.Next(NegociateDeduct.Next(id)[answer])[0];
		Assert.Equal(NegociateDeduct.Text.ID_VICTORY, id);
		Assert.Null(NegociateDeduct.Next(id));
		// Reply 2 to the opening line leads to losing line L02, whose first next is game over.
		NegociateDeduct.Text lost = NegociateDeduct.Next(NegociateDeduct.Next(NegociateDeduct.Text.ID_C01_N01_S01)[2])[0];
		Assert.Equal(NegociateDeduct.Text.ID_C01_N01_S01_L02, lost);
		Assert.Equal(NegociateDeduct.Text.ID_GAME_OVER, NegociateDeduct.Next(lost)[0]);
	}
}
