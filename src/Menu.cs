/*
 * Runs the game's main menu as a state machine drawn each frame with Unity's immediate-mode GUI.
 * Awake loads room thumbnails, both menu text tables and both credit scripts. Update advances the
 * shared transition value stateAlpha, scrolls the fog and the credits, and loads the next scene or
 * quits once a fade-out completes. OnGUI draws every screen that is current, or previous while a
 * transition runs, and its buttons assign the state property, which records the previous state and
 * restarts stateAlpha at zero. Clicks only count once stateAlpha reaches 1, so input is ignored
 * during transitions, and save slots, options and language are read and written through Globals.
 */
using UnityEngine;
using System.IO;

public class Menu : MonoBehaviour {

	//	Constants
	private enum State {
		FadeIn,
		Title, NewGame, NewGame_EnterName, NewGame_ConfirmName, NewGame_ConfirmDelete, NewGame_DataDeleted,
		Continue, Continue_Confirm,
		Options, Options_Controls, Options_Volume, Options_Languages,
		Credits, Quit,
		FadeOut
	}
	
	//	Unity
	public Texture bgBlack;
	public Texture bgFog;
	public Texture bgSand;
	public Texture bgStone;
	public Texture bgLock;

	/// <summary>
	/// Header arrays are indexed by (int)Globals.language, so each needs one entry per language
	/// value used.
	/// </summary>
	public Texture[] headNewGame;
	public Texture[] headContinue;
	public Texture[] headOptions;
	public Texture[] headCredits;
	public Texture[] headQuit;

	public Texture headLabel;
	public Texture deleteBin;

	public Texture bigBoard;
	public Texture optBoard;
	public Texture contPlace;
	public Texture contDetail;
	/// <summary>
	/// Filled in Awake and indexed by a profile's roomName on the continue-confirm screen.
	/// </summary>
	Texture[] roomTex;

	public Texture[] ctrlHead;
	public Texture ctrlBoard;

	public Texture volBGM;
	public Texture volSFX;

	public Texture langCheck;

	public GUISkin titleSkin;
	public GUISkin subSkin;
	public GUISkin creditSkin;

	//	Resource
	public Texture[] logo;
	/// <summary>
	/// Ramps 0 to 1 over one second once the state has left FadeIn and drives the title logo's
	/// slide-in; it never goes back down.
	/// </summary>
	float logoDur = 0f;
	/// <summary>
	/// Opacity of the black veil behind sub-screens: rises to 0.4 away from Title and falls back to
	/// 0 on Title, at one unit per second.
	/// </summary>
	float subAlpha = 0f;
	/// <summary>
	/// Horizontal texture-coordinate offset of the fog, kept in [0,1).
	/// </summary>
	float fogPos = 0f;
	TextReader readEN;
	TextReader readFR;
	/// <summary>
	/// Points at readEN or readFR and is swapped when the language changes.
	/// </summary>
	TextReader reader;
	string[][] credEN;
	string[][] credFR;
	/// <summary>
	/// One row per credit line, each row the tab-separated fields of that line; blank lines stay
	/// null and become gaps. credit aliases credEN or credFR.
	/// </summary>
	string[][] credit;
	/// <summary>
	/// Y position in pixels of the first credit row; lowered by 60 px per second while credits
	/// scroll.
	/// </summary>
	float creditLine = 0f;
	Menu.State stateCurr;
	Menu.State statePrev;
	/// <summary>
	/// Transition progress from 0 to 1 since the last state change; the outgoing screen uses the
	/// first half and the incoming one the second.
	/// </summary>
	float stateAlpha;
	string[] cursorID;
	string[] tutoID;
	/// <summary>
	/// Read when the fade-in ends: if set, the menu opens on Credits instead of Title and the flag
	/// is cleared.
	/// </summary>
	public static bool setWin;
	
	//	Local
	State state {
		// Every state change must go through this setter so statePrev and the fade restart stay
		// consistent.
		set {
			statePrev = stateCurr;
			stateCurr = value;
			stateAlpha = 0f;
			
			// Options snapshots the real screen mode for its toggles; Credits resets the scroll
			// start to 672 minus the named logo's height plus 48, e.g. a 200 px logo gives
			// creditLine 520.
			if( value == State.Options )
				isFullScr = Globals.IsFullScreen();
			else if( value == State.Credits )
				creditLine = 672 - creditSkin.GetStyle("logo_zentano").normal.background.height + 48;
		}
		get { return stateCurr; }
	}

	/// <summary>
	/// Slot picked on the New Game or Continue list, with the name shown for it, carried across
	/// that group's sub-screens.
	/// </summary>
	int selectSlot;
	string slotName;
	bool isFullScr;

	/// <summary>
	/// Tooltip seen on the previous repaint, so the hover sound plays once per change.
	/// </summary>
	string lastTooltip = string.Empty;
	
	void Awake() {
		Globals.Reset();
		
		// Seeding stateCurr makes the setter record FadeOut as the previous state rather than the
		// default FadeIn (value 0).
		stateCurr = State.FadeOut;
		state = State.FadeIn;
		fogPos = 0f;

		// Each of the 22 thumbnails is loaded by the name of the RoomName.Room value with that
		// index; Resources.Load returns null for a path with no asset.
		roomTex = new Texture[22];
		for( int i = 0; i < 22; i++ ) {
			roomTex[i] = Resources.Load("Menu/Sub/Room/"+(RoomName.Room)i) as Texture;
		}
		
		// Both language tables are loaded up front so a language change only swaps references.
		readEN = new TextReader( "Text/menu_EN", "\t", true );
		readFR = new TextReader( "Text/menu_FR", "\t", true );
		reader = (Globals.language == Globals.Language.EN ? readEN : readFR);

		// Builds credEN for i = 0 and credFR for i = 1. The first line of each file is skipped,
		// hence the Length-1 size; e.g. a header plus three lines gives three rows, and empty
		// lines, including a trailing one, stay null.
		for( int i = 0; i < 2; i++ ) {
			TextAsset txt = Resources.Load( "Text/credit_"+(Globals.Language)i ) as TextAsset;
			// "\r\n" is listed first so a CRLF pair splits once rather than leaving an empty
			// string between CR and LF.
			string[] data = txt.text.Split( new string[]{"\r\n","\n"}, System.StringSplitOptions.None );
			
			if( i == 0 ) credit = credEN = new string[data.Length-1][];
			else credit = credFR = new string[data.Length-1][];

			for( int j = 1; j < data.Length; j++ ) {
				if( data[j].Length > 0 ) {
					credit[j-1] = data[j].Split( new string[]{"\t"}, System.StringSplitOptions.None );
				}
			}
		}
		// The loop leaves credit on the French rows, so it is reset to the current language here.
		credit = (Globals.language == Globals.Language.EN ? credEN : credFR);

		cursorID = new string[]{"ID_CURSOR_ARROW",
								"ID_CURSOR_MAGNIFYINGGLASS",
								"ID_CURSOR_GEARS",
								"ID_CURSOR_HAND",
								"ID_CURSOR_BUBBLE",
								"ID_CURSOR_STEPS"};
		
		// Each tutorial text must contain a '\n': the part before it is the button label and the
		// rest is the hover text on the controls screen.
		tutoID = new string[]{"ID_TUTO_BASICSCONTROLS",
							  "ID_TUTO_TRAVELOGUE",
							  "ID_TUTO_USEOBJECT",
							  "ID_TUTO_COMBINE_OBJECTS",
							  "ID_TUTO_CHARACTERSWITCH"};
	}
	
