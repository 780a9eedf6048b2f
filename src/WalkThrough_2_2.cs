/*
 * Runs the night scene at the camp as a numbered step machine. Start keeps whichever character is
 * active, gives a reduced item set and adds the second chapter 2 objective. UpdateStep waits for
 * the wood stick and rope to be picked up, then for an unlit torch and then a lit one to be in the
 * inventory, then for the tunnel exit to be used, before loading the underground room. Active
 * performs the pick-ups, lights the torch at the campfire and handles the tunnel exit click. The
 * scene keeps no state of its own beyond step, so its save string is empty.
 */
using System;
using UnityEngine;

public class WalkThrough_2_2 : WalkThrough
{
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
        room.Show("MorganaNight", false);
        room.Show("CampfireNight", false);
        room.Show("RopeNight", false);
        room.Show("WoodStickNight", false);
        room.Show("TunnelExit", false);
        room.Show("SecondTunnel", false);
        room.Show("Tent", false);
        room.Show("BgNight", false);

        //Inventory Initialization
        inventory.SetCurrentPlayer(Globals.player);
        inventory.allowCombine = true;
        inventory.allowSwitch = true;
        inventory.Clear();

        //Give items
		inventory.AddItem(Item.Ch2_RuinsMap, true);
        inventory.AddItem(Item.Ch2_MorganaPicture, true);
        inventory.AddItem(Item.Ch2_Handkerchief, true);
		
		//Update Travelogue
        travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_02);
        travelogue.Save();
    }

    //Update method (called once per frame)
    public override void UpdateStep()
    {
        RoomLoader.Layer sprite = room.MouseOver();
		
		if (sprite != null)
        {
			// Hotspots get the examine cursor. The stick and rope areas get the pick cursor, the
			// campfire area gets interact, and the tunnel exit area gets go-up.
			if (sprite.hotSpot)
            {
				CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
            }
			else if (sprite.name.Equals("WoodStickNight") || sprite.name.Equals("RopeNight"))
            {
                CursorManager.SetCursor(Globals.CURSOR_PICK);
            }
            else if (sprite.name.Equals("CampfireNight"))
            {
				CursorManager.SetCursor(Globals.CURSOR_INTERACT);
            }
            else if (sprite.name.Equals("TunnelExit"))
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
			//Day1 Part2
            case 0:
                Sound.StopBGM();
                Sound.StartBGM("babylone_ruins_ext");

                //Enable hotspot
				room.EnableHotSpot("CampfireNight");
				room.EnableHotSpot("Tent");
				room.EnableHotSpot("SecondTunnel");
				room.EnableHotSpot("TunnelExit");
				room.EnableArea("WoodStickNight");
				room.EnableArea("RopeNight");
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_31);
                step++;
                break;

            case 1:
				// Both layers must be hidden. Active hides each one on pick-up, in either order.
				if (!room.Get("WoodStickNight").visible && !room.Get("RopeNight").visible)
                {
					step++;
				}
            	break;

			case 2:
                // Once an unlit torch is held, the campfire turns from a hotspot into an area so
                // that the torch can be used on it.
                if (inventory.ContainsItem(Item.Ch2_UnlitTorch))
                {
					room.DisableHotSpot("CampfireNight");
					room.EnableArea("CampfireNight");
					step++;
				}
            	break;

			case 3:
                // The lit torch comes from Active step 3. The tunnel exit then becomes a clickable
                // area.
                if (inventory.ContainsItem(Item.Ch2_LitTorch))
                {
					room.DisableHotSpot("TunnelExit");
					room.EnableArea("TunnelExit");
					step++;
				}
			break;

			case 4:
				// Active step 4 disables the tunnel exit area, which completes the objective here.
				if (!room.Get("TunnelExit").area)
                {
					travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_02);
					
					step++;
				}
			break;

            case 5:
                room.FadeOut();
                SystHotSpot.Clear();
                step++;
                break;

            default:
                Globals.nextScene = "PlayScene.room.2-3.undergroundRoom";
                Application.LoadLevel("LoadScene");
				break;
		}
	}
	
    //[HotSpot] Event
    public override void Active(RoomLoader.Layer layer)
    {
        if (layer == null)
        {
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

                if (layer.name.Equals("CampfireNight"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_CAMPFIRENIGHT;
                }
                else if (layer.name.Equals("Tent"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_TENT;
                }
                else if (layer.name.Equals("SecondTunnel"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_SECONDTUNNEL;
                }
                else if (layer.name.Equals("TunnelExit"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_TUNNELEXIT;
                }

                SystHotSpot.Show(sysHotSpotType, layer.rect);
            }
        }
        else
        {
            bool resetPick = true;

            switch (step)
            {
				// Each item can be picked up only with an empty hand. Hiding its layer is what
				// UpdateStep step 1 counts.
				case 1: //Pick up woodstick / rope
					if (layer.name.Equals("WoodStickNight"))
					{
						if (inventory.IsNotPick())
						{
							room.Hide("WoodStickNight", false);
							inventory.AddItem(Item.Ch2_WoodStick);
							resetPick = false;
						}
					}
					else if (layer.name.Equals("RopeNight")) 
					{
						if (inventory.IsNotPick())
                        {
                            room.Hide("RopeNight", false);
                            inventory.AddItem(Item.Ch2_Rope);
                            resetPick = false;
                        }
					}
					break;

				case 2:
					break;

				case 3: //Light torch of CampfireNight
					if (layer.name.Equals("CampfireNight"))
					{
						// The unlit torch is swapped for a lit one, and the campfire returns to a
						// hotspot, so lighting happens once.
						if (inventory.IsPickUp(Item.Ch2_UnlitTorch))
                        {
							room.DisableArea("CampfireNight");
							room.EnableHotSpot("CampfireNight");
                            inventory.RemoveItem(Item.Ch2_UnlitTorch);
                            inventory.AddItem(Item.Ch2_LitTorch);
                            resetPick = false;
                        }
					}
					break;

				case 4: //Talk Morgana
					if (layer.name.Equals("TunnelExit"))
					{
						if (inventory.IsNotPick())
                        {
                            // Disabling this area is the signal that UpdateStep step 4 waits for.
                            room.DisableArea("TunnelExit");
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_07);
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
        return RoomName.Room.ArcheologicCampNight;
    }

    protected override string GetSaveString()
    {
		// The scene has no fields of its own to store.
		return "";
    }

    protected override void SetSaveString(string save)
    {
        // The load path sets queueBGM to the same track that step 0 starts.
        queueBGM = new string[] { "babylone_ruins_ext" };
    }
}
