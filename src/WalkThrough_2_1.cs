/*
 * Runs the day scene at the camp as a numbered step machine. Start sets up the layers, Philip
 * Mortimer's inventory and the chapter 2 objective and map entries. UpdateStep walks through
 * several stages: talk to Morgana or the workers, show the workers the statue picture, talk to
 * Morgana, lift the tarp, negotiate with a worker, reveal the second tunnel, have a final talk,
 * then load the night scene. Active sets talkMorgana and talkWorker and disables areas, and
 * UpdateStep polls these to advance. The two flags and holeTarpStep are the only scene-specific
 * saved state.
 */
using System;
using UnityEngine;

public class WalkThrough_2_1 : WalkThrough
{
	/// <summary>
	/// talkMorgana is set by clicking Morgana in step 1. talkWorker is set whenever the second
	/// workers chit-chat is shown, which happens only when the player is not PhilipMortimer.
	/// </summary>
	private bool talkMorgana, talkWorker;
	/// <summary>
	/// This counter holds the sub-stage, from 0 to 3, inside step 5.
	/// </summary>
	private int holeTarpStep;
		
	//Chapter Initialisation
	void Start()
	{
		if (Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;
			
			if (Globals.profile.roomProperty.Length > 0)
			{
				StartWithLoad();
				return;
			}
		}
		
        //Room Initialization
        room.Show("MorganaDay", false);
        room.Show("CampfireDay", false);
        room.Show("RopeDay", false);
        room.Show("WoodStickDay", false);
        room.Show("Workers", false);
        room.Show("HoleTarp", false);
        room.Show("Tent", false);
        room.Show("BgDay", false);

        //Inventory Initialization
        inventory.SetCurrentPlayer(Actor.Main.PhilipMortimer);
        inventory.allowCombine = true;
        inventory.allowSwitch = true;
        inventory.Clear();

        //Give Items
        inventory.AddItem(Item.Ch2_PazuzuStatuePicture, true);
        inventory.AddItem(Item.Ch2_RuinsMap, true);
		inventory.AddItem(Item.Ch2_MorganaPicture, true);
        inventory.AddItem(Item.Ch2_Handkerchief, true);

        //Update Travelogue
        travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_01);
        // The ruins places and the picture, plan and photo symbols are all recorded on the Babylon
        // ruins map.
        travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_IRAK);
        travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_BABYLONRUINS);
        travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUPICTURE);
        travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_RUINSPLAN);
        travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PICTURE);
        travelogue.Save();
    }

    //Update method (called once per frame)
    public override void UpdateStep()
    {
        RoomLoader.Layer sprite = room.MouseOver();

        if (sprite != null)
        {
            if (sprite.hotSpot)
            {
                if (sprite.name.Equals("Workers"))
                {
                    CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
                }
                else
                {
                    CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
                }
            }
            else if (sprite.name.Equals("HoleTarp"))
            {
                CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
            }
            else if (sprite.name.Equals("Workers"))
            {
                // Workers as an area means the picture can be used on them, so the interact cursor
                // is shown before step 5 and the speak cursor after.
                if (step < 5)
                {
                    CursorManager.SetCursor(Globals.CURSOR_INTERACT);
                }
                else
                {
                    CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
                }
            }
            else if (sprite.name.Equals("MorganaDay"))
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

        switch (step)
        {
            //Day1 Part1
            case 0:
                Sound.StopBGM();
                Sound.StartBGM("babylone_ruins_ext");

                //Enable hotspot
                room.EnableHotSpot("HoleTarp");
                room.EnableHotSpot("CampfireDay");
                room.EnableHotSpot("WoodStickDay");
                room.EnableHotSpot("RopeDay");
                room.EnableHotSpot("Tent");
                room.EnableHotSpot("Workers");
                room.EnableArea("MorganaDay");
                step++;
                break;

            //Day1 Part1 bis
            case 1:
                // The step ends as soon as either conversation has happened. Until then, Morgana's
                // area follows the active character on every call: it is disabled while
                // PhilipMortimer is playing and enabled otherwise, so switching characters toggles
                // it.
                if (talkMorgana || talkWorker)
                {
                    room.DisableArea("MorganaDay");
                    step++;
                }
                else if (Globals.player == Actor.Main.PhilipMortimer)
                {
                    room.DisableArea("MorganaDay");
                }
                else //Morgana
                {
                    room.EnableArea("MorganaDay");
                }
                break;

            case 2:
                // This step needs the workers chit-chat specifically, even when step 1 was passed
                // by talking to Morgana. The workers hotspot is then swapped for an area so the
                // picture can be used on it.
                if (talkWorker)
                {
                    room.DisableHotSpot("Workers");
                    room.EnableArea("Workers");
                    step++;
                }
                break;

            case 3:
                // Active step 3 disables the Workers area when the statue picture is used on it.
                if (!room.Get("Workers").area)
                {
                    room.EnableArea("MorganaDay");
                    step++;
                }
                break;

            case 4:
                // Active step 4 disables Morgana's area after the conversation. The tarp then
                // becomes an area that can be lifted.
                if (!room.Get("MorganaDay").area)
                {
                    room.DisableHotSpot("HoleTarp");
                    room.EnableArea("HoleTarp");

                    travelogue.Save();
                    step++;
                }
                break;

				//Open hidden passageway
            case 5:
				// The branches are tested from the last sub-stage down. At 0 the step waits until
				// Active hides the tarp, then shows a dialog. At 1 it opens the worker
				// negotiation. At 2 it waits for victory, or ends the game on game over. At 3 it
				// reveals the tunnel and advances.
				if (holeTarpStep == 3)
                { 
					travelogue.AddInformation(Information.ID_INFO_PAZUZUBROTHERHOOD);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);

					room.Show("SecondTunnel", false);
					room.EnableHotSpot("SecondTunnel");
					// Morgana's area is re-enabled for the closing conversation in Active step 6.
					room.EnableArea("MorganaDay");
                    step++;
				}
				else if (holeTarpStep == 2)
				{
					if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
					{
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_05);
						holeTarpStep++;
					}
					else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
					{
						GameOver();
					}
				}
                else if (holeTarpStep == 1)
				{
                    NegociateDeduct.Show(NegociateDeduct.Text.ID_C02_N01_S01, Actor.Secondary.Ch2_Worker, Globals.player);
                    holeTarpStep++;
				}
                else if (!room.Get("HoleTarp").visible)
				{
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_04);
					holeTarpStep++;
				}
				break;

			case 6:
				// The objective is completed only after Active step 6 disables Morgana's area.
				if (!room.Get("MorganaDay").area)
				{
					travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_01);

					step++;
				}
				break;

            case 7:
                room.FadeOut();
                SystHotSpot.Clear();
                step++;
                break;

            default:
                // Every step past 7 lands here, and the night camp scene is loaded through the
                // loading scene.
                Globals.nextScene = "PlayScene.room.2-2.archeoCampNight";
                Application.LoadLevel("LoadScene");
                break;
		}
	}
	
    //[HotSpot] Event
    public override void Active(RoomLoader.Layer layer)
    {
        if (layer == null)
        {
            // A click on no layer only drops a held item and clears the message.
            if (inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }

            SystHotSpot.Show(SystHotSpot.Type.NONE);
            return;
        }
        
        if (layer.hotSpot)
        {
            if (inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }
            else
            {
                SystHotSpot.Type sysHotSpotType = SystHotSpot.Type.NONE;

                if (layer.name.Equals("RopeDay"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_ROPE;
                }
                else if (layer.name.Equals("WoodStickDay"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_WOODSTICK;
                }
                else if (layer.name.Equals("CampfireDay"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_CAMPFIREDAY;
                }
                else if (layer.name.Equals("Tent"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_TENT;
                }
                else if (layer.name.Equals("SecondTunnel"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_SECONDTUNNEL;
                }
                else if (layer.name.Equals("HoleTarp"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_HOLETARP;
                }
                else if (layer.name.Equals("Workers"))
				{
                    sysHotSpotType = ((Globals.player == Actor.Main.PhilipMortimer) ? (SystHotSpot.Type.ID_CHITCHAT_WORKERS_01) : (SystHotSpot.Type.ID_CHITCHAT_WORKERS_02));
                }

				SystHotSpot.Show(sysHotSpotType, layer.rect);
                // Showing the second workers text is what sets talkWorker, which lets UpdateStep
                // steps 1 and 2 advance.
                if (sysHotSpotType == SystHotSpot.Type.ID_CHITCHAT_WORKERS_02)
                {
                    talkWorker = true;
                }
            }
        }
        else
        {
            // A click on an area that is not the action the current step accepts drops the held
            // item. Each accepted branch keeps it.
            bool resetPick = true;
            
            switch (step)
            {
                //Day1 Part1
                case 1: //Talk Morgana
                    if (layer.name.Equals("MorganaDay"))
                    {
						if (inventory.IsNotPick())
						{
							// This flag lets UpdateStep step 1 advance even if the workers were
							// never spoken to.
							talkMorgana = true;
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_01);
                            resetPick = false;
						}
                    }
                    break;

                case 2:
                    break;

                case 3: //Use PazuzuStatuePicture on worker
                    if (layer.name.Equals("Workers"))
                    {
                        if (inventory.IsPickUp(Item.Ch2_PazuzuStatuePicture))
                        {
                            // The picture is consumed, and disabling the Workers area ends
                            // UpdateStep step 3.
                            inventory.RemoveItem(Item.Ch2_PazuzuStatuePicture);
                            room.DisableArea("Workers");
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_02);
                            resetPick = false;
                        }
                    }
                    break;

                case 4: //Talk Morgana
                    if (layer.name.Equals("MorganaDay"))
                    {
						if (inventory.IsNotPick())
						{
							room.DisableArea("MorganaDay");
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_03);
                            resetPick = false;
						}
                    }
                    break;

                case 5: //Lift HoleTarp
                    if (layer.name.Equals("HoleTarp"))
                    {
                        if (inventory.IsNotPick())
                        {
                            // Hiding the tarp is the change that UpdateStep step 5 waits for at
                            // sub-stage 0.
                            room.Hide("HoleTarp");
                            resetPick = false;
                        }
                    }
                    break;

                case 6: //Talk Morgana
                    if (layer.name.Equals("MorganaDay"))
                    {
                        if (inventory.IsNotPick())
                        {
                            room.DisableArea("MorganaDay");
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_06);
                            resetPick = false;
                        }
                    }
                    break;
            }

            if (resetPick && inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }

            SystHotSpot.Show(SystHotSpot.Type.NONE);
        }
    }

    //Scene can't start if busy
    protected override bool IsBusy()
    {
        // This scene has no mini-game overlay, so it is never busy.
        return false;
    }

    //SAVE & LOAD
    protected override RoomName.Room GetCurrentRoom()
    {
        return RoomName.Room.ArcheologicCampDay;
    }

    /// <summary>
    /// The order is talkMorgana, talkWorker, holeTarpStep. For example, true, false and 2 give the
    /// string "102".
    /// </summary>
    protected override string GetSaveString()
    {
        string saveString = "";
        saveString += ((talkMorgana) ? ("1") : ("0"));
        saveString += ((talkWorker) ? ("1") : ("0"));
        saveString += (holeTarpStep);

        return saveString;
    }

    protected override void SetSaveString(string save)
    {
        talkMorgana		= (!(save[0] == '0'));
        talkWorker		= (!(save[1] == '0'));
        // The digit character is converted to its number; for example, '2' becomes 2.
        holeTarpStep	= (save[2] - '0');
        queueBGM        = new string[] { "babylone_ruins_ext" };
	}
}
