/*
 * Runs the first Elysee Palace room as a step machine. On each call, UpdateStep sets the cursor
 * for the layer under the mouse and advances step once the flags or layer states it polls have
 * changed. Active handles clicks and sets those flags, or hides and disables the layers that
 * UpdateStep checks. The player can switch between Mortimer and Blake, and each owns one item that
 * is swapped into the inventory whenever the controlling player changes. GetSaveString and
 * SetSaveString store the progress flags, and on load the item references are rebuilt.
 */
using UnityEngine;

public class WalkThrough_3_2 : WalkThrough
{
	/// <summary>
	/// The two per-player items; only one of them sits in the inventory at a time, while the other
	/// is kept here so it can be swapped back in.
	/// </summary>
	private GameItem itemBlake;
	private GameItem itemMortimer;
	/// <summary>
	/// Counts the intro dialogs shown at step 1: 0 before any, 1 after the first, 2 after the
	/// second. It stays a single digit so it fits one character of the save string.
	/// </summary>
	private int firstEnter = 0;
	/// <summary>
	/// Set by Active when the mandate is used on either guard at step 2; UpdateStep moves on to
	/// step 3 when it sees it.
	/// </summary>
	private bool talkPolice = false;
	/// <summary>
	/// Set at step 3 once a statue has been taken; the next UpdateStep call then plays the theft
	/// scene.
	/// </summary>
	private bool letBeTheft = false;
	
	/// <summary>
	/// Starts as Mortimer to match Start, which leaves Mortimer's blank in the inventory; if
	/// Globals.player is Blake, the first UpdateStep swaps the items.
	/// </summary>
	private Actor.Main lastPlayer = Actor.Main.PhilipMortimer;
	
