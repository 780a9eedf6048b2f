/*
 * Shows story dialog and tutorial pop-ups as a GUI overlay that fades in, types each line out with
 * a looping voice sound, and fades out after the last line. Init parses every script for the
 * current language into static tables; Show copies one script, or builds a one-line aside, into
 * the current-dialog fields. Update then runs the fades and the typing each frame, and OnGUI draws
 * the box and portrait and turns clicks into skip, next or close. All state is static, so Show and
 * Hide can be called without an instance, but only a live component animates and draws.
 */
using UnityEngine;

public class DialogTuto : MonoBehaviour {
	/// <summary>
	/// Each entry's name, plus "." and a 1-based line number, is the tag looked up in the text
	/// file, so renaming an entry changes which lines load. Values run without gaps from 0, index
	/// the cached tables, and Max is their count. Tutorial entries must stay last, because Show
	/// detects them with a greater-or-equal test.
	/// </summary>
	public enum Text {
// ID_DIALOG_CHAP01
			ID_DIALOG_CHAP01_01 = 0,
			ID_DIALOG_CHAP01_02 = 1,
			ID_DIALOG_CHAP01_03 = 2,
			ID_DIALOG_CHAP01_04 = 3,
			ID_DIALOG_CHAP01_05 = 4,
			ID_DIALOG_CHAP01_06 = 5,
			ID_DIALOG_CHAP01_07 = 6,
			ID_DIALOG_CHAP01_08 = 7,
			ID_DIALOG_CHAP01_09 = 8,
			ID_DIALOG_CHAP01_10 = 9,
			ID_DIALOG_CHAP01_11 = 10,
			ID_DIALOG_CHAP01_12 = 11,
			ID_DIALOG_CHAP01_13 = 12,
			ID_DIALOG_CHAP01_14 = 13,
			ID_DIALOG_CHAP01_15 = 14,
// ID_DIALOG_CHAP02
			ID_DIALOG_CHAP02_01 = 15,
			ID_DIALOG_CHAP02_02 = 16,
			ID_DIALOG_CHAP02_03 = 17,
			ID_DIALOG_CHAP02_04 = 18,
			ID_DIALOG_CHAP02_05 = 19,
			ID_DIALOG_CHAP02_06 = 20,
			ID_DIALOG_CHAP02_07 = 21,
			ID_DIALOG_CHAP02_08 = 22,
			ID_DIALOG_CHAP02_09 = 23,
			ID_DIALOG_CHAP02_10 = 24,
			ID_DIALOG_CHAP02_11 = 25,
			ID_DIALOG_CHAP02_12 = 26,
			ID_DIALOG_CHAP02_13 = 27,
			ID_DIALOG_CHAP02_14 = 28,
			ID_DIALOG_CHAP02_15 = 29,
			ID_DIALOG_CHAP02_16 = 30,
			ID_DIALOG_CHAP02_17 = 31,
			ID_DIALOG_CHAP02_18 = 32,
			ID_DIALOG_CHAP02_19 = 33,
			ID_DIALOG_CHAP02_20 = 34,
			ID_DIALOG_CHAP02_21 = 35,
			ID_DIALOG_CHAP02_22 = 36,
			ID_DIALOG_CHAP02_23 = 37,
			ID_DIALOG_CHAP02_24 = 38,
			ID_DIALOG_CHAP02_25 = 39,
			ID_DIALOG_CHAP02_26 = 40,
			ID_DIALOG_CHAP02_27 = 41,
			ID_DIALOG_CHAP02_28 = 42,
			ID_DIALOG_CHAP02_29 = 43,
			ID_DIALOG_CHAP02_30 = 44,
			ID_DIALOG_CHAP02_31 = 45,
			ID_DIALOG_CHAP02_32 = 46,
// ID_DIALOG_CHAP03
			ID_DIALOG_CHAP03_01 = 47,
			ID_DIALOG_CHAP03_02 = 48,
			ID_DIALOG_CHAP03_03 = 49,
			ID_DIALOG_CHAP03_04 = 50,
			ID_DIALOG_CHAP03_05 = 51,
			ID_DIALOG_CHAP03_06 = 52,
			ID_DIALOG_CHAP03_07 = 53,
			ID_DIALOG_CHAP03_08 = 54,
			ID_DIALOG_CHAP03_09 = 55,
			ID_DIALOG_CHAP03_10 = 56,
			ID_DIALOG_CHAP03_11 = 57,
			ID_DIALOG_CHAP03_12 = 58,
			ID_DIALOG_CHAP03_13 = 59,
			ID_DIALOG_CHAP03_14 = 60,
			ID_DIALOG_CHAP03_15 = 61,
			ID_DIALOG_CHAP03_16 = 62,
			ID_DIALOG_CHAP03_17 = 63,
			ID_DIALOG_CHAP03_18 = 64,
			ID_DIALOG_CHAP03_19 = 65,
			ID_DIALOG_CHAP03_20 = 66,
			ID_DIALOG_CHAP03_21 = 67,
			ID_DIALOG_CHAP03_22 = 68,
			ID_DIALOG_CHAP03_23 = 69,
			ID_DIALOG_CHAP03_24 = 70,
			ID_DIALOG_CHAP03_25 = 71,
			ID_DIALOG_CHAP03_26 = 72,
			ID_DIALOG_CHAP03_27 = 73,
			ID_DIALOG_CHAP03_28 = 74,
			ID_DIALOG_CHAP03_29 = 75,
			ID_DIALOG_CHAP03_30 = 76,
			ID_DIALOG_CHAP03_31 = 77,
			ID_DIALOG_CHAP03_32 = 78,
			ID_DIALOG_CHAP03_33 = 79,
			ID_DIALOG_CHAP03_34 = 80,
// ID_DIALOG_CHAP04
			ID_DIALOG_CHAP04_01 = 81,
			ID_DIALOG_CHAP04_02 = 82,
			ID_DIALOG_CHAP04_03 = 83,
			ID_DIALOG_CHAP04_04 = 84,
			ID_DIALOG_CHAP04_05 = 85,
			ID_DIALOG_CHAP04_06 = 86,
			ID_DIALOG_CHAP04_07 = 87,
			ID_DIALOG_CHAP04_08 = 88,
			ID_DIALOG_CHAP04_09 = 89,
			ID_DIALOG_CHAP04_10 = 90,
			ID_DIALOG_CHAP04_11 = 91,
			ID_DIALOG_CHAP04_12 = 92,
			ID_DIALOG_CHAP04_13 = 93,
			ID_DIALOG_CHAP04_14 = 94,
			ID_DIALOG_CHAP04_15 = 95,
			ID_DIALOG_CHAP04_16 = 96,
			ID_DIALOG_CHAP04_17 = 97,
// ID_DIALOG_CHAP05
			ID_DIALOG_CHAP05_01 = 98,
			ID_DIALOG_CHAP05_02 = 99,
			ID_DIALOG_CHAP05_03 = 100,
			ID_DIALOG_CHAP05_04 = 101,
			ID_DIALOG_CHAP05_05 = 102,
			ID_DIALOG_CHAP05_06 = 103,
			ID_DIALOG_CHAP05_07 = 104,
			ID_DIALOG_CHAP05_08 = 105,
			ID_DIALOG_CHAP05_09 = 106,
			ID_DIALOG_CHAP05_10 = 107,
			ID_DIALOG_CHAP05_11 = 108,
			ID_DIALOG_CHAP05_12 = 109,
			ID_DIALOG_CHAP05_13 = 110,
			ID_DIALOG_CHAP05_14 = 111,
			ID_DIALOG_CHAP05_15 = 112,
			ID_DIALOG_CHAP05_16 = 113,
			ID_DIALOG_CHAP05_17 = 114,
			ID_DIALOG_CHAP05_18 = 115,
			ID_DIALOG_CHAP05_19 = 116,
			ID_DIALOG_CHAP05_20 = 117,
			ID_DIALOG_CHAP05_21 = 118,
			ID_DIALOG_CHAP05_22 = 119,
			ID_DIALOG_CHAP05_23 = 120,
			ID_DIALOG_CHAP05_24 = 121,
			ID_DIALOG_CHAP05_25 = 122,
			ID_DIALOG_CHAP05_26 = 123,
			ID_DIALOG_CHAP05_27 = 124,
			ID_DIALOG_CHAP05_28 = 125,
			ID_DIALOG_CHAP05_29 = 126,
			ID_DIALOG_CHAP05_30 = 127,
			ID_DIALOG_CHAP05_31 = 128,
			ID_DIALOG_CHAP05_32 = 129,
			ID_DIALOG_CHAP05_33 = 130,
// ID_DIALOG_CHAP06
			ID_DIALOG_CHAP06_01 = 131,
			ID_DIALOG_CHAP06_02 = 132,
			ID_DIALOG_CHAP06_03 = 133,
			ID_DIALOG_CHAP06_04 = 134,
			ID_DIALOG_CHAP06_05 = 135,
			ID_DIALOG_CHAP06_06 = 136,
			ID_DIALOG_CHAP06_07 = 137,
			ID_DIALOG_CHAP06_08 = 138,
			ID_DIALOG_CHAP06_09 = 139,
			ID_DIALOG_CHAP06_10 = 140,
			ID_DIALOG_CHAP06_11 = 141,
			ID_DIALOG_CHAP06_12 = 142,
			ID_DIALOG_CHAP06_13 = 143,
			ID_DIALOG_CHAP06_14 = 144,
			ID_DIALOG_CHAP06_15 = 145,
			ID_DIALOG_CHAP06_16 = 146,
			ID_DIALOG_CHAP06_17 = 147,
			ID_DIALOG_CHAP06_18 = 148,
			ID_DIALOG_CHAP06_19 = 149,
			ID_DIALOG_CHAP06_20 = 150,
			ID_DIALOG_CHAP06_21 = 151,
			ID_DIALOG_CHAP06_22 = 152,
			ID_DIALOG_CHAP06_23 = 153,
			ID_DIALOG_CHAP06_24 = 154,
			ID_DIALOG_CHAP06_25 = 155,
			ID_DIALOG_CHAP06_26 = 156,
			ID_DIALOG_CHAP06_27 = 157,
			ID_DIALOG_CHAP06_28 = 158,
			ID_DIALOG_CHAP06_29 = 159,
			ID_DIALOG_CHAP06_30 = 160,
			ID_DIALOG_CHAP06_31 = 161,
			ID_DIALOG_CHAP06_32 = 162,
// ID_DIALOG_TUTORIAL
			ID_TUTO_BASICSCONTROLS = 163,
			ID_TUTO_TRAVELOGUE = 164,
			ID_TUTO_USEOBJECT = 165,
			ID_TUTO_COMBINEOBJECTS = 166,
			ID_TUTO_CHARACTERSWITCH = 167,
			ID_TUTO_TRANSLATION = 168,
			ID_TUTO_PUZZLE = 169,
			ID_TUTO_PICKING = 170,
		Max = 171,
	}

