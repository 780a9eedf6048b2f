/*
 * Runs the office room as a numbered step machine. UpdateStep runs each tick to set the cursor and
 * advance `step`, while Active handles clicks on layers and adds picked items to the inventory.
 * The two communicate only through room layer state, inventory contents and travelogue objectives.
 * The old lighter exists as two GameItem objects, a Blank and an OldLighter, and UpdateStep swaps
 * between them when the current player changes. GetSaveString and SetSaveString store which of
 * those objects exist and the last player, so a reload can rebuild them.
 */
using UnityEngine;

public class WalkThrough_4_2 : WalkThrough
{
	/// <summary>
	/// Player seen on the previous tick; a mismatch with Globals.player triggers the item swap at
	/// the top of UpdateStep.
	/// </summary>
	private Actor.Main		lastPlayer;
	/// <summary>
	/// Blank item captured when the lighter is picked up and then removed from the inventory, so it
	/// lives only here; passed to SwitchItem as Francis Blake's variant and stays null until the
	/// pickup.
	/// </summary>
	private GameItem		itemBlake;
	/// <summary>
	/// OldLighter item captured in step 2 of UpdateStep as the last inventory entry; passed to
	/// SwitchItem as the other player's variant.
	/// </summary>
	private GameItem		itemMortimer;

	public WalkThrough_4_2()
	{
	}
	
	private void Start ()
	{
		// A saved room state replaces the fresh setup below; the flag is cleared first so it is
		// consumed only once.
		if (Globals.profile.loadProgress == true)
		{
			Globals.profile.loadProgress = false;
			if (Globals.profile.roomProperty.Length > 0)
			{		
				StartWithLoad();
				return;
			}		
		}		
		
		// init
		room.Show("Garbage_01_01", false);
		room.Show("Garbage_01_02", false);
		room.Show("Garbage_01_03", false);
		room.Show("Garbage_01_04", false);
		room.Show("ClosedDrawer", false);
		room.Show("LetterOpener", false);
		room.Show("OilBottle", false);
		room.Show("OldLighter", false);
		room.Show("Garbage_02_01", false);
		room.Show("Garbage_02_02", false);
		room.Show("Garbage_02_03", false);
		room.Show("Garbage_02_04", false);
		room.Show("Garbage_02_05", false);
		room.Show("Garbage_02_06", false);
		room.Show("MesoBook", false);
		room.Show("ExitDoor", false);
		room.Show("Bg", false);
		
		
		inventory.SetCurrentPlayer(Globals.player);
		lastPlayer = Globals.player;
		
		inventory.allowCombine = true;
		inventory.allowSwitch = true;
		
		// Clear runs after SetCurrentPlayer, so the room starts with nothing carried and items
		// come only from the pickups in step 2.
		inventory.Clear();
		
		travelogue.Save();
	}

	public override void UpdateStep ()
	{
		RoomLoader.Layer	     area;
		
		// Switch Item because this is the same type of object
		if (lastPlayer != Globals.player)
		{
			lastPlayer = Globals.player;
			
			// The item of the player being left goes first and the new player's item second.
			if (lastPlayer == Actor.Main.FrancisBlake)
				inventory.SwitchItem(itemMortimer, itemBlake);
			else
				inventory.SwitchItem(itemBlake, itemMortimer);
		}
		
		// Hot spots are tested before the name checks, so a layer that is currently a hot spot
		// shows the examine cursor even if its name is also in a pickup list.
		area = room.MouseOver();
		if (area != null)
		{
			if (area.hotSpot == true)
			{
				CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			}
			else if (	area.name.Equals("ObservatoryKey") ||
						area.name.Equals("LetterOpener") ||
						area.name.Equals("OilBottle") ||
						area.name.Equals("OldLighter")
					)
			{
				CursorManager.SetCursor(Globals.CURSOR_PICK);
			}
			else if (	area.name.Equals("ClosedDrawer")	)
			{
				CursorManager.SetCursor(Globals.CURSOR_INTERACT);
			}
			else if (	area.name.Equals("ExitDoor")	)
			{
				CursorManager.SetCursor(Globals.CURSOR_GOTO_UP);
			}
			else
			{
				CursorManager.SetCursor(Globals.CURSOR_ARROW);
			}
		}
		else
		{
			CursorManager.SetCursor(Globals.CURSOR_ARROW);
		}
		
		switch (step)
		{
		// Start
		case 0		:
			// Runs once: it starts the music and enables every info hot spot, including ExitDoor,
			// which stays a hot spot until step 2 turns it into a clickable area.
			Sound.StopBGM();
			Sound.StartBGM("jerusalemBiblicSchool");
			
			
			room.EnableHotSpot("ExitDoor");
			room.EnableHotSpot("Garbage_01_01");
			room.EnableHotSpot("Garbage_01_02");
			room.EnableHotSpot("Garbage_01_03");
			room.EnableHotSpot("Garbage_01_04");
			
			room.EnableHotSpot("Garbage_02_01");
			room.EnableHotSpot("Garbage_02_02");
			room.EnableHotSpot("Garbage_02_03");
			room.EnableHotSpot("Garbage_02_04");
			room.EnableHotSpot("Garbage_02_05");
			room.EnableHotSpot("Garbage_02_06");			
			
			step++;
			break;
		case 1		:
			// NegociateDeduct.result is polled every tick; until it reports victory or game over,
			// the deduction screen is requested again, so this step loops.
			if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_02);
				room.EnableArea("LetterOpener");
				room.EnableArea("OilBottle");
				room.EnableArea("ClosedDrawer");
				step++;
			}
			else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
			{
				GameOver();
			}
			else
			{
				NegociateDeduct.Show(	NegociateDeduct.Text.ID_C04_D01_S01,
										Actor.Secondary.Max,
										Globals.player,
										null,
										NegociateDeduct.Text.NONE	);
			}	
			break;
		// Search the office for the key
		case 2		:
			// While the lighter is on screen, it is a pickup area only for Mortimer and an info
			// hot spot for Blake; this is re-evaluated each tick, so a player switch takes effect
			// at once.
			if (room.Get("OldLighter").visible == true)
			{
				if (Globals.player == Actor.Main.FrancisBlake)
				{
					room.DisableArea("OldLighter");
					room.EnableHotSpot("OldLighter");
				}
				else
				{
					room.DisableHotSpot("OldLighter");
					room.EnableArea("OldLighter");
				}
			}
			
