/*
 * Runs a timed room scene as a step machine. Start either restores a saved run or sets up layers,
 * inventory and travelogue. UpdateStep acts on the current `step` on each call, and Active records
 * the player's clicks in shared fields such as transID, blueStep and the room's area flags, which
 * UpdateStep reads on its next call to advance. The translation and puzzle overlays pause the
 * countdown: saveTime keeps remainTime while the room is faded out, and the value is restored when
 * the overlay succeeds. GetSaveString and SetSaveString turn this progress into a fixed-position
 * string and read it back.
 */
using UnityEngine;
public class WalkThrough_6_2 : WalkThrough
{
	/// <summary>
	/// Indexes 0 to 2 belong to Cuneiform01 to Cuneiform03 and index 3 to Cuneiform04; IsBusy and
	/// the save string read exactly four entries, so the array needs at least four.
	/// </summary>
	public Translation[] translation;
	public Puzzle puzzle;
	/// <summary>
	/// -1 means no inscription is selected; Active sets 0 to 3 in steps 2 and 6, and UpdateStep
	/// drives that translation overlay until it clears the value back to -1.
	/// </summary>
	private int transID = -1;
	/// <summary>
	/// Counts the intro beats of step 1 from 0 to 5; each UpdateStep call performs one beat.
	/// </summary>
	private int openStep = 0;
	/// <summary>
	/// Incremented after each finished translation dialog; step 2 only advances once it reaches 3.
	/// </summary>
	private int transCount = 0;
	/// <summary>
	/// 0 until the puzzle is solved, 1 after the valve sound plays, 2 after the follow-up dialog;
	/// step 8 unlocks the command panel at 2.
	/// </summary>
	private int blueStep = 0;
	/// <summary>
	/// Holds remainTime while an overlay hides the room; -1 when nothing is stored.
	/// </summary>
	private float saveTime = -1;
	private bool waterOut = false;
	private bool ending = false;
	/// <summary>
	/// One flag per translation, true until its overlay has been shown once; a later failure on the
	/// same inscription sends the player back to the menu.
	/// </summary>
	private bool[] firstTranslate;
	private bool firstPuzzle;
	void Start ()
	{
		firstTranslate = new bool[translation.Length];
		for (int i = 0; i < firstTranslate.Length; ++i)
		{
			firstTranslate[i] = true;
		}
		firstPuzzle = true;
		// The load flag is consumed here, so it is honoured once; an empty roomProperty falls
		// through to a fresh setup.
		if (Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;
			if (Globals.profile.roomProperty.Length > 0)
			{
				StartWithLoad();
				return;
			}
		}
		// init room
		room.Show("Morgana", false);
		room.Show("CommandPanel", false);
		room.Show("BlueValve", false);
		room.Show("RedValve", false);
		room.Show("SilverValve", false);
		room.Show("CopperValve", false);
		room.Show("BlueValveSlot", false);
		room.Show("Cuneiform01", false);
		room.Show("Cuneiform02", false);
		room.Show("Cuneiform03", false);
		room.Show("Cuneiform04", false);
		room.Show("Pazuzu", false);
		room.Show("ExitDoor", false);
		room.Show("Bg", false);
		// init inventory
		inventory.SetCurrentPlayer(Actor.Main.PhilipMortimer);
		inventory.allowCombine = true;
		inventory.allowSwitch = false;
		inventory.Clear();
		// init travelogue
		travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_05);
		travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SECRETLABO);
		travelogue.UpdateCharacter(Character.ID_CHARACTER_RM02, Character.ID_CHARACTER_RM03);
		travelogue.Save();
	}
	public override void UpdateStep()
	{
		// Keeps Cuneiform04 from drawing under the inventory bar. Example: currBarHeight 600,
		// layer y 550 and a 120-pixel texture give a height of clamp(50, 0, 120) = 50.
		string[] clipLayer = {"Cuneiform04"}; int currBarHeight = Globals.GAME_HEIGHT - inventory.GetBarLevel();
		for (int i = 0; i < clipLayer.Length; ++i)
		{
			RoomLoader.Layer current = room.Get(clipLayer[i]);
			current.rect.height = Mathf.Clamp(currBarHeight - current.rect.y, 0, current.tex.height);
		}
		// remainTime below zero means no countdown. Water rises through three bands: at 90 or less
		// WaterLow shows, at 60 or less WaterMid replaces it, and at 30 or less WaterHigh replaces
		// WaterMid. For example, at 45 the mid band applies. The visibility checks keep Show and
		// Hide from firing again on every call.
		if (remainTime >= 0)
		{
			if (remainTime <= 30)
			{
				if (!room.Get("WaterHigh").visible)
				{
					room.Show("WaterHigh", true);
				}
				if (room.Get("WaterMid").visible)
				{
					room.Hide("WaterMid", true);
				}
				// The mask only goes over the valve once it has been placed in its slot.
				if (!room.Get("BlueValveMask").visible && room.Get("BlueValvePlaced").visible)
				{
					room.Show("BlueValveMask", true);
				}
			}
			else if (remainTime <= 60)
			{
				if (!room.Get("WaterMid").visible)
				{
					room.Show("WaterMid", true);
				}
				if (room.Get("WaterLow").visible)
				{
					room.Hide("WaterLow", true);
				}
			}
			else if (remainTime <= 90)
			{
				if (!room.Get("WaterLow").visible)
				{
					room.Show("WaterLow", true);
				}
			}
		}
		// pointer interaction
		RoomLoader.Layer onMouse = room.MouseOver();
		if (onMouse != null)
		{
			if (onMouse.hotSpot)
			{
				if (onMouse.name.Equals("Morgana"))
				{
					CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				}
				else
				{
					CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
				}
			}
			else if (onMouse.name.Equals("BlueValve"))
			{
				CursorManager.SetCursor(Globals.CURSOR_PICK);
			}
			else if (onMouse.name.Equals("RedValve")
				|| onMouse.name.Equals("SilverValve")
				|| onMouse.name.Equals("CopperValve")
				|| onMouse.name.Equals("Cuneiform01")
				|| onMouse.name.Equals("Cuneiform02")
				|| onMouse.name.Equals("Cuneiform03")
				|| onMouse.name.Equals("Cuneiform04")
				|| onMouse.name.Equals("BlueValveSlot")
				|| onMouse.name.Equals("CommandPanel")
				|| onMouse.name.Equals("ExitDoor"))
			{
				CursorManager.SetCursor(Globals.CURSOR_INTERACT);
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
			// Runs for a single call: it starts the music, enables the three examine hotspots and
			// moves on.
			case 0:
				// play bgm
				Sound.StopBGM();
				Sound.StartBGM("babylone_ruins_int");
				// enable interact
				room.EnableHotSpot("Pazuzu");
				room.EnableHotSpot("CommandPanel");
				room.EnableHotSpot("Morgana");
				step++;
				break;
			case 1:
				// step 01
				if (openStep == 5)
				{
					// enable interact
					StartTimer(120);
					Sound.StartBGM("roaring_water_loop");
					room.EnableArea("Cuneiform01");
					room.EnableArea("Cuneiform02");
					room.EnableArea("Cuneiform03");
					room.EnableArea("RedValve");
					room.EnableArea("SilverValve");
					room.EnableArea("CopperValve");
					travelogue.Save();
					step++;
				}
				else if (openStep == 4)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_30);
					++openStep;
				}
				else if (openStep == 3)
				{
					room.Hide("Moreno", true);
					++openStep;
				}
				else if (openStep == 2)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_29);
					++openStep;
				}
				else if (openStep == 1)
				{
					room.Show("Moreno", true);
					++openStep;
				}
				else
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_15);
					++openStep;
				}
				break;
			case 2:
				// step 02
				if (transID == -1)
				{
					// add information
					if (translation[0].success && !travelogue.ContainsInformation(Information.ID_INFO_MACHINETRANSLATION_01))
					{
						travelogue.AddInformation(Information.ID_INFO_BLANK);
						travelogue.AddInformation(Information.ID_INFO_MACHINETRANSLATION_01);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					}
					else if (translation[1].success && !travelogue.ContainsInformation(Information.ID_INFO_MACHINETRANSLATION_02))
					{
						travelogue.AddInformation(Information.ID_INFO_BLANK);
						travelogue.AddInformation(Information.ID_INFO_MACHINETRANSLATION_02);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					}
					else if (translation[2].success && !travelogue.ContainsInformation(Information.ID_INFO_MACHINETRANSLATION_03))
					{
						travelogue.AddInformation(Information.ID_INFO_BLANK);
						travelogue.AddInformation(Information.ID_INFO_MACHINETRANSLATION_03);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					}
					// next step
					if (transCount == 3)
					{
						step++;
					}
				}
				else if (translation[transID].success && room.isVisible)
				{
					// add objective
					if (!travelogue.ContainsObjective(6, Objective.ID_OBJECTIVE_CHAP06_06))
					{
						travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_06);
						travelogue.AddInformation(Information.ID_INFO_EVILMACHININSTRUCTIONS);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
						Delay(0.5f);
					}
					else
					{
						// show dialog
						switch (transID)
						{
							case 0:
								DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_18);
								break;
							case 1:
								DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_19);
								break;
							case 2:
								DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_20);
								break;
						}
						transID = -1;
						++transCount;
					}
				}
				else if (translation[transID].success)
				{
					// rollback previous step
					room.FadeIn();
					StartTimer(120);
					remainTime = saveTime;
					saveTime = -1;
					Sound.StartBGM("roaring_water_loop");
				}
				else if (!room.isVisible)
				{
					if (firstTranslate[transID])
					{
						firstTranslate[transID] = false;
						translation[transID].Show();
					}
					else
					{
						// failed: back to menu
						Application.LoadLevel("MenuScene");
					}
				}
				else
				{
					// save
					saveTime = remainTime;
					StopTimer();
					room.FadeOut();
					SystHotSpot.Clear();
				}
				break;
			case 3:
				// step 03
				if (!room.Get("RedValve").area)
				{
					step++;
				}
				break;
			case 4:
				// step 04
				if (!room.Get("SilverValve").area)
				{
					step++;
				}
				break;
			case 5:
				// step 05
				if (!room.Get("CopperValve").area)
				{
					room.EnableArea("Cuneiform04");
					step++;
				}
				break;
			case 6:
				// step 06
				if (transID == -1)
				{
					// get blue valve & next step
					if (translation[3].success && !travelogue.ContainsInformation(Information.ID_INFO_MACHINETRANSLATION_04))
					{
						travelogue.AddInformation(Information.ID_INFO_BLANK);
						travelogue.AddInformation(Information.ID_INFO_MACHINETRANSLATION_04);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
						// add objective
						travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_06);
						travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_07);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
						// unlock blue valve
						room.EnableArea("BlueValve");
						step++;
					}
				}
				else if (translation[transID].success && room.isVisible)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_25);
					transID = -1;
					++transCount;
				}
				else if (translation[transID].success)
				{
					// rollback previous step
					room.FadeIn();
					StartTimer(120);
					remainTime = saveTime;
					saveTime = -1;
					Sound.StartBGM("roaring_water_loop");
				}
				else if (!room.isVisible)
				{
					if (firstTranslate[transID])
					{
						firstTranslate[transID] = false;
						translation[transID].Show();
					}
					else
					{
						// failed: back to menu
						Application.LoadLevel("MenuScene");
					}
				}
				else
				{
					// save
					saveTime = remainTime;
					StopTimer();
					room.FadeOut();
					SystHotSpot.Clear();
				}
				break;
			case 7:
				// step 07
				if (inventory.ContainsItem(Item.Ch6_BlueValve))
				{
					// add symbol
					travelogue.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_BLUEVALVE);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
					// unlock valve slot
					room.EnableArea("BlueValveSlot");
					step++;
				}
				break;
			case 8:
				// step 08
				if (blueStep == 2)
				{
					// add objective
					travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_07);
					travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_08);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
					// unlock command panel
					room.DisableHotSpot("CommandPanel");
					room.EnableArea("CommandPanel");
					step++;
				}
				else if (blueStep == 1)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_26);
					++blueStep;
				}
				else if (puzzle.success && room.isVisible)
				{
					// show fx && next step
					Sound.StartSFX("shut_valve", false);
					Delay(0.5f);
					blueStep = 1;
				}
				else if (puzzle.success)
				{
					// replace valve
					room.Show("BlueValvePlaced", false);
					if (room.Get("WaterHigh").visible)
					{
						room.Show("BlueValveMask", false);
					}
					// rollback previous step
					room.FadeIn();
					StartTimer(120);
					remainTime = saveTime;
					saveTime = -1;
					Sound.StartBGM("roaring_water_loop");
				}
				else if (!room.isVisible)
				{
					if (firstPuzzle)
					{
						firstPuzzle = false;
						puzzle.Show();
					}
					else
					{
						// failed: back to menu
						Application.LoadLevel("MenuScene");
					}
				}
				else if (!inventory.ContainsItem(Item.Ch6_BlueValve))
				{
					// save
					saveTime = remainTime;
					StopTimer();
					room.FadeOut();
					SystHotSpot.Clear();
				}
				break;
			case 9:
				// step 09
				if (waterOut)
				{
					// open escape
					if (room.Get("WaterHigh").visible)
					{
						room.Hide("WaterHigh", true);
					}
					else if (room.Get("WaterMid").visible)
					{
						room.Hide("WaterMid", true);
					}
					else if (room.Get("WaterLow").visible)
					{
						room.Hide("WaterLow", true);
					}
					else if (room.Get("BlueValveMask").visible)
					{
						room.Hide("BlueValveMask", true);
					}
					// enable interact
					room.EnableArea("ExitDoor");
					room.DisableHotSpot("Morgana");
					step++;
				}
				else if (travelogue.IsCompletedObjective(6, Objective.ID_OBJECTIVE_CHAP06_05))
				{
					// show shout
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_27);
					waterOut = true;
				}
				break;
			case 10:
				// step 10
				if (ending)
				{
					// show ending scene
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_32);
					step++;
				}
				else if (room.Get("BlakeMoreno").visible)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_28);
					ending = true;
				}
				break;
			case 11:
				// step 11
				room.FadeOut();
				SystHotSpot.Clear();
				step++;
				break;
			default:
				// win
				Menu.setWin = true;
				Application.LoadLevel("MenuScene");
				break;
		}
	}
	/// <summary>
	/// Handles a click on a layer, or on nothing when layer is null. It only records what happened
	/// in fields and areas; UpdateStep reacts to them on its next call.
	/// </summary>
	public override void Active (RoomLoader.Layer layer)
	{
		// ignore interact
		if (layer == null)
		{
			// cancel item pick
			if (inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
			return;
		}
		// hotSpot interaction
		if (layer.hotSpot)
		{
			// cancel item pick
			if (inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			else
			{
				SystHotSpot.Type type = SystHotSpot.Type.NONE;
				if (layer.name.Equals("Pazuzu"))
				{
					// add symbol
					type = SystHotSpot.Type.ID_HOTSPOT_PAZUZU;
				}
				else if (layer.name.Equals("CommandPanel"))
				{
					// add symbol
					type = SystHotSpot.Type.ID_HOTSPOT_COMMANDPANEL;
				}
				else if (layer.name.Equals("Morgana"))
				{
					type = SystHotSpot.Type.ID_CHITCHAT_MORGANA_CH6;
				}
				SystHotSpot.Show(type, layer.rect);
				if (type == SystHotSpot.Type.ID_HOTSPOT_PAZUZU && !travelogue.ContainsObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_SYMBOLE_THEFLOOD))
				{
					travelogue.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_SYMBOLE_THEFLOOD);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				}
				else if (type == SystHotSpot.Type.ID_HOTSPOT_COMMANDPANEL && !travelogue.ContainsObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_EVILMACHINE))
				{
					travelogue.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_EVILMACHINE);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				}
			}
		}
		else
		{
			// room interaction
			bool useCursor = true;
			switch (step)
			{
				case 1:
					// step 01
					// ignore interact
					break;
				case 2:
					// step 02
					if (layer.name.Equals("RedValve") || layer.name.Equals("SilverValve") || layer.name.Equals("CopperValve"))
					{
						if (inventory.IsNotPick())
						{
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_16);
							useCursor = false;
						}
					}
					if (layer.name.Equals("Cuneiform01") || layer.name.Equals("Cuneiform02") || layer.name.Equals("Cuneiform03"))
					{
						if (inventory.IsNotPick())
						{
							// This hint only appears before any translation has been completed.
							if (transCount == 0)
							{
								DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_17);
							}
							// Disabling the area stops the same inscription being picked twice;
							// transID maps the name to its translation index.
							room.DisableArea(layer.name);
							// select translate
							if (layer.name.Equals("Cuneiform01"))
							{
								transID = 0;
							}
							else if (layer.name.Equals("Cuneiform02"))
							{
								transID = 1;
							}
							else
							{
								transID = 2;
							}
							useCursor = false;
						}
					}
					break;
				case 3:
					// step 03
					if (layer.name.Equals("RedValve"))
					{
						if (inventory.IsNotPick())
						{
							// disable area
							room.DisableArea("RedValve");
							// show fx
							Sound.StartSFX("shut_valve", false);
							// show shout
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_21);
							useCursor = false;
						}
					}
					else if (layer.name.Equals("SilverValve") || layer.name.Equals("CopperValve"))
					{
						// A wrong valve costs 15 seconds. The floor keeps remainTime just above
						// zero, because UpdateStep treats negative values as no countdown.
						// Example: 10 becomes -5 and is then raised to 0.001.
						if (inventory.IsNotPick())
						{
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_23);
							remainTime -= 15;
							if (remainTime < 0.001f)
							{
								remainTime = 0.001f;
							}
							useCursor = false;
						}
					}
					break;
				case 4:
					// step 04
					if (layer.name.Equals("SilverValve"))
					{
						if (inventory.IsNotPick())
						{
							// disable area
							room.DisableArea("SilverValve");
							// show fx
							Sound.StartSFX("shut_valve", false);
							// show shout
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_22);
							useCursor = false;
						}
					}
					else if (layer.name.Equals("CopperValve"))
					{
						if (inventory.IsNotPick())
						{
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_23);
							remainTime -= 15;
							if (remainTime < 0.001f)
							{
								remainTime = 0.001f;
							}
							useCursor = false;
						}
					}
					break;
				case 5:
					// step 05
					if (layer.name.Equals("CopperValve"))
					{
						if (inventory.IsNotPick())
						{
							// disable area
							room.DisableArea("CopperValve");
							// show fx
							Sound.StartSFX("shut_valve", false);
							// show shout
							DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP06_31);
							useCursor = false;
						}
					}
					break;
				case 6:
					// step 06
					if (layer.name.Equals("Cuneiform04"))
					{
						if (inventory.IsNotPick())
						{
							room.DisableArea(layer.name);
							transID = 3;
							useCursor = false;
						}
					}
					break;
				case 7:
					// step 07
					if (layer.name.Equals("BlueValve"))
					{
						if (inventory.IsNotPick())
						{
							// hide layer
							room.Hide(layer.name, false);
							// add new item
							inventory.AddItem(Item.Ch6_BlueValve, false);
							useCursor = false;
						}
					}
					break;
				case 8:
					// step 08
					if (layer.name.Equals("BlueValveSlot"))
					{
						if (inventory.IsPickUp(Item.Ch6_BlueValve))
						{
							// remove item
							inventory.RemoveItem(Item.Ch6_BlueValve);
							room.DisableArea(layer.name);
							useCursor = false;
						}
					}
					break;
				case 9:
					// step 09
					if (layer.name.Equals("CommandPanel"))
					{
						if (inventory.IsNotPick())
						{
							// disable interact
							room.DisableArea(layer.name);
							// stop timer
							StopTimer();
							Sound.StopBGM("roaring_water_loop");
							// update travelogue
							travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_05);
							// show narration
							Narration.Show(Narration.Text.ID_CHAP6_MACHINESTOP, string.Empty);
							useCursor = false;
						}
					}
					break;
				case 10:
					// step 10
					if (layer.name.Equals("ExitDoor"))
					{
						if (inventory.IsNotPick())
						{
							// disable interact
							room.DisableArea(layer.name);
							// update travelogue
							travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_08);
							// show end of scene
							room.Show("BlakeMoreno", true);
							useCursor = false;
						}
					}
					break;
			}
			if (useCursor && inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
		}
	}
	protected override bool IsBusy()
	{
		// True while any of the four translation overlays or the puzzle is on screen.
		return translation[0].isVisible || translation[1].isVisible || translation[2].isVisible || translation[3].isVisible || puzzle.isVisible;
	}
	protected override RoomName.Room GetCurrentRoom()
	{
		return RoomName.Room.MorenosLab;
	}
	protected override string GetSaveString()
	{
		// Fixed layout: five success digits, openStep, blueStep, waterOut, ending, four
		// firstTranslate digits, firstPuzzle, transCount, then transID followed by '|', then
		// saveTime. Example: "110005000001112-1|-1".
		string save = string.Empty;
		save += translation[0].success ? "1" : "0";
		save += translation[1].success ? "1" : "0";
		save += translation[2].success ? "1" : "0";
		save += translation[3].success ? "1" : "0";
		save += puzzle.success ? "1" : "0";
		save += openStep;
		save += blueStep;
		save += waterOut ? "1" : "0";
		save += ending ? "1" : "0";
		save += firstTranslate[0] ? "1" : "0";
		save += firstTranslate[1] ? "1" : "0";
		save += firstTranslate[2] ? "1" : "0";
		save += firstTranslate[3] ? "1" : "0";
		save += firstPuzzle ? "1" : "0";
		save += transCount;
		save += transID + "|";
		save += saveTime;
		return save;
	}
	protected override void SetSaveString(string save)
	{
		// Reads the positions written by GetSaveString. Single-character fields become digits by
		// subtracting '0'. transID spans from index 15 up to '|'; in the example above that is
		// Substring(15, 2) = "-1", and everything after '|' is saveTime.
		translation[0].success = save[0] != '0';
		translation[1].success = save[1] != '0';
		translation[2].success = save[2] != '0';
		translation[3].success = save[3] != '0';
		puzzle.success = save[4] != '0';
		openStep = save[5] - '0';
		blueStep = save[6] - '0';
		waterOut = save[7] != '0';
		ending = save[8] != '0';
		firstTranslate[0] = save[9] != '0';
		firstTranslate[1] = save[10] != '0';
		firstTranslate[2] = save[11] != '0';
		firstTranslate[3] = save[12] != '0';
		firstPuzzle = save[13] != '0';
		transCount = save[14] - '0';
		transID = int.Parse(save.Substring(15, save.IndexOf('|') - 15));
		saveTime = float.Parse(save.Substring(save.IndexOf('|') + 1));
		// resume sound
		queueBGM = new string[1];
		queueBGM[0] = "babylone_ruins_int";
	}
	protected override bool IsSaveable()
	{
		// && binds tighter than ||, so saving is allowed before step 2, in step 2 while remainTime
		// equals exactly 120, or from step 9 on once remainTime is -1.
		return step < 2 || step == 2 && remainTime == 120 || step >= 9 && remainTime == -1;
	}
}
