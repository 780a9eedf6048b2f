/*
 * Runs the in-game pause overlay as stacked panels that fade in and out: the pause menu, the
 * options panel, an options sub-panel (controls or volume), and a quit confirmation. OnGUI turns
 * Escape presses and button clicks into a direction flag per panel (+1 to show, -1 to hide), and
 * Update moves each panel's alpha toward 0 or 1 until it gets there. OnGUI draws every panel whose
 * alpha is above zero. Opening pause sets Time.timeScale to 0 and swaps the current music for the
 * interface track, and timeScale returns to 1 only after the pause fade-out ends. The pause state
 * is held in static fields, which Awake resets.
 */
using UnityEngine;
using System;

public class PauseGame : MonoBehaviour
{
	public Texture pauseMist = null;
	public Texture pauseDark = null;
	public Texture pauseBase = null;
	public GUISkin hudSkin = null;
	public GUISkin subSkin = null;
	public Texture bigBoard = null;
	public Texture optBoard = null;
	public Texture[] ctrlHead;
	public Texture ctrlBoard = null;
	public Texture volBGM = null;
	public Texture volSFX = null;
	/// <summary>
	/// Set by the quit dialog's Yes button. It slows the pause fade-out threefold, keeps the mist
	/// fully opaque and fades a dark overlay in.
	/// </summary>
	public static bool exit = false;

	/// <summary>
	/// Gates all of OnGUI, including Escape handling; changed only through SetEnable.
	/// </summary>
	private static bool work = true;
	/// <summary>
	/// +1 fades pauseAlpha in, -1 fades it out, and 0 means idle. Update resets it to 0 once alpha
	/// reaches its bound.
	/// </summary>
	private static int pauseSign = 0;
	private static float pauseAlpha = 0.0f;
	/// <summary>
	/// Last raw event type seen for Escape, so each press-release pair is handled once.
	/// </summary>
	private static EventType lastEsc;
	private TextReader reader;
	/// <summary>
	/// Horizontal texture offsets of the two mist layers, kept in [0,1).
	/// </summary>
	private float[] mistPos = null;
	private bool isFullScr;
	private int optionSign = 0;
	private float optionAlpha = 0.0f;
	/// <summary>
	/// Chooses which sub-panel shows: true for controls, false for volume.
	/// </summary>
	private bool optCtrl;
	private int subOptSign = 0;
	private float subOptAlpha = 0.0f;
	private int tryExitSign = 0;
	private float tryExitAlpha = 0.0f;
	private string[] cursorID;
	private string[] tutoID;
	private string lastTooltip = string.Empty;
	/// <summary>
	/// Music playing when pause opened, restarted when pause closes.
	/// </summary>
	private string[] lastBGM;

	/// <summary>
	/// True during both fades, not only while pause is fully shown.
	/// </summary>
	public static bool isVisible { get { return pauseAlpha > 0.0f; } }

	private void Awake()
	{
		// Static fields keep their values across instances, so each new instance starts from a
		// closed, enabled state.
		exit = false;
		work = true;
		pauseSign = 0;
		pauseAlpha = 0.0f;
		mistPos = new float[2];
		reader = new TextReader("Text/menu_" + Globals.language,"\t",true);
		cursorID = new string[] {
			"ID_CURSOR_ARROW",
			"ID_CURSOR_MAGNIFYINGGLASS",
			"ID_CURSOR_GEARS",
			"ID_CURSOR_HAND",
			"ID_CURSOR_BUBBLE",
			"ID_CURSOR_STEPS"
		};
		tutoID = new string[] {
			"ID_TUTO_BASICSCONTROLS",
			"ID_TUTO_TRAVELOGUE",
			"ID_TUTO_USEOBJECT",
			"ID_TUTO_COMBINE_OBJECTS",
			"ID_TUTO_CHARACTERSWITCH"
		};
	}

	private void OnDestroy()
	{
		mistPos = null;
	}

