/*
 * Runs one shop room as a numbered step machine: `Start` sets up the room unless saved progress is
 * being restored, and `UpdateStep` advances `step` by polling inventory, room areas and travelogue
 * objectives. `Active` handles clicks on layers, and its switch on `step` is the usual way the
 * condition polled by the next step gets met, for example by disabling an area or adding an item.
 * Negotiation, travelogue and translation progress within a step live in `negoStep`, `trvlStep`
 * and `firstTranslate`. `GetSaveString` and `SetSaveString` pack those three values, plus
 * `translation.success`, into a four-character string.
 */
using UnityEngine;

public class WalkThrough_6_1 : WalkThrough {
	public Translation translation;

	/// <summary>
	/// Set to 1 by `Active` when the shopkeeper is clicked at step 1, then advanced to 2 and 3 by
	/// `UpdateStep`; 0 means the negotiation has not started.
	/// </summary>
	private int negoStep = 0;
	/// <summary>
	/// Stays 0 until the shopkeeper area is disabled at step 2, then goes 1 and 2; stored as a
	/// single save digit.
	/// </summary>
	private int trvlStep = 0;
	/// <summary>
	/// Allows the translation screen to open once; a later return to an invisible room at step 7
	/// leaves to the menu instead.
	/// </summary>
	private bool firstTranslate = true;

	private const int NEGO_1 = 1;
	private const int NEGO_2 = 2;
	private const int NEGO_3 = 3;

	private const int TRVL_1 = 1;
	private const int TRVL_2 = 2;

	private const int WLK_STEP_00 = 0;
	private const int WLK_STEP_01 = 1;
	private const int WLK_STEP_02 = 2;
	private const int WLK_STEP_03 = 3;
	private const int WLK_STEP_04 = 4;
	private const int WLK_STEP_05 = 5;
	private const int WLK_STEP_06 = 6;
	private const int WLK_STEP_07 = 7;
	private const int WLK_STEP_08 = 8;
	private const int WLK_STEP_09 = 9;
	private const int WLK_STEP_10 = 10;

	//--------------------------------------------------
	void Start() {
		// The flag is consumed here so it cannot trigger again, and an empty `roomProperty` falls
		// through to a fresh start.
		if (Globals.profile.loadProgress) {
			Globals.profile.loadProgress = false;
			if (Globals.profile.roomProperty.Length > 0) {
				StartWithLoad();
				return;
			}
		}

		//--- room
		room.Show("Spices01"				, false);
		room.Show("Spices02"				, false);
		room.Show("TableLeg"				, false);
		room.Show("Shopkeeper"				, false);
		room.Show("PenPaper"				, false);
		room.Show("SalesRegister"			, false);
		room.Show("Drawer"					, false);
		room.Show("Fountain"				, false);
		room.Show("ArtsAndCrafts_01_01"			, false);
		room.Show("ArtsAndCrafts_01_02"			, false);
		room.Show("ArtsAndCrafts_02_01"			, false);
		room.Show("ArtsAndCrafts_02_02"			, false);
		room.Show("ArtsAndCrafts_03_01"			, false);
		room.Show("ArtsAndCrafts_03_02"			, false);
		room.Show("ArtsAndCrafts_04_01"			, false);
		room.Show("ArtsAndCrafts_05_01"			, false);
		room.Show("Bg"			, false);

		//--- inventory
		inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
		inventory.allowCombine = true;
		inventory.allowSwitch = false;
		inventory.Clear();

		//--- travelogue
		travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_01);
		
		travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_PORTSAID);
		travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SMALLROADS);
		travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SUEZCANAL);
		
		travelogue.AddInformation(Information.ID_INFO_SUEZCRISIS);
		
		//--- save discoverd places
		travelogue.Save();
	}

	//--------------------------------------------------
	public override void UpdateStep() {

		//--- fixed spices level
		string[] spices = new string[] { "Spices01", "Spices02", "TableLeg", "ArtsAndCrafts_01_01" };
		// These four layers are cut off at the top of the inventory bar: height = clamp(barY −
		// rect.y, 0, tex.height). For example, with barY 600, rect.y 500 and tex.height 150 the
		// layer draws 100 pixels, and with rect.y 620 it draws none.
		int barY = Globals.GAME_HEIGHT - inventory.GetBarLevel();
		for (int i = 0; i < spices.Length; i++) {
			RoomLoader.Layer layer = room.Get(spices[i]);
			layer.rect.height = Mathf.Clamp(barY - layer.rect.y, 0, layer.tex.height);
		}

		//---
		RoomLoader.Layer hotSpot = room.MouseOver();
		// Hotspot layers give an examine cursor, or speak-to for the shopkeeper; area layers give
		// pick, interact or speak-to by name, and anything else gives the arrow.
		if (hotSpot != null) {
			if (hotSpot.hotSpot == true) {
				if (hotSpot.name.Equals("Shopkeeper")) CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				else CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			} else {
				if (hotSpot.name.Equals("PenPaper")) CursorManager.SetCursor(Globals.CURSOR_PICK);
				else if (hotSpot.name.Equals("SalesRegister") ||
						 hotSpot.name.Equals("Fountain") ||
						 hotSpot.name.Equals("TableLeg") ||
						 hotSpot.name.Equals("Drawer")) CursorManager.SetCursor(Globals.CURSOR_INTERACT);
				else if (hotSpot.name.Equals("Shopkeeper")) CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				else CursorManager.SetCursor(Globals.CURSOR_ARROW);
			}
		} else {
			CursorManager.SetCursor(Globals.CURSOR_ARROW);
		}

		//--------------------------------------------------
		switch (step) {
		// Runs once: starts the two ambient tracks, enables the examine hotspots and makes the
		// shopkeeper clickable.
		case WLK_STEP_00: {
				//--- sound
				Sound.StopBGM(null, false);
				Sound.StartBGM("marketplace_portSaid");
				Sound.StartBGM("gerbe_d_eau");
				//---
				room.EnableHotSpot("ArtsAndCrafts_01_01");
				room.EnableHotSpot("ArtsAndCrafts_01_02");
				room.EnableHotSpot("ArtsAndCrafts_02_01");
				room.EnableHotSpot("ArtsAndCrafts_02_02");
				room.EnableHotSpot("ArtsAndCrafts_03_01");
				room.EnableHotSpot("ArtsAndCrafts_03_02");
				room.EnableHotSpot("ArtsAndCrafts_04_01");
				room.EnableHotSpot("ArtsAndCrafts_05_01");
				room.EnableHotSpot("Spices01");
				room.EnableHotSpot("Spices02");
				room.EnableArea("Shopkeeper");
				//---
				step++;
				break;
			}
		case WLK_STEP_01: {
				// Sub-steps are tested from highest to lowest, so a single frame performs one
				// transition and a step set in one frame is acted on in the next.
				if (negoStep == NEGO_3) {
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_02);
					//---
					step++;
				} else if (negoStep == NEGO_2) {
					if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY) {
						inventory.AddItem(Item.Ch6_TobaccoBag);
						//---
						negoStep++;
					} else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER) {
						//---
						GameOver();
					}
				} else if (negoStep == NEGO_1) {
					// Opens the negotiation; the branch for `negoStep` 2 then polls
					// `NegociateDeduct.result` on each frame until it reads victory or game over.
					NegociateDeduct.Show(NegociateDeduct.Text.ID_C06_N01_S01, Actor.Secondary.Ch6_Shopkeeper, Globals.player, null, NegociateDeduct.Text.NONE);
					//---
					negoStep++;
				}
				break;
			}
		case WLK_STEP_02: {
				// `trvlStep` 0 waits for `Active` to disable the shopkeeper area at step 2, then
				// sets the travelogue target; `trvlStep` 1 completes the objective when
				// `travelogue.result` is true and otherwise ends the game.
				if (trvlStep == TRVL_2) {
					Narration.Show(Narration.Text.ID_CHAP6_BLAKESEARCH, string.Empty);
					//--- area
					room.EnableArea("SalesRegister");
					room.EnableHotSpot("Shopkeeper");
					//---
					step++;
				} else if (trvlStep == TRVL_1) {
					if (travelogue.result) {
						//--- help
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_04);
						//---
						travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_01);
						//---
						trvlStep++;
					} else {
						GameOver();
					}
				} else {
					//--- target search
					if (!room.Get("Shopkeeper").area) {
						travelogue.SetTarget(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE_02);
						trvlStep = TRVL_1;
					}
				}
				break;
			}
		case WLK_STEP_03: {
				// `Active` disables this area when the sales register is clicked at step 3.
				if (!room.Get("SalesRegister").area) {
					//---
					travelogue.AddInformation(Information.ID_INFO_SALESREGISTER);
					//---
					travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_02);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
					//--- area
					room.EnableArea("Fountain");
					//---
					step++;
				}
				break;
			}
		case WLK_STEP_04: {
				// The fountain is clicked once here and then re-enabled at step 5, so that the pen
				// and paper can be used on it at step 6.
				if (!room.Get("Fountain").area) {
					//--- room
					room.EnableArea("PenPaper");
					//---
					step++;
				}
				break;
			}
		case WLK_STEP_05: {
				// `Active` hides the layer and adds this item when PenPaper is clicked at step 5.
				if (inventory.ContainsItem(Item.Ch6_PenPaper)) {
					//--- area
					room.EnableArea("Fountain");
					//---
					step++;
				}
				break;
			}
		case WLK_STEP_06: {
				// `Active` trades the pen and paper for the alphabet when it is used on the
				// fountain.
				if (inventory.ContainsItem(Item.Ch6_CuneiformAlphabet)) {
					//---
					travelogue.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_TRANSLATION);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					//--- enable hot hots
					room.EnableArea("SalesRegister");
					//---
					step++;
				}
				break;
			}
		case WLK_STEP_07: {
				// `Active` fades the room out when the alphabet is used on the register. When the
				// room is invisible, the translation screen opens the first time. On success the
				// room fades back in, the tutorial is shown and the objective is completed, and
				// the next frame advances. Leaving the translation while the room is invisible and
				// `success` is false loads the menu. The completion check comes first so the
				// tutorial is not shown again.
				if (travelogue.IsCompletedObjective(6, Objective.ID_OBJECTIVE_CHAP06_02)) {
					//---
					travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_03);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
					//--- enable hot hots
					room.EnableArea("TableLeg");
					//---
					step++;
				} else if (translation.success == true && room.isVisible) {
					//--- help
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_09);
					//---
					travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_02);
				} else if (translation.success == true) {
					room.FadeIn();
				} else if (!room.isVisible) {
					//---
					if (firstTranslate) {
						firstTranslate = false;
						translation.Show();
					} else {
						Application.LoadLevel("MenuScene");
					}
				}
				break;
			}
			case WLK_STEP_08: {
				// The small key from the table leg completes objective 03, and the following frame
				// adds objective 04 and enables the drawer.
				if (travelogue.IsCompletedObjective(6, Objective.ID_OBJECTIVE_CHAP06_03)) {
					//---
					travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_04);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
					//--- enable hot hots
					room.EnableArea("Drawer");
					//---
					step++;
				} else if (inventory.ContainsItem(Item.Ch6_SmallKey)) {
					//--- help
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_10);
					//---
					travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_03);
				}
				break;
			}
		case WLK_STEP_09: {
				// Walks backwards through the drawer sequence. While the key is still held nothing
				// happens. Once `Active` has used the key on the drawer, the opened drawer is
				// shown, then the list is added, then the travelogue is updated and the objective
				// completed, and last the tutorial is shown and the step advanced.
				if (travelogue.IsCompletedObjective(6, Objective.ID_OBJECTIVE_CHAP06_04)) {
					//--- help
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_11);
					//---
					step++;
				} else if (inventory.ContainsItem(Item.Ch6_PazuzuBrothersList)) {
					//--- travlogue
					travelogue.AddInformation(Information.ID_INFO_PAZUZULIST);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					//---
					travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_04);
					//---
					Delay(0.5f);
				} else if (room.Get("OpenedDrawer").visible) {
					//---
					inventory.AddItem(Item.Ch6_PazuzuBrothersList);
				} else if (!inventory.ContainsItem(Item.Ch6_SmallKey)) {
					//---
					room.Show("OpenedDrawer", true);
				}
				break;
			}
		case WLK_STEP_10: {
				//---
				room.FadeOut();
				SystHotSpot.Clear();
				//---
				step++;
				break;
			}
		default: {
				// Reached on the update after step 10, once `step` has gone past every numbered
				// case.
				Globals.nextScene = "PlayScene.room.6-2.morenosLab";
				Application.LoadLevel("LoadScene");
				break;
			}
		}
	}

	//--------------------------------------------------
	public override void Active(RoomLoader.Layer layer) {

		//--- exit 
		if (layer == null) {
			// A null layer means the click hit no layer: any held item is dropped and the hotspot
			// panel is hidden.
			if (inventory.IsPickUp()) inventory.ReleasePick();
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
			return;
		}

		//--------------------------------------------------
		if (layer.hotSpot == true) {

			//--- close pick
			if (inventory.IsPickUp()) {
				// While an item is held, a click on a hotspot only drops it and does not open the
				// examine panel.
				inventory.ReleasePick();
			} else {
				//---
				SystHotSpot.Type type = SystHotSpot.Type.NONE;
				
				// Paired layers share one hotspot type; a name not listed leaves the type as NONE.
				if (layer.name.Equals("Spices01") ||
					layer.name.Equals("Spices02")) type = SystHotSpot.Type.ID_HOTSPOT_SPICES;
				else if (layer.name.Equals("ArtsAndCrafts_01_01") ||
						 layer.name.Equals("ArtsAndCrafts_01_02")) type = SystHotSpot.Type.ID_HOTSPOT_ARTSANDCRAFTS_01;
				else if (layer.name.Equals("ArtsAndCrafts_02_01") ||
						 layer.name.Equals("ArtsAndCrafts_02_02")) type = SystHotSpot.Type.ID_HOTSPOT_ARTSANDCRAFTS_02;
				else if (layer.name.Equals("ArtsAndCrafts_03_01") ||
						 layer.name.Equals("ArtsAndCrafts_03_02")) type = SystHotSpot.Type.ID_HOTSPOT_ARTSANDCRAFTS_03;
				else if (layer.name.Equals("ArtsAndCrafts_04_01")) type = SystHotSpot.Type.ID_HOTSPOT_ARTSANDCRAFTS_04;
				else if (layer.name.Equals("ArtsAndCrafts_05_01")) type = SystHotSpot.Type.ID_HOTSPOT_ARTSANDCRAFTS_05;
				else if (layer.name.Equals("Shopkeeper")) type = SystHotSpot.Type.ID_CHITCHAT_SHOPKEEPER;
				
				//--- look
				SystHotSpot.Show(type, layer.rect);
			}
		} else {
			// Cleared by the matching case so that a held item used on its target is not released
			// afterwards.
			bool pick = true;
			//--- chat shopkeeper
			switch (step) {
				// Each case acts only at its own step, on its own layer, and only with the
				// required pick state: an empty hand or a specific held item.
				case 1: {
					if (layer.name.Equals("Shopkeeper") && inventory.IsNotPick()) {
						//---
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_01);
						//---
						negoStep = 1;
						//--- prevent unpick
						pick = false;
					}
					break;
				}
				case 2: {
					if (layer.name.Equals("Shopkeeper") && inventory.IsNotPick()) {
						//--- area
						room.DisableArea("Shopkeeper");
						//--- help
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_03);
						//--- prevent unpick
						pick = false;
					}
					break;
				}
				case 3: {
					if (layer.name.Equals("SalesRegister") && inventory.IsNotPick()) {
						//--- area
						room.DisableArea("SalesRegister");
						//--- help
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_07);
						//--- prevent unpick
						pick = false;
					}
					break;
				}
				case 4: {
					if (layer.name.Equals("Fountain") && inventory.IsNotPick()) {
						//--- area
						room.DisableArea("Fountain");
						//--- help
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_08);
						//--- prevent unpick
						pick = false;
					}
					break;
				}
				case 5: {
					if (layer.name.Equals("PenPaper") && inventory.IsNotPick()) {
						//--- room
						room.Hide("PenPaper");
						inventory.AddItem(Item.Ch6_PenPaper);
						//--- prevent unpick
						pick = false;
					}
					break;
				}
			case 6: {
					// Needs the pen and paper held; it is swapped for the cuneiform alphabet,
					// which step 6 polls for.
					if (layer.name.Equals("Fountain") && inventory.IsPickUp(Item.Ch6_PenPaper)) {
						//--- item
						inventory.RemoveItem(Item.Ch6_PenPaper);
						//--- area
						room.DisableArea("Fountain");
						//--- item
						inventory.AddItem(Item.Ch6_CuneiformAlphabet);
						//--- prevent unpick
						pick = false;
					}
					break;
				}
			case 7: {
				if (layer.name.Equals("SalesRegister") && inventory.IsPickUp(Item.Ch6_CuneiformAlphabet)) {
					//--- area
					room.DisableArea("SalesRegister");
					//---
					room.FadeOut();
					SystHotSpot.Clear();
					//--- prevent unpick
					pick = false;
				}
				break;
			}
			case 8: {
				if (layer.name.Equals("TableLeg") && inventory.IsNotPick()) {
					//--- area
					room.DisableArea("TableLeg");
					//--- item
					inventory.AddItem(Item.Ch6_SmallKey);
					//--- prevent unpick
					pick = false;
				}
				break;
			}
			case 9: {
				if (layer.name.Equals("Drawer") && inventory.IsPickUp(Item.Ch6_SmallKey)) {
					//--- item
					inventory.RemoveItem(Item.Ch6_SmallKey);
					//--- area
					room.DisableArea("Drawer");
					//---
					Sound.StartSFX("unlock");
					// Step 9 then notices the key is gone and shows the opened drawer.
					Delay(0.5f);
					//--- prevent unpick
					pick = false;
				}
				break;
				}
			}
			
			//-------------------------------------------------- release pick
			if (pick == true && inventory.IsPickUp()) {
				// Any other click on an area drops the held item.
				inventory.ReleasePick();
			}
			//--------------------------------------------------
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
		}
	}

	//--------------------------------------------------
	protected override bool IsBusy() {
		// Reports this room as busy while the translation screen is visible.
		return translation.isVisible;
	}

	//--------------------------------------------------
	protected override RoomName.Room GetCurrentRoom() {
		return RoomName.Room.PortSaidShop;
	}

	//--------------------------------------------------
	protected override string GetSaveString() {
		// Four characters: translation success, `negoStep`, `trvlStep`, and `firstTranslate`. Both
		// counters stay within one digit (at most 3 and 2). For example, after the negotiation and
		// the travelogue, with the translation not yet succeeded and already opened once, the
		// string is "0320".
		string save = string.Empty;

		save += (translation.success) ? "1" : "0";

		//--- 4 negotiate steps
		save += negoStep;
		//--- 3 travelogue steps
		save += trvlStep;

		save += (firstTranslate) ? "1" : "0";
		
		return save;
	}

	//--------------------------------------------------
	protected override void SetSaveString(string save) {
		// Expects at least four characters in `GetSaveString` order; the digits are recovered by
		// subtracting '0', so '3' gives 3.
		translation.success = (save[0]=='0') ? false : true;

		//--- 4 negotiate steps
		negoStep = save[1] - '0';
		//--- 3 travelogue steps
		trvlStep = save[2] - '0';

		// Queues the same two ambient tracks that step 0 starts.
		firstTranslate = (save[3]=='0') ? false : true;

		//---
		queueBGM = new string[] { "marketplace_portSaid",
								  "gerbe_d_eau" };
	}
}
