/*
 * Shows a button for every narration of every chapter and plays the one clicked. Start builds a
 * jagged table with one row per chapter, and OnGUI lays it out with one column per chapter. The
 * buttons are hidden while the pause menu, the travelogue or a narration is visible. The
 * WalkThrough overrides are inert: never busy, room Max, empty save string.
 */
using UnityEngine;

public class DebugNarra : WalkThrough
{
	private Narration.Text[][] narra;
	
	private void Start()
	{
		// The table is sized by Globals.CHAPTER_COUNT. Rows 0 to 5 hold chapters 1 to 6, with 5,
		// 8, 7, 3, 6 and 4 entries. OnGUI reads the length of every row, so each row up to
		// CHAPTER_COUNT must be filled here.
		narra = new Narration.Text[Globals.CHAPTER_COUNT][];
		
		narra[0] = new Narration.Text[] {
			Narration.Text.ID_CHAP1_INTRO,
			Narration.Text.ID_CHAP1_RAINSUIT,
			Narration.Text.ID_CHAP1_BRITISHMUSEUM,
			Narration.Text.ID_CHAP1_TRAP,
			Narration.Text.ID_CHAP1_BOMB
		};
		
		narra[1] = new Narration.Text[] {
			Narration.Text.ID_CHAP2_INTRO,
			Narration.Text.ID_CHAP2_ARCHEOLOGICCAMPNIGHT,
			Narration.Text.ID_CHAP2_UNDERGROUNDROOM,
			Narration.Text.ID_CHAP2_PAZUZUBROTHER_01,
			Narration.Text.ID_CHAP2_PAZUZUBROTHER_02,
			Narration.Text.ID_CHAP2_PAZUZUBROTHER_03,
			Narration.Text.ID_CHAP2_PAZUZUBROTHER_04,
			Narration.Text.ID_CHAP2_MEETINGROOM
		};
		
		narra[2] = new Narration.Text[] {
			Narration.Text.ID_CHAP3_INTRO,
			Narration.Text.ID_CHAP3_MORGANALEAVES,
			Narration.Text.ID_CHAP3_MORTITHINKS,
			Narration.Text.ID_CHAP3_ELYSEE,
			Narration.Text.ID_CHAP3_SCORPIO,
			Narration.Text.ID_CHAP3_THEFT,
			Narration.Text.ID_CHAP3_END
		};
		
		narra[3] = new Narration.Text[] {
			Narration.Text.ID_CHAP4_INTRO,
			Narration.Text.ID_CHAP4_HELICO,
			Narration.Text.ID_CHAP4_FIRE
		};
		
		narra[4] = new Narration.Text[] {
			Narration.Text.ID_CHAP5_INTRO,
			Narration.Text.ID_CHAP5_ARCHEOLEAVES,
			Narration.Text.ID_CHAP5_AERODROME,
			Narration.Text.ID_CHAP5_PLANETAKEOFF,
			Narration.Text.ID_CHAP5_MORGANAFIGHTS,
			Narration.Text.ID_CHAP5_KIDNAPPING
		};
		
		narra[5] = new Narration.Text[] {
			Narration.Text.ID_CHAP6_INTRO,
			Narration.Text.ID_CHAP6_MORENOSLAB,
			Narration.Text.ID_CHAP6_BLAKESEARCH,
			Narration.Text.ID_CHAP6_MACHINESTOP
		};
	}
	
	private void OnGUI()
	{
		GUI.depth = Globals.LAYER_POPUP;
		
		// Runs before the early return so both popups keep getting their GUI call.
		inventory.OnPopUp();
		travelogue.OnPopUp();
		
		// Checking Narration.isVisible hides the buttons while a narration plays, so none can be
		// started over it.
		if ( PauseGame.isVisible || PauseGame.exit || travelogue.isVisible || Narration.isVisible )
			return;
			
		for ( int c = 0; c < narra.Length; c++ ){
			for ( int r = 0; r < narra[c].Length; r++ ) {
				// Columns are 160 px apart and rows 80 px. Chapter index 2, entry 3 gives
				// Rect(360, 280, 144, 64).
				if ( GUI.Button(new Rect(40 + c*40*4,
				                         40 + r*20*4,
				                         144, 64), narra[c][r].ToString()) ) {
					Narration.Show(narra[c][r], string.Empty);
				}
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
