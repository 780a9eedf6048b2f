/*
 * Runs the second Elysee Palace room, where Blake alone acts. On each call, UpdateStep polls layer
 * states and flags to advance step, and Active reacts to clicks by disabling the areas or showing
 * the layers that UpdateStep waits on. The cameraman is clicked to get the truncheon, knocked down
 * with it and clicked again, and then the minister is clicked. That click opens a negotiation
 * whose result is polled until it is a victory or a game over. negoStep tracks progress inside
 * that last stage and is saved along with the current player.
 */
using UnityEngine;

public class WalkThrough_3_3 : WalkThrough
{
	/// <summary>
	/// Not set in Start, so it begins at the enum's default value, and the first UpdateStep swaps
	/// the items whenever Globals.player differs from it.
	/// </summary>
	private Actor.Main lastPlayer;
	private GameItem itemBlake;
	private GameItem itemMortimer;
	
	/// <summary>
	/// Sub-stage of step 6: 0 waits for the minister to be clicked, 1 and 2 set up and open the
	/// negotiation, and 3 polls its result.
	/// </summary>
	private int negoStep = 0;
	
	private void Start ()
	{
		if(Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;
			if(Globals.profile.roomProperty.Length>0)
			{
				StartWithLoad();
				return;
			}
		}
		
		room.Show("ElyseePoliceman", false);
		room.Show("FireplaceObjects", false);
		room.Show("Sculptures01", false);
		room.Show("Sculptures02", false);
		room.Show("Minister", false);
		room.Show("Furniture01", false);
		room.Show("Furniture02", false);
		room.Show("Furniture03", false);
		room.Show("Furniture04", false);
		room.Show("Furniture05", false);
		room.Show("Furniture06", false);
		room.Show("Furniture07", false);
		room.Show("Photographer", false);
		room.Show("Reporter", false);
		room.Show("Cameraman", false);
		room.Show("CameramansBag", false);
		room.Show("Paintings01", false);
		room.Show("Paintings02", false);
		room.Show("Bg", false);
		
		// Blake starts in control with switching off. The mandate stays in the inventory, while
		// the blank is removed and kept only in itemMortimer.
		inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
		inventory.allowCombine = true;
		inventory.allowSwitch = false;
		
		inventory.Clear();
		inventory.AddItem(Item.Ch3_BlakesMandate, true);
		inventory.AddItem(Item.Blank, true);
		itemBlake = inventory.GetItem(0);
		itemMortimer = inventory.GetItem(1);
		inventory.RemoveItem(Item.Blank);
		
		travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_10);
		travelogue.Save();
	}
	
	public override void UpdateStep ()
	{
		// On a change of player the two held items are switched in the inventory, with the
		// argument order chosen by who is now in control.
		if(lastPlayer != Globals.player)
		{
			lastPlayer = Globals.player;
			if(lastPlayer == Actor.Main.PhilipMortimer)
			{
				inventory.SwitchItem(itemMortimer, itemBlake);
			}
			else
			{
				inventory.SwitchItem(itemBlake, itemMortimer);
			}
		}
		
		RoomLoader.Layer layer = room.MouseOver();
		if(layer != null)
		{
			if(layer.hotSpot)
			{
				CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			}
			else if(layer.name.Equals("Minister") || layer.name.Equals("Cameraman") 
				|| layer.name.Equals("CameramanDown") || layer.name.Equals("Reporter") || layer.name.Equals("Photographer"))
			{
				CursorManager.SetCursor(Globals.CURSOR_INTERACT);
			}
			else if(layer.name.Equals("ElyseePoliceman"))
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
		
		switch(step)
		{
		case 0:
			Sound.StopBGM();
			Sound.StartBGM("rainsuit");
			
			room.EnableHotSpot("FireplaceObjects");
			room.EnableHotSpot("Sculptures01");
			room.EnableHotSpot("Sculptures02");
			room.EnableHotSpot("Paintings01");
			room.EnableHotSpot("Paintings02");
			room.EnableHotSpot("Furniture01");
			room.EnableHotSpot("Furniture02");
			room.EnableHotSpot("Furniture03");
			room.EnableHotSpot("Furniture04");
			room.EnableHotSpot("Furniture05");
			room.EnableHotSpot("Furniture06");
			room.EnableHotSpot("Furniture07");
			
			room.EnableArea("Cameraman");
			
			step++;
			break;
			
		case 1:
			// The first call adds the character, shows the update notice and waits half a second.
			// The next call then finds the character, shows the dialog and moves on.
			if(travelogue.ContainsCharacter(Character.ID_CHARACTER_FMITTERAND))
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_23);
				step++;
			}
			else
			{
				travelogue.AddCharacter(Character.ID_CHARACTER_FMITTERAND);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				Delay(.5f);
			}
			break;
		
		case 2:
			// Clicking the cameraman at step 2 disables his area, and the truncheon is then added.
			// The call after that finds the truncheon, re-enables the area for step 4 and
			// advances.
			if(inventory.ContainsItem(Item.Ch3_Truncheon))
			{
				room.EnableArea("Cameraman");
				step++;
			}
			else
			{
				if(!room.Get("Cameraman").area)
				{
					inventory.AddItem(Item.Ch3_Truncheon, false);
				}
			}
			break;
		
		case 3:
			// Step 3 passes straight through, and Active ignores clicks during it.
			step++;
			break;
		
		case 4:
			// Waits for the truncheon hit in Active at step 4, which shows CameramanDown.
			if(room.Get("CameramanDown").visible)
			{
				room.EnableArea("CameramanDown");
				step++;
			}
			break;
			
		case 5:
			// Clicking the downed cameraman disables his area, which triggers the travelogue
			// updates and unlocks the minister.
			if(!room.Get("CameramanDown").area)
			{
				travelogue.AddCharacter(Character.ID_CHARACTER_SHARKEY);
				travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_BABYLONETABLE02);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				room.EnableArea("Minister");
				step++;
			}
			break;
			
		case 6:
			// negoStep advances one stage per call. 0 waits for the minister click and shows the
			// narration, 1 swaps the downed cameraman for Mulino, 2 opens the negotiation, and 3
			// polls its result. Any result other than a victory or a game over leaves the step
			// unchanged.
			if(negoStep == 3)
			{
				if(NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_30);
					step++;
				}
				else if(NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
				{
					GameOver();
				}
			}
			else if(negoStep == 2)
			{
				NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D03_S01, Actor.Secondary.Max, Globals.player, null, NegociateDeduct.Text.NONE);
				negoStep++;
			}
			else if(negoStep == 1)
			{
				room.Show("Mulino", true);
				room.Hide("CameramanDown", true);
				negoStep++;
			}
			else
			{
				if(!room.Get("Minister").area)
				{
					Narration.Show(Narration.Text.ID_CHAP3_END, string.Empty);
					negoStep = 1;
				}
			}
			break;
		
		case 7:
			// Fades on this call; on the next, the default case loads the first Jerusalem room.
			room.FadeOut();
			SystHotSpot.Clear();
			step++;
			break;
			
		default:
			Globals.nextScene = "PlayScene.room.4-1.biblicalSchoolYard";
			Application.LoadLevel("LoadScene");
		break;
		}
	}
	
	public override void Active (RoomLoader.Layer layer)
	{
		if(layer==null)
		{
			if(inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			
			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
			return;
		}
		
		// With an item held, a hotspot click only drops it. Otherwise the fireplace, sculpture,
		// painting and furniture layers get their description, and any other name gets NONE.
		if(layer.hotSpot)
		{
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
				else if(layer.name.Equals("Sculptures01") || layer.name.Equals("Sculptures02"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_SCULPTURES;
				}
				else if(layer.name.Equals("Paintings01") || layer.name.Equals("Paintings02"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_PAINTINGS;
				}
				else if(layer.name.Equals("Furniture01") || layer.name.Equals("Furniture02")
					|| layer.name.Equals("Furniture03") || layer.name.Equals("Furniture04")
					|| layer.name.Equals("Furniture05") || layer.name.Equals("Furniture06")
					|| layer.name.Equals("Furniture07"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_FURNITURE;
				}
				
				SystHotSpot.Show(type, layer.rect);
			}
		}
		else
		{
			// Each handled area click keeps the held item, while unhandled ones drop it.
			bool resetPickup = true;
			
			switch(step)
			{
			case 2:
				if(layer.name.Equals("Cameraman") && inventory.IsNotPick())
				{
					room.DisableArea("Cameraman");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_34);
					resetPickup = false;
				}
				break;
			
			case 3:
				break;
			
			case 4:
				// Only the truncheon knocks the cameraman down; it replaces his layer with
				// CameramanDown and completes the objective.
				if(layer.name.Equals("Cameraman") && inventory.IsPickUp(Item.Ch3_Truncheon))
				{
					Sound.StartSFX("hit", false);
					room.Hide("Cameraman", true);
					room.Show("CameramanDown", true);
					travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_10);
					resetPickup = false;
				}
				break;
				
			case 5:
				if(layer.name.Equals("CameramanDown") && inventory.IsNotPick())
				{
					room.DisableArea("CameramanDown");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_28);
					resetPickup = false;
				}
				break;
				
			case 6:
				if(layer.name.Equals("Minister") && inventory.IsNotPick())
				{
					room.DisableArea("Minister");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_29);
					resetPickup = false;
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
		return RoomName.Room.ElyseePalace02;
	}
	
	protected override string GetSaveString ()
	{
		// Builds two single-digit characters, the player's value then negoStep, which
		// SetSaveString reads back by position.
		string save = string.Empty;
		save += ((int)lastPlayer).ToString();
		save += negoStep.ToString();
		return save;
	}
	
	protected override void SetSaveString (string save)
	{
		// Finds the per-player items again after a load. A missing one is added, read at index
		// size (the count before adding) and removed, so only the reference is kept.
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
		
		// Each digit is recovered by subtracting '0', and the items are then switched to match the
		// saved player, as UpdateStep does.
		lastPlayer = (Actor.Main)(save[0]-'0');
		negoStep = save[1]-'0';
		
		if(lastPlayer == Actor.Main.PhilipMortimer)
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