			// Each symbol is guarded by ContainsObjectSymbol, so it is added and announced only
			// once.
			if (inventory.ContainsItem(Item.Ch4_LetterOpener) == true &&
				travelogue.ContainsObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_LETTEROPENER) == false)
			{
				travelogue.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_LETTEROPENER);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
			}
			
			if (inventory.ContainsItem(Item.Ch4_OldLighter) == true &&
				travelogue.ContainsObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_OLDLIGHTER) == false)
			{
				travelogue.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_OLDLIGHTER);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				
				// Relies on Active having appended the OldLighter as the last item, after removing
				// the Blank.
				itemMortimer = inventory.GetItem(inventory.CountItem()-1);
			}

			// Either lighter variant satisfies the check, because the player swap can leave either
			// one in the inventory.
			if (inventory.ContainsItem(Item.Ch4_ObservatoryKey) == true &&
				inventory.ContainsItem(Item.Ch4_LetterOpener) == true &&
				inventory.ContainsItem(Item.Ch4_OilBottle) == true &&
				(	inventory.ContainsItem(Item.Ch4_OldLighter) == true ||
					inventory.ContainsItem(Item.Blank) == true))
			{
				room.DisableHotSpot("ExitDoor");
				room.EnableArea("ExitDoor");
				
				step++;
			}
			break;
		// Find the way out and unlock door
		case 3		:
			// The objective is completed by Active when the exit door is clicked during step 3.
			if (travelogue.IsCompletedObjective(4, Objective.ID_OBJECTIVE_CHAP04_01) == true)
			{
				step++;
			}
			break;
		// End
		case 4		:
			// Step 4 starts the fade; the following tick reaches default, which sets the next room
			// and loads the loading scene.
			room.FadeOut();
			SystHotSpot.Clear();
			step++;
			break;
		default		:
			Globals.nextScene = "PlayScene.room.4-3.biblicalSchoolYard";
			Application.LoadLevel("LoadScene");
			break;
		}		
	}

	/// <summary>
	/// Null means a click on empty space, a hot-spot layer shows its info popup, and any other
	/// layer is handled by the current step; resetPickup stays true when nothing matched, so a held
	/// item is dropped.
	/// </summary>
	public override void Active (RoomLoader.Layer layer)
	{
		bool			resetPickup;	
		
		
		if (layer == null)
		{
			if (inventory.IsPickUp() == true)
				inventory.ReleasePick();
				
			// Hide hot spot system info
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
		}
		else if (layer.hotSpot == true)
		{			
			// Clicking a hot spot while holding an item only drops the item and shows no info.
			if (inventory.IsPickUp() == true)
				inventory.ReleasePick();
			else
			{
				SystHotSpot.Type		type;
				
				type = SystHotSpot.Type.NONE;
					
				if (layer.name.Equals("Garbage_01_01") == true ||
					layer.name.Equals("Garbage_01_02") == true ||
					layer.name.Equals("Garbage_01_03") == true ||
					layer.name.Equals("Garbage_01_04") == true	)
				{
					type = SystHotSpot.Type.ID_HOTSPOT_GARBAGE_01;
				}
				else if (layer.name.Equals("Garbage_02_01") == true ||
					layer.name.Equals("Garbage_02_02") == true ||
					layer.name.Equals("Garbage_02_03") == true ||
					layer.name.Equals("Garbage_02_04") == true ||
					layer.name.Equals("Garbage_02_05") == true ||
					layer.name.Equals("Garbage_02_06") == true	)
				{
					type = SystHotSpot.Type.ID_HOTSPOT_GARBAGE_02;
				}
				else if (layer.name.Equals("OldLighter") == true)
				{
					type = SystHotSpot.Type.ID_HOTSPOT_OLDLIGHTER;
				}
				else if (layer.name.Equals("ExitDoor") == true)
				{
					type = SystHotSpot.Type.ID_HOTSPOT_EXITDOOR;
				}
				
				SystHotSpot.Show(type, layer.rect);
			}
		}
		else
		{
			resetPickup = true;
			switch (step)
			{
			// Start
			case 1		:
				break;
			// Search the office for the key	
			case 2		:
				// Every action here needs an empty hand (IsNotPick); a click while holding an item
				// falls through and releases it below.
				if (layer.name.Equals("ClosedDrawer") == true &&
					inventory.IsNotPick())
				{
					// Opening the drawer is the only way the observatory key is shown and made
					// clickable.
					room.Hide("ClosedDrawer", true);
					room.Show("OpenedDrawer", true);
					Sound.StartSFX("picking_sliding");
					
					room.Show("ObservatoryKey", true);
					room.EnableArea("ObservatoryKey");
					
					resetPickup = false;
				}
				else if (layer.name.Equals("ObservatoryKey") == true &&
					inventory.IsNotPick())
				{
					room.Hide("ObservatoryKey", false);
					inventory.AddItem(Item.Ch4_ObservatoryKey, false);
					resetPickup = false;
				}
				else if (layer.name.Equals("LetterOpener") == true &&
					inventory.IsNotPick())
				{
					room.Hide("LetterOpener", false);
					inventory.AddItem(Item.Ch4_LetterOpener, false);
					resetPickup = false;
				}
				else if (layer.name.Equals("OilBottle") == true &&
					inventory.IsNotPick())
				{
					room.Hide("OilBottle", false);
					inventory.AddItem(Item.Ch4_OilBottle, false);
					resetPickup = false;
				}
				else if (layer.name.Equals("OldLighter") == true &&
					inventory.IsNotPick())
				{
					room.Hide("OldLighter", false);
					// The Blank is added, taken from the last slot as Blake's variant, and removed
					// so it exists only in itemBlake; the OldLighter is then added last, which is
					// where UpdateStep expects to find it.
					inventory.AddItem(Item.Blank, true);
					itemBlake = inventory.GetItem(inventory.CountItem()-1);
					inventory.RemoveItem(Item.Blank);
					inventory.AddItem(Item.Ch4_OldLighter, false);
					resetPickup = false;
				}
				break;	
			// Find the way out and unlock door
			case 3		:
				if (layer.name.Equals("ExitDoor") == true &&
					inventory.IsNotPick())
				{
					// Disabling the door area means the objective can be completed only once.
					room.DisableArea("ExitDoor");
					travelogue.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_01);
					Sound.StartSFX("woodOpened");
					resetPickup = false;
				}
				break;
			}
			
			if (resetPickup == true && inventory.IsPickUp() == true)
				inventory.ReleasePick();
				
			// Hide hot spot system info
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
		}
	}
	
	protected override bool IsBusy ()
	{
		// This room has no overlay screens, so it never reports busy.
		return false;
	}
	
	protected override RoomName.Room GetCurrentRoom ()
	{
		return RoomName.Room.FatherHenrisOffice;
	}
	
	protected override string GetSaveString()
	{
		string		save;
		
		// Format is one flag for itemBlake, one flag for itemMortimer, then the player enum in
		// decimal; with both items captured, the string starts with "11".
		save = string.Empty;
		
		save += (itemBlake == null) ? "0" : "1";
		save += (itemMortimer == null) ? "0" : "1";
		save += (int)lastPlayer;
		
		return save;
	}
	
	protected override void SetSaveString (string save)
	{
		int			count;
		int			i;
		
		count = inventory.CountItem();
		
		// A set flag first searches the inventory; a missing item is rebuilt by adding it, taking
		// index count (the slot appended after the count existing items) and removing it again so
		// only the field holds it.
		if (save[0] != '0')
		{
			for (i = 0; i < count; i++)
			{
				if (inventory.GetItem(i).type == Item.Blank)
					itemBlake = inventory.GetItem(i);
			}
			if (itemBlake == null)
			{
				inventory.AddItem(Item.Blank, true);
				itemBlake = inventory.GetItem(count);
				inventory.RemoveItem(Item.Blank);
			}
		}
		if (save[1] != '0')
		{
			for (i = 0; i < count; i++)
			{
				if (inventory.GetItem(i).type == Item.Ch4_OldLighter)
					itemMortimer = inventory.GetItem(i);
			}
			if (itemMortimer == null)
			{
				inventory.AddItem(Item.Ch4_OldLighter, true);
				itemMortimer = inventory.GetItem(count);
				inventory.RemoveItem(Item.Ch4_OldLighter);
			}
		}
		
		// Reads a single character, so the player enum value must be one digit, matching what
		// GetSaveString wrote.
		lastPlayer = (Actor.Main)(save[2] - '0');
		if (lastPlayer == Actor.Main.FrancisBlake)
			inventory.SwitchItem(itemMortimer, itemBlake);
		else
			inventory.SwitchItem(itemBlake, itemMortimer);
		
		// Queues the same track that step 0 starts, for the restored room.
		queueBGM = new string[] {"jerusalemBiblicSchool"};
	}
}