	public GUISkin hudSkin;
	public Texture dialogBox;
	public Texture dialogTuto;
	public Texture dialogDark;

	/// <summary>
	/// Music that Show stopped so it can play the interface track; null when nothing needs
	/// restoring.
	/// </summary>
	private static string[] lastBGM;
	private static bool chitChat;
	private static bool tuto;
	/// <summary>
	/// charID, main and message are parallel arrays with one slot per line of the current dialog;
	/// message being null means no dialog is shown.
	/// </summary>
	private static int[] charID;
	private static bool[] main;
	private static string[] message;
	private static int curText;
	private static string display;
	/// <summary>
	/// Number of characters revealed so far, or -1 once the whole line is displayed.
	/// </summary>
	private static float length;
	/// <summary>
	/// +1 while fading in, -1 while fading out, 0 when the box is steady.
	/// </summary>
	private static int fadeSign;
	private static float fadeAlpha;
	private static float fadeText;
	private static float MAX_FADE_TIME = 0.25f;
	private static bool nxtText;
	private static Globals.Language lang;
	/// <summary>
	/// Per-script tables built by Init and indexed by the Text value.
	/// </summary>
	private static int[][] charIDs;
	private static bool[][] mains;
	private static string[][] messages;

	private string lastTooltip = string.Empty;

