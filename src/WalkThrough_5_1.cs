/*
 * Drives one adventure-game chapter set across four sub-rooms (camp, underground room, tomb,
 * meeting room) that share one RoomLoader scene, swapping which layers are shown. Start builds a
 * per-room visibility table and either restores a save or shows the camp. UpdateStep runs a
 * numbered `step` script: it first finishes any pending room change over several frames, then
 * adjusts layouts and the cursor, then advances the chapter when its condition is met. Active
 * handles clicks, setting flags, counters or `gotoSubRoom` that UpdateStep reads on later frames.
 * GetSaveString and SetSaveString serialize those flags, counters and the visibility table in a
 * fixed character order.
 */
using UnityEngine;

public class WalkThrough_5_1 : WalkThrough
{
	/// <summary>
	/// Layer names grouped by sub-room; the outer index matches the GOTO_* constants (0 camp, 1
	/// underground room, 2 tomb, 3 meeting). The last name of each group must be that room's
	/// background layer, because UpdateStep finds the room being left by testing only that entry.
	/// </summary>
	private static readonly string[][] layerName = 
	new string[][]
	{
		new string[]
		{
			"Archeologist",
			"MorganaDay",
			"MulinoDay",
			"SecondMallet",
			"Chest",
			"EnterToRoom",
			"CampfireDay",
			"Workers",
			"SecondTunnel",
			"Tent",
			"BgDay"
		},
		new string[]
		{
			"MorganaUnder",
			"MulinoUnder",
			"FirstMallet",
			"ExitToCamp",
			"TorchLight",
			"WallHoleAndTorch",
			"FirstBaseAndWeight",
			"FirstBaseAndMallet",
			"FirstBase",
			"SecondBaseAndWeight",
			"SecondBaseAndMallet",
			"SecondBase",
			"SecondDoorOpened",
			"SecondDoorClosed",
			"FirstDoorOpened",
			"FirstDoorClosed",
			"FirstStatus",
			"SecondStatus",
			"BgUnder"
		},
		new string[]
		{
			"MorganaTomb",
			"MulinoTomb",
			"ExitToRoom",
			"ClosedDoor",
			"OpenedDoor",
			"BgTomb"
		},
		new string[]
		{
			"MorganaMeeting",
			"MulinoMeeting",
			"SecretDoor",
			"Aquarius",
			"Capricorn",
			"Sagittarius",
			"Scorpio",
			"Libra",
			"Virgo",
			"Leo",
			"Cancer",
			"Gemini",
			"Taurus",
			"Aries",
			"Pisces",
			"WallSymbol01",
			"WallSymbol02",
			"WallSymbol03",
			"BgMeeting"
		}
	};

	/// <summary>
	/// Sentinel meaning no room change is pending; the other values index both layerName and
	/// layerVisible.
	/// </summary>
	private static readonly int GOTO_NONE = -1;
	private static readonly int GOTO_CAMP = 0;
	private static readonly int GOTO_ROOM = 1;
	private static readonly int GOTO_TOMB = 2;
	private static readonly int GOTO_MEET = 3;

	public Puzzle puzzle;
	private bool firstPuzzle = true;
	/// <summary>
	/// Target sub-room set by Active; UpdateStep performs the fade and layer swap, then resets it
	/// to GOTO_NONE.
	/// </summary>
	private int gotoSubRoom = GOTO_NONE;
	/// <summary>
	/// Remembered visibility for every layer, same shape as layerName. It holds what each sub-room
	/// shows when it is next entered, so Active can pre-set layers of a room that is not on screen.
	/// </summary>
	private bool[][] layerVisible;

	/// <summary>
	/// Set when the workers are talked to in step 1; together with the counters below it is written
	/// to the save string as one character each, so each must stay within 0 to 9.
	/// </summary>
	private bool talkWorker = false;
	private int tryGetKey = 0;
	private int archeoLeft = 0;
	private int nego1Step = 0;
	private int nego2Step = 0;

