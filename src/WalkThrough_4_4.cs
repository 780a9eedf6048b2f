/*
 * Runs one room scene in which the player clicks a book to record an information entry, after
 * which the scene fades out and loads the next one. Start either resumes from saved progress or
 * hides the room's layers and resets the inventory and travelogue. UpdateStep advances a step
 * counter: step 0 starts the music and enables the book area, and step 1 waits until the
 * travelogue holds the entry. Step 2 fades the room and clears hotspots, and any later step loads
 * the next scene. Active handles clicks, and the book click at step 1 adds the entry that
 * UpdateStep waits for.
 */
using UnityEngine;

public class WalkThrough_4_4 : WalkThrough {

	void Start()
	{
		// The resume flag is used only once because it is cleared before the check. A restore
		// happens only when a room property was saved; otherwise the code falls through to a fresh
		// start.
		if(Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;

			if(Globals.profile.roomProperty.Length > 0)
			{
				StartWithLoad();
				return;
			}
		}

		room.Show("OpenedDrawer", false);
		room.Show("MesoBook", false);
		room.Show("FatherHenri", false);
		room.Show("Bg", false);

		inventory.SetCurrentPlayer(Globals.player);
		inventory.allowCombine = true;
		inventory.allowSwitch = true;
		inventory.Clear();
		travelogue.Save();
	}

	public override void UpdateStep()
	{
		RoomLoader.Layer layer = room.MouseOver();
		
		if(layer != null)
		{
			if(layer.hotSpot)
			{
				CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			}
			else if(layer.name.Equals("MesoBook"))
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

		// Step 1 moves on only after the book click in Active has added its entry, so the dialog
		// follows that click.
		switch (step) {
		case 0:
			Sound.StopBGM(null, false);
			Sound.StartBGM("jerusalemBiblicSchool");
			room.EnableArea ("MesoBook");
			step++;
			break;
		case 1:
			if(travelogue.ContainsInformation(Information.ID_INFO_EPICOFGILGAMESH))
			{
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP04_16);
				step++;
			}
			break;
		case 2:
			room.FadeOut();
			SystHotSpot.Clear();
			step++;
			break;

		// Every step after 2 lands here and hands the next scene's name to the loading scene.
		default:
			Globals.nextScene = "PlayScene.room.5-1.archeoCamp";
			Application.LoadLevel("LoadScene");
			break;
		}

	}

	public override void Active (RoomLoader.Layer layer)
	{
		if(layer == null)
		{
			if(inventory.IsPickUp())
			{
				inventory.ReleasePick (true);
			}

			SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect ());
			return;
		}
		
		if(layer.hotSpot)
		{
			if(inventory.IsPickUp())
			{
				inventory.ReleasePick (true);
			}
			else
			{
				SystHotSpot.Type type = SystHotSpot.Type.NONE;
				SystHotSpot.Show (type, layer.rect);

			}
		}
		else
		{
			// A held item is kept only when the book click succeeds, and any other click releases
			// it.
			bool release = true;

			switch(step)
			{
			case 1:
				if(layer.name.Equals("MesoBook") && inventory.IsNotPick())
				{
					room.Hide ("MesoBook", false);
					travelogue.AddInformation (Information.ID_INFO_EPICOFGILGAMESH);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED, new Rect ());
					Delay (0.5f);
					release = false;
				}
				break;
			}

			if(release && inventory.IsPickUp())
			{
				inventory.ReleasePick (true);
			}
			
			SystHotSpot.Show (SystHotSpot.Type.NONE, new Rect ());
		}
	}

	protected override bool IsBusy()
	{
		return false;
	}

	protected override RoomName.Room GetCurrentRoom()
	{
		return RoomName.Room.FatherHenrisOffice;
	}

	protected override string GetSaveString()
	{
		return string.Empty;
	}

	protected override void SetSaveString(string save)
	{
		// No room state is saved, so a restore only queues this room's music.
		queueBGM = new string[]{ "jerusalemBiblicSchool"};
	}

}