	/// <summary>
	/// Builds the tables and clears any dialog left in the static fields by an earlier instance.
	/// </summary>
	void Awake () {
		Init();
		charID = null;
		main = null;
		message = null;

		Actor.Init();
	}

	/// <summary>
	/// Stops both voice loops and drops the dialog, so a new scene does not start with it.
	/// </summary>
	void OnDestroy() {
		if (Sound.IsPlayingSFX("woman_voice")) {
			Sound.StopSFX("woman_voice");
		}
		if (Sound.IsPlayingSFX("man_voice")) {
			Sound.StopSFX("man_voice");
		}
		charID = null;
		main = null;
		message = null;
	}

	void Update () {
		if (message == null) {
			return;
		}

		if (fadeSign > 0) {
			// A fade lasts MAX_FADE_TIME seconds; at 60 fps each frame adds about 0.067, so about
			// 15 frames. The text alpha follows the box alpha.
			fadeAlpha += fadeSign * Time.deltaTime / MAX_FADE_TIME;
			if (fadeAlpha >= 1.0f) {
				fadeAlpha = 1.0f;
				fadeSign = 0;
			}
			fadeText = fadeAlpha;
		} else if (fadeSign < 0) {
			fadeAlpha += fadeSign * Time.deltaTime / MAX_FADE_TIME;
			if (fadeAlpha <= 0.0f) {
				fadeAlpha = 0.0f;
				fadeSign = 0;
				// Clearing message is what hides the box and makes isVisible false. The music
				// saved by Show is put back here.
				message = null;
				if (lastBGM != null) {
					Sound.StopBGM("B&M_interfaces", false);
					foreach (string name in lastBGM) {
						Sound.StartBGM(name);
					}
					lastBGM = null;
				}
				if (Sound.IsPlayingSFX("woman_voice")) {
					Sound.StopSFX("woman_voice");
				}
				if (Sound.IsPlayingSFX("man_voice")) {
					Sound.StopSFX("man_voice");
				}
			}
			fadeText = fadeAlpha;
		} else {
			if (nxtText) {
				// Between lines only the text fades. When it reaches zero, the alpha is set back
				// to 1 and the next line starts typing from empty.
				if (fadeText > 0.0f) {
					fadeText -= Time.deltaTime / MAX_FADE_TIME;
					if (fadeText <= 0.0f) {
						fadeText = 1.0f;
						++curText;
						ResetText();
					}
				}
			} else {
				if (length >= 0.0f) {
					// Reveals 25 characters per second. This count keeps growing while the pause
					// menu is up; only the voice and display are held.
					length += Time.deltaTime * 25;
					// Only MorganaMorgani and MorganaOutdoor, and only when the line belongs to a main character,
					// use the woman's voice; every other speaker uses the man's voice. The same
					// rule is repeated where a click skips the typing.
					string voice = main[curText] && (charID[curText] == (int) Actor.Main.MorganaMorgani || charID[curText] == (int) Actor.Main.MorganaOutdoor) ? "woman_voice" : "man_voice";
					if (PauseGame.isVisible || PauseGame.exit) {
						if (Sound.IsPlayingSFX(voice)) {
							Sound.StopSFX(voice);
						}
					} else {
						// Once every character is revealed, length becomes -1, which the click
						// handling and the portrait call read as finished.
						if (length >= message[curText].Length) {
							length = -1.0f;
							display = message[curText];
							if (Sound.IsPlayingSFX(voice)) {
								Sound.StopSFX(voice);
							}
						} else {
							display = message[curText].Substring(0, (int) length);

							// Appends the newlines that are not yet typed, so the partial text
							// spans as many lines as the full line. For "ab\ncd" with 2 characters
							// typed, display is "ab" and becomes "ab\n".
							int endLines = 0;
							for (int i = 0; i < message[curText].Length; ++i) {
								if (message[curText][i] == '\n') {
									++endLines;
								}
							}
							for (int i = 0; i < display.Length; ++i) {
								if (display[i] == '\n') {
									--endLines;
								}
							}
							for (int i = 0; i < endLines; ++i) {
								display += "\n";
							}

							if (!Sound.IsPlayingSFX(voice)) {
								Sound.StartSFX(voice, true);
							}
						}
					}
				}
			}
		}
	}

