/*
 * Shows one button per dialog of the current chapter and plays the chosen dialog. Start picks the
 * first and last DialogTuto.Text values for Globals.chapter, falling back to a tutorial range for
 * any other chapter. OnGUI lays out a button for each value between them. The WalkThrough
 * overrides return fixed values: never busy, room Max, an empty save string.
 */
using UnityEngine;

public class DebugDialog : WalkThrough
{
	private DialogTuto.Text curDialog;

	private DialogTuto.Text minDialog;
	private DialogTuto.Text maxDialog;
	
	private void Start()
	{
		switch ( Globals.chapter )
		     {
		case 1:
			minDialog = DialogTuto.Text.ID_DIALOG_CHAP01_01;
			maxDialog = DialogTuto.Text.ID_DIALOG_CHAP01_15;
			break;
		     
		case 2:
			minDialog = DialogTuto.Text.ID_DIALOG_CHAP02_01;
			maxDialog = DialogTuto.Text.ID_DIALOG_CHAP02_32;
			break;
		     
		case 3:
			minDialog = DialogTuto.Text.ID_DIALOG_CHAP03_01;
			maxDialog = DialogTuto.Text.ID_DIALOG_CHAP03_34;
			break;
		     
		case 4:
			minDialog = DialogTuto.Text.ID_DIALOG_CHAP04_01;
			maxDialog = DialogTuto.Text.ID_DIALOG_CHAP04_17;
			break;
		     
		case 5:
			minDialog = DialogTuto.Text.ID_DIALOG_CHAP05_01;
			maxDialog = DialogTuto.Text.ID_DIALOG_CHAP05_33;
			break;
		     
		case 6:
			minDialog = DialogTuto.Text.ID_DIALOG_CHAP06_01;
			maxDialog = DialogTuto.Text.ID_DIALOG_CHAP06_32;
			break;
		     
		default:
			minDialog = DialogTuto.Text.ID_TUTO_BASICSCONTROLS;
			maxDialog = DialogTuto.Text.ID_TUTO_PICKING;
			break;
		}

		curDialog = minDialog;
	}
	
	private void OnGUI()
	{
		GUI.depth = Globals.LAYER_POPUP;
		
		// Popups are handled before the visibility check, so they still get their GUI call while
		// the buttons are hidden.
		inventory.OnPopUp();
		travelogue.OnPopUp();
		
		if ( (PauseGame.isVisible || PauseGame.exit) || travelogue.isVisible )
			return;

		GUI.Box(new Rect(972, 12, 40, 24), step.ToString());

		// Treats the range as consecutive integer enum values, both ends included.
		int count = (int)maxDialog - (int)minDialog + 1;
		for ( int i = 0; i < count; i++ ) {
			// Five buttons per row, 192 px apart across and 80 px down. Button i=7 sits at column
			// 2, row 1: Rect(424, 120, 176, 64).
			if ( GUI.Button(new Rect(40 + (i%5)*48*4,
			                         40 + (i/5)*20*4,
			                         176, 64), ((DialogTuto.Text)((int)minDialog + i)).ToString()) ) {
				curDialog = (DialogTuto.Text)((int)minDialog + i);
				// step is 1-based: the first dialog of the range gives 1, and the box above
				// displays it.
				step = (int)curDialog - (int)minDialog + 1;
				DialogTuto.Show(curDialog);
				curDialog++;
				if ( (int)curDialog > (int)maxDialog )
					curDialog = minDialog;
			}
		}
	}
	
	public override void UpdateStep() {}
	
	public override void Active(RoomLoader.Layer layer) {}
	
	protected override bool IsBusy()
	{
		return false;
	}
	
	protected override RoomName.Room GetCurrentRoom()
	{
		return RoomName.Room.Max;
	}
	
	protected override string GetSaveString()
	{
		return string.Empty;
	}
	
	protected override void SetSaveString(string save)
	{
	}
}