	private void Update()
	{
		if( pauseSign > 0 ) {
			if( pauseAlpha < 1.0f ) {
				// At 6 per second a full fade-in takes about 0.17 s. On exit the fade-out runs at
				// 2 per second, about 0.5 s.
				pauseAlpha += CursorManager.lastDeltaTime * 6f;
				if( pauseAlpha >= 1.0f ) {
					pauseAlpha = 1.0f;
					pauseSign = 0;
					Time.timeScale = 0.0f;
				}
			}
		} else if( pauseSign < 0 ) {
			if( pauseAlpha > 0.0f ) {
				pauseAlpha -= CursorManager.lastDeltaTime * 6f / (exit ? 3 : 1);
				if( pauseAlpha <= 0.0f ) {
					pauseAlpha = 0.0f;
					pauseSign = 0;
					// Time resumes only here, so the Continue button leaves the game frozen until
					// the fade-out ends.
					Time.timeScale = 1.0f;
				}
			}
		}
		if( optionSign > 0 ) {
			if( optionAlpha < 1.0f ) {
				// Sub-panels fade at 4 per second, about 0.25 s.
				optionAlpha += CursorManager.lastDeltaTime * 4f;
				if( optionAlpha >= 1.0f ) {
					optionAlpha = 1.0f;
					optionSign = 0;
				}
			}
		} else if( optionSign < 0 ) {
			if( optionAlpha > 0.0f ) {
				optionAlpha -= CursorManager.lastDeltaTime * 4f;
				if( optionAlpha <= 0.0f ) {
					optionAlpha = 0.0f;
					optionSign = 0;
				}
			}
		}
		if( subOptSign > 0 ) {
			if( subOptAlpha < 1.0f ) {
				subOptAlpha += CursorManager.lastDeltaTime * 4f;
				if( subOptAlpha >= 1.0f ) {
					subOptAlpha = 1.0f;
					subOptSign = 0;
				}
			}
		} else if( subOptSign < 0 ) {
			if( subOptAlpha > 0.0f ) {
				subOptAlpha -= CursorManager.lastDeltaTime * 4f;
				if( subOptAlpha <= 0.0f ) {
					subOptAlpha = 0.0f;
					subOptSign = 0;
				}
			}
		}
		if( tryExitSign > 0 ) {
			if( tryExitAlpha < 1.0f ) {
				tryExitAlpha += CursorManager.lastDeltaTime * 4f;
				if( tryExitAlpha >= 1.0f ) {
					tryExitAlpha = 1.0f;
					tryExitSign = 0;
				}
			}
		} else if( tryExitSign < 0 ) {
			if( tryExitAlpha > 0.0f ) {
				tryExitAlpha -= CursorManager.lastDeltaTime * 4f;
				if( tryExitAlpha <= 0.0f ) {
					tryExitAlpha = 0.0f;
					tryExitSign = 0;
				}
			}
		}
		// The layers cross one texture width in 12 s and 6 s. Subtracting 1 keeps the offset small
		// without a visible jump.
		mistPos[0] += CursorManager.lastDeltaTime / 12f;
		mistPos[1] += CursorManager.lastDeltaTime / 6f;
		if( mistPos[0] >= 1.0f ) {
			mistPos[0] -= 1.0f;
		}
		if( mistPos[1] >= 1.0f ) {
			mistPos[1] -= 1.0f;
		}
	}

	public static void SetEnable(bool enable)
	{
		work = enable;
	}

