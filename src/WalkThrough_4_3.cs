/*
 * Runs the school yard room as a numbered step machine. UpdateStep polls room, inventory and
 * travelogue state each tick to advance `step`. Active reacts to clicks and sets the stage
 * counters (openLetter, puzzleStep, towerOnFire, pazuzuTalk, fatherHenri), which UpdateStep then
 * walks through one stage per tick. The puzzle and picking overlays are opened while the room is
 * faded out, and their success flags drive the fade back in. The lighter exists as two GameItem
 * objects swapped on player change until it is used, and the save string stores the flags and
 * counters as single characters.
 */
using UnityEngine;

public class WalkThrough_4_3 : WalkThrough
{
	/// <summary>
	/// Overlay opened in step 2; its success flag is read every tick and saved.
	/// </summary>
	public	Puzzle 			puzzle;
	/// <summary>
	/// Lock-picking overlay used in step 12 in the same way as puzzle.
	/// </summary>
	public	Picking			picking;
	
	/// <summary>
	/// Same roles as in the office room: the player seen last tick and the two lighter variants;
	/// both items are set to null once the lighter is used on the tower.
	/// </summary>
	private Actor.Main		lastPlayer;
	private GameItem		itemBlake;
	private GameItem		itemMortimer;
	/// <summary>
	/// Stage counter for step 1, from 0 to 5.
	/// </summary>
	private int				openLetter;
	/// <summary>
	/// Stage counter for step 2; opening the crate sets it to 1, and it rises to 5.
	/// </summary>
	private int				puzzleStep;
	/// <summary>
	/// Step 6 counter, from 0 to 2.
	/// </summary>
	private int				towerOnFire;
	/// <summary>
	/// Step 7 counter, 0 or 1.
	/// </summary>
	private int				pazuzuTalk;
	/// <summary>
	/// Step 12 counter, from 0 to 3.
	/// </summary>
	private int				fatherHenri;
	/// <summary>
	/// True until the overlay has been shown once; a later tick with the room hidden and no success
	/// sends the game to MenuScene.
	/// </summary>
	private bool			firstPuzzle = true;
	private bool			firstPicking = true;	

	public WalkThrough_4_3()
	{
	}
	
	private void Start ()
	{
		// A saved room state replaces the fresh setup below; the flag is cleared first so it is
		// consumed once.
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
		room.Show("Grid", false);
		room.Show("ArrowHead", false);
		room.Show("Crate", false);
		room.Show("Priest", false);
		room.Show("OfficeDoor", false);
		room.Show("ObservatoryDoor", false);
		room.Show("Tower", false);
		room.Show("Bg", false);
		
		
		inventory.SetCurrentPlayer(Globals.player);
		lastPlayer = Globals.player;
		
		inventory.allowCombine = true;
		inventory.allowSwitch = true;
		
		inventory.Clear();
		
		// The five items are appended in order after Clear, so index 3 is the OldLighter and index
		// 4 the Blank; both are captured before one is removed.
		inventory.AddItem(Item.Ch4_ObservatoryKey, true);
		inventory.AddItem(Item.Ch4_LetterOpener, true);
		inventory.AddItem(Item.Ch4_OilBottle, true);
		inventory.AddItem(Item.Ch4_OldLighter, true);
		inventory.AddItem(Item.Blank, true);
		itemMortimer = inventory.GetItem(3);
		itemBlake = inventory.GetItem(4);
		
		
		// Removes the variant of the character who is not playing: Mortimer loses the Blank and
		// Blake loses the OldLighter.
		inventory.RemoveItem((Globals.player == Actor.Main.PhilipMortimer) ? 
								itemBlake.type : itemMortimer.type);
		
		travelogue.Save();
	}
	
