/*
 * Draws a grid of debug buttons, chosen by Globals.chapter, and each one opens a negotiation or
 * deduction screen through NegociateDeduct.Show. Each call passes a fixed text ID, a fixed other
 * party and Globals.player. The class is a WalkThrough, but every abstract member is overridden
 * with an empty or constant stub, so it keeps no progress and saves nothing. Globals.chapter must
 * be set before this scene loads; DebugScene's Nego buttons do that. The inventory and travelogue
 * popups are still serviced on every GUI pass, and the buttons are hidden while the pause menu or
 * travelogue is up.
 */
using UnityEngine;

public class DebugNego : WalkThrough {
	/// <summary>
	/// Icon passed to NegociateDeduct.Show only by the three chapter 1 buttons in the right column;
	/// every other button passes null. If it is not assigned in the inspector, those three calls
	/// get null too.
	/// </summary>
	public Texture negoItemTex;
	/// <summary>
	/// Empty because the buttons read Globals and the inspector field directly, so there is nothing
	/// to prepare.
	/// </summary>
	void Start() {
	}
	
	void OnGUI() {
		// Uses the popup drawing depth kept in Globals, which sets how these controls stack
		// against other OnGUI scripts.
		GUI.depth = Globals.LAYER_POPUP;
		// Popups are serviced before the early return below, so the inventory and travelogue keep
		// drawing and taking input even while the debug buttons are hidden.
		inventory.OnPopUp();
		travelogue.OnPopUp();
		
		// Skips the buttons while the pause menu is shown or exiting, or the travelogue is open,
		// so a click cannot start a negotiation behind those screens.
		if(PauseGame.isVisible || PauseGame.exit || travelogue.isVisible) {
			return;
		}
		
		// Every chapter uses the same layout: columns at x 136, 424 and 712 (288 apart), rows at y
		// 136, 232, 328 and 424 (96 apart), each button 176 by 80. For example, the middle
		// column's second row is Rect(424, 232, 176, 80). A chapter outside 1 to 6 matches no case
		// and draws nothing, including the 0 set by DebugScene's ALL buttons.
		switch(Globals.chapter) {
		case 1:
			// GUI.Button returns true only on the event that completes a click, so Show runs once
			// per click even though OnGUI runs several times a frame. Each label is the name of
			// the Text value it opens.
			if (GUI.Button(new Rect(136, 136, 176, 80), "ID_C01_N01_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_N01_S01, Actor.Secondary.Ch1_Legist, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 232, 176, 80), "ID_C01_N01_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_N01_S02, Actor.Secondary.Ch1_Legist, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 328, 176, 80), "ID_C01_N01_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_N01_S03, Actor.Secondary.Ch1_Legist, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 136, 176, 80), "ID_C01_N03_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_N03_S01, Actor.Secondary.Ch1_DeliveryMan, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 232, 176, 80), "ID_C01_N03_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_N03_S02, Actor.Secondary.Ch1_DeliveryMan, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 328, 176, 80), "ID_C01_N03_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_N03_S03, Actor.Secondary.Ch1_DeliveryMan, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(712, 136, 176, 80), "ID_C01_D02_S01")) {
				// The chapter 1 right column is the only place that passes the item texture and a
				// Text value instead of NONE as the last argument. All three of its buttons pass
				// ID_C01_D02_S01 there.
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_D02_S01, Actor.Main.MorganaMorgani, Globals.player, negoItemTex, NegociateDeduct.Text.ID_C01_D02_S01);
			}
			if (GUI.Button(new Rect(712, 232, 176, 80), "ID_C01_D02_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_D02_S02, Actor.Main.MorganaMorgani, Globals.player, negoItemTex, NegociateDeduct.Text.ID_C01_D02_S01);
			}
			if (GUI.Button(new Rect(712, 328, 176, 80), "ID_C01_D02_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_D02_S03, Actor.Main.MorganaMorgani, Globals.player, negoItemTex, NegociateDeduct.Text.ID_C01_D02_S01);
			}
			break;
		case 2:
			// Chapter 2 has four rows against Ch2_Worker in the left column and a single button
			// against Ch2_ClosedDoor in the middle column.
			if (GUI.Button(new Rect(136, 136, 176, 80), "ID_C02_N01_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C02_N01_S01, Actor.Secondary.Ch2_Worker, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 232, 176, 80), "ID_C02_N01_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C02_N01_S02, Actor.Secondary.Ch2_Worker, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 328, 176, 80), "ID_C02_N01_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C02_N01_S03, Actor.Secondary.Ch2_Worker, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 424, 176, 80), "ID_C02_N01_S04")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C02_N01_S04, Actor.Secondary.Ch2_Worker, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 136, 176, 80), "ID_C02_N02_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C02_N02_S01, Actor.Secondary.Ch2_ClosedDoor, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			break;
		case 3:
			// Every chapter 3 and chapter 4 button uses Actor.Secondary.Max as the other party,
			// whatever column it sits in.
			if (GUI.Button(new Rect(136, 136, 176, 80), "ID_C03_D01_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D01_S01, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 232, 176, 80), "ID_C03_D01_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D01_S02, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 328, 176, 80), "ID_C03_D01_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D01_S03, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 136, 176, 80), "ID_C03_D02_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D02_S01, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(712, 136, 176, 80), "ID_C03_D03_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D03_S01, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(712, 232, 176, 80), "ID_C03_D03_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D03_S02, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(712, 328, 176, 80), "ID_C03_D03_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D03_S03, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(712, 424, 176, 80), "ID_C03_D03_S04")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D03_S04, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			break;
		case 4:
			if (GUI.Button(new Rect(136, 136, 176, 80), "ID_C04_D01_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C04_D01_S01, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 232, 176, 80), "ID_C04_D01_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C04_D01_S02, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 328, 176, 80), "ID_C04_D01_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C04_D01_S03, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 424, 176, 80), "ID_C04_D01_S04")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C04_D01_S04, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 136, 176, 80), "ID_C04_D02_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C04_D02_S01, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 232, 176, 80), "ID_C04_D02_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C04_D02_S02, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 328, 176, 80), "ID_C04_D02_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C04_D02_S03, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			break;
		case 5:
			if (GUI.Button(new Rect(136, 136, 176, 80), "ID_C05_D01_S01")) {
				// Chapter 5 uses the main actor MorganaOutdoor in both of its columns.
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D01_S01, Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 232, 176, 80), "ID_C05_D01_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D01_S02, Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 136, 176, 80), "ID_C05_D02_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D02_S01, Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 232, 176, 80), "ID_C05_D02_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D02_S02, Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 328, 176, 80), "ID_C05_D02_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D02_S03, Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(424, 424, 176, 80), "ID_C05_D02_S04")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D02_S04, Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			break;
		case 6:
			// Chapter 6 has one column of four buttons against Ch6_Shopkeeper.
			if (GUI.Button(new Rect(136, 136, 176, 80), "ID_C06_N01_S01")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C06_N01_S01, Actor.Secondary.Ch6_Shopkeeper, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 232, 176, 80), "ID_C06_N01_S02")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C06_N01_S02, Actor.Secondary.Ch6_Shopkeeper, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 328, 176, 80), "ID_C06_N01_S03")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C06_N01_S03, Actor.Secondary.Ch6_Shopkeeper, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			if (GUI.Button(new Rect(136, 424, 176, 80), "ID_C06_N01_S04")) {
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C06_N01_S04, Actor.Secondary.Ch6_Shopkeeper, Globals.player, null, NegociateDeduct.Text.NONE);
			}
			break;		
		}
	}
	
	/// <summary>
	/// These overrides are stubs: no step logic, no layer handling and never busy. The save string
	/// is always empty and is ignored when handed back.
	/// </summary>
	public override void UpdateStep() {}
	public override void Active(RoomLoader.Layer layer) {}
	protected override bool IsBusy() { return false; }
	/// <summary>
	/// Always reports RoomName.Room.Max, whatever scene is loaded.
	/// </summary>
	protected override RoomName.Room GetCurrentRoom() { return RoomName.Room.Max; }
	protected override string GetSaveString() { return string.Empty; }
	protected override void SetSaveString(string save) {}
}