	void Start() {
		// Set game resolution
		TouchManager.SetCanvasSize( Globals.GAME_WIDTH, Globals.GAME_HEIGHT );
		TouchManager.SetViewport( 0.0f, 0.0f, Globals.GAME_WIDTH, Globals.GAME_HEIGHT );

		// Start BGM
		Sound.SetVolumeBGM( Globals.bgmVol );
		Sound.SetVolumeSFX( Globals.sfxVol );
		Sound.StopBGM();
		Sound.StartBGM( "B&M_maintitle" );
	}
	
	/// <summary>
	/// Advances the transition and acts on finished fades, then runs the logo, veil, credit-scroll
	/// and fog animations.
	/// </summary>
	void Update() {
		if( stateAlpha < 1f ) {
			// Rate 2 per second, so a transition lasts 0.5 s: 0.25 s fading out the old screen,
			// 0.25 s fading in the new one.
			stateAlpha += Time.deltaTime*2f;
			if( stateAlpha > 1f ) stateAlpha = 1f;
		}
		if( state == State.FadeIn && stateAlpha == 1f ) {
			if( setWin ) {
				setWin = false;
				state = State.Credits;
			} else state = State.Title;
		}
		// The screen that asked for the fade decides the action: a new or continued game loads
		// "LoadScene" after Globals has selected the slot, and Quit exits the application.
		if( state == State.FadeOut && stateAlpha == 1f ) {
			switch( statePrev ) {
			case State.NewGame_ConfirmName:
				Application.LoadLevel("LoadScene");
				break;
			case State.Continue_Confirm:
				Application.LoadLevel("LoadScene");
				break;
			case State.Quit:
				Application.Quit();
				break;
			}
		}

		if( logoDur < 1f && state > State.FadeIn ) {
			logoDur += Time.deltaTime;
			if( logoDur > 1f ) logoDur = 1f;
		}
		if( state > State.Title ) {
			if( subAlpha < 0.4f ) {
				subAlpha += Time.deltaTime;
				if( subAlpha > 0.4f ) subAlpha = 0.4f;
			}
		} else {
			if( subAlpha > 0f ) {
				subAlpha -= Time.deltaTime;
				if( subAlpha < 0f ) subAlpha = 0f;
			}
		}

		// && binds tighter than ||, so scrolling continues while credits are current or while they
		// are still fading out after being left.
		if( stateCurr == State.Credits || statePrev == State.Credits && stateAlpha < 1 ) {
			creditLine -= Time.deltaTime*60;
			// Total height using the same row heights OnGUI draws with: 42 for null rows, texture
			// height for logos, 36 for "text" rows, 48 otherwise.
			int length = 0;
			for( int i = 0; i < credit.Length; i++ ) {
				if( credit[i] == null ) {
					length += 42;
					continue;
				}

				if( credit[i][0] == "logo" )
					length += creditSkin.GetStyle(credit[i][1]).normal.background.height;
				else if( credit[i][0] == "text" )
					length += 36;
				else length += 48;
			}
			// Ends when the bottom of the last row passes y 160; e.g. length 1000 from 520 needs
			// creditLine below -840, about 22.7 s at 60 px per second.
			if( stateCurr == State.Credits && creditLine < 160-length ) {
				state = State.Title;
			}
		}
		
		// One full fog-texture offset every 6 seconds, wrapped back into [0,1).
		fogPos += Time.deltaTime/6;
		if( fogPos >= 1 )
			fogPos--;
	}

	/// <summary>
	/// Sets GUI.color for drawing the screen of the given state. During FadeOut all screens stay
	/// opaque and the black overlay does the fade; the current screen is invisible until stateAlpha
	/// 0.5 then rises as 2a-1; any other screen falls as 1-2a and is gone by 0.5. At a = 0.75 the
	/// incoming screen is at 0.5 and the outgoing at 0.
	/// </summary>
	void OnAlphaColor( State state ) {
		if( stateCurr == State.FadeOut ) {
			GUI.color = new Color( 1,1,1,1 );
		} else if( stateCurr == state ) {
			GUI.color = new Color( 1,1,1, (stateAlpha > 0.5f ? stateAlpha*2f-1f : 0f) );
		} else {
			GUI.color = new Color( 1,1,1, (stateAlpha < 0.5f ? 1f-stateAlpha*2f : 0f) );
		}
	}
	
	/// <summary>
	/// Each screen block ends with this so later blocks start opaque.
	/// </summary>
	void OnClearColor() {
		GUI.color = new Color( 1,1,1,1 );
	}
	
