/*
 * Runs the Jerusalem school yard room. Talking to the priest adds an objective and a travelogue
 * entry and turns the office door into a clickable area, and clicking that door leads to a fade
 * and the load of the office room. UpdateStep sets the cursor and polls for the priest and door
 * areas being disabled, while Active disables them on click. GetSaveString stores nothing, so
 * loading only re-queues the music.
 */
using UnityEngine;

public class WalkThrough_4_1 : WalkThrough
{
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
		
		room.Show("Grid", false);
		room.Show("ArrowHead", false);
		room.Show("Crate", false);
		room.Show("OtherPriests01", false);
		room.Show("OtherPriests02", false);
		room.Show("OtherPriests03", false);
		room.Show("Priest", false);
		room.Show("OfficeDoor", false);
		room.Show("ObservatoryDoor", false);
		room.Show("Tower", false);
		room.Show("Bg", false);
		
		inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
		inventory.allowCombine = true;
		inventory.allowSwitch = true;
		
		// The inventory is emptied, and nothing in this room adds items to it.
		inventory.Clear();
		
		travelogue.AddPlace(Map.ID_MAP_JERUSALEM, Place.ID_PLACE_JERUSALEM);
		travelogue.AddPlace(Map.ID_MAP_JERUSALEM, Place.ID_PLACE_BIBLICSCHOOL);
		travelogue.Save();
	}
	
	public override void UpdateStep ()
	{
		RoomLoader.Layer layer = room.MouseOver();
		if(layer != null)
		{
			if(layer.hotSpot)
			{
				// The priest gets the speak cursor both as an area before the talk and as a
				// hotspot afterwards, and the office door as an area gets the go-up cursor.
				if (layer.name.Equals ("OtherPriests01")|| layer.name.Equals ("OtherPriests02") || layer.name.Equals ("OtherPriests03")|| layer.name.Equals ("Priest"))
				{
					CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				}
				else
				{
					CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
				}
			}
			else if (layer.name.Equals ("Priest"))
			{
				CursorManager.SetCursor (Globals.CURSOR_SPEAK_TO);
			}
			else if (layer.name.Equals ("OfficeDoor"))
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
		
		switch(step)
		{
		case 0:
			Sound.StopBGM();
			Sound.StartBGM("jerusalemBiblicSchool");
			
			room.EnableHotSpot("OtherPriests01");
			room.EnableHotSpot("OtherPriests02");
			room.EnableHotSpot("OtherPriests03");
			room.EnableHotSpot("OfficeDoor");
			// The priest starts as an area, not a hotspot, so the first click on him goes to the
			// area branch of Active and starts the talk.
			room.EnableArea("Priest");
				
			step++;
			break;
		
		case 1:
			// Active disables the priest area on the first click. The objective and travelogue are
			// then updated, and the office door switches from an examine hotspot to an area.
			if(!room.Get("Priest").area)
			{
				travelogue.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_01);
				travelogue.AddCharacter(Character.ID_CHARACTER_FATHERHENRI);
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE, new Rect());
				SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect());
				
				room.DisableHotSpot("OfficeDoor");
				room.EnableArea("OfficeDoor");
				step++;
			}
			break;
		
		case 2:
			// Clicking the door area disables it and plays the door sound; the following calls
			// fade out and load the office room.
			if(!room.Get("OfficeDoor").area)
			{
				step++;
			}
			break;
		
		case 3:
			room.FadeOut();
			SystHotSpot.Clear();
			step++;
			break;
			
		default:
			Globals.nextScene = "PlayScene.room.4-2.fatherHenrisOffice";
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
		
		if(layer.hotSpot)
		{
			if(inventory.IsPickUp())
			{
				inventory.ReleasePick(true);
			}
			else
			{
				SystHotSpot.Type type = SystHotSpot.Type.NONE;
				
				if(layer.name.Equals("OtherPriests01") || layer.name.Equals("OtherPriests02") || layer.name.Equals("OtherPriests03"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_OTHERPRIESTS;
				}
				else if(layer.name.Equals("OfficeDoor"))
				{
					type = SystHotSpot.Type.ID_HOTSPOT_OFFICEDOOR;
				}
				else if(layer.name.Equals("Priest"))
				{
					type = SystHotSpot.Type.ID_CHITCHAT_PRIEST;
				}
				
				SystHotSpot.Show(type, layer.rect);
			}
		}
		else
		{
			bool resetPickup = true;
			
			switch(step)
			{
			case 1:
				// After the talk the priest becomes a hotspot, which the hotspot branch above maps
				// to its chitchat text.
				if(layer.name.Equals("Priest") && inventory.IsNotPick())
				{
					room.DisableArea("Priest");
					room.EnableHotSpot("Priest");
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_01);
					resetPickup = false;
				}
				break;
				
			case 2:
				if(layer.name.Equals("OfficeDoor") && inventory.IsNotPick())
				{
					room.DisableArea("OfficeDoor");
					Sound.StartSFX("woodOpened", false);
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
		return RoomName.Room.BiblicalSchoolYard;
	}
	
	protected override string GetSaveString ()
	{
		return string.Empty;
	}
	
	protected override void SetSaveString (string save)
	{
		// Only the music is restored on load, since no room state was saved.
		queueBGM = new string[]{"jerusalemBiblicSchool"};
	}
}
