/*
 * Runs the museum room as a fixed sequence of puzzle stages held in the inherited step counter.
 * Start either hands off to the saved-progress loader or lays out the room, inventory and
 * travelogue for a fresh run. Each UpdateStep call sets the cursor for the hovered layer, then
 * checks the current step's condition and advances when it is met. Active handles clicks and,
 * gated by the same step, performs the action whose result UpdateStep then detects. The
 * translation panel, three flags and the save string let the ending in step 13 survive a reload.
 */
using UnityEngine;

public class WalkThrough_1_1 : WalkThrough
{
	public Translation translation;
	/// <summary>
	/// Raised by step 13 of UpdateStep, one stage per call, before the closing dialog is shown. It
	/// is saved as a single digit.
	/// </summary>
	private int firstEndStep; // 0=not yet, 1=now, 2=ok
	/// <summary>
	/// Cleared once the use-object tutorial appears, so step 1 shows it only once and then moves on
	/// to the travelogue update.
	/// </summary>
	private bool firstTutoUseObj = true;
	/// <summary>
	/// Lets step 13 open the translation panel once. If the room is dark again without a success, a
	/// second pass loads the menu scene instead.
	/// </summary>
	private bool firstTranslate = true;
	
	void Start()
	{
		// The pending load flag is cleared here so it is acted on only once. An empty room
		// property falls through to the fresh setup below.
		if (Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;
			if (Globals.profile.roomProperty.Length > 0)
			{
				StartWithLoad();
				return;
			}
		}
		
		// Fresh run: show the starting layers. Their hotspots and areas are switched on later by
		// step 0 and the steps after it.
		room.Show("OmbreLumiere", false);
		room.Show("DrawingOfPazuzu", false);
		room.Show("Showcase", false);
		room.Show("BrokenShowcase", false);
		room.Show("WingedBull", false);
		room.Show("Corridor", false);
		room.Show("HeatGrid", false);
		room.Show("Handkerchief", false);
		room.Show("Legist", false);
		room.Show("Bodies", false);
		room.Show("Stretcher", false);
		room.Show("BabylonTower", false);
		room.Show("MetalRod", false);
		room.Show("Hook", false);
		room.Show("LockedDoor", false);
		room.Show("Bg", false);
		
		// Combining stays off until the heat grid is clicked at step 9, and switching characters
		// stays off throughout.
		inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
		inventory.allowCombine = false;
		inventory.allowSwitch = false;
		inventory.Clear();
		
		travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_01);
		travelogue.AddCharacter(Character.ID_CHARACTER_FBLAKE);
		travelogue.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_LONDON);
		travelogue.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_BRITISHMUSEUM);	
		travelogue.Save();
	}
	
	public override void UpdateStep()
	{
		// Hotspot layers get examine (speak-to for Legist). Area layers get a pick, examine or
		// interact cursor by name, and Legist's area shows speak-to only once step passes 2.
		RoomLoader.Layer over = room.MouseOver();
		if (over != null)
		{
			if (over.hotSpot)
			{
				if (over.name.Equals("Legist")) CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				else CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			}
			else if (   over.name.Equals("Handkerchief") || over.name.Equals("Hook")
			         || over.name.Equals("MetalRod") || over.name.Equals("BrokenChairLeg") || over.name.Equals("DropedNote")) CursorManager.SetCursor(Globals.CURSOR_PICK);
			
			else if (   over.name.Equals("Bodies") || over.name.Equals("Showcase")) CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			
			else if (   over.name.Equals("LockedDoor") || over.name.Equals("ThirdBody")
			         || over.name.Equals("HeatGrid") || over.name.Equals("Corridor")) CursorManager.SetCursor(Globals.CURSOR_INTERACT);
			
			else if (over.name.Equals("Legist")) CursorManager.SetCursor(step>2 ? Globals.CURSOR_SPEAK_TO : Globals.CURSOR_INTERACT);
			else CursorManager.SetCursor(Globals.CURSOR_ARROW);
		}
		else CursorManager.SetCursor(Globals.CURSOR_ARROW);
		
		// Each case waits for a condition that Active, a dialog or a panel brings about, then
		// increments step. Multi-stage cases use else-if chains, so only one stage runs per call.
		switch(step)
		{
		// Runs once: starts the crowd music, shows the controls tutorial and switches on the
		// opening hotspots and pickable areas.
		case 0:
			Sound.StopBGM();
			Sound.StartBGM("crowd");
			
			DialogTuto.Show(DialogTuto.Text.ID_TUTO_BASICSCONTROLS);
			
			room.EnableHotSpot("Bodies");
			room.EnableHotSpot("Showcase");
			room.EnableHotSpot("BrokenShowcase");
			room.EnableHotSpot("BabylonTower");
			room.EnableHotSpot("WingedBull");
			room.EnableHotSpot("DrawingOfPazuzu");
			room.EnableHotSpot("LockedDoor");
			room.EnableHotSpot("Legist");
			
			room.EnableArea("Handkerchief");
			room.EnableArea("MetalRod");
			room.EnableArea("Hook");
			++step;
			break;
			
		case 1:
			// The handkerchief is picked up in Active step 1. The first call after pickup only
			// shows the tutorial. A later call records the travelogue symbol and turns Legist from
			// a hotspot into an area that accepts the item.
			if (inventory.ContainsItem(Item.Ch1_Handkerchief))
			{
				if (firstTutoUseObj)
				{
					firstTutoUseObj = false;
					DialogTuto.Show(DialogTuto.Text.ID_TUTO_USEOBJECT);
				}
				else if (!travelogue.ContainsObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_HANDKERCHIEF))
				{
					travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_HANDKERCHIEF);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					room.DisableHotSpot("Legist");
					room.EnableArea("Legist");
					++step;
				}
			}
			break;
			
		case 2:
			// Active removes the handkerchief when it is used on Legist, so its absence means the
			// hand-over happened. Bodies then becomes searchable.
			if (!inventory.ContainsItem(Item.Ch1_Handkerchief))
			{
				room.Hide("Legist", true);
				room.DisableHotSpot("Bodies");
				room.EnableArea("Bodies");
				++step;
			}
			break;
		
		case 3:
			// The closet key comes from searching Bodies in Active step 3. The locked door then
			// becomes an area that accepts items.
			if (inventory.ContainsItem(Item.Ch1_ClosetKey))
			{
				room.DisableHotSpot("LockedDoor");
				room.EnableArea("LockedDoor");
				++step;
			}
			break;
			
		case 4:
			// The key leaves the inventory when it is used on the door in Active step 4. The door
			// still needs the metal rod in step 5.
			if (!inventory.ContainsItem(Item.Ch1_ClosetKey))
			{
				++step;
			}
			break;
		
		case 5:
			// OpenDoor is shown only when the metal rod breaks the door in Active step 5. That
			// action also reveals the three layers enabled here.
			if (room.Get("OpenDoor").visible)
			{
				room.EnableArea("BrokenChairLeg");
				room.EnableArea("DropedNote");
				room.EnableArea("ThirdBody");
				++step;
			}
			break;
			
		case 6:
			// The note's symbol is added on the first call after pickup. Later calls wait until
			// the chair leg is also held and Legist has been shown by clicking ThirdBody.
			if (inventory.ContainsItem(Item.Ch1_DropedNote))
			{
				if (!travelogue.ContainsObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_DROPEDNOTE))
				{
					travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_DROPEDNOTE);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				}
				else if (inventory.ContainsItem(Item.Ch1_BrokenChairLeg) && room.Get("Legist").visible)
				{
					room.EnableArea("Legist");
					++step;
				}
			}
			break;
		
		case 7:
			// Active step 7 disables Legist's area when he is clicked. That is the signal to file
			// the report and make ThirdBody clickable again.
			if (!room.Get("Legist").area)
			{
				travelogue.AddInformation(Information.ID_INFO_LEGISTRAPPORT);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				room.EnableArea("ThirdBody");
				room.EnableHotSpot("Legist");
				++step;
			}
			break;
		
		case 8:
			// A won NegociateDeduct, started from ThirdBody in Active step 8, turns ThirdBody into
			// a hotspot. The next call sees that hotspot and advances, so the victory branch does
			// not repeat. A loss ends the game.
			if (room.Get("ThirdBody").hotSpot)
			{
				travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_01);
				travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_03);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				room.EnableArea("HeatGrid");
				++step;
			}
			else if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
			{
				room.DisableArea("ThirdBody");
				room.EnableHotSpot("ThirdBody");
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_03);
			}
			else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER) GameOver();
			break;
			
		case 9:
			// Active step 9 sets allowCombine when the heat grid is clicked, so this step waits
			// for that click.
			if (inventory.allowCombine) ++step;
			break;
		
		case 10:
			// Active has no action at step 10, so this step only waits for the boat hook to appear
			// in the inventory.
			if (inventory.ContainsItem(Item.Ch1_BoatHook)) ++step;
			break;
		
		case 11:
			// The matchbox is added when the boat hook is used on the heat grid in Active step 11.
			if (inventory.ContainsItem(Item.Ch1_RainsuitMatchbox))
			{
				travelogue.AddInformation(Information.ID_INFO_RAINSUITMATCHBOX);
				
				travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_03);
				travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_04);
				
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				
				room.EnableArea("Corridor");
				++step;
			}
			break;
		
		case 12:
			// Clicking Corridor in Active step 12 turns its area off. The first call then gives
			// the cuneiform message. A later call, seeing it held, adds the new objectives once
			// and opens the showcase.
			if (!room.Get("Corridor").area)
			{
				if (!inventory.ContainsItem(Item.Ch1_CuneiformMessage))
				{
					inventory.AddItem(Item.Ch1_CuneiformMessage, false);
				}
				else if (!travelogue.ContainsObjective(1, Objective.ID_OBJECTIVE_CHAP01_05))
				{
					travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_05);
					travelogue.AddObjective(1, Objective.ID_OBJECTIVE_BLANK);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
					
					room.DisableHotSpot("Showcase");
					room.EnableArea("Showcase");
					++step;
				}
			}
			break;
		
		case 13:
			// The checks run from the latest stage back to the earliest. Example: taking the
			// dictionary fades the room out. While it is dark and unsolved, the translation panel
			// opens once, and a success fades the room back in. Once it is visible, the dialog
			// sets firstEndStep to 1, the next call completes both objectives and sets 2, and the
			// call after that shows the closing dialog and advances.
			if (firstEndStep == 2)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_14);
				++step;
			}
			else if (firstEndStep == 1)
			{
				travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_04);
				travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_05);
				++firstEndStep;
			}
			else if (translation.success && room.isVisible)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_05);
				firstEndStep = 1;
			}
			else if (translation.success) room.FadeIn();
			else if (!room.isVisible)
			{
				if (firstTranslate)
				{
					firstTranslate = false;
					translation.Show();
				}
				else Application.LoadLevel("MenuScene");
			}
			else if (inventory.ContainsItem(Item.Ch1_CuneiformDictionary))
			{
				travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_CUNEIFORMDICTIO);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				SystHotSpot.Clear();
				room.FadeOut();
			}
			break;
			
		case 14:
			// Fades out, so the default case on the next call loads the next scene through the
			// loading scene.
			room.FadeOut();
			SystHotSpot.Clear();
			++step;
			break;
		
		default:
			Globals.nextScene = "PlayScene.room.1-2.rainsuitPub";
			Application.LoadLevel("LoadScene");
			break;
		}
	}
	
	/// <summary>
	/// Handles a click on a layer, or on nothing when layer is null. In that case any held item is
	/// dropped and the popup cleared.
	/// </summary>
	public override void Active(RoomLoader.Layer layer)
	{
		if (layer == null)
		{
			if (inventory.IsPickUp()) inventory.ReleasePick();
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
			return;
		}
		
		// Hotspots only describe: a held item is dropped instead. Otherwise the layer name picks a
		// popup type shown at the layer's rect, names not listed give NONE, and Legist's type
		// changes once step reaches 2.
		if (layer.hotSpot)
		{
			if (inventory.IsPickUp()) inventory.ReleasePick();
			else
			{
				SystHotSpot.Type type = SystHotSpot.Type.NONE;
				if (layer.name.Equals("Bodies")) type = SystHotSpot.Type.ID_HOTSPOT_BODIES;
				else if (layer.name.Equals("Showcase")) type = SystHotSpot.Type.ID_HOTSPOT_SHOWCASE;
				else if (layer.name.Equals("BrokenShowcase")) type = SystHotSpot.Type.ID_HOTSPOT_BROKENSHOWCASE;
				else if (layer.name.Equals("BabylonTower")) type = SystHotSpot.Type.ID_HOTSPOT_BABYLONTOWER;
				else if (layer.name.Equals("WingedBull")) type = SystHotSpot.Type.ID_HOTSPOT_WINGEDBULL;
				else if (layer.name.Equals("DrawingOfPazuzu")) type = SystHotSpot.Type.ID_HOTSPOT_PAZUZUSTATUE;
				else if (layer.name.Equals("LockedDoor")) type = SystHotSpot.Type.ID_HOTSPOT_LOCKEDDOOR;
				else if (layer.name.Equals("ThirdBody")) type = SystHotSpot.Type.ID_HOTSPOT_THIRDBODY;
				else if (layer.name.Equals("Legist")) type = (SystHotSpot.Type)(step<2 ? 9 : 10);
				
				SystHotSpot.Show(type, layer.rect);
			}
		}
		else
		{
			// Stays true unless an action below matches, and only then is a held item left for
			// that action to keep or consume.
			bool preventShowHotSpot = true;
			// The metal rod and hook can be taken at any step, as long as nothing is held.
			if (layer.name.Equals("MetalRod") && inventory.IsNotPick())
			{
				room.Hide("MetalRod");
				inventory.AddItem(Item.Ch1_MetalRod);
				preventShowHotSpot = false;
			}
			else if (layer.name.Equals("Hook") && inventory.IsNotPick())
			{
				room.Hide("Hook");
				inventory.AddItem(Item.Ch1_Hook);
				preventShowHotSpot = false;
			}
			else switch(step)
			{
			case 1:
				if (layer.name.Equals("Handkerchief") && inventory.IsNotPick())
				{
					room.Hide("Handkerchief");
					inventory.AddItem(Item.Ch1_Handkerchief);
					preventShowHotSpot = false;
				}
				break;
				
			case 2:
				if (layer.name.Equals("Legist") && inventory.IsPickUp(Item.Ch1_Handkerchief))
				{
					inventory.RemoveItem(Item.Ch1_Handkerchief);
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_01);
					preventShowHotSpot = false;
				}
				break;
				
			case 3:
				if (layer.name.Equals("Bodies") && inventory.IsNotPick())
				{
					room.DisableArea("Bodies");
					inventory.AddItem(Item.Ch1_ClosetKey);
					preventShowHotSpot = false;
				}
				break;
				
			case 4:
				if (layer.name.Equals("LockedDoor") && inventory.IsPickUp(Item.Ch1_ClosetKey))
				{
					Sound.StartSFX("unlock");
					inventory.RemoveItem(Item.Ch1_ClosetKey);
					travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_02);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
					preventShowHotSpot = false;
				}
				break;
				
			case 5:
				if (layer.name.Equals("LockedDoor") && inventory.IsPickUp(Item.Ch1_MetalRod))
				{
					Sound.StartSFX("break");
					inventory.RemoveItem(Item.Ch1_MetalRod);
					room.Hide("LockedDoor");
					room.Show("OpenDoor");
					room.Show("BrokenChairLeg");
					room.Show("DropedNote");
					room.Show("ThirdBody");
					travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_02);
					preventShowHotSpot = false;
				}
				break;
				
			case 6:
				if (layer.name.Equals("BrokenChairLeg") && inventory.IsNotPick())
				{
					room.Hide("BrokenChairLeg");
					inventory.AddItem(Item.Ch1_BrokenChairLeg);
					preventShowHotSpot = false;
				}
				else if (layer.name.Equals("DropedNote") && inventory.IsNotPick())
				{
					room.Hide("DropedNote");
					inventory.AddItem(Item.Ch1_DropedNote);
					preventShowHotSpot = false;
				}
				else if (layer.name.Equals("ThirdBody") && inventory.IsNotPick())
				{
					// Clicking ThirdBody brings Legist on screen and disables both areas. Step 6
					// of UpdateStep re-enables Legist once the note and chair leg are held.
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_WAIT, new Rect());
					room.Show("Legist", true);
					room.DisableArea("ThirdBody");
					room.DisableArea("Legist");
					preventShowHotSpot = false;
				}
				break;
				
			case 7:
				if (layer.name.Equals("Legist") && inventory.IsNotPick())
				{
					room.DisableArea("Legist");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_02);
					preventShowHotSpot = false;
				}
				break;
				
			case 8:
				if (layer.name.Equals("ThirdBody") && inventory.IsNotPick())
				{
					// Starts the negotiation whose result step 8 of UpdateStep reads.
					NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_N01_S01, Actor.Secondary.Ch1_Legist, Globals.player);
					preventShowHotSpot = false;
				}
				break;
				
			case 9:
				if (layer.name.Equals("HeatGrid") && inventory.IsNotPick())
				{
					DialogTuto.Show(DialogTuto.Text.ID_TUTO_COMBINEOBJECTS);
					inventory.allowCombine = true;
					preventShowHotSpot = false;
				}
				break;
				
			case 10:
				break;
				
			case 11:
				if (layer.name.Equals("HeatGrid") && inventory.IsPickUp(Item.Ch1_BoatHook))
				{
					room.DisableArea("HeatGrid");
					inventory.AddItem(Item.Ch1_RainsuitMatchbox);
					preventShowHotSpot = false;
				}
				break;
				
			case 12:
				if (layer.name.Equals("Corridor") && inventory.IsNotPick())
				{
					room.DisableArea("Corridor");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_04);
					preventShowHotSpot = false;
				}
				break;
				
			case 13:
				if (layer.name.Equals("Showcase") && inventory.IsNotPick())
				{
					room.DisableArea("Showcase");
					inventory.AddItem(Item.Ch1_CuneiformDictionary);
					preventShowHotSpot = false;
				}
				break;
			}
			
			// A click that matched nothing drops any held item. The popup is cleared in every
			// case.
			if (preventShowHotSpot) if (inventory.IsPickUp()) inventory.ReleasePick();
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
		}
	}
	
	protected override bool IsBusy() { return translation.isVisible; }
	
	protected override RoomName.Room GetCurrentRoom() { return RoomName.Room.BritishMuseum; }
	
	/// <summary>
	/// Packs the state into four characters: translation success, the two one-shot flags, then
	/// firstEndStep as a digit. Example: success, tutorial already shown, translation already
	/// opened and ending stage 2 give "1002".
	/// </summary>
	protected override string GetSaveString()
	{
		string str = string.Empty;
		str += translation.success ? "1" : "0";
		str += firstTutoUseObj ? "1" : "0";
		str += firstTranslate ? "1" : "0";
		str += firstEndStep;
		return str;
	}
	protected override void SetSaveString(string save)
	{
		// Reads the characters in the same order, so the string needs at least four. Any character
		// but '0' counts as true, and the last is turned back into a number by subtracting '0'.
		translation.success = save[0] != '0';
		firstTutoUseObj = save[1] != '0';
		firstTranslate = save[2] != '0';
		firstEndStep = save[3] - '0';
		
		// Queues the crowd track that step 0 would otherwise start.
		queueBGM = new string[] { "crowd" };
	}
}