	/// <summary>
	/// Draws back to front: sand, title screen, fog, veil, header and subtitle, every active
	/// sub-screen, fade overlay, then hover-sound tracking. A screen is drawn when current or when
	/// previous while stateAlpha &lt; 1, so two screens overlap during a transition.
	/// </summary>
	void OnGUI() {
		GUI.DrawTexture( new Rect( 0, 0, bgSand.width, bgSand.height ), bgSand );

		if( stateCurr == State.Title || statePrev == State.Title && stateAlpha < 1f ) {
			OnAlphaColor( State.Title );

			// lt runs from 1 to 0 as logoDur goes 0 to 1, and (lt²+lt)/2 keeps both ends but slows
			// the finish; at logoDur 0.5, lt = 0.375, placing the logo at x ≈ 292, y ≈ 15, ending
			// at (226, 29).
			float lt = (1f-logoDur);
			lt = (lt*lt + lt)/2f;
			GUI.DrawTexture( new Rect( 226+177*lt, 29-38*lt, logo[0].width, logo[0].height ), logo[(int)Globals.language] );

			GUI.DrawTexture( new Rect( 263, 230, bgStone.width, bgStone.height ), bgStone );

			// Each button's hit rect is inset by wi/hi on every side (ws and hs are twice these),
			// so only the inner part of the artwork takes clicks; styles are picked by name with
			// the language appended.
			const int wi = 14, hi = 16, ws = 28, hs = 32;
			// The non-empty tooltip only feeds the hover sound; the button is drawn every frame,
			// but a click is acted on only when stateAlpha is 1.
			if( GUI.Button( new Rect( 414+wi, 357+hi, 189-ws, 114-hs ),
							new GUIContent( string.Empty, "New Game" ),
							titleSkin.GetStyle("New Game-"+Globals.language) ) && stateAlpha == 1f ) {
				state = State.NewGame;
				Sound.StartSFX( "interface_validation" );
			}

			// Continue is locked while every save slot is empty, and the lock image replaces the
			// button.
			bool locked = true;
			for( int i = 0; i < Globals.N_SAVE_SLOT; i++ ) {
				if( Globals.GetGame( i ) != null ) {
					locked = false; break;
				}
			}
			if( locked ) {
				GUI.DrawTexture( new Rect( 411,446, 188,104 ), bgLock );
			} else if( GUI.Button( new Rect( 411+wi, 446+hi, 188-ws, 104-hs ),
							       new GUIContent( string.Empty, "Continue" ),
							       titleSkin.GetStyle("Continue-"+Globals.language) ) && stateAlpha == 1f ) {
				state = State.Continue;
				Sound.StartSFX( "interface_validation" );
			}

			if( GUI.Button( new Rect( 258+wi, 407+hi, 180-ws, 106-hs ),
							new GUIContent( string.Empty, "Options" ),
							titleSkin.GetStyle("Options-"+Globals.language) ) && stateAlpha == 1f ) {
				state = State.Options;
				Sound.StartSFX( "interface_validation" );
			}
			if( GUI.Button( new Rect( 575+wi, 565+hi, 187-ws, 80-hs ),
							new GUIContent( string.Empty, "Credits" ),
							titleSkin.GetStyle("Credits-"+Globals.language) ) && stateAlpha == 1f ) {
				state = State.Credits;
				Sound.StartSFX( "interface_validation" );
			}
			if( GUI.Button( new Rect( 575+wi, 497+hi, 194-ws, 99-hs ),
							new GUIContent( string.Empty, "Quit" ),
							titleSkin.GetStyle("Quit-"+Globals.language) ) && stateAlpha == 1f ) {
				state = State.Quit;
				Sound.StartSFX( "interface_validation" );
			}
			
			OnClearColor();
		}

		// The fog spans the whole game area; fogPos shifts the texture coordinates so it drifts
		// sideways.
		GUI.DrawTextureWithTexCoords( new Rect( 0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT ), bgFog,
									  new Rect( fogPos, 0f, (float)Globals.GAME_WIDTH/bgFog.width, (float)Globals.GAME_HEIGHT/bgFog.height ) );

		if( subAlpha > 0f ) {
			GUI.color = new Color( 1,1,1,subAlpha );
			GUI.DrawTexture( new Rect( 0,0, Globals.GAME_WIDTH,Globals.GAME_HEIGHT ), bgBlack );
			GUI.color = new Color( 1,1,1,1 );
		}

		// Header and subtitle for any state from Title on; on Title or FadeOut the previous
		// state's header is used so it can fade out.
		if( stateCurr >= State.Title ) {
			State state;
			Texture tex = null;
			state = ((stateCurr == State.Title || stateCurr == State.FadeOut) ? statePrev : stateCurr);
			if( state >= State.NewGame && state <= State.NewGame_DataDeleted ) tex = headNewGame[(int)Globals.language];
			else if( state >= State.Continue && state <= State.Continue_Confirm ) tex = headContinue[(int)Globals.language];
			else if( state >= State.Options && state <= State.Options_Languages ) tex = headOptions[(int)Globals.language];
			else if( state == State.Credits ) tex = headCredits[(int)Globals.language];
			else if( state == State.Quit ) tex = headQuit[(int)Globals.language];
			if( tex != null ) {
				// The header fades only when entering or leaving Title or leaving FadeIn; between
				// screens of one group it stays opaque instead of blinking.
				if( stateCurr == State.Title ) OnAlphaColor( statePrev );
				else if( statePrev == State.Title ) OnAlphaColor( stateCurr );
				else if( statePrev == State.FadeIn ) OnAlphaColor( stateCurr );

				GUI.DrawTexture( new Rect( 246, 48, 532,80 ), tex );

				string txt = null;
				// On a group's root screen or FadeOut the previous screen's subtitle is used, so
				// it fades out when returning to the root.
				state = ((stateCurr == State.NewGame || stateCurr == State.Continue || stateCurr == State.Options || stateCurr == State.FadeOut) ? statePrev : stateCurr);
				if( state >= State.NewGame_EnterName && state <= State.NewGame_ConfirmName ) txt = reader.Get( "SUB_PLAY_NEW" );
				else if( state >= State.NewGame_ConfirmDelete && state <= State.NewGame_DataDeleted ) txt = reader.Get( "SUB_PLAY_ERASE" );
				else if( state == State.Continue_Confirm ) txt = reader.Get( "SUB_PLAY_CONT" );
				else if( state == State.Options_Volume ) txt = reader.Get( "SUB_OPTN_VOL" );
				else if( state == State.Options_Languages ) txt = reader.Get( "SUB_OPTN_LANG" );
				if( txt != null ) {
					// Like the header, the subtitle fades only when one side is a root screen or
					// FadeOut; between two labelled screens it stays put.
					if( stateCurr == State.NewGame || stateCurr == State.Continue || stateCurr == State.Options || stateCurr == State.FadeOut ) OnAlphaColor( statePrev );
					else if( statePrev == State.NewGame || statePrev == State.Continue || statePrev == State.Options || statePrev == State.FadeOut ) OnAlphaColor( stateCurr );
					
					GUI.DrawTexture( new Rect( 323, 116, 378, 47 ), headLabel );
					GUI.Box( new Rect( 323, 116, 378, 39 ), txt, subSkin.label );
				}
				
				OnClearColor();
			}
		}

		// Slot list for a new game: empty slots lead to name entry, used slots show their name
		// with a delete button. Rows are 88 px apart from y 208, so slot i is at 208 + 88i.
		if( stateCurr == State.NewGame || statePrev == State.NewGame && stateAlpha < 1f ) {
			string lblEmpty = reader.Get("EMPTY_SLOT");
			OnAlphaColor(State.NewGame);

			for( int i = 0; i < Globals.N_SAVE_SLOT; i++ )
			{
				GameProfile profile = Globals.GetGame( i );
				if( profile == null ) {
					// During the move to or from name entry the chosen slot is drawn sliding by
					// that screen, so it is skipped here.
					if( ((stateCurr == State.NewGame && statePrev == State.NewGame_EnterName) ||
					     (statePrev == State.NewGame && stateCurr == State.NewGame_EnterName)) &&
					     stateAlpha < 1f && selectSlot == i )
						continue;

					if( GUI.Button( new Rect( 243, 208+i*88, 538, 77 ), new GUIContent( lblEmpty, "Empty_"+i ), subSkin.GetStyle("Stone1") ) && stateAlpha == 1f ) {
						selectSlot = i;
						slotName = string.Empty;
						state = State.NewGame_EnterName;
						Sound.StartSFX( "interface_validation" );
					}
				}
				else {
					// The same skip for a used slot moving to or from the delete confirmation.
					if( ((stateCurr == State.NewGame && statePrev == State.NewGame_ConfirmDelete) ||
					     (statePrev == State.NewGame && stateCurr == State.NewGame_ConfirmDelete)) &&
					     stateAlpha < 1f && selectSlot == i )
						continue;

					GUI.Box( new Rect( 243, 208+i*88, 538, 77 ), profile.name, subSkin.GetStyle("Stone1-Disable") );
					if( GUI.Button( new Rect( 707, 217+i*88, 59, 59 ),
									new GUIContent( string.Empty, "Delete_"+i ), subSkin.GetStyle("Delete") ) && stateAlpha == 1f ) {
						selectSlot = i;
						slotName = profile.name;
						state = State.NewGame_ConfirmDelete;
						Sound.StartSFX( "interface_validation" );
					}
				}
			}
			
			if( GUI.Button( new Rect( 20, 640, 168,111 ), new GUIContent( string.Empty, "Back" ), subSkin.GetStyle("Back") ) && stateAlpha == 1f ) {
				state = State.Title;
				Sound.StartSFX( "interface_annulation" );
			}
			
			OnClearColor();
		}

		// Name entry for the chosen empty slot, which slides between its list row and the top row.
		if( stateCurr == State.NewGame_EnterName || statePrev == State.NewGame_EnterName && stateAlpha < 1 ) {
			string lblEmpty = reader.Get("EMPTY_SLOT");
			string lblEnterName = reader.Get("NAME_ENTER");
			string lblOk = reader.Get("OK");

			// offSlot -1 means the slot is not sliding. Entering from the list it is
			// (1-a)·88·selectSlot, e.g. slot 2 at a = 0.25 is 132 px below the top row; alpSlot 0
			// marks a switch with ConfirmName, which shares the board.
			float offSlot = -1f;
			float alpSlot = 1f;
			if( stateCurr == State.NewGame_EnterName && statePrev == State.NewGame ) offSlot = (1f-stateAlpha)*(selectSlot*88);
			else if( statePrev == State.NewGame_EnterName && stateCurr == State.NewGame ) offSlot = stateAlpha*(selectSlot*88);
			else if( stateCurr == State.NewGame_EnterName && statePrev == State.NewGame_ConfirmName ) offSlot = alpSlot = 0f;
			else if( statePrev == State.NewGame_EnterName && stateCurr == State.NewGame_ConfirmName ) offSlot = alpSlot = 0f;

			// With alpSlot 0 the board is drawn before tinting, staying opaque so it does not
			// blink between the two screens that share it.
			if( alpSlot == 0f ) GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );

			OnAlphaColor(State.NewGame_EnterName);
			if( alpSlot != 0f ) GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );
			GUI.Box( new Rect( 230, 335, 564,67 ), lblEnterName, subSkin.window );

