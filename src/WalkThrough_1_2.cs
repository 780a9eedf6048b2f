/*
 * Runs the pub room as the same kind of step sequence, with a different playable actor. Start
 * restores saved progress or lays out the room. Each UpdateStep call sets the cursor, records the
 * pistol in the travelogue when it is first held, and then checks the current step's condition.
 * Active performs the click actions, gated by step, that those conditions wait for. The
 * NegociateDeduct result, read through its type and so shared, and the minionComing flag drive two
 * steps and make up the save string.
 */
using UnityEngine;

public class WalkThrough_1_2 : WalkThrough
{
	/// <summary>
	/// Set once the Morgana dialog has been shown in step 4, so the next call starts the minion's
	/// approach. It is the first save character.
	/// </summary>
	private bool minionComing;
	
	void Start()
	{
		// The load flag is consumed once. Without a saved room property, the fresh setup below
		// runs.
		if (Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;
			if (Globals.profile.roomProperty.Length > 0)
			{
				StartWithLoad();
				return;
			}
		}
		
		room.Show("DeliveryMan", false);
		room.Show("UnloadedGun", false);
		room.Show("Towel", false);
		room.Show("HiddenDoor", false);
		room.Show("Bar", false);
		room.Show("Tap1", false);
		room.Show("Tap2", false);
		room.Show("Tap3", false);
		room.Show("Tap4", false);
		room.Show("BindedMorgana", false);
		room.Show("Bg", false);
		
		// Combining is allowed from the start here, while switching characters stays off.
		inventory.SetCurrentPlayer(Actor.Main.PhilipMortimer);
		inventory.allowCombine = true;
		inventory.allowSwitch = false;
		inventory.Clear();
		
		travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_06);
		travelogue.AddCharacter(Character.ID_CHARACTER_PMORTIMER);
		travelogue.AddCharacter(Character.ID_CHARACTER_MMORGANI);
		travelogue.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_RAINSUITPUB);		
		travelogue.Save();
	}
	
	public override void UpdateStep()
	{
		// Hotspots always get the examine cursor. Areas get pick, interact or speak-to by name.
		RoomLoader.Layer over = room.MouseOver();
		if (over != null)
		{
			if (over.hotSpot) CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			else if (over.name.Equals("UnloadedGun") || over.name.Equals("Towel")) CursorManager.SetCursor(Globals.CURSOR_PICK);
			else if (   over.name.Equals("HiddenDoor") || over.name.Equals("Tap1") || over.name.Equals("Tap2")
			         || over.name.Equals("Tap3") || over.name.Equals("Tap4") || over.name.Equals("BindedMorgana")
			         || over.name.Equals("Bar") || over.name.Equals("Minion") || over.name.Equals("MinionDown")
			         ) CursorManager.SetCursor(Globals.CURSOR_INTERACT);
			else if (over.name.Equals("DeliveryMan")) CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
			else CursorManager.SetCursor(Globals.CURSOR_ARROW);
		}
		else CursorManager.SetCursor(Globals.CURSOR_ARROW);
		
		// Runs before the step logic and returns. The call that first sees the pistol only records
		// it, and step checks resume on the next call.
		if (inventory.ContainsItem(Item.Ch1_UnloadedGun) && !travelogue.ContainsObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_PISTOL))
		{
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_PISTOL);
			SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
			return;
		}
		
		switch(step)
		{
		// Runs once: starts the pub music and makes the delivery man clickable for the negotiation
		// in Active step 1.
		case 0:
			Sound.StopBGM();
			Sound.StartBGM("rainsuit");
			
			room.EnableArea("DeliveryMan");
			++step;
			break;
		
		case 1:
			// A won negotiation plays out over three calls. The first disables the delivery man's
			// area and shows the dialog. The second hides him and completes the objective. The
			// third opens the gun, towel, hidden door, bar and taps and advances. A loss ends the
			// game.
			if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
			{
				if (room.Get("DeliveryMan").area)
				{
					room.DisableArea("DeliveryMan");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_06);
				}
				else if (room.Get("DeliveryMan").visible)
				{
					room.Hide("DeliveryMan", true);
					travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_06);
				}
				else
				{
					room.EnableArea("UnloadedGun");
					room.EnableArea("Towel");
					room.EnableArea("HiddenDoor");
					room.EnableHotSpot("Bar");
					room.EnableHotSpot("Tap1");
					room.EnableHotSpot("Tap2");
					room.EnableHotSpot("Tap3");
					room.EnableHotSpot("Tap4");
					++step;
				}
			}
			else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER) GameOver();
			break;
		
		case 2:
			// Objective 07 is added by clicking the hidden door in Active step 2. The taps then
			// turn from hotspots into clickable areas.
			if (travelogue.ContainsObjective(1, Objective.ID_OBJECTIVE_CHAP01_07))
			{
				room.DisableHotSpot("Tap1");
				room.DisableHotSpot("Tap2");
				room.DisableHotSpot("Tap3");
				room.DisableHotSpot("Tap4");
				room.EnableArea("Tap1");
				room.EnableArea("Tap2");
				room.EnableArea("Tap3");
				room.EnableArea("Tap4");
				++step;
			}
			break;
			
		case 3:
			// Only clicking Tap3 in Active step 3 completes this objective. The other taps show
			// the nothing popup.
			if (travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_07))
			{
				room.Hide("Tap1");
				room.Hide("Tap2");
				room.Hide("Tap3");
				room.Hide("Tap4");
				room.EnableArea("BindedMorgana");
				++step;
			}
			break;
			
		case 4:
			// Morgana appears when she is freed in Active step 4. The dialog is shown on that
			// call, and the footsteps, objective, timer and bar area follow on the next.
			if (minionComing)
			{
				Sound.StartSFX("footstep");
				travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_08);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				StartTimer(75); //1min 15s
				
				room.DisableHotSpot("Bar");
				room.EnableArea("Bar");
				++step;
			}
			else if (room.Get("Morgana").visible)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_07);
				minionComing = true;
			}
			break;
		
		case 5:
			// Minion is shown by clicking the bar in Active step 5.
			if (room.Get("Minion").visible)
			{
				room.EnableArea("Minion");
				++step;
			}
			break;
		
		case 6:
			// The gun is off screen and out of the inventory only after it was picked up and then
			// used on the minion in Active step 6.
			if (!room.Get("UnloadedGun").visible && !inventory.ContainsItem(Item.Ch1_UnloadedGun))
			{
				room.Hide("Minion", true);
				room.Show("MinionDown", true);
				room.EnableArea("MinionDown");
				++step;
			}
			break;
		
		case 7:
			// Using the towel on the downed minion in Active step 7 shows TowelHandcuffs and stops
			// the timer. The branches then run on successive calls: complete objective 08 and
			// delay, show Morgana, then add objective 09 and advance.
			if (room.Get("Morgana").visible)
			{
				travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_09);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				++step;
			}
			else if (travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_08))
			{
				room.Show("Morgana", true);
			}
			else if (room.Get("TowelHandcuffs").visible)
			{
				travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_08);
				Delay(0.5f);
			}
			break;
			
		case 8:
			// Taking the ticket plan from the downed minion in Active step 8 records it and
			// completes 09. The next call shows the closing dialog.
			if (travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_09))
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_09);
				++step;
			}
			else if (inventory.ContainsItem(Item.Ch1_TicketPlan))
			{
				travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_IRAKTICKET);
				travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_09);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
			}
			break;
			
		case 9:
			// Fades out, so the default case on the next call loads the next scene through the
			// loading scene.
			room.FadeOut();
			SystHotSpot.Clear();
			++step;
			break;
			
		default:
			Globals.nextScene = "PlayScene.room.1-3.britishMuseum";
			Application.LoadLevel("LoadScene");
			break;
		}
	}
	
	public override void Active(RoomLoader.Layer layer)
	{
		// Clicking nothing drops a held item. With empty hands, the reply depends on the step.
		if (layer == null)
		{
			if (inventory.IsPickUp())
			{
				inventory.ReleasePick();
				SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
			}
			else switch(step)
			{
			case 1: SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NO, new Rect()); break;
			case 2: SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NOTHING, new Rect()); break;
			
			default: SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect()); break;
			}
			return;
		}
		
		// Hotspots only describe the bar and taps, and a held item is dropped instead.
		if (layer.hotSpot)
		{
			if (inventory.IsPickUp()) inventory.ReleasePick();
			else
			{
				SystHotSpot.Type type = SystHotSpot.Type.NONE;
				if (layer.name.Equals("Bar")) type = SystHotSpot.Type.ID_HOTSPOT_BAR;
				else if (layer.name.Equals("Tap1")) type = SystHotSpot.Type.ID_HOTSPOT_TAP1;
				else if (layer.name.Equals("Tap2")) type = SystHotSpot.Type.ID_HOTSPOT_TAP2;
				else if (layer.name.Equals("Tap3")) type = SystHotSpot.Type.ID_HOTSPOT_TAP3;
				else if (layer.name.Equals("Tap4")) type = SystHotSpot.Type.ID_HOTSPOT_TAP4;
				
				SystHotSpot.Show(type, layer.rect);
			}
		}
		else
		{
			bool preventShowHotSpot = true;
			// The gun and towel can be picked up at any step, as long as nothing is held.
			if (layer.name.Equals("UnloadedGun") && inventory.IsNotPick())
			{
				room.Hide("UnloadedGun");
				inventory.AddItem(Item.Ch1_UnloadedGun);
				preventShowHotSpot = false;
			}
			else if (layer.name.Equals("Towel") && inventory.IsNotPick())
			{
				room.Hide("Towel");
				inventory.AddItem(Item.Ch1_Towel);
				preventShowHotSpot = false;
			}
			else switch(step)
			{
			// Step-gated actions, each producing what the matching UpdateStep case waits for.
			case 1:
				if (layer.name.Equals("DeliveryMan") && inventory.IsNotPick())
				{
					NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_N03_S01, Actor.Secondary.Ch1_DeliveryMan, Globals.player);
					preventShowHotSpot = false;
				}
				break;
		
			case 2:
				if (layer.name.Equals("HiddenDoor") && inventory.IsNotPick())
				{
					room.DisableArea("HiddenDoor");
					Sound.StartSFX("hollow");
					travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_07);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
					preventShowHotSpot = false;
				}
				break;
				
			case 3:
				if (layer.name.Equals("Tap3") && inventory.IsNotPick())
				{
					room.Hide("HiddenDoor", true);
					travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_07);
					preventShowHotSpot = false;
				}
				else if (layer.name.Equals("Tap1") || layer.name.Equals("Tap2") || layer.name.Equals("Tap4"))
				{
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NOTHING, new Rect());
					preventShowHotSpot = false;
				}
				break;
				
			case 4:
				if (layer.name.Equals("BindedMorgana") && inventory.IsNotPick())
				{
					room.Hide("BindedMorgana", true);
					room.Show("Morgana", true);
					preventShowHotSpot = false;
				}
				break;
			
			case 5:
				if (layer.name.Equals("Bar") && inventory.IsNotPick())
				{
					// Hides the bar and swaps Morgana for the minion, whose visibility step 5 of
					// UpdateStep detects.
					room.Hide("Bar");
					room.Hide("Morgana", true);
					room.Show("Minion", true);
					preventShowHotSpot = false;
				}
				break;
			
			case 6:
				if (layer.name.Equals("Minion") && inventory.IsPickUp(Item.Ch1_UnloadedGun))
				{
					inventory.RemoveItem(Item.Ch1_UnloadedGun);
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_08);
					preventShowHotSpot = false;
				}
				break;
				
			case 7:
				if (layer.name.Equals("MinionDown") && inventory.IsPickUp(Item.Ch1_Towel))
				{
					inventory.RemoveItem(Item.Ch1_Towel);
					// Stops the countdown started in step 4 of UpdateStep.
					StopTimer();
					room.Show("TowelHandcuffs");
					preventShowHotSpot = false;
				}
				break;
				
			case 8:
				if (layer.name.Equals("MinionDown") && inventory.IsNotPick())
				{
					room.DisableArea("MinionDown");
					inventory.AddItem(Item.Ch1_TicketPlan);
					preventShowHotSpot = false;
				}
				break;
			}
			
			// A click that matched nothing drops any held item. The popup is cleared regardless.
			if (preventShowHotSpot) if (inventory.IsPickUp()) inventory.ReleasePick();
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
		}
	}
	
	protected override bool IsBusy() { return false; }
	
	protected override RoomName.Room GetCurrentRoom() { return RoomName.Room.Rainsuit; }
	
	/// <summary>
	/// Two characters: minionComing, then the negotiation result as 0 for NONE, 1 for victory and 2
	/// for anything else. Example: a minion already coming after a won negotiation gives "11".
	/// </summary>
	protected override string GetSaveString()
	{
		string str = string.Empty;
		str += minionComing ? "1" : "0";
		str += NegociateDeduct.result == NegociateDeduct.Text.NONE ? "0" : NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY ? "1" : "2";
		return str;
	}
	
	protected override void SetSaveString(string save)
	{
		minionComing = save[0] != '0';
		// Any second character other than '0' or '1' reads back as game over. The result is
		// written to NegociateDeduct itself, not to this room.
		NegociateDeduct.result = save[1] == '0' ? NegociateDeduct.Text.NONE : save[1] == '1' ? NegociateDeduct.Text.ID_VICTORY : NegociateDeduct.Text.ID_GAME_OVER;
		
		// Queues the pub track that step 0 would otherwise start.
		queueBGM = new string[] { "rainsuit" };
	}
}