	public override void UpdateStep ()
	{
		RoomLoader.Layer	     area;
		
		// Switch Item because this is the same type of object
		if (lastPlayer != Globals.player)
		{
			lastPlayer = Globals.player;
			
			if (lastPlayer == Actor.Main.FrancisBlake)
				inventory.SwitchItem(itemMortimer, itemBlake);
			else
				inventory.SwitchItem(itemBlake, itemMortimer);
		}
		
		area = room.MouseOver();
		if (area != null)
		{
			if (area.hotSpot == true)
			{
				// Priest is the only hot spot with the speak cursor; PazuzuBrother gets it as a
				// clickable area instead.
				if (area.name.Equals("Priest"))
				{
					CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				}
				else
				{
					CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
				}
			}
			else if (area.name.Equals("PazuzuBrother"))
			{
				CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
			}
			else if (	area.name.Equals("Grid") ||
						area.name.Equals("Crate") ||
						area.name.Equals("ObservatoryDoor")
					)
			{
				CursorManager.SetCursor(Globals.CURSOR_INTERACT);
			}
			else if (	area.name.Equals("ArrowHead")	)
			{
				CursorManager.SetCursor(Globals.CURSOR_PICK);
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
			Sound.StopBGM();
			Sound.StartBGM("jerusalemBiblicSchool");
			
			// ObservatoryDoor starts as a clickable area for the key; Active turns it into a hot
			// spot once it is unlocked, and step 1 detects this through its area flag.
			room.EnableHotSpot("Priest");
			room.EnableArea("ObservatoryDoor");
			
			step++;
			break;
		case 1		:
			// Counters are tested from highest to lowest, so each tick performs exactly one stage.
			// At 0 with the door unlocked, the policeman is shown; seeing him starts dialog 03 and
			// sets 1. Values 1 to 4 each show one dialog or update, and 5 enables the crate and
			// leaves the step.
			if (openLetter == 5)
			{
				room.EnableArea("Crate");
				step++;				
			}
			else if (openLetter == 4)
			{
				travelogue.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_02);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				openLetter++;
			}
			else if (openLetter == 3)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_05);
				openLetter++;
			}
			else if (openLetter == 2)
			{
				travelogue.AddInformation(Information.ID_INFO_LETTER03);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				Delay(0.5f);				
				openLetter++;
			}
			else if (openLetter == 1)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_04);
				openLetter++;
			}
			else if (room.Get("Policeman").visible == true)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_03);
				openLetter = 1;
			}
			else if (room.Get("ObservatoryDoor").area == false)
			{
				room.Show("Policeman", true);
			}
			break;
		// Solve puzzle, turn on model helico, get blue print
		case 2		:
			// puzzleStep stays 0 until the crate is opened in Active, so until then no branch
			// matches and the step waits.
			if (puzzleStep == 5)
			{
				Narration.Show(Narration.Text.ID_CHAP4_HELICO, string.Empty);
				// Forces Mortimer as the current player and locks switching until the tower burns
				// in step 6.
				inventory.SetCurrentPlayer(Actor.Main.PhilipMortimer);
				inventory.allowSwitch = false;
				travelogue.Save();
				step++;				
			}	
			else if (puzzleStep == 4)
			{
				room.Hide("MiniChopper", true);
				puzzleStep++;
			}
			else if (puzzleStep == 3)
			{
				// The symbol check comes before the success checks because puzzle.success stays
				// true; without this order, the symbol would be added on every tick.
				if (travelogue.ContainsObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_MINICHOPPER) == true)
				{	
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_07);
					puzzleStep++;
				}
				else if (puzzle.success == true && room.isVisible == true)
				{
					travelogue.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_MINICHOPPER);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					Delay(0.5f);
				}
				else if (puzzle.success == true)
				{
					room.Show("MiniChopper", false);
					room.FadeIn();
				}
				else if (room.isVisible == false)
				{
					if (firstPuzzle == true)
					{
						firstPuzzle = false;
						puzzle.Show();
					}
					else
						Application.LoadLevel("MenuScene");
				}
			}
			else if (puzzleStep == 2)
			{
				room.FadeOut();
				SystHotSpot.Clear();
				puzzleStep++;
			}
			else if (puzzleStep == 1)
			{
				travelogue.AddInformation(Information.ID_INFO_MINICHOPPERPLANS);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				puzzleStep++;
			}
			break;
		// Negociate deduction
		case 3		:
			// Same polling as the office deduction; victory turns the observatory door back into a
			// clickable area for the oil and the lighter.
			if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_08);
				room.DisableHotSpot("ObservatoryDoor");
				room.EnableArea("ObservatoryDoor");
				step++;
			}
			else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
			{
				GameOver();
			}
			else
			{
				NegociateDeduct.Show(	NegociateDeduct.Text.ID_C04_D02_S01,
										Actor.Secondary.Max,
										Globals.player,
										null,
										NegociateDeduct.Text.NONE	);
			}	
			break;
		// Pour oil onto tower
		case 4		:
			// The bottle leaves the inventory only when Active uses it on the observatory door.
			if (inventory.ContainsItem(Item.Ch4_OilBottle) == false)
			{
				step++;
			}
			break;
		case 5		:
			// Passes straight through to step 6 on the next tick.
			step++;
			break;
		// Tower is on fire, Pazuzu arrives
		case 6		:
			// Active hides ObservatoryDoor when the lighter is used, which starts this sequence;
			// at 1 the fire narration plays, and at 2 Pazuzu's brother appears and switching is
			// allowed again.
			if (towerOnFire == 2)
			{
				room.Show("PazuzuBrother", true);
				travelogue.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_02);
				inventory.allowSwitch = true;
				step++;
			}
			else if (towerOnFire == 1)
			{
				Narration.Show(Narration.Text.ID_CHAP4_FIRE, string.Empty);
				room.Hide("Tower", true);
				room.Show("BurningTower", true);
				towerOnFire++;
			}
			else if (room.Get("ObservatoryDoor").visible == false)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_09);
				towerOnFire = 1;
			}
			break;
		// Go speak to Pazuzu
		case 7		:
			// Takes two ticks: the first shows the dialog and sets 1, and the second adds the
			// objective and makes Pazuzu's brother clickable.
			if (pazuzuTalk == 1)
			{
				travelogue.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_03);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				room.EnableArea("PazuzuBrother");
				step++;
			}
			else
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_10);
				pazuzuTalk = 1;
			}
			break;
		// ask Pazuzu about his notes
		case 8		:
			// Active disables the PazuzuBrother area when he is spoken to, which is what this
			// waits for.
			if (room.Get("PazuzuBrother").area == false)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_17);
				room.EnableArea("Grid");
				step++;
			}
			break;
		// show him the drawing
		case 9		:
			if (travelogue.IsCompletedObjective(4, Objective.ID_OBJECTIVE_CHAP04_03) == true)
			{
				travelogue.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_04);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				step++;
			}
			break;
		// Get the arrowhead
		case 10		:
			// The letter opener is consumed when Active uses it on the grid.
			if (inventory.ContainsItem(Item.Ch4_LetterOpener) == false)
			{
				room.EnableArea("ArrowHead");
				step++;
			}
			break;
		case 11		:
			if (inventory.ContainsItem(Item.Ch4_Arrowhead) == true)
			{
				travelogue.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_BROKENARROW);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				// The grid goes back from hot spot to clickable area so the arrowhead can be used
				// on it.
				room.DisableHotSpot("Grid");
				room.EnableArea("Grid");
				step++;
			}
			break;
		case 12		:
			// Counter branches come first because picking.success stays true after the lock opens.
			// Otherwise the order runs: Father Henri shown by Active sets 1, 1 fades out, the
			// hidden room opens picking, success fades back in, and success with the room visible
			// records the unlock and sets 2.
			if (fatherHenri == 3)
			{
				travelogue.UpdateCharacter(Character.ID_CHARACTER_RM01, Character.ID_CHARACTER_RM02);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());				
				step++;
			}
			else if	(fatherHenri == 2)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_15);
				fatherHenri++;
			}
			else if (picking.success == true && room.isVisible == true)
			{
				Sound.StartSFX("unlock");
				travelogue.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_04);
				Delay(0.5f);
				fatherHenri = 2;
			}
			else if (picking.success == true)
			{
				room.FadeIn();
			}
			else if (room.isVisible == false)
			{
				// Same rule as the puzzle: the first tick with the room hidden opens picking, and
				// a later one without success loads MenuScene.
				if (firstPicking == true)
				{
					firstPicking = false;
					picking.Show();
				}
				else
				{
					Application.LoadLevel("MenuScene");
				}
			}
			else if (fatherHenri == 1)
			{
				room.FadeOut();
				SystHotSpot.Clear();
			}
			else if (room.Get("FatherHenri").visible == true)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_14);
				fatherHenri = 1;
			}
			break;
		// End
		case 13		:
			// Step 13 fades out and the next tick, in default, loads the following room through
			// the loading scene.
			room.FadeOut();
			SystHotSpot.Clear();
			step++;
			break;
		default		:
			Globals.nextScene = "PlayScene.room.4-4.fatherHenrisOffice";
			Application.LoadLevel("LoadScene");
			break;
		}		
	}

	public override void Active (RoomLoader.Layer layer)
	{
		// Same click routing as the office room: null clears state, hot spots show info, and other
		// layers are handled by the current step.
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
			if (inventory.IsPickUp() == true)
				inventory.ReleasePick();
			else
			{
				SystHotSpot.Type		type;
				
				type = SystHotSpot.Type.NONE;
					
				if (layer.name.Equals("ObservatoryDoor") == true)
				{
					type = SystHotSpot.Type.ID_HOTSPOT_OBSERVATORYDOOR;
				}
				else if (layer.name.Equals("Grid") == true)
				{
					type = SystHotSpot.Type.ID_HOTSPOT_GRID;
				}
				else if (layer.name.Equals("Priest") == true)
				{
					type = SystHotSpot.Type.ID_CHITCHAT_PRIEST;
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
				// Using the key removes it and switches the door from area to hot spot; step 1 of
				// UpdateStep polls that area flag.
				if (layer.name.Equals("ObservatoryDoor") == true &&
					inventory.IsPickUp(Item.Ch4_ObservatoryKey) == true)
				{
					inventory.RemoveItem(Item.Ch4_ObservatoryKey);
					room.DisableArea("ObservatoryDoor");
					room.EnableHotSpot("ObservatoryDoor");
					Sound.StartSFX("unlock");
					Delay(0.5f);
					resetPickup = false;
				}
				break;
			// Solve puzzle, get Pazuzu's diary	
			case 2		:
				// Sets puzzleStep to 1, which starts the puzzle sequence in step 2 of UpdateStep.
				if (layer.name.Equals("Crate") == true &&
					inventory.IsNotPick())
				{
					room.Hide("Crate", false);
					room.Show("OpenedCrate", false);
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_06);
					puzzleStep = 1;
					resetPickup = false;
				}
				break;
			case 3		:
				break;
			case 4		:
				if (layer.name.Equals("ObservatoryDoor") == true &&
					inventory.IsPickUp(Item.Ch4_OilBottle) == true)
				{
					// Only removes the bottle; step 4 of UpdateStep notices it is gone and moves
					// on.
					inventory.RemoveItem(Item.Ch4_OilBottle);
					resetPickup = false;
				}
				break;
			case 5		:
				break;
			case 6		:
				if (layer.name.Equals("ObservatoryDoor") == true &&
					inventory.IsPickUp(Item.Ch4_OldLighter) == true)
				{
					// Using the lighter ends the two-variant scheme: both references are cleared,
					// and hiding the door signals step 6.
					inventory.RemoveItem(Item.Ch4_OldLighter);
					itemMortimer = null;
					itemBlake = null;
					room.Hide("ObservatoryDoor", true);
					resetPickup = false;
				}
				break;
			case 7		:
				break;
			// ask Pazuzu about his notes
			case 8		:
				if (layer.name.Equals("PazuzuBrother") == true &&
					inventory.IsNotPick())
				{
					room.DisableArea("PazuzuBrother");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_11);
					resetPickup = false;
				}
				break;
			// show him the drawing
			case 9		:
				if (layer.name.Equals("Grid") == true &&
					inventory.IsNotPick())
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_12);
					// Completes the objective that step 9 of UpdateStep polls.
					travelogue.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_03);
					resetPickup = false;
				}
				break;
			// Get the arrowhead
			case 10		:
				if (layer.name.Equals("Grid") == true &&
					inventory.IsPickUp(Item.Ch4_LetterOpener) == true)
				{
					inventory.RemoveItem(Item.Ch4_LetterOpener);
					room.DisableArea("Grid");
					room.EnableHotSpot("Grid");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_13);
					resetPickup = false;
				}
				break;
			case 11		:
				if (layer.name.Equals("ArrowHead") == true &&
					inventory.IsNotPick())
				{
					room.Hide("ArrowHead", false);
					inventory.AddItem(Item.Ch4_Arrowhead, false);
					resetPickup = false;
				}
				break;
			case 12		:
				if (layer.name.Equals("Grid") == true &&
					inventory.IsPickUp(Item.Ch4_Arrowhead) == true)
				{
					// Hiding the grid and showing Father Henri starts the fatherHenri sequence in
					// step 12.
					inventory.RemoveItem(Item.Ch4_Arrowhead);
					room.Hide("Grid", true);
					room.Show("FatherHenri", true);
					resetPickup = false;
				}
				break;				
			}
			
			// resetPickup is still true when the click matched no action for the current step, so
			// a held item is dropped.
			if (resetPickup == true && inventory.IsPickUp() == true)
				inventory.ReleasePick();
				
			// Hide hot spot system info
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
		}
	}
	
	protected override bool IsBusy ()
	{
		// True while either overlay is on screen.
		return puzzle.isVisible || picking.isVisible; 
	}
	
	protected override RoomName.Room GetCurrentRoom ()
	{
		return RoomName.Room.BiblicalSchoolYard;
	}
	
	/// <summary>
	/// Layout: [0] lighter variants exist, [1] puzzle success, [2] picking success, [3] player
	/// digit, [4] firstPuzzle, [5] firstPicking, [6..10] openLetter, puzzleStep, towerOnFire,
	/// pazuzuTalk, fatherHenri. SetSaveString reads one character each, and every counter stays
	/// between 0 and 5; for example, after the puzzle the counters read 55000.
	/// </summary>
	protected override string GetSaveString()
	{
		string		save;
		
		save = string.Empty;
		
		save += (itemBlake != null) ? '1' : '0';
		save += (puzzle.success == true) ? '1' : '0';
		save += (picking.success == true) ? '1' : '0';
		save += (int)lastPlayer;
		save += (firstPuzzle == true) ? '1' : '0';
		save += (firstPicking == true) ? '1' : '0';
		save += openLetter;
		save += puzzleStep;
		save += towerOnFire;
		save += pazuzuTalk;
		save += fatherHenri;		
		
		return save;
	}
	
	protected override void SetSaveString (string save)
	{
		int			count;
		int			i;
		
		// The inventory is scanned first for whichever variants are present; if the flag is set,
		// any missing one is rebuilt by adding it, taking it from index count, where the new entry
		// lands, and removing it so only the field holds it.
		count = inventory.CountItem();
		for (i = 0; i < count; i++)
		{
			if (inventory.GetItem(i).type == Item.Blank)
				itemBlake = inventory.GetItem(i);
			else if (inventory.GetItem(i).type == Item.Ch4_OldLighter)
				itemMortimer = inventory.GetItem(i);
		}
		
		if (save[0] == '1')
		{
			if (itemBlake == null)
			{
				inventory.AddItem(Item.Blank, true);
				itemBlake = inventory.GetItem(count);
				inventory.RemoveItem(Item.Blank);
			}
			if (itemMortimer == null)
			{
				inventory.AddItem(Item.Ch4_OldLighter, true);
				itemMortimer = inventory.GetItem(count);
				inventory.RemoveItem(Item.Ch4_OldLighter);
			}
		}
		
		puzzle.success = (save[1] == '0') ? false : true;
		picking.success = (save[2] == '0') ? false : true;
		// Subtracting '0' turns a digit character into its value, so '5' gives 5.
		lastPlayer = (Actor.Main)(save[3] - '0');
		firstPuzzle = (save[4] == '0') ? false : true;
		firstPicking = (save[5] == '0') ? false : true;	
		openLetter = (save[6] - '0');
		puzzleStep = (save[7] - '0');
		towerOnFire = (save[8] - '0');
		pazuzuTalk = (save[9] - '0');
		fatherHenri = (save[10] - '0');	
		
		// Puts the variant for the saved player into the inventory, in the same argument order as
		// the live swap.
		if (lastPlayer == Actor.Main.FrancisBlake)
			inventory.SwitchItem(itemMortimer, itemBlake);
		else
			inventory.SwitchItem(itemBlake, itemMortimer);
		
		queueBGM = new string[] {"jerusalemBiblicSchool"};
	}
}