	private void Start ()
	{
		// A pending load request is consumed here, and saved room data sends control to
		// StartWithLoad instead of the fresh setup below.
		if(Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;
			if(Globals.profile.roomProperty.Length>0)
			{
				StartWithLoad();
				return;
			}
		}
		
		room.Show("Doors01", false);
		room.Show("Doors02", false);
		room.Show("Mulino", false);
		room.Show("RepublicGuard", false);
		room.Show("ElyseePoliceman", false);
		room.Show("FireplaceObjects", false);
		room.Show("Sculptures01", false);
		room.Show("Sculptures02", false);
		room.Show("Sculptures03", false);
		room.Show("Furniture01", false);
		room.Show("Furniture02", false);
		room.Show("Furniture03", false);
		room.Show("Furniture04", false);
		room.Show("Furniture05", false);
		room.Show("Paintings01", false);
		room.Show("Paintings02", false);
		room.Show("Statue01", false);
		room.Show("Statue02", false);
		room.Show("Statue03", false);
		room.Show("Bg", false);
		
		inventory.SetCurrentPlayer(Actor.Main.PhilipMortimer);
		inventory.allowCombine = true;
		inventory.allowSwitch = true;
		
		// The items are added so that index 0 is the mandate and index 1 the blank, which is where
		// the two references are read from. The mandate is then removed, so the inventory starts
		// with the blank and the truncheon while itemBlake still holds the mandate object.
		inventory.Clear();
		inventory.AddItem(Item.Ch3_BlakesMandate, true);
		inventory.AddItem(Item.Blank, true);
		inventory.AddItem(Item.Ch3_Truncheon, true);
		itemBlake = inventory.GetItem(0);
		itemMortimer = inventory.GetItem(1);
		inventory.RemoveItem(Item.Ch3_BlakesMandate);
		
		travelogue.AddCharacter(Character.ID_CHARACTER_MULINO);
		travelogue.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_ELYSEE);
		travelogue.Save();
	}
	
	public override void UpdateStep()
	{
		// On any change of controlling player, the departing player's item is passed first and the
		// arriving player's second.
		if(lastPlayer != Globals.player)
		{
			lastPlayer = Globals.player;
			if(lastPlayer == Actor.Main.FrancisBlake)
			{
				inventory.SwitchItem(itemMortimer, itemBlake);
			}
			else
			{
				inventory.SwitchItem(itemBlake, itemMortimer);
			}
		}
		
		// Guards get a speak cursor as hotspots and an interact cursor as areas, and statues and
		// doors get the interact cursor only as areas. Every other case falls back to the arrow.
		RoomLoader.Layer layer = room.MouseOver();
		if(layer != null)
		{
			if(layer.hotSpot)
			{
				if(layer.name.Equals("RepublicGuard") || layer.name.Equals("ElyseePoliceman"))
				{
					CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				}
				else
				{
					CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
				}
			}
			else
			{
				if(layer.name.Equals("RepublicGuard") || layer.name.Equals("ElyseePoliceman")
					|| layer.name.Equals("Statue01") || layer.name.Equals("Statue02") || layer.name.Equals("Statue03")
					|| layer.name.Equals("Doors01") || layer.name.Equals("Doors02"))
				{
					CursorManager.SetCursor(Globals.CURSOR_INTERACT);
				}
				else
				{
					CursorManager.SetCursor(Globals.CURSOR_ARROW);
				}
			}
		}
		else
		{
			CursorManager.SetCursor(Globals.CURSOR_ARROW);
		}
		
		switch(step)
		{
		// Runs once: starts the music and enables examine hotspots for everything, including both
		// guards.
		case 0:
			Sound.StopBGM();
			Sound.StartBGM("rainsuit");
			
			room.EnableHotSpot("RepublicGuard");
			room.EnableHotSpot("ElyseePoliceman");
			room.EnableHotSpot("FireplaceObjects");
			room.EnableHotSpot("Sculptures01");
			room.EnableHotSpot("Sculptures02");
			room.EnableHotSpot("Sculptures03");
			room.EnableHotSpot("Paintings01");
			room.EnableHotSpot("Paintings02");
			room.EnableHotSpot("Furniture01");
			room.EnableHotSpot("Furniture02");
			room.EnableHotSpot("Furniture03");
			room.EnableHotSpot("Furniture04");
			room.EnableHotSpot("Furniture05");
			
			step++;
			break;
		
		case 1:
			// The three branches run on successive calls. firstEnter 0 shows the first dialog and
			// becomes 1, 1 shows the second and becomes 2, and 2 adds the objective and moves to
			// step 2.
			if(firstEnter==2)
			{
				travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_09);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				step++;
			}
			else if(firstEnter==1)
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_33);
				firstEnter++;
			}
			else
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_18);
				firstEnter = 1;
			}
			break;
		
		case 2:
			// Waits for Active to set talkPolice. Until then the guards are reconfigured on every
			// call for whoever is playing, so switching players mid-step takes effect at once.
			if(talkPolice)
			{
				step++;
			}
			else
			{
				// Only Mortimer can talk to the guards through hotspots; for Blake, who holds the
				// mandate, they become interact areas where it can be used.
				if(Globals.player == Actor.Main.FrancisBlake)
				{
					room.DisableHotSpot("RepublicGuard");
					room.DisableHotSpot("ElyseePoliceman");
					room.EnableArea("RepublicGuard");
					room.EnableArea("ElyseePoliceman");
				}
				else
				{
					room.DisableArea("RepublicGuard");
					room.DisableArea("ElyseePoliceman");
					room.EnableHotSpot("RepublicGuard");
					room.EnableHotSpot("ElyseePoliceman");
				}
			}
			break;
		
		case 3:
			if(letBeTheft)
			{
				// In the theft scene one guard and Mulino leave and the truncheon is removed. The
				// policeman and both doors become clickable areas, and control is then fixed on
				// Blake with switching disabled.
				room.Hide("RepublicGuard", true);
				room.Hide("Mulino", true);
				inventory.RemoveItem(Item.Ch3_Truncheon);
				Narration.Show(Narration.Text.ID_CHAP3_THEFT, string.Empty);
				
				room.DisableHotSpot("ElyseePoliceman");
				room.EnableArea("ElyseePoliceman");
				room.EnableArea("Doors01");
				room.EnableArea("Doors02");
				
				inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
				inventory.allowSwitch = false;
				
				step++;
			}
			else
			{
				// Active hides a statue when it is taken, so any invisible statue means one was
				// taken. Setting letBeTheft and breaking shows the dialog now and leaves the theft
				// scene for the next call.
				if(!room.Get("Statue01").visible || !room.Get("Statue02").visible || !room.Get("Statue03").visible)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_21);
					letBeTheft = true;
					break;
				}
				
				// As at step 2, Mortimer examines the statues as hotspots, while for Blake they
				// are areas that can be clicked to take one.
				if(Globals.player == Actor.Main.PhilipMortimer)
				{
					room.DisableArea("Statue01");
					room.DisableArea("Statue02");
					room.DisableArea("Statue03");
					room.EnableHotSpot("Statue01");
					room.EnableHotSpot("Statue02");
					room.EnableHotSpot("Statue03");
				}
				else
				{
					room.DisableHotSpot("Statue01");
					room.DisableHotSpot("Statue02");
					room.DisableHotSpot("Statue03");
					room.EnableArea("Statue01");
					room.EnableArea("Statue02");
					room.EnableArea("Statue03");
				}
			}
			break;
		
		case 4:
			// Active disables the Doors01 area when either door or the policeman is clicked, so
			// this one check covers all three.
			if(!room.Get("Doors01").area)
			{
				Sound.StartSFX("woodOpened", false);
				travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_09);
				step++;
			}
			break;
		
		case 5:
			// Fades on this call; on the next, the default case loads the next room through the
			// loading scene.
			room.FadeOut();
			SystHotSpot.Clear();
			step++;
			break;
			
		default:
			Globals.nextScene = "PlayScene.room.3-3.elyseePalace02";
			Application.LoadLevel("LoadScene");
		break;
		}
	}
	
	public override void Active (RoomLoader.Layer layer)
	{
		// Clicking empty space drops any held item and clears the hotspot panel.
		if(layer==null)
		{
			if(inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
			return;
		}
		
		if(layer.hotSpot)
		{
			// Clicking a hotspot while holding an item only drops the item; the description panel
			// opens only with an empty hand. A name not listed below leaves type as NONE.
			if(inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			else
			{
				SystHotSpot.Type type = SystHotSpot.Type.NONE;
				
				if(layer.name.Equals("FireplaceObjects"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_FIREPPLACEOBJECTS;
				}
				else if(layer.name.Equals("Sculptures01") || layer.name.Equals("Sculptures02") 
					|| layer.name.Equals("Sculptures03"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_SCULPTURES;
				}
				else if(layer.name.Equals("Paintings01") || layer.name.Equals("Paintings02"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_PAINTINGS;
				}
				else if(layer.name.Equals("Furniture01") || layer.name.Equals("Furniture02")
					|| layer.name.Equals("Furniture03") || layer.name.Equals("Furniture04")
					|| layer.name.Equals("Furniture05"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_FURNITURE;
				}
				else if(layer.name.Equals("Statue01"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_STATUE01;
				}
				else if(layer.name.Equals("Statue02"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_STATUE02;
				}
				else if(layer.name.Equals("Statue03"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_STATUE03;
				}
				else if(layer.name.Equals("RepublicGuard"))
				{
					type = SystHotSpot.Type.ID_CHITCHAT_REPUBLICGUARD;
				}
				else if(layer.name.Equals("ElyseePoliceman"))
				{
					type = SystHotSpot.Type.ID_CHITCHAT_ELYSEEPOLICEMAN;
				}
				
				SystHotSpot.Show(type, layer.rect);
			}
		}
		else
		{
			// Each case that handles the click clears resetPickup so a held item is kept, while
			// any unhandled click on an area drops it.
			bool resetPickup = true;
			
			switch(step)
			{
			case 2:
				// Only the mandate works on the guards. Either guard ends step 2 with a dialog
				// that depends on which one was clicked, and both areas are disabled so they
				// cannot be used twice.
				if(layer.name.Equals("RepublicGuard") && inventory.IsPickUp(Item.Ch3_BlakesMandate))
				{
					talkPolice = true;
					room.DisableArea("RepublicGuard");
					room.DisableArea("ElyseePoliceman");
					
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_19);
					resetPickup = false;
				}
				else if(layer.name.Equals("ElyseePoliceman") && inventory.IsPickUp(Item.Ch3_BlakesMandate))
				{
					talkPolice = true;
					room.DisableArea("RepublicGuard");
					room.DisableArea("ElyseePoliceman");
					
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_20);
					resetPickup = false;
				}
				break;
			
			case 3:
				if(layer.name.Equals("Statue01") || layer.name.Equals("Statue02") || layer.name.Equals("Statue03"))
				{
					if(inventory.IsNotPick())
					{
						// Taking a statue needs an empty hand. Hiding it is what UpdateStep's
						// visibility check detects, and every statue area and hotspot is disabled
						// so only one is taken.
						room.Hide(layer.name, false);
						room.DisableArea("Statue01");
						room.DisableArea("Statue02");
						room.DisableArea("Statue03");
						room.DisableHotSpot("Statue01");
						room.DisableHotSpot("Statue02");
						room.DisableHotSpot("Statue03");
						resetPickup = false;
					}
				}
				break;
			
			case 4:
				if(layer.name.Equals("Doors01") || layer.name.Equals("Doors02") 
					|| layer.name.Equals("ElyseePoliceman"))
				{
					if(inventory.IsNotPick())
					{
						// Disabling Doors01 here is the signal UpdateStep waits for at step 4.
						room.DisableArea("Doors01");
						room.DisableArea("Doors02");
						room.DisableArea("ElyseePoliceman");
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_22);
						resetPickup = false;
					}
				}
				break;
			}
			
			if(resetPickup && inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
		}
	}
	
	protected override bool IsBusy ()
	{
		return false;
	}
	
	protected override RoomName.Room GetCurrentRoom ()
	{
		return RoomName.Room.ElyseePalace01;
	}
	
	protected override string GetSaveString ()
	{
		// Builds four characters, one per field, which SetSaveString reads back by position. For
		// example, firstEnter 2, talkPolice true and letBeTheft false give the last three
		// characters "210".
		string save = string.Empty;
		save += ((int)lastPlayer).ToString();
		save += firstEnter.ToString();
		save += talkPolice?"1":"0";
		save += letBeTheft?"1":"0";
		return save;
	}
	
	protected override void SetSaveString (string save)
	{
		// Loading rebuilds the item references by finding whichever of the mandate and the blank
		// is in the inventory.
		int size = inventory.CountItem();
		for(int i=0; i<size; i++)
		{
			if(inventory.GetItem(i).type == Item.Ch3_BlakesMandate)
			{
				itemBlake = inventory.GetItem(i);
				continue;
			}
			else if(inventory.GetItem(i).type == Item.Blank)
			{
				itemMortimer = inventory.GetItem(i);
				continue;
			}
		}
		
		// A missing item is added, read back at index size (the count before the add) and removed
		// again, so only the reference is kept. For the blank, size is still right because the
		// mandate added just above was removed.
		if(itemBlake == null)
		{
			inventory.AddItem(Item.Ch3_BlakesMandate, true);
			itemBlake = inventory.GetItem(size);
			inventory.RemoveItem(Item.Ch3_BlakesMandate);
		}
		
		if(itemMortimer == null)
		{
			inventory.AddItem(Item.Blank, true);
			itemMortimer = inventory.GetItem(size);
			inventory.RemoveItem(Item.Blank);
		}
		
		// Subtracting '0' turns each digit back into its value, and for the flags any character
		// other than '0' counts as true.
		lastPlayer = (Actor.Main)(save[0]-'0');
		firstEnter = save[1]-'0';
		talkPolice = save[2]=='0'?false:true;
		letBeTheft = save[3]=='0'?false:true;
		
		// The saved player's item is swapped into the inventory, the same way UpdateStep does on a
		// change of player.
		if(lastPlayer == Actor.Main.FrancisBlake)
		{
			inventory.SwitchItem(itemMortimer, itemBlake);
		}
		else
		{
			inventory.SwitchItem(itemBlake, itemMortimer);
		}
		
		queueBGM = new string[]{"rainsuit"};
	}
}