			GUI.skin = subSkin;
			GUI.SetNextControlName( "NameField" );
			// At most 10 characters, forced to upper case.
			slotName = GUI.TextField( new Rect( 331, 415, 362,46 ), slotName, 10 );
			slotName = slotName.ToUpper();
			if( GUI.GetNameOfFocusedControl() == string.Empty )
				GUI.FocusControl( "NameField" );

			// Walks backwards so removals keep earlier indexes valid and keeps only A-Z and 0-9;
			// "ab-1é" becomes "AB-1É", then "AB1" with cnt 2.
			int cnt = 0;
			for( int i = slotName.Length-1; i >= 0; i-- ) {
				if( (slotName[i] < 'A' || slotName[i] > 'Z') && (slotName[i] < '0' || slotName[i] > '9') ) {
					slotName = slotName.Remove(i,1);
					cnt++;
				}
			}
			// Moves the caret of the focused field left once per removed character so it stays
			// after the last valid one.
			if( cnt > 0 ) {
				TextEditor editor = GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl) as TextEditor;
				if( editor != null ) {
					for( int i = 0; i < cnt; i++ ) editor.MoveLeft();
				}
			}

			// OK is a button only when the name is not empty; otherwise a disabled box stands in
			// its place.
			if( slotName.Length > 0 ) {
				if( GUI.Button( new Rect( 433, 493, 159,77 ),
								new GUIContent( lblOk, "OK" ), subSkin.GetStyle("Stone3") ) && stateAlpha == 1f ) {
					state = State.NewGame_ConfirmName;
					Sound.StartSFX( "interface_validation" );
				}
			} else {
				GUI.Box( new Rect( 433, 493, 159,77 ),
						 lblOk, subSkin.GetStyle("Stone3-Disable") );
			}
			
			if( GUI.Button( new Rect( 20, 640, 168,111 ), new GUIContent( string.Empty, "Back" ), subSkin.GetStyle("Back") ) && stateAlpha == 1f ) {
				state = State.NewGame;
				Sound.StartSFX( "interface_annulation" );
			}

			// A still slot row fades with the screen; a sliding one is drawn after OnClearColor so
			// it stays opaque while moving.
			if( offSlot < 0 ) GUI.Box( new Rect( 243, 208, 538,77 ), lblEmpty, subSkin.GetStyle("Stone1-Enable") );
			OnClearColor();
			if( offSlot >= 0 ) GUI.Box( new Rect( 243, 208+offSlot, 538,77 ), lblEmpty, subSkin.GetStyle("Stone1-Enable") );
		}
		
		// Confirmation of the typed name: Yes creates and selects the profile, then FadeOut lets
		// Update load the next scene; No returns to name entry.
		if( stateCurr == State.NewGame_ConfirmName || statePrev == State.NewGame_ConfirmName && stateAlpha < 1 ) {
			string lblConfirmName = reader.Get("NAME_CONFIRM");
			string lblYes = reader.Get("YES");
			string lblNo = reader.Get("NO");
			OnAlphaColor(State.NewGame_ConfirmName);

			GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );
			GUI.Box( new Rect( 230, 335, 564,132 ), lblConfirmName, subSkin.window );
			if( GUI.Button( new Rect( 303, 493, 159,77 ),
							new GUIContent( lblYes, "Yes" ), subSkin.GetStyle("Stone3") ) && stateAlpha == 1f ) {
				Globals.NewGame( selectSlot, slotName );
				Globals.SelectGame( selectSlot );
				state = State.FadeOut;
				Sound.StartSFX( "interface_validation" );
			}
			if( GUI.Button( new Rect( 562, 493, 159,77 ),
							new GUIContent( lblNo, "No" ), subSkin.GetStyle("Stone3") ) && stateAlpha == 1f ) {
				state = State.NewGame_EnterName;
				Sound.StartSFX( "interface_validation" );
			}

			GUI.Box( new Rect( 243, 208, 538,77 ), slotName, subSkin.GetStyle("Stone1-Enable") );
			OnClearColor();
		}
		
		// Delete confirmation, sliding the used slot up and sharing the board with DataDeleted as
		// name entry does with ConfirmName.
		if( stateCurr == State.NewGame_ConfirmDelete || statePrev == State.NewGame_ConfirmDelete && stateAlpha < 1 ) {
			string lblConfirmDel = reader.Get("ERASE_CONFIRM");
			string lblYes = reader.Get("YES");
			string lblNo = reader.Get("NO");

			float offSlot = -1f;
			float alpSlot = 1f;
			if( stateCurr == State.NewGame_ConfirmDelete && statePrev == State.NewGame ) offSlot = (1f-stateAlpha)*(selectSlot*88);
			else if( statePrev == State.NewGame_ConfirmDelete && stateCurr == State.NewGame ) offSlot = stateAlpha*(selectSlot*88);
			else if( stateCurr == State.NewGame_ConfirmDelete && statePrev == State.NewGame_DataDeleted ) offSlot = alpSlot = 0f;
			else if( statePrev == State.NewGame_ConfirmDelete && stateCurr == State.NewGame_DataDeleted ) offSlot = alpSlot = 0f;

			if( alpSlot == 0f ) GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );

			OnAlphaColor(State.NewGame_ConfirmDelete);
			if( alpSlot != 0f ) GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );
			GUI.Box( new Rect( 230, 335, 564,132 ), lblConfirmDel, subSkin.window );

			if( GUI.Button( new Rect( 303, 493, 159,77 ),
							new GUIContent( lblYes, "Yes" ), subSkin.GetStyle("Stone3") ) && stateAlpha == 1f ) {
				// slotName is kept so the deleted-data screen can still show the removed name.
				Globals.DeleteGame( selectSlot );
				state = State.NewGame_DataDeleted;
				Sound.StartSFX( "interface_validation" );
			}
			if( GUI.Button( new Rect( 562, 493, 159,77 ),
							new GUIContent( lblNo, "No" ), subSkin.GetStyle("Stone3") ) && stateAlpha == 1f ) {
				state = State.NewGame;
				Sound.StartSFX( "interface_validation" );
			}

			if( offSlot < 0 ) {
				GUI.Box( new Rect( 243, 208, 538,77 ), slotName, subSkin.GetStyle("Stone1-Disable") );
				GUI.DrawTexture( new Rect( 707, 217, 59,59 ), deleteBin );
			}
			OnClearColor();
			if( offSlot >= 0 ) {
				GUI.Box( new Rect( 243, 208+offSlot, 538,77 ), slotName, subSkin.GetStyle("Stone1-Disable") );
				GUI.DrawTexture( new Rect( 707, 217+offSlot, 59,59 ), deleteBin );
			}
		}
		
		// Shown after deletion; OK returns to the list, where that slot is now empty.
		if( stateCurr == State.NewGame_DataDeleted || statePrev == State.NewGame_DataDeleted && stateAlpha < 1f ) {
			string lblDeleted = reader.Get("ERASE_FINISH");
			string lblOk = reader.Get("OK");
			OnAlphaColor(State.NewGame_DataDeleted);

			GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );
			GUI.Box( new Rect( 230, 335, 564,132 ), lblDeleted, subSkin.window );
			if( GUI.Button( new Rect( 433, 493, 159,77 ),
							new GUIContent( lblOk, "OK" ), subSkin.GetStyle("Stone3") ) && stateAlpha == 1f ) {
				state = State.NewGame;
				Sound.StartSFX( "interface_validation" );
			}

			GUI.Box( new Rect( 243, 208, 538,77 ), slotName, subSkin.GetStyle("Stone1-Disable") );
			GUI.DrawTexture( new Rect( 707, 217, 59,59 ), deleteBin );
			OnClearColor();
		} 

		// Continue list: empty slots are disabled boxes; slots holding a profile are buttons to
		// the confirmation screen.
		if( stateCurr == State.Continue || statePrev == State.Continue && stateAlpha < 1 ) {
			string lblEmpty = reader.Get("EMPTY_SLOT");
			OnAlphaColor(State.Continue);
			
			for( int i = 0; i < Globals.N_SAVE_SLOT; i++ )
			{
				GameProfile profile = Globals.GetGame( i );
				if( profile == null ) {
					GUI.Box( new Rect( 243, 208+i*88, 538,77 ), lblEmpty, subSkin.GetStyle("Stone1-Disable") );
				} else {
					if( ((stateCurr == State.Continue && statePrev == State.Continue_Confirm) ||
					     (statePrev == State.Continue && stateCurr == State.Continue_Confirm)) &&
					     stateAlpha < 1f && selectSlot == i )
						continue;

					if( GUI.Button( new Rect( 243, 208+i*88, 538,77 ),
									new GUIContent( profile.name, "Profile_"+i ), subSkin.GetStyle("Stone1") ) && stateAlpha == 1f ) {
						selectSlot = i;
						slotName = profile.name;
						state = State.Continue_Confirm;
						Sound.StartSFX( "interface_validation" );
					}
				}
			}
			
			if( GUI.Button( new Rect( 20, 640, 168,111 ), new GUIContent( string.Empty, "Back" ), subSkin.GetStyle("Back") ) && stateAlpha == 1f ) {
				state = State.Title;
				Sound.StartSFX( "interface_annulation" );
			}
			
			OnClearColor();
		}
		
		// Shows the saved room's name and thumbnail for selectSlot, which must hold a profile here
		// since GetGame's result is used without a check.
		if( stateCurr == State.Continue_Confirm || statePrev == State.Continue_Confirm && stateAlpha < 1 ) {
			RoomName.Init();
			GameProfile profile = Globals.GetGame( selectSlot );
			string lblRoom = RoomName.ToString( profile.roomName );
			string lblContinue = reader.Get("CONTINUE");
			string lblCancel = reader.Get("CANCEL");

			// Slides the slot as name entry does; no neighbour screen shares the board, so there
			// is no alpSlot case.
			float offSlot = -1f;
			if( stateCurr == State.Continue_Confirm && statePrev == State.Continue ) offSlot = (1f-stateAlpha)*(selectSlot*88);
			else if( statePrev == State.Continue_Confirm && stateCurr == State.Continue ) offSlot = stateAlpha*(selectSlot*88);

			OnAlphaColor(State.Continue_Confirm);
			GUI.DrawTexture( new Rect( 246, 296, 532,36 ), contPlace );
			GUI.Box( new Rect( 246, 296, 532,36 ), lblRoom, subSkin.box );
			GUI.DrawTexture( new Rect( 384,352, 256,192 ), roomTex[(int)profile.roomName] );
			
			if( GUI.Button( new Rect( 217, 564, 274,76 ),
							new GUIContent( lblContinue, "Cont." ), subSkin.GetStyle("Stone2") ) && stateAlpha == 1f ) {
				// Loads and selects the slot before FadeOut, so the next scene starts with it
				// active.
				Globals.LoadGame( selectSlot );
				Globals.SelectGame( selectSlot );
				state = State.FadeOut;
				Sound.StartSFX( "interface_validation" );
			}

			if( GUI.Button( new Rect( 533, 564, 274,76 ),
							new GUIContent( lblCancel, "Cancel" ), subSkin.GetStyle("Stone2") ) && stateAlpha == 1f ) {
				state = State.Continue;
				Sound.StartSFX( "interface_validation" );
			}

			if( offSlot < 0 ) GUI.Box( new Rect( 243, 208, 538,77 ), slotName, subSkin.GetStyle("Stone1-Enable") );
			OnClearColor();
			if( offSlot >= 0 ) GUI.Box( new Rect( 243, 208+offSlot, 538,77 ), slotName, subSkin.GetStyle("Stone1-Enable") );
		}
		
		if( stateCurr == State.Options || statePrev == State.Options && stateAlpha < 1 ) {
			string lblCtrl = reader.Get("OPTN_CTRL");
			string lblVolm = reader.Get("OPTN_VOL");
			string lblLang = reader.Get("OPTN_LANG");
			string lblDisp = reader.Get("OPTN_DISP");
			string lblFull = reader.Get("OPTN_FULL");
			string lblWindow = reader.Get("OPTN_WIN");
			bool initFull = isFullScr;
			OnAlphaColor(State.Options);
			
			// Always true here: the language button is shown and offVideo is 0; if false, the
			// display panel would move up 88 px into that row.
			bool hasMultiSave = true;

			if( GUI.Button( new Rect( 243, 208, 538,77 ),
							new GUIContent( lblCtrl, "Optn_Ctrl" ), subSkin.GetStyle("Stone1") ) && stateAlpha == 1f ) {
				state = State.Options_Controls;
				Sound.StartSFX( "interface_validation" );
			}
			if( GUI.Button( new Rect( 243, 296, 538,77 ),
							new GUIContent( lblVolm, "Optn_Volm" ), subSkin.GetStyle("Stone1") ) && stateAlpha == 1f ) {
				state = State.Options_Volume;
				Sound.StartSFX( "interface_validation" );
			}
			if( hasMultiSave && GUI.Button( new Rect( 243, 384,538,77 ),
											new GUIContent( lblLang, "Optn_Lang" ), subSkin.GetStyle("Stone1") ) && stateAlpha == 1f ) {
				state = State.Options_Languages;
				Sound.StartSFX( "interface_validation" );
			}

			int offVideo = (hasMultiSave ? 0 : -88);
			GUI.DrawTexture( new Rect( 244, 477+offVideo, 535, 159 ), optBoard );
			GUI.Box( new Rect( 244, 477+offVideo, 535,79 ), lblDisp, subSkin.GetStyle("Display") );
			// Two toggles act as a radio pair: clicking the lit one returns false, and the check
			// restores it. E.g. fullscreen on, clicking Window returns true, so isFullScr becomes
			// false; clicking Fullscreen again is undone.
			if( stateAlpha == 1f ) {
				isFullScr = GUI.Toggle( new Rect( 281, 560+offVideo, 220,45 ), isFullScr, lblFull, subSkin.toggle );
				if( !isFullScr && initFull ) isFullScr = initFull;
				bool fullChk = isFullScr;
				isFullScr = !GUI.Toggle( new Rect( 541, 560+offVideo, 220,45 ), !isFullScr, lblWindow, subSkin.toggle );
				if( isFullScr && !fullChk ) isFullScr = fullChk;
				if( isFullScr != initFull ) Sound.StartSFX( "interface_validation" );
			} else {
				GUI.Toggle( new Rect( 281, 560+offVideo, 220,45 ), isFullScr, lblFull, subSkin.toggle );
				GUI.Toggle( new Rect( 541, 560+offVideo, 220,45 ), !isFullScr, lblWindow, subSkin.toggle );
			}
			// The screen mode is applied at once on change; SaveOption on Back stores it.
			if( Globals.IsFullScreen() != isFullScr ) {
				Globals.SetFullScreen( isFullScr );
			}
			
			if( GUI.Button( new Rect( 20, 640, 168,111 ), new GUIContent( string.Empty, "Back" ), subSkin.GetStyle("Back") ) && stateAlpha == 1f ) {
				Globals.SaveOption();
				state = State.Title;
				Sound.StartSFX( "interface_annulation" );
			}

			OnClearColor();
		}

		// Controls help: cursor labels in a left column 80 px apart, tutorial buttons on the right
		// 92 px apart showing each text's first line.
		if( stateCurr == State.Options_Controls || statePrev == State.Options_Controls && stateAlpha < 1f ) {
			OnAlphaColor(State.Options_Controls);
			GUI.DrawTexture( new Rect( 85, 21, 854,642 ), ctrlBoard );
			GUI.DrawTexture( new Rect( 118, 48, 788,80 ), ctrlHead[(int)Globals.language] );

			for( int i = 0; i < cursorID.Length; i++ ) {
				string str = reader.Get( cursorID[i] );
				GUI.Box( new Rect( 222, 155+i*80, 300, 62 ),
						 str, subSkin.GetStyle("CurTxt") );
			}
			for( int i = 0; i < tutoID.Length; i++ ) {
				string str = reader.Get( tutoID[i] );
				GUI.Box( new Rect( 591, 175+i*92, 290, 62 ),
						 new GUIContent( str.Substring( 0, str.IndexOf( '\n' ) ), tutoID[i] ), subSkin.GetStyle("TutoBtn") );
			}
			// GUI.tooltip holds the tooltip of the control under the mouse, and each tutorial
			// box's tooltip is its id, so a hovered box opens a detail panel with the rest of its
			// text.
			int tutoHover = -1;
			for( int i = 0; i < tutoID.Length; i++ ) {
				if( GUI.tooltip == tutoID[i] ) {
					tutoHover = i;
					break;
				}
			}
			if( tutoHover != -1 ) {
				string str = reader.Get( tutoID[tutoHover] );
				GUI.Box( new Rect( 120, 120+tutoHover*92, 472, 147 ),
						 str.Substring( str.IndexOf( '\n' )+1 ), subSkin.GetStyle("TutoBox") );
			}

			if( GUI.Button( new Rect( 20, 640, 168,111 ), new GUIContent( string.Empty, "Back" ), subSkin.GetStyle("Back") ) && stateAlpha == 1f ) {
				state = State.Options;
				Sound.StartSFX( "interface_annulation" );
			}

			OnClearColor();
		}

		// Volume sliders are interactive only at stateAlpha 1; BGM changes apply at once, and SFX
		// changes play a sample unless one is playing, so a drag does not restart it every frame.
		if( stateCurr == State.Options_Volume || statePrev == State.Options_Volume && stateAlpha < 1 ) {
			OnAlphaColor(State.Options_Volume);
			GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );

			GUI.DrawTexture( new Rect( 261, 354, 89,89 ), volBGM );
			GUI.DrawTexture( new Rect( 261, 468, 89,89 ), volSFX );
			float initBGM = Globals.bgmVol;
			float initSFX = Globals.sfxVol;
			if( stateAlpha == 1f ) {
				Globals.bgmVol = GUI.HorizontalSlider( new Rect( 375,350, 370,67 ),
													   Globals.bgmVol, 0f,1f, subSkin.horizontalSlider, subSkin.horizontalSliderThumb );
				Globals.sfxVol = GUI.HorizontalSlider( new Rect( 375,462, 370,67 ),
													   Globals.sfxVol, 0f,1f, subSkin.horizontalSlider, subSkin.horizontalSliderThumb );
			} else {
				GUI.HorizontalSlider( new Rect( 375,350, 370,67 ),
									  Globals.bgmVol, 0f,1f, subSkin.horizontalSlider, subSkin.horizontalSliderThumb );
				GUI.HorizontalSlider( new Rect( 375,462, 370,67 ),
									  Globals.sfxVol, 0f,1f, subSkin.horizontalSlider, subSkin.horizontalSliderThumb );
			}
			if( initBGM != Globals.bgmVol ) {
				Sound.SetVolumeBGM( Globals.bgmVol );
			}
			if( initSFX != Globals.sfxVol ) {
				Sound.SetVolumeSFX( Globals.sfxVol );
				if( !Sound.IsPlayingSFX( "interface_validation" ) ) {
					Sound.StartSFX( "interface_validation" );
				}
			}

			if( GUI.Button( new Rect( 20, 640, 168,111 ), new GUIContent( string.Empty, "Back" ), subSkin.GetStyle("Back") ) && stateAlpha == 1f ) {
				Globals.SaveOption();
				state = State.Options;
				Sound.StartSFX( "interface_annulation" );
			}
			
			OnClearColor();
		}

		// Language choice with the same radio-pair trick as the display toggles; the current entry
		// gets an empty tooltip so hovering it makes no sound.
		if( stateCurr == State.Options_Languages || statePrev == State.Options_Languages && stateAlpha < 1 ) {
			string lblEN = reader.Get("LANG_EN");
			string lblFR = reader.Get("LANG_FR");
			bool currEN = (Globals.language == Globals.Language.EN);
			bool validEN = currEN;
			OnAlphaColor(State.Options_Languages);
			GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );
			if( currEN ) GUI.DrawTexture( new Rect( 285, 376,  45,45 ), langCheck );
			else GUI.DrawTexture( new Rect( 285, 490,  45,45 ), langCheck );

			if( stateAlpha == 1f ) {
				validEN = GUI.Toggle( new Rect( 338, 358, 348,80 ),
										   currEN, new GUIContent( lblEN, currEN ? string.Empty : "Lang_EN" ), subSkin.GetStyle("Lang-EN") );
				// EN toggle turned on while French is active switches to English; clicking it
				// while already on is ignored.
				if( !currEN && validEN ) currEN = validEN;
				validEN = !GUI.Toggle( new Rect( 338, 472, 348,80 ),
										   !currEN, new GUIContent( lblFR, !currEN ? string.Empty : "Lang_FR" ), subSkin.GetStyle("Lang-FR") );
				if( currEN && !validEN ) currEN = validEN;
			} else {
				GUI.Toggle( new Rect( 338, 358, 348,80 ),
							currEN, lblEN, subSkin.GetStyle("Lang-EN") );
				GUI.Toggle( new Rect( 338, 472, 348,80 ),
							!currEN, lblFR, subSkin.GetStyle("Lang-FR") );
			}
			// reader and credit are re-pointed every frame so this screen's own text switches
			// language immediately.
			Globals.Language nwLang = (currEN ? Globals.Language.EN : Globals.Language.FR);
			if( Globals.language != nwLang ) {
				Globals.language = nwLang;
				Sound.StartSFX( "interface_validation" );
			}
			reader = (Globals.language == Globals.Language.EN ? readEN : readFR);
			credit = (Globals.language == Globals.Language.EN ? credEN : credFR);

			if( GUI.Button( new Rect( 20, 640, 168,111 ), new GUIContent( string.Empty, "Back" ), subSkin.GetStyle("Back") ) && stateAlpha == 1f ) {
				Globals.SaveOption();
				state = State.Options;
				Sound.StartSFX( "interface_annulation" );
			}
			
			OnClearColor();
		}

		// Draws credit rows from creditLine downward, visible only between y 160 and 672; rows
		// outside still advance top so positions stay in step with Update's length.
		if( stateCurr == State.Credits || statePrev == State.Credits && stateAlpha < 1 ) {
			OnAlphaColor(State.Credits);

			const int left = 212;
			int top = Mathf.RoundToInt( creditLine );
			
			for( int i = 0; i < credit.Length; i++ ) {
				if( credit[i] == null ) {
					top += 42;
					continue;
				}

				Texture img = null;
				int height = 48;
				if( credit[i][0] == "logo" ) {
					img = creditSkin.GetStyle(credit[i][1]).normal.background;
					height = img.height;
				} else if( credit[i][0] == "text" ) {
					height = 36;
				}
				
				if( top <= 160 || top >= 672 ) {
					top += height;
				} else {
					float alpha = GUI.color.a;
					// Rows within 48 px of either edge fade, multiplied with the transition alpha;
					// e.g. top 184 gives half of the current alpha.
					if( top < 208 ) GUI.color = new Color( 1,1,1, alpha*(top-160f)/48f );
					else if( top+height > 624 ) GUI.color = new Color( 1,1,1, alpha*(672f-(top+height))/48f );
					if( img != null ) GUI.DrawTexture( new Rect( ((Globals.GAME_WIDTH-img.width)/2), top, img.width, height ), img );
					else {
						// title, posi and head rows get a black shadow offset by (2,3) at half the
						// current alpha.
						if( credit[i][0] == "title" || credit[i][0] == "posi" || credit[i][0] == "head" ) {
							Color c = GUI.color;
							GUI.color = new Color( 0,0,0,c.a/2 );
							GUI.Box( new Rect( left+2, top+3, 600, height ),
									credit[i][1], creditSkin.GetStyle(credit[i][0]) );
							GUI.color = c;
						}
						GUI.Box( new Rect( left, top, 600, height ),
								credit[i][1], creditSkin.GetStyle(credit[i][0]) );
					}
					top += height;
					GUI.color = new Color( 1,1,1,alpha );
				}
			}

			if( GUI.Button( new Rect( 20, 640, 168,111 ), new GUIContent( string.Empty, "Back" ), subSkin.GetStyle("Back") ) && stateAlpha == 1f ) {
				state = State.Title;
				Sound.StartSFX( "interface_annulation" );
			}

			OnClearColor();
		}
		
		// Quit confirmation: Yes starts FadeOut, after which Update quits; No returns to Title.
		if( stateCurr == State.Quit || statePrev == State.Quit && stateAlpha < 1 ) {
			string lblQuit = reader.Get("QUIT_CONFIRM");
			string lblYes = reader.Get("YES");
			string lblNo = reader.Get("NO");
			OnAlphaColor(State.Quit);

			GUI.DrawTexture( new Rect( 204, 309, 616,293 ), bigBoard );
			GUI.Box( new Rect( 230, 335, 564,132 ), lblQuit, subSkin.window );
			if( GUI.Button( new Rect( 303, 493, 159,77 ),
							new GUIContent( lblYes, "Yes" ), subSkin.GetStyle("Stone3") ) && stateAlpha == 1f ) {
				state = State.FadeOut;
				Sound.StartSFX( "interface_validation" );
			}
			if( GUI.Button( new Rect( 562, 493, 159,77 ),
							new GUIContent( lblNo, "No" ), subSkin.GetStyle("Stone3") ) && stateAlpha == 1f ) {
				state = State.Title;
				Sound.StartSFX( "interface_validation" );
			}

			OnClearColor();
		}

		// Full-screen black that clears during FadeIn and darkens during FadeOut over the 0.5 s
		// transition.
		if( state == State.FadeIn ) {
			GUI.color = new Color( 1,1,1, 1f-stateAlpha );
			GUI.DrawTexture( new Rect( 0,0, Globals.GAME_WIDTH,Globals.GAME_HEIGHT ), bgBlack );
			GUI.color = new Color( 1,1,1,1 );
		} else if( state == State.FadeOut ) {
			GUI.color = new Color( 1,1,1, stateAlpha );
			GUI.DrawTexture( new Rect( 0,0, Globals.GAME_WIDTH,Globals.GAME_HEIGHT ), bgBlack );
			GUI.color = new Color( 1,1,1,1 );
		}
		
		// Checked only on Repaint, once per drawn frame; moving onto any control with a different
		// non-empty tooltip plays the hover sound once.
		if( Event.current.type == EventType.Repaint ) {
			if( lastTooltip != GUI.tooltip ) {
				lastTooltip = GUI.tooltip;
				if( lastTooltip != string.Empty )
					Sound.StartSFX( "interface_mouseover" );
			}
		}
	}
}