	private void OnGUI()
	{
		if( !work || Narration.isVisible ) {
			return;
		}

		// isKey is true for both KeyDown and KeyUp, and auto-repeat sends more KeyDowns. Comparing
		// against the last handled raw type lets only the change to KeyUp act.
		if( Event.current.isKey && Event.current.keyCode == KeyCode.Escape && lastEsc != Event.current.rawType ) {
			lastEsc = Event.current.rawType;
			if( lastEsc == EventType.KeyUp ) {
				// Escape closes the quit dialog first, otherwise an open sub-panel. The volume
				// sub-panel saves options on close.
				if( tryExitAlpha > 0.0f ) {
					tryExitSign = -1;
				} else if( subOptAlpha > 0.0f ) {
					if( !optCtrl ) {
						Globals.SaveOption();
					}
					subOptSign = -1;
				}
				// This is a separate if, so an Escape that closes a sub-panel also starts closing
				// the options panel, which stays at alpha 1 beneath it.
				if( optionAlpha > 0.0f ) {
					Globals.SaveOption();
					optionSign = -1;
				} else if( pauseAlpha == 0.0f ) {
					pauseSign = 1;
					Time.timeScale = 0.0f;
					lastBGM = Sound.GetCurrentBGM();
					foreach( string bgm in lastBGM ) {
						Sound.StopBGM(bgm, true);
					}
					Sound.StartBGM("B&M_interfaces");
					Debug.Log("pause");
				} else if( pauseAlpha == 1.0f && tryExitAlpha == 0.0f ) {
					pauseSign = -1;
					Time.timeScale = 0.0f;
					Sound.StopBGM("B&M_interfaces", false);
					foreach( string bgm in lastBGM ) {
						Sound.StartBGM(bgm);
					}
					lastBGM = null;
				}
			}
		}

		GUI.depth = Globals.LAYER_PAUSE;

		// The pause menu is hidden once options or the quit dialog fully cover it.
		if( pauseAlpha > 0.0f && optionAlpha < 1.0f && tryExitAlpha < 1.0f )
		{
			string title = reader.Get("PAUSE");
			string[] btn = new string[] {
				reader.Get("PAUSE_CONT"),
				reader.Get("PAUSE_OPTN"),
				reader.Get("PAUSE_QUIT")
			};

			DrawMist(exit ? 1f : pauseAlpha);
			GUI.DrawTexture(new Rect(224f, 167f, 576f, 377f), pauseBase);
			GUI.Box(new Rect(374f, 261f, 276f, 80f), title, hudSkin.GetStyle("pauseHead"));
			for( int i = 0; i < 3; ++i ) {
				// The buttons sit at y 348, 407 and 466. Clicks count only while neither options
				// nor the quit dialog is showing or fading.
				if( GUI.Button(new Rect(332f, 348+i*59, 360f, 59f), btn[i], hudSkin.GetStyle("pauseBtn")) && optionAlpha == 0.0f && tryExitAlpha == 0.0f ) {
					switch(i) {
					case 0:
						pauseSign = -1;
						Sound.StopBGM("B&M_interfaces", false);
						foreach( string bgm in lastBGM ) {
							Sound.StartBGM(bgm);
						}
						lastBGM = null;
						break;
					case 1:
						isFullScr = Globals.IsFullScreen();
						optionSign = 1;
						// Alpha is reset so the fade always starts from zero.
						optionAlpha = 0.0f;
						break;
					case 2:
						tryExitSign = 1;
						tryExitAlpha = 0.0f;
						break;
					}
					Sound.StartSFX("interface_validation", false);
				}
			}
			// DrawMist leaves GUI.color translucent, so it is restored for the panels drawn after.
			GUI.color = new Color(1f, 1f, 1f, 1f);
		}

		if( optionAlpha > 0.0f && subOptAlpha < 1.0f )
		{
			string ctrl = reader.Get("OPTN_CTRL");
			string volume = reader.Get("OPTN_VOL");
			string display = reader.Get("OPTN_DISP");
			string fullScr = reader.Get("OPTN_FULL");
			string winScr = reader.Get("OPTN_WIN");
			bool fullScrChk = isFullScr;

			DrawMist(optionAlpha);
			// The tooltip string drives the hover sound at the end of OnGUI. Buttons act only once
			// the panel is fully shown.
			if( GUI.Button(new Rect(243f, 208f, 538f, 77f), new GUIContent(ctrl, "Optn_Ctrl"), subSkin.GetStyle("Stone1")) && optionAlpha == 1.0f ) {
				optCtrl = true;
				subOptSign = 1;
				subOptAlpha = 0.0f;
				Sound.StartSFX("interface_validation", false);
			}
			if( GUI.Button(new Rect(243f, 296f, 538f, 77f), new GUIContent(volume, "Optn_Volm"), subSkin.GetStyle("Stone1")) && optionAlpha == 1.0f ) {
				optCtrl = false;
				subOptSign = 1;
				subOptAlpha = 0.0f;
				Sound.StartSFX("interface_validation", false);
			}
			GUI.DrawTexture(new Rect(244f, 389f, 535f, 159f), optBoard);
			GUI.Box(new Rect(244f, 389f, 535f, 79f), display, subSkin.GetStyle("Display"));
			if( optionAlpha == 1.0f ) {
				// The two toggles behave as radio buttons: unticking the ticked one is undone. For
				// example, with full screen on, clicking the full-screen toggle returns false and
				// is reverted to true, while clicking the window toggle sets isFullScr to false.
				isFullScr = GUI.Toggle(new Rect(281f, 472f, 220f, 45f), isFullScr, fullScr, subSkin.toggle);
				if( !isFullScr && fullScrChk ) {
					isFullScr = fullScrChk;
				}
				bool winScrChk = !isFullScr;
				isFullScr = !GUI.Toggle(new Rect(541f, 472f, 220f, 45f), !isFullScr, winScr, subSkin.toggle);
				if( isFullScr && winScrChk ) {
					isFullScr = !winScrChk;
				}
				if( isFullScr != fullScrChk ) {
					Sound.StartSFX("interface_validation", false);
				}
			} else {
				// While fading, the toggles are drawn and their results ignored.
				GUI.Toggle(new Rect(281f, 472f, 220f, 45f), isFullScr, fullScr, subSkin.toggle);
				GUI.Toggle(new Rect(541f, 472f, 220f, 45f), !isFullScr, winScr, subSkin.toggle);
			}
			// The display mode applies at once, not when the panel closes.
			if( Globals.IsFullScreen() != isFullScr ) {
				Globals.SetFullScreen(isFullScr);
			}
			if( GUI.Button(new Rect(20f, 640f, 168f, 111f), new GUIContent(string.Empty, "Back"), subSkin.GetStyle("Back")) && optionAlpha == 1.0f ) {
				Globals.SaveOption();
				optionSign = -1;
				Sound.StartSFX("interface_annulation", false);
			}
			GUI.color = new Color(1f, 1f, 1f, 1f);
		}

		if( subOptAlpha > 0.0f )
		{
			DrawMist(subOptAlpha);
			if( optCtrl ) {
				GUI.DrawTexture(new Rect(85f, 21f, 854f, 642f), ctrlBoard);
				// One header texture per language, indexed by the enum value.
				GUI.DrawTexture(new Rect(118f, 48f, 788f, 80f), ctrlHead[(int)Globals.language]);
				for( int i = 0; i < cursorID.Length; ++i ) {
					GUI.Box(new Rect(222f, 155+i*80, 300f, 62f), reader.Get(cursorID[i]), subSkin.GetStyle("CurTxt"));
				}
				for( int i = 0; i < tutoID.Length; ++i ) {
					string txt = reader.Get(tutoID[i]);
					// Each tutorial text holds a title line, a newline, then a body shown on
					// hover. With no newline, IndexOf gives -1 and Substring throws.
					GUI.Box(new Rect(591f, 175+i*92, 290f, 62f), new GUIContent(txt.Substring(0,txt.IndexOf('\n')),tutoID[i]), subSkin.GetStyle("TutoBtn"));
				}
				int hover = -1;
				for( int i = 0; i < tutoID.Length; ++i ) {
					// The Box's tooltip is its ID, so GUI.tooltip identifies the hovered row.
					if( GUI.tooltip == tutoID[i] ) {
						hover = i;
						break;
					}
				}
				if( hover != -1 ) {
					string txt = reader.Get(tutoID[hover]);
					// The box's top follows the hovered row, 120 + 92 per row, and it spans to the
					// left of the row.
					GUI.Box(new Rect(120f, 120+hover*92, 472f, 147f), txt.Substring(txt.IndexOf('\n')+1), subSkin.GetStyle("TutoBox"));
				}
			} else {
				GUI.DrawTexture(new Rect(204f, 238f, 616f, 293f), bigBoard);
				GUI.DrawTexture(new Rect(261f, 283f, 89f, 89f), volBGM);
				GUI.DrawTexture(new Rect(261f, 397f, 89f, 89f), volSFX);
				float bgm = Globals.bgmVol;
				float sfx = Globals.sfxVol;
				// The sliders are editable only when fully shown.
				if( subOptAlpha == 1.0f ) {
					Globals.bgmVol = GUI.HorizontalSlider(new Rect(375f, 279f, 370f, 67f), Globals.bgmVol, 0, 1, subSkin.horizontalSlider, subSkin.horizontalSliderThumb);
					Globals.sfxVol = GUI.HorizontalSlider(new Rect(375f, 391f, 370f, 67f), Globals.sfxVol, 0, 1, subSkin.horizontalSlider, subSkin.horizontalSliderThumb);
				} else {
					GUI.HorizontalSlider(new Rect(375f, 279f, 370f, 67f), Globals.bgmVol, 0, 1, subSkin.horizontalSlider, subSkin.horizontalSliderThumb);
					GUI.HorizontalSlider(new Rect(375f, 391f, 370f, 67f), Globals.sfxVol, 0, 1, subSkin.horizontalSlider, subSkin.horizontalSliderThumb);
				}
				if( bgm != Globals.bgmVol ) {
					Sound.SetVolumeBGM(Globals.bgmVol);
				}
				if( sfx != Globals.sfxVol ) {
					Sound.SetVolumeSFX(Globals.sfxVol);
					// A sample effect plays at the new level, without restarting one already
					// playing.
					if( !Sound.IsPlayingSFX("interface_validation") ) {
						Sound.StartSFX("interface_validation", false);
					}
				}
			}
			if( GUI.Button(new Rect(20f, 640f, 168f, 111f), new GUIContent(string.Empty, "Back"), subSkin.GetStyle("Back")) && subOptAlpha == 1.0f ) {
				// The controls panel changes nothing, so it skips saving.
				if( !optCtrl ) {
					Globals.SaveOption();
				}
				subOptSign = -1;
				Sound.StartSFX("interface_annulation", false);
			}
			GUI.color = new Color(1f, 1f, 1f, 1f);
		}

		if( tryExitAlpha > 0.0f )
		{
			string text = reader.Get("PAUSE_QUIT_ASK");
			string yes = reader.Get("YES");
			string no = reader.Get("NO");

			DrawMist(tryExitAlpha);
			GUI.DrawTexture(new Rect(204f, 238f, 616f, 293f), bigBoard);
			GUI.Box(new Rect(230f, 264f, 564f, 132f), text, subSkin.window);
			if( GUI.Button(new Rect(303f, 422f, 159f, 77f), new GUIContent(yes, "Yes"), subSkin.GetStyle("Stone3")) && tryExitAlpha == 1.0f ) {
				// tryExitAlpha stays at 1, so the pause menu stays hidden while everything fades
				// out.
				exit = true;
				pauseSign = -1;
				Sound.StartSFX("interface_validation", false);
			}
			if( GUI.Button(new Rect(562f, 422f, 159f, 77f), new GUIContent(no, "No"), subSkin.GetStyle("Stone3")) && tryExitAlpha == 1.0f ) {
				tryExitSign = -1;
				Sound.StartSFX("interface_validation", false);
			}
			GUI.color = new Color(1f, 1f, 1f, 1f);
		}

		if( exit )
		{
			// The overlay's alpha rises as pauseAlpha falls, reaching full darkness when the
			// fade-out ends.
			GUI.color = new Color(1f, 1f, 1f, 1f-pauseAlpha);
			GUI.DrawTexture(new Rect(0f, 0f, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), pauseDark);
			GUI.color = new Color(1f, 1f, 1f, 1f);
		}

		// A tooltip change is checked once per repaint. The sound plays on entering a control, not
		// on leaving one.
		if( Event.current.type == EventType.Repaint && lastTooltip != GUI.tooltip ) {
			lastTooltip = GUI.tooltip;
			if( lastTooltip != string.Empty ) {
				Sound.StartSFX("interface_mouseover", false);
			}
		}
	}

	/// <summary>
	/// Draws a dark fill at the given alpha, then two scrolling mist layers at half that alpha. The
	/// texture-coordinate size is the screen size over the texture size, which draws the mist at
	/// one texel per pixel. GUI.color is left at alpha so the caller's panel fades with it.
	/// </summary>
	private void DrawMist(float alpha)
	{
		GUI.color = new Color(1f, 1f, 1f, alpha);
		GUI.DrawTexture(new Rect(0f, 0f, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), pauseDark);
		GUI.color = new Color(1f, 1f, 1f, alpha/2f);
		GUI.DrawTextureWithTexCoords(new Rect(0f, 0f, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), pauseMist, new Rect(mistPos[0], 0f, (float)Globals.GAME_WIDTH/pauseMist.width, (float)Globals.GAME_HEIGHT/pauseMist.height));
		GUI.DrawTextureWithTexCoords(new Rect(0f, 0f, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), pauseMist, new Rect(mistPos[1], 0.5f, (float)Globals.GAME_WIDTH/pauseMist.width, (float)Globals.GAME_HEIGHT/pauseMist.height));
		GUI.color = new Color(1f, 1f, 1f, alpha);
	}
}