	void OnGUI () {
		if (message != null) {
			// From here on, drawing only happens while a dialog or tutorial is shown.
			GUI.depth = Globals.LAYER_DIALOG;

			if (tuto) {
				// A tutorial dims the whole screen to 40% of the fade and shows a centred panel
				// instead of the bottom box and portrait.
				GUI.color = new Color(1.0f, 1.0f, 1.0f, fadeAlpha * 0.4f);
				GUI.DrawTexture(new Rect(0.0f, 0.0f, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dialogDark);
				GUI.color = new Color(1.0f, 0.9f, 0.5f, fadeAlpha);
				GUI.DrawTexture(new Rect(204.0f, 223.0f, 616.0f, 322.0f), dialogTuto);
				GUI.color = new Color(1.0f, 0.9f, 0.5f, fadeText);
			} else {
				GUI.color = new Color(1.0f, 1.0f, 1.0f, fadeAlpha);

				// The portrait fades only when the speaker changes. Before moving on, it follows
				// the text fade; after the change, it fades in over the first 25 * 0.25 = 6.25
				// characters, which is a quarter second of typing.
				if (message.Length > 1) {
					if (curText < (message.Length - 1) && nxtText) {
						if ((main[curText] != main[curText + 1]) || (charID[curText] != charID[curText + 1])) {
							GUI.color = new Color(1.0f, 1.0f, 1.0f, fadeText);
						}
					} else if (curText > 0 && length >= 0 && length < 25 * MAX_FADE_TIME) {
						if ((main[curText] != main[curText - 1]) || (charID[curText] != charID[curText - 1])) {
							GUI.color = new Color(1.0f, 1.0f, 1.0f, length / (25 * MAX_FADE_TIME));
						}
					}
				}

				if (main[curText]) {
					// The value 6 is what Init stores for "[PLAYER]", and it resolves to whichever
					// main character Globals.player holds.
					int actorID = (int) (charID[curText] == 6 ? Globals.player : ((Actor.Main) charID[curText]));
					// In chapters 1 and 3, FrancisBlake and PhilipMortimer portraits are drawn as
					// FormalBlake and PrivateMortimer.
					if (Globals.chapter == 1 || Globals.chapter == 3) {
						if (actorID == (int) Actor.Main.FrancisBlake) {
							actorID = (int) Actor.Main.FormalBlake;
						} else if (actorID == (int) Actor.Main.PhilipMortimer) {
							actorID = (int) Actor.Main.PrivateMortimer;
						}
					}
					// The last argument is true while the line is still typing.
					Actor.DrawMainChar((Actor.Main) actorID, 312, 209, length != -1.0f);
				} else {
					Actor.DrawSecondaryChar((Actor.Secondary) charID[curText], 30, 478);
				}

				GUI.color = new Color(1.0f, 1.0f, 1.0f, fadeAlpha);
				GUI.DrawTexture(new Rect(22.0f, 603.0f, 980.0f, 149.0f), dialogBox);
				GUI.color = new Color(1.0f, 1.0f, 1.0f, fadeText);
			}

			bool onMouseUp = false;

			// While the pause menu is open, the buttons still draw, but clicks are ignored and the
			// tooltip is empty, so no hover sound plays.
			bool interactive = !PauseGame.isVisible && !PauseGame.exit;
			if (tuto) {
				if (GUI.Button(new Rect(774.0f, 494.0f, 35.0f, 40.0f), new GUIContent(string.Empty, interactive ? "Next" : string.Empty), hudSkin.button) && interactive) {
					onMouseUp = true;
					Sound.StartSFX("interface_validation", false);
				}
			} else {
				if (GUI.Button(new Rect(956.0f, 701.0f, 35.0f, 40.0f), new GUIContent(string.Empty, interactive ? "Next" : string.Empty), hudSkin.button) && interactive) {
					onMouseUp = true;
					Sound.StartSFX("interface_validation", false);
				}
			}
			// A one-line aside from Show(Actor, string) makes the whole screen clickable;
			// otherwise only the box area and the next arrow respond.
			if (chitChat) {
				if (GUI.Button(new Rect(0.0f, 0.0f, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), string.Empty, hudSkin.button) && interactive) {
					onMouseUp = true;
				}
			} else {
				if (tuto) {
					if (GUI.Button(new Rect(204.0f, 223.0f, 616.0f, 322.0f), string.Empty, hudSkin.button) && interactive) {
						onMouseUp = true;
					}
				} else {
					if (GUI.Button(new Rect(22.0f, 603.0f, 980.0f, 149.0f), string.Empty, hudSkin.button) && interactive) {
						onMouseUp = true;
					}
				}
			}

			if (tuto) {
				GUI.Box(new Rect(774.0f, 494.0f, 35.0f, 40.0f), string.Empty, hudSkin.GetStyle("dialog-next"));
			} else {
				GUI.Box(new Rect(956.0f, 701.0f, 35.0f, 40.0f), string.Empty, hudSkin.GetStyle("dialog-next"));
			}

			// Clicks count only after the fade-in has reached full alpha. The first click finishes
			// the typing at once. A later click moves to the next line, or starts the fade-out on
			// the last line.
			if (onMouseUp && fadeAlpha == 1.0f) {
				if (length != -1.0f) {
					length = -1.0f;
					display = message[curText];
					string voice = main[curText] && (charID[curText] == (int) Actor.Main.MorganaMorgani || charID[curText] == (int) Actor.Main.MorganaOutdoor) ? "woman_voice" : "man_voice";
					if (Sound.IsPlayingSFX(voice)) {
						Sound.StopSFX(voice);
					}
				} else {
					// On the last line, a click starts the fade-out; Update then clears the dialog
					// and restores the music.
					if ((curText + 1) == message.Length) {
						fadeAlpha = 1.0f;
						fadeSign = -1;
					} else {
						nxtText = true;
					}
				}
			}

			if (tuto) {
				// The text is drawn after the buttons, so it appears on top of them.
				GUI.Box(new Rect(204.0f, 223.0f, 616.0f, 322.0f), display, hudSkin.GetStyle("tuto"));
			} else {
				GUI.Box(new Rect(22.0f, 603.0f, 980.0f, 149.0f), display, hudSkin.GetStyle("dialog"));
			}

			// Resets the colour, so GUI drawn later is not tinted or faded.
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}

		// GUI.tooltip is compared only on Repaint, and the hover sound plays once each time it
		// changes to a non-empty value.
		if (Event.current.type == EventType.Repaint && lastTooltip != GUI.tooltip) {
			lastTooltip = GUI.tooltip;
			if (lastTooltip != string.Empty) {
				Sound.StartSFX("interface_mouseover", false);
			}
		}
	}

	/// <summary>
	/// Reloads the tables first if the language changed. The script arrays are shared with the
	/// cache, not copied.
	/// </summary>
	public static void Show (Text id) {
		Init();
		charID = charIDs[(int) id];
		main = mains[(int) id];
		message = messages[(int) id];
		curText = 0;
		ResetText();
		fadeAlpha = 0.0f;
		fadeSign = 1;
		chitChat = false;
		// Every Text value from ID_TUTO_BASICSCONTROLS onward is a tutorial, which plays a pop-up
		// sound and leaves the music alone.
		tuto = (int) id >= (int) Text.ID_TUTO_BASICSCONTROLS;
		if (tuto) {
			Sound.StartSFX("info_popup", false);
		} else{
			// During the crisis track, the music is not swapped and lastBGM is left as it was.
			if (!Sound.IsPlayingBGM("B&M_crisis_event")) {
				lastBGM = Sound.GetCurrentBGM();
				foreach (string name in lastBGM) {
					Sound.StopBGM(name, true);
				}
				Sound.StartBGM("B&M_interfaces");
			}
		}
	}

	/// <summary>
	/// A single line for a main character with no table lookup. It does not change the music, and
	/// chitChat makes any click advance.
	/// </summary>
	public static void Show (Actor.Main id, string msg) {
		charID = new int[]{ (int) id };
		main = new bool[]{ true };
		message = new string[]{ msg };
		curText = 0;
		ResetText();
		fadeAlpha = 0.0f;
		fadeSign = 1;
		chitChat = true;
		tuto = false;
	}

	public static void Show (Actor.Secondary id, string msg) {
		charID = new int[]{ (int) id };
		// A new bool array is all false, which marks the speaker as secondary.
		main = new bool[1];
		message = new string[]{ msg };
		curText = 0;
		ResetText();
		fadeAlpha = 0.0f;
		fadeSign = 1;
		chitChat = true;
		tuto = false;
	}

	/// <summary>
	/// Starts a fade-out from the current alpha; the dialog stays visible until Update reaches
	/// zero.
	/// </summary>
	public static void Hide () {
		fadeSign = -1;
	}

	private static void ResetText () {
		display = string.Empty;
		length = 0.0f;
		nxtText = false;
	}

	/// <summary>
	/// Stays true during the fade-out, until Update clears message.
	/// </summary>
	public static bool isVisible {
		get {
			return (message != null);
		}
	}

	public static bool isTuto {
		get {
			return tuto;
		}
	}

	/// <summary>
	/// Rebuilds the tables only on the first call or after Globals.language has changed since the
	/// last build.
	/// </summary>
	private static void Init () {
		if (messages != null && Globals.language == lang) {
			return;
		}
		TextReader reader = new TextReader("Text/dialog_" + Globals.language, "\t", true);
		charIDs = new int[(int) Text.Max][];
		mains = new bool[(int) Text.Max][];
		messages = new string[(int) Text.Max][];
		for (int i = 0; i < (int) Text.Max; ++i) {
			int messageNumber;
			string tag;
			// Counts a script's lines by probing tags such as "ID_DIALOG_CHAP01_01.1", ".2" and so
			// on, until Get returns the tag unchanged. A script with no lines gets empty arrays.
			for (messageNumber = 0; ; ++messageNumber) {
				tag = ((Text) i) + "." + (messageNumber + 1);
				if (reader.Get(tag) == tag) {
					break;
				}
			}
			charIDs[i] = new int[messageNumber];
			mains[i] = new bool[messageNumber];
			messages[i] = new string[messageNumber];
			for (int j = 0; j < messageNumber; ++j) {
				string text = reader.Get(((Text) i) + "." + (j + 1));
				// Each entry holds the speaker name, a newline, then the text shown.
				int index = text.IndexOf('\n');
				if (index < 0) {
					Debug.LogError("Missing \"\\n\" @" + text);
				}
				string id = text.Substring (0, index);
				messages[i][j] = text.Substring(index + 1);
				// "[PLAYER]" marks a line that OnGUI draws with the current player character.
				if (id == "[PLAYER]") {
					charIDs[i][j] = 6;
					mains[i][j] = true;
					id = string.Empty;
				}
				if (id.Length == 0) {
					continue;
				}
				// A name that matches neither main nor secondary actors keeps charID 0 with main
				// false.
				for (int k = 0; k < (int) Actor.Main.Max; ++k) {
					if (id.Equals(string.Empty + ((Actor.Main) k))) {
						charIDs[i][j] = k;
						mains[i][j] = true;
						id = string.Empty;
						break;
					}
				}
				if (id.Length == 0) {
					continue;
				}
				for (int k = 0; k < (int) Actor.Secondary.Max; ++k) {
					if (id.Equals(string.Empty + ((Actor.Secondary) k))) {
						charIDs[i][j] = k;
						mains[i][j] = false;
						id = string.Empty;
						break;
					}
				}
			}
		}
		// Records the language only after all tables are filled.
		lang = Globals.language;
	}
}