	// Use this for initialization
	private void Start()
	{
		#region store layer visibility

		// Every layer absent from the list below starts hidden, for example Archeologist, the
		// opened doors, the bases holding weights or mallets, OpenedDoor and SecretDoor.
		layerVisible = new bool[layerName.Length][];

		for (int i = 0; i < layerName.Length; i++)
		{
			layerVisible[i] = new bool[layerName[i].Length];

			for (int j = 0; j < layerName[i].Length; j++)
			{
				if (layerName[i][j] == "MorganaDay" ||
				    layerName[i][j] == "MulinoDay" ||
				    layerName[i][j] == "SecondMallet" ||
				    layerName[i][j] == "Chest" ||
				    layerName[i][j] == "EnterToRoom" ||
				    layerName[i][j] == "CampfireDay" ||
				    layerName[i][j] == "Workers" ||
				    layerName[i][j] == "SecondTunnel" ||
				    layerName[i][j] == "Tent" ||
				    layerName[i][j] == "BgDay" ||
				    layerName[i][j] == "MorganaUnder" ||
				    layerName[i][j] == "MulinoUnder" ||
				    layerName[i][j] == "FirstMallet" ||
				    layerName[i][j] == "ExitToCamp" ||
				    layerName[i][j] == "TorchLight" ||
				    layerName[i][j] == "WallHoleAndTorch" ||
				    layerName[i][j] == "FirstBase" ||
				    layerName[i][j] == "SecondBase" ||
				    layerName[i][j] == "SecondDoorClosed" ||
				    layerName[i][j] == "FirstDoorClosed" ||
				    layerName[i][j] == "FirstStatus" ||
				    layerName[i][j] == "SecondStatus" ||
				    layerName[i][j] == "BgUnder" ||
				    layerName[i][j] == "MorganaTomb" ||
				    layerName[i][j] == "MulinoTomb" ||
				    layerName[i][j] == "ExitToRoom" ||
				    layerName[i][j] == "ClosedDoor" ||
				    layerName[i][j] == "BgTomb" ||
				    layerName[i][j] == "MorganaMeeting" ||
				    layerName[i][j] == "MulinoMeeting" ||
				    layerName[i][j] == "Aquarius" ||
				    layerName[i][j] == "Capricorn" ||
				    layerName[i][j] == "Sagittarius" ||
				    layerName[i][j] == "Scorpio" ||
				    layerName[i][j] == "Libra" ||
				    layerName[i][j] == "Virgo" ||
				    layerName[i][j] == "Leo" ||
				    layerName[i][j] == "Cancer" ||
				    layerName[i][j] == "Gemini" ||
				    layerName[i][j] == "Taurus" ||
				    layerName[i][j] == "Aries" ||
				    layerName[i][j] == "Pisces" ||
				    layerName[i][j] == "WallSymbol01" ||
				    layerName[i][j] == "WallSymbol02" ||
				    layerName[i][j] == "WallSymbol03" ||
				    layerName[i][j] == "BgMeeting" 
				    )
				{
					layerVisible[i][j] = true;
				}
			}
		}

		#endregion store layer visibility

		// A pending load is consumed here so it happens once; an empty roomProperty falls through
		// to a fresh start.
		if (Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;

			if (Globals.profile.roomProperty.Length > 0)
			{
				StartWithLoad();
				return;
			}
		}

		#region normal loading

		// show the visible layers of the camp
		for (int i = 0; i < layerVisible[0].Length; i++)
		{
			// Only the camp group is shown at a fresh start; the other groups stay hidden until a
			// room change shows them.
			if (layerVisible[0][i])
				room.Show(layerName[0][i], false);
		}

		// default overall inventory
		inventory.SetCurrentPlayer( Globals.player );
		inventory.allowCombine = true;
		inventory.allowSwitch = true;
		inventory.Clear();

		// update travelogue
		travelogue.AddObjective( 5, Objective.ID_OBJECTIVE_CHAP05_01 );
		travelogue.AddPlace( Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_MESOPOTAMIA );
		travelogue.Save();
		#endregion normal loading
	}

	/// <summary>
	/// Called by the base class each frame; the room change block returns early, so no step logic
	/// or cursor update runs during a transition.
	/// </summary>
	public override void UpdateStep()
	{
		#region change room

		if (gotoSubRoom != GOTO_NONE)
		{
			// Fade out is requested each frame until the room reports it is hidden; only then are
			// layers swapped, so the swap is never seen.
			if (room.isVisible) // fade out
			{
				room.FadeOut();
			}
			else // fade finish
			{
				#region
				// point of removing
				int removeRoom = -1;

				// The room being left is the first group whose background layer is visible, e.g.
				// BgUnder visible gives removeRoom = 1.
				for (int i = 0; i < layerVisible.Length; i++)
				{
					if (room.Get(layerName[i][layerName[i].Length - 1]).visible)
					{
						removeRoom = i;
						break;
					}
				}

				// remove and add layers
				for (int i = 0; i < layerVisible.Length; i++)
				{
					if (i == removeRoom)
					{
						for (int j = 0; j < layerVisible[i].Length; j++)
						{
							// The current visibility of the room being left is captured before
							// hiding it, so items picked up or doors opened there persist on
							// return.
							layerVisible[i][j] = room.Get(layerName[i][j]).visible;
							room.Hide(layerName[i][j], false);
						}
					}
					else if (i == gotoSubRoom)
					{
						for (int j = 0; j < layerVisible[i].Length; j++)
						{
							// Layers of the target room are restored from the table, which may
							// have been edited by Active while the room was off screen.
							if (layerVisible[i][j])
								room.Show(layerName[i][j], false);
						}
					}
					else
					{
						for (int j = 0; j < layerVisible[i].Length; j++)
							room.Hide(layerName[i][j], false);
					}
				}
				#endregion

				room.FadeIn();

				#region special thing

				// start BGM
				if (gotoSubRoom == GOTO_CAMP)
				{
					Sound.StopBGM();
					Sound.StartBGM("babylone_ruins_ext");
				}
				else if (gotoSubRoom == GOTO_ROOM)
				{
					// Interior music starts only when arriving from the camp; moving from the tomb
					// back to the room keeps the music already playing.
					if (removeRoom == GOTO_CAMP)
					{
						Sound.StopBGM();
						Sound.StartBGM("babylone_ruins_int");
					}
				}
				else if (gotoSubRoom == GOTO_TOMB)
				{
					// Returning from the meeting room stops only the wind loop, leaving the
					// interior music running.
					if (removeRoom == GOTO_MEET)
						Sound.StopBGM("vent_simple");
				}
				else if (gotoSubRoom == GOTO_MEET)
				{
					Sound.StartBGM("vent_simple");
				}

				#endregion

				#region set new info

				// reset and save
				gotoSubRoom = GOTO_NONE;

				// Saved after gotoSubRoom is reset, so a save taken here records no pending
				// change.
				travelogue.Save();

				#endregion
			}

			return;
		}

		#endregion change room

		#region resolution dependent

		string[] inventResDependent = { "ExitToCamp", "ExitToRoom" };
		// The two exit layers are stretched down to the top of the inventory bar, e.g. with 600
		// free pixels and a layer at y = 100 its height becomes 500, keeping them clickable above
		// the bar.
		int invenHeight = Globals.GAME_HEIGHT - inventory.GetBarLevel();
		for (int i = 0; i < inventResDependent.Length; i++)
		{
			RoomLoader.Layer newLayer = room.Get(inventResDependent[i]);
			newLayer.rect.height = invenHeight - newLayer.rect.y;
		}

		#endregion

		#region mouse cursor

		RoomLoader.Layer overLayer = room.MouseOver();

		if (overLayer != null)
		{
			// Hotspot layers give a speak cursor for Morgana and the workers and an examine cursor
			// otherwise.
			if (overLayer.hotSpot) // talk to
			{
				if (overLayer.name.Equals("MorganaDay") || overLayer.name.Equals("MorganaUnder") || overLayer.name.Equals("Workers"))
					CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				else
					CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			}
			else if (overLayer.name.Equals("FirstMallet") || overLayer.name.Equals("SecondMallet"))
			{
				CursorManager.SetCursor(Globals.CURSOR_PICK);
			}
			else if (overLayer.name.Equals("EnterToRoom") || overLayer.name.Equals("SecretDoor"))
			{
				CursorManager.SetCursor(Globals.CURSOR_GOTO_UP);
			}
			else if (overLayer.name.Equals("FirstDoorOpened") || overLayer.name.Equals("SecondDoorOpened") || overLayer.name.Equals("OpenedDoor"))
			{
				CursorManager.SetCursor(Globals.CURSOR_GOTO_RIGHT);
			}
			else if (overLayer.name.Equals("ExitToRoom"))
			{
				CursorManager.SetCursor(Globals.CURSOR_GOTO_DOWN);
			}
			else if (overLayer.name.Equals("ExitToCamp"))
			{
				CursorManager.SetCursor(Globals.CURSOR_GOTO_LEFT);
			}
			else if (overLayer.name.Equals("Chest") || overLayer.name.Equals("FirstBase") || overLayer.name.Equals("SecondBase") || overLayer.name.Equals("ClosedDoor") ||
				overLayer.name.Equals("WallSymbol01") || overLayer.name.Equals("WallSymbol02") || overLayer.name.Equals("WallSymbol03") ||
				overLayer.name.Equals("Capricorn") || overLayer.name.Equals("Aquarius") || overLayer.name.Equals("Pisces") || 
				overLayer.name.Equals("Aries") || overLayer.name.Equals("Taurus") || overLayer.name.Equals("Gemini") || overLayer.name.Equals("Cancer") ||
				overLayer.name.Equals("Leo") || overLayer.name.Equals("Virgo") || overLayer.name.Equals("Libra") || overLayer.name.Equals("Scorpio") || overLayer.name.Equals("Sagittarius"))
			{
				CursorManager.SetCursor(Globals.CURSOR_INTERACT);
			}
			else if (overLayer.name.Equals("Workers"))
			{
				CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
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
		#endregion mouse cursor

		// Each case waits for a condition, usually a background becoming visible, an inventory
		// change or a flag set by Active, and only then increments step; unmet cases just return
		// and are retried next frame.
		switch (step)
		{
			case 0:
				// background music
				Sound.StopBGM();
				Sound.StartBGM("babylone_ruins_ext");

				// Set hotspots
				room.EnableHotSpot("SecondTunnel");
				room.EnableHotSpot("CampfireDay");
				room.EnableHotSpot("Tent");
				room.EnableHotSpot("MorganaDay");

				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_25);

				step++;
				break;
			case 1:
				// Workers is made a clickable area only for FrancisBlake; for other players it is
				// a hotspot, so the talk in Active's step 1 can only be triggered by that
				// character.
				if (talkWorker)
				{
					room.DisableArea("Workers");
					room.DisableHotSpot("Workers");

					room.EnableArea("EnterToRoom");

					step++;
				}
				else if (Globals.player == Actor.Main.FrancisBlake)
				{
					room.DisableHotSpot("Workers");
					room.EnableArea("Workers");
				}
				else
				{
					room.DisableArea("Workers");
					room.EnableHotSpot("Workers");
				}
				break;
			case 2:
				// Reaching the underground room is detected by its background becoming visible
				// after the room change.
				if (room.Get("BgUnder").visible)
					step++;
				break;
			case 3:
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_02);

				room.EnableArea("ExitToCamp");
				room.EnableHotSpot("FirstStatus");
				room.EnableHotSpot("SecondStatus");

				step++;
				break;
			case 4:
				// Step 4 completes when the player is back in the camp, where Workers becomes
				// clickable again for the key attempt.
				if (room.Get("BgDay").visible)
				{
					room.EnableArea("Workers");
					step++;
				}
				break;
			case 5:
				// success and room is displayed
				if (puzzle.success && room.isVisible)
				{
					inventory.AddItem(Item.Ch5_Key);
					room.EnableArea("Chest");
					
					step++;
				}
				// success
				else if (puzzle.success)
				{
					room.FadeIn();
				}
				// puzzle
				else if (!room.isVisible)
				{
					if (firstPuzzle)
					{
						firstPuzzle = false;
						puzzle.Show();
					}
					else
					{
						// Reached when the room is hidden, the puzzle has already been shown once
						// and has not succeeded.
						Application.LoadLevel("MenuScene");
					}
				}
				// failure and puzzle is hiden
				else if (tryGetKey == 2)
				{
					room.FadeOut();
					SystHotSpot.Clear();
					tryGetKey++;
				}
				else if (tryGetKey == 1)
				{
					room.DisableArea("Workers");

					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_03);
					tryGetKey++;
				}
				else if (Globals.player == Actor.Main.FrancisBlake)
				{
					room.DisableHotSpot("Workers");
					room.EnableArea("Workers");
				}
				else
				{
					room.DisableArea("Workers");
					room.EnableHotSpot("Workers");
				}
				break;
			case 6:
				// weight pick up
				if (inventory.ContainsItem(Item.Ch5_FirstWeight))
				{
					inventory.AddItem(Item.Ch5_SecondWeight);

					room.DisableHotSpot("MorganaDay");

					step++;
				}
				// give weight
				else if (!inventory.ContainsItem(Item.Ch5_Key))
				{
					inventory.AddItem(Item.Ch5_FirstWeight);
				}
				break;
			case 7:
				if (room.Get("BgUnder").visible)
				{
					room.EnableArea("FirstBase");
					room.EnableArea("SecondBase");
					room.EnableHotSpot("MorganaUnder");

					step++;
				}
				break;
			case 8:
				// place two weight
				if (!inventory.ContainsItem(Item.Ch5_FirstWeight) && !inventory.ContainsItem(Item.Ch5_SecondWeight))
				{
					if (room.Get("FirstDoorClosed").visible)
					{
						room.Hide("FirstDoorClosed", false);
						room.Hide("SecondDoorClosed", false);
						room.Show("FirstDoorOpened", false);
						room.Show("SecondDoorOpened", false);
						room.EnableArea("FirstDoorOpened");
						room.EnableArea("SecondDoorOpened");
					}
					else
					{
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_32);
						
						step++;
					}
				}
				break;
			case 9:
				if (room.Get("BgTomb").visible)
				{
					room.EnableArea("ClosedDoor");
					
					step++;
				}
				break;
			case 10:
				// The objective is completed in Active when ClosedDoor is clicked at step 10.
				if (travelogue.IsCompletedObjective(5, Objective.ID_OBJECTIVE_CHAP05_01))
				{
					travelogue.AddObjective( 5, Objective.ID_OBJECTIVE_CHAP05_02);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					
					room.EnableArea("ExitToRoom");
					
					step++;
				}
				break;
			case 11:
				if (room.Get("BgUnder").visible)
				{
					step++;
				}
				break;
			case 12:
				// first talk
				if (archeoLeft == 2)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_28);

					step++;
				}
				// archeologist is out and moving to destination
				else if (archeoLeft == 1)
				{
					room.Hide("Archeologist");
					archeoLeft++;
				}
				// doing discussion
				else if (travelogue.ContainsCharacter(Character.ID_CHARACTER_ARCHEO01))
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_27);
					archeoLeft = 1;
				}
				// archeologist comes from the outdoor
				else if (room.Get("BgDay").visible)
				{
					travelogue.AddCharacter(Character.ID_CHARACTER_ARCHEO01);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
					Delay(0.5f);
				}
				break;
			case 13:
				if (room.Get("BgUnder").visible)
				{
					step++;
				}
				break;
			case 14:
				// Negotiation read bottom to top: nego1Step 0 shows a dialog, 1 opens the
				// negotiation, 2 waits for its result (victory or game over), 3 updates the
				// travelogue and unlocks the first mallet.
				if (nego1Step == 3)
				{
					travelogue.UpdateCharacter(Character.ID_CHARACTER_ARCHEO01, Character.ID_CHARACTER_ARCHEO02);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);

					travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_02);
					
					travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_03);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					
					room.EnableArea("FirstMallet");
					
					step++;
				}
				else if (nego1Step == 2)
				{
					if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
					{
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_29);

						nego1Step++;
					}
					else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
					{
						GameOver();
					}
				}
				else if (nego1Step == 1)
				{
					NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D01_S01, 
						Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
					
					nego1Step++;
				}
				else
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_07);

					nego1Step = 1;
				}
				break;
			case 15:
				if (inventory.ContainsItem(Item.Ch5_FirstMallet))
				{
					travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_MALLET);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
					
					step++;
				}
				break;
			case 16:
				if (room.Get("BgDay").visible)
				{
					room.EnableArea("SecondMallet");
					
					step++;
				}
				break;
			case 17:
				if (inventory.ContainsItem(Item.Ch5_SecondMallet))
				{
					step++;
				}
				break;
			case 18:
				if (room.Get("BgUnder").visible)
				{
					room.EnableArea("FirstBase");
					room.EnableArea("SecondBase");
					
					step++;
				}
				break;
			case 19:
				// Both mallets are gone once placed on the bases in Active's step 19; the doors
				// then open without the extra confirmation pass used for the weights.
				if (!inventory.ContainsItem(Item.Ch5_FirstMallet) && !inventory.ContainsItem(Item.Ch5_SecondMallet))
				{
					room.Hide("FirstDoorClosed", false);
					room.Hide("SecondDoorClosed", false);
					room.Show("FirstDoorOpened", false);
					room.Show("SecondDoorOpened", false);
					room.EnableArea("FirstDoorOpened");
					room.EnableArea("SecondDoorOpened");
					
					travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_03);

					step++;
				}
				break;
			case 20:
				if (room.Get("BgTomb").visible)
				{
					step++;
				}
				break;
			case 21:
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_08);
				
				room.EnableArea("OpenedDoor");
				
				step++;
				break;
			case 22:
				if (room.Get("BgMeeting").visible)
				{
					step++;
				}
				break;
			case 23:
				// Loops on the first branch while ContainsPlace reports the first secret room,
				// each time replacing it and delaying; the other branch enables the wall symbols
				// and advances.
				if (travelogue.ContainsPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_SECRETROOM01))
				{
					travelogue.UpdatePlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_SECRETROOM01, 
					                       Place.ID_PLACE_SECRETROOM02);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
					Delay(0.5f);
				}
				else
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_09);
					
					room.EnableArea("WallSymbol01");
					room.EnableArea("WallSymbol02");
					room.EnableArea("WallSymbol03");

					travelogue.Save();
					
					step++;
				}
				break;
			case 24:
				// Read bottom to top: clicking any wall symbol disables their areas, which starts
				// nego2Step at 1; a first negotiation, then a travelogue target check (failure
				// ends the game), then a second negotiation, and finally the zodiac areas are
				// enabled.
				if (nego2Step == 5)
				{
					travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_04);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					
					room.EnableArea("Aquarius");
					room.EnableArea("Capricorn");
					room.EnableArea("Sagittarius");
					room.EnableArea("Scorpio");
					room.EnableArea("Libra");
					room.EnableArea("Virgo");
					room.EnableArea("Leo");
					room.EnableArea("Cancer");
					room.EnableArea("Gemini");
					room.EnableArea("Taurus");
					room.EnableArea("Aries");
					room.EnableArea("Pisces");
					
					step++;
				}
				else if (nego2Step == 4)
				{
					if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
					{
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_10);
						
						nego2Step++;
					}
					else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
					{
						GameOver();
					}
				}
				else if (nego2Step == 3)
				{
					if (travelogue.result)
					{
						NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D02_S04, 
						                     Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
						
						nego2Step++;
					}
					else
					{
						GameOver();
					}
				}
				else if (nego2Step == 2)
				{
					if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
					{
						travelogue.SetTarget(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_BABYLONASTROCALENDAR);
						
						nego2Step++;
					}
					else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
					{
						GameOver();
					}
				}
				else if (nego2Step == 1)
				{
					NegociateDeduct.Show(NegociateDeduct.Text.ID_C05_D02_S01, 
						Actor.Main.MorganaOutdoor, Globals.player, null, NegociateDeduct.Text.NONE);
					
					nego2Step++;
				}
				else if (!room.Get("WallSymbol01").area)
				{
					nego2Step = 1;
				}
				break;
			case 25:
				// Completed in Active when Pisces is clicked at step 25.
				if (travelogue.IsCompletedObjective(5, Objective.ID_OBJECTIVE_CHAP05_04))
				{
					room.EnableArea("SecretDoor");
					
					step++;
				}
				break;
			case 26:
				// SecretDoor's area is disabled by the click in Active, which is what lets this
				// step advance.
				if (!room.Get("SecretDoor").area)
				{
					step ++;
				}
				break;
			case 27:
				room.FadeOut();
				SystHotSpot.Clear();
				step++;
				break;
			default:
				// Any step past 27 loads the loading scene, which reads Globals.nextScene to reach
				// the next chapter part.
				Globals.nextScene = "PlayScene.room.5-2.secretAirfield";
				Application.LoadLevel("LoadScene");
				break;
		}
	}

	/// <summary>
	/// Click handler: null means empty space, hotSpot layers show an info popup, and other layers
	/// drive navigation and the step-specific actions that UpdateStep later detects.
	/// </summary>
	public override void Active(RoomLoader.Layer layer)
	{
		if (layer == null)
		{
			// Clicking nowhere returns any picked-up item and hides the popup.
			if (inventory.IsPickUp())
				inventory.ReleasePick(true);

			SystHotSpot.Show(SystHotSpot.Type.NONE);
			return;
		}
		else if (layer.hotSpot)
		{
			if (inventory.IsPickUp())
			{
				// A hotspot clicked while holding an item only returns the item, without opening a
				// popup.
				inventory.ReleasePick(true);
			}
			else
			{
				SystHotSpot.Type sysHot = SystHotSpot.Type.NONE;

				if (layer.name.Equals("CampfireDay"))
				{
					sysHot = SystHotSpot.Type.ID_HOTSPOT_FIRE;
				}
				else if (layer.name.Equals("Tent"))
				{
					sysHot = SystHotSpot.Type.ID_HOTSPOT_TENT_CH5;
				}
				else if (layer.name.Equals("SecondTunnel"))
				{
					sysHot = SystHotSpot.Type.ID_HOTSPOT_SECONDTUNNEL_CH5;
				}
				// talk to
				else if (layer.name.Equals("Workers"))
				{
					sysHot = SystHotSpot.Type.ID_CHITCHAT_WORKERS;
				}
				else if (layer.name.Equals("MorganaDay") || layer.name.Equals("MorganaUnder"))
				{
					// The Morgana chat depends on progress, e.g. step 10 falls in 8 to 14 and
					// gives the third chat.
					sysHot = step <= 3 ? SystHotSpot.Type.ID_CHITCHAT_MORGANA_01 : 
						(step <= 7 ? SystHotSpot.Type.ID_CHITCHAT_MORGANA_02 : 
						 (step <= 14 ? SystHotSpot.Type.ID_CHITCHAT_MORGANA_03 : SystHotSpot.Type.ID_CHITCHAT_MORGANA_04));
				}
				else if (layer.name.Equals("FirstStatus"))
				{
					sysHot = SystHotSpot.Type.ID_HOTSPOT_FIRSTSTATUE_CH5;
				}
				else if (layer.name.Equals("SecondStatus"))
				{
					sysHot = SystHotSpot.Type.ID_HOTSPOT_SECONDSTATUE_CH5;
				}
				
				SystHotSpot.Show(sysHot, layer.rect);
			}
		}
		else
		{
			// Stays true when the click was not consumed; then a held item is returned instead of
			// being used.
			bool showHot = true;

			// goto room and tomb and meet
			if (layer.name.Equals("EnterToRoom") || layer.name.Equals("ExitToRoom"))
			{
				// Navigation only happens with nothing held, so an item in hand blocks leaving the
				// room.
				if (inventory.IsNotPick())
				{
					gotoSubRoom = GOTO_ROOM;
					showHot = false;
				}
			}
			else if (layer.name.Equals("ExitToCamp"))
			{
				if (inventory.IsNotPick())
				{
					gotoSubRoom = GOTO_CAMP;
					showHot = false;
				}
			}
			else if (layer.name.Equals("FirstDoorOpened") || layer.name.Equals("SecondDoorOpened"))
			{
				if (inventory.IsNotPick())
				{
					gotoSubRoom = GOTO_TOMB;
					showHot = false;
				}
			}
			else if (layer.name.Equals("OpenedDoor"))
			{
				if (inventory.IsNotPick())
				{
					gotoSubRoom = GOTO_MEET;
					showHot = false;
				}
			}

			switch (step)
			{
				case 1:
					// Marks the talk that UpdateStep's step 1 reacts to.
					if (layer.name.Equals("Workers"))
					{
						if (inventory.IsNotPick())
						{
							talkWorker = true;
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_01);
							showHot = false;
						}
					}
					break;
				case 2:
					if (layer.name.Equals("EnterToRoom"))
					{
						if (inventory.IsNotPick())
						{
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_26);
							showHot = false;
						}
					}
					break;
				case 4:
					if (layer.name.Equals("ExitToCamp"))
					{
						if (inventory.IsNotPick())
						{
							gotoSubRoom = GOTO_CAMP;
							showHot = false;
						}
					}
					break;
				case 5:
					if (layer.name.Equals("Workers"))
					{
						if (inventory.IsNotPick())
						{
							// Starts the key attempt that UpdateStep's step 5 steps through.
							tryGetKey = 1;
							showHot = false;
						}
					}
					break;
				case 6:
					if (layer.name.Equals("Chest"))
					{
						// The key must be held on the chest; removing it lets UpdateStep's step 6
						// hand out the weights.
						if (inventory.IsPickUp(Item.Ch5_Key))
						{
							inventory.RemoveItem(Item.Ch5_Key);

							room.DisableArea("Chest");
							Sound.StartSFX("unlock");

							Delay (0.5f);
							showHot = false;
						}
					}
					break;
				case 8:
					if (layer.name.Equals("FirstBase"))
					{
						// Either weight fits either base; the first weight is taken when both
						// checks could match.
						if (inventory.IsPickUp(Item.Ch5_FirstWeight) || inventory.IsPickUp(Item.Ch5_SecondWeight))
						{
							inventory.RemoveItem(inventory.IsPickUp(Item.Ch5_FirstWeight) ? Item.Ch5_FirstWeight : Item.Ch5_SecondWeight);

							room.Hide("FirstBase");
							room.Show("FirstBaseAndWeight");
							Sound.StartSFX("circularKeyPressedAndChestOpened");
							
							showHot = false;
						}
					}
					else if (layer.name.Equals("SecondBase"))
					{
						if (inventory.IsPickUp(Item.Ch5_FirstWeight) || inventory.IsPickUp(Item.Ch5_SecondWeight))
						{
							inventory.RemoveItem(inventory.IsPickUp(Item.Ch5_FirstWeight) ? Item.Ch5_FirstWeight : Item.Ch5_SecondWeight);

							room.Hide("SecondBase");
							room.Show("SecondBaseAndWeight");
							Sound.StartSFX("circularKeyPressedAndChestOpened");

							showHot = false;
						}
					}
					break;
				case 10:
					if (layer.name.Equals("ClosedDoor"))
					{
						if (inventory.IsNotPick())
						{
							room.DisableArea("ClosedDoor");

							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_04);
							travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_01);

							showHot = false;
						}
					}
					break;
				case 12:
					if (layer.name.Equals("ExitToCamp"))
					{
						if (inventory.IsNotPick())
						{
							// Pre-sets the archeologist visible in the stored camp layers, so it
							// appears when the generic ExitToCamp branch above finishes the room
							// change.
							for (int i = 0; i < layerName[GOTO_CAMP].Length; i++)
							{
								if (layerName[GOTO_CAMP][i] == "Archeologist")
								{
									layerVisible[GOTO_CAMP][i] = true;
									break;
								}
							}

							showHot = false;
						}
					}
					break;
				case 13:
					if (layer.name.Equals("EnterToRoom"))
					{
						if (inventory.IsNotPick())
						{
							// doors closed again and bases emptied
							for (int i = 0; i < layerName[GOTO_ROOM].Length; i++)
							{
								// Rewrites the stored underground layout so the room shows closed
								// doors and empty bases on arrival; bases are then disabled until
								// UpdateStep's step 18 re-enables them.
								if (layerName[GOTO_ROOM][i] == "FirstDoorClosed" || layerName[GOTO_ROOM][i] == "SecondDoorClosed" || 
								    layerName[GOTO_ROOM][i] == "FirstBase" || layerName[GOTO_ROOM][i] == "SecondBase")
								{
									layerVisible[GOTO_ROOM][i] = true;
								}
								else if (layerName[GOTO_ROOM][i] == "FirstDoorOpened" || layerName[GOTO_ROOM][i] == "SecondDoorOpened" || 
								         layerName[GOTO_ROOM][i] == "FirstBaseAndWeight" || layerName[GOTO_ROOM][i] == "SecondBaseAndWeight")
								{
									layerVisible[GOTO_ROOM][i] = false;
								}
							}

							room.DisableArea("FirstBase");
							room.DisableArea("SecondBase");

							showHot = false;
						}
					}
					break;
				case 15:
					if (layer.name.Equals("FirstMallet"))
					{
						if (inventory.IsNotPick())
						{
							room.Hide("FirstMallet", false);

							inventory.AddItem(Item.Ch5_FirstMallet);

							showHot = false;
						}
					}
					break;
				case 17:
					if (layer.name.Equals("SecondMallet"))
					{
						if (inventory.IsNotPick())
						{
							room.Hide("SecondMallet", false);

							inventory.AddItem(Item.Ch5_SecondMallet);

							showHot = false;
						}
					}
					break;
				case 19:
					if (layer.name.Equals("FirstBase"))
					{
						if (inventory.IsPickUp(Item.Ch5_FirstMallet) || inventory.IsPickUp(Item.Ch5_SecondMallet))
						{
							inventory.RemoveItem(inventory.IsPickUp(Item.Ch5_FirstMallet) ? Item.Ch5_FirstMallet : Item.Ch5_SecondMallet );

							room.Hide("FirstBase");
							room.Show("FirstBaseAndMallet");
							Sound.StartSFX("circularKeyPressedAndChestOpened");
							
							showHot = false;
						}
					}
					else if (layer.name.Equals("SecondBase"))
					{
						if (inventory.IsPickUp(Item.Ch5_FirstMallet) || inventory.IsPickUp(Item.Ch5_SecondMallet))
						{
							inventory.RemoveItem(inventory.IsPickUp(Item.Ch5_FirstMallet) ? Item.Ch5_FirstMallet : Item.Ch5_SecondMallet );

							room.Hide("SecondBase");
							room.Show("SecondBaseAndMallet");
							Sound.StartSFX("circularKeyPressedAndChestOpened");

							showHot = false;
						}
					}
					break;
				case 20:
					if (layer.name.Equals("FirstDoorOpened") || layer.name.Equals("SecondDoorOpened"))
					{
						if (inventory.IsNotPick())
						{
							// Stores an opened door for the tomb so it shows when the generic door
							// branch above moves there.
							for (int i = 0; i < layerName[GOTO_TOMB].Length; i++)
							{
								if (layerName[GOTO_TOMB][i] == "OpenedDoor")
								{
									layerVisible[GOTO_TOMB][i] = true;
								}
								else if (layerName[GOTO_TOMB][i] == "ClosedDoor")
								{
									layerVisible[GOTO_TOMB][i] = false;
								}
							}

							showHot = false;
						}
					}
					break;
				case 24:
					if (layer.name.Equals("WallSymbol01") || layer.name.Equals("WallSymbol02") || layer.name.Equals("WallSymbol03"))
					{
						if (inventory.IsNotPick())
						{
							room.DisableArea("WallSymbol01");
							room.DisableArea("WallSymbol02");
							room.DisableArea("WallSymbol03");

							showHot = false;
						}
					}
					break;
				case 25:
					// Every sign but Pisces only shows a dialog; Pisces disables all twelve,
					// reveals SecretDoor and completes the objective UpdateStep's step 25 waits
					// for.
					if (layer.name.Equals("Aquarius") || layer.name.Equals("Capricorn") || layer.name.Equals("Sagittarius") || layer.name.Equals("Scorpio") ||
						layer.name.Equals("Libra") || layer.name.Equals("Virgo") || layer.name.Equals("Leo") || layer.name.Equals("Cancer") ||
						layer.name.Equals("Gemini") || layer.name.Equals("Taurus") || layer.name.Equals("Aries"))
					{
						if (inventory.IsNotPick())
						{
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_11);
						
							showHot = false;
						}
					}
					else if (layer.name.Equals("Pisces"))
					{
						if (inventory.IsNotPick())
						{
							room.DisableArea("Aquarius");
							room.DisableArea("Capricorn");
							room.DisableArea("Sagittarius");
							room.DisableArea("Scorpio");
							room.DisableArea("Libra");
							room.DisableArea("Virgo");
							room.DisableArea("Leo");
							room.DisableArea("Cancer");
							room.DisableArea("Gemini");
							room.DisableArea("Taurus");
							room.DisableArea("Aries");
							room.DisableArea("Pisces");
							room.Show("SecretDoor");
							Sound.StartSFX("circularKeyPressedAndChestOpened");

							travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_04);
						
							showHot = false;
						}
					}
					break;
				case 26:
					if (layer.name.Equals("SecretDoor"))
					{
						if (inventory.IsNotPick())
						{
							room.DisableArea("SecretDoor");
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_12);
							
							showHot = false;
						}
					}
					break;
			}

			if (showHot && inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			SystHotSpot.Show (SystHotSpot.Type.NONE);
		}
	}
	
	protected override bool IsBusy()
	{
		// Reports the room as busy while the puzzle overlay is shown.
		return puzzle.isVisible;
	}

	#region save management

	protected override RoomName.Room GetCurrentRoom()
	{
		// Checked from the deepest room outward; with no other background visible the camp is
		// assumed.
		if (room.Get("BgMeeting").visible) 
			return RoomName.Room.MeetingRoom_02;
		if (room.Get("BgTomb").visible)
			return RoomName.Room.Tomb_02;
		if (room.Get("BgUnder").visible) 
			return RoomName.Room.UndergroundRoom_02;

		return RoomName.Room.ArcheologicCampDay_02;
	}
	
	protected override string GetSaveString()
	{
		// Layout: three flag characters, four single-digit counters, one character per layer (11 +
		// 19 + 6 + 19 = 55), then gotoSubRoom as text, e.g. "-1" when no change is pending.
		string save = string.Empty;
		
		save += puzzle.success ? "1" : "0";
		save += firstPuzzle ? "1" : "0";
		save += talkWorker ? "1" : "0";
		

		save += tryGetKey;
		save += archeoLeft;
		save += nego1Step;
		save += nego2Step;

		for (int i = 0; i < layerVisible.Length; i++)
		{
			for (int j = 0; j < layerVisible[i].Length; j++)
				save += layerVisible[i][j] ? "1" : "0";
		}

		save += gotoSubRoom;

		return save;
	}
	
	protected override void SetSaveString(string save)
	{
		puzzle.success = ( save[0] == '0' ) ? false : true;
		firstPuzzle = ( save[1] == '0' ) ? false : true;
		talkWorker = ( save[2] == '0' ) ? false : true;

		// Each counter is one character, so this relies on values staying between 0 and 9.
		tryGetKey = save[3] - '0';
		archeoLeft = save[4] - '0';
		nego1Step = save[5] - '0';
		nego2Step = save[6] - '0';

		string layersBoolString = save.Substring(7);

		int k = 0;
		for (int i = 0; i < layerVisible.Length; i++)
		{
			for (int j = 0; j < layerVisible[i].Length; j++)
			{
				// Any character other than '0' reads as true; the index k walks the groups in the
				// same order they were written.
				layerVisible[i][j] = (layersBoolString[k] == '0') ? false : true;
				k++;
			}
		}

		// Whatever remains after the layer bits is the pending room change, parsed as an integer
		// so "-1" is read correctly.
		gotoSubRoom = int.Parse(layersBoolString.Substring(k));

		// Queues music matching the room shown; the meeting room needs both the interior music and
		// the wind loop that UpdateStep starts on entry.
		if (room.Get("BgMeeting").visible)
			queueBGM = new string[] { "babylone_ruins_int", "vent_simple" };
		else if (room.Get("BgTomb").visible)
			queueBGM = new string[] { "babylone_ruins_int" };
		else if (room.Get("BgUnder").visible)
			queueBGM = new string[] { "babylone_ruins_int" };
		else
			queueBGM = new string[] { "babylone_ruins_ext" };
	}

	#endregion save management
}
