/*
 * Shows full-screen chapter narration. Show loads a localized text, splits it into pages at a "\p"
 * marker and resets the shared static state; Update then advances a timeline that OnGUI draws. The
 * dark backdrop fades in through loadAlpha, the overlay fades out, two fog layers scroll, and
 * after a title phase of about three seconds each page types out at 25 characters per second.
 * After the last page the overlay fades back in and fogPos is cleared, so the backdrop fades away
 * and isVisible turns false once loadAlpha reaches -1.
 */
using UnityEngine;
using System;

public class Narration : MonoBehaviour {
	public enum Text {
		ID_CHAP1_INTRO, ID_CHAP1_RAINSUIT, ID_CHAP1_BRITISHMUSEUM, ID_CHAP1_TRAP, ID_CHAP1_BOMB,
		ID_CHAP2_INTRO, ID_CHAP2_ARCHEOLOGICCAMPNIGHT, ID_CHAP2_UNDERGROUNDROOM, ID_CHAP2_PAZUZUBROTHER_01, ID_CHAP2_PAZUZUBROTHER_02, ID_CHAP2_PAZUZUBROTHER_03, ID_CHAP2_PAZUZUBROTHER_04, ID_CHAP2_MEETINGROOM,
		ID_CHAP3_INTRO, ID_CHAP3_MORGANALEAVES, ID_CHAP3_MORTITHINKS, ID_CHAP3_ELYSEE, ID_CHAP3_SCORPIO, ID_CHAP3_THEFT, ID_CHAP3_END,
		ID_CHAP4_INTRO, ID_CHAP4_HELICO, ID_CHAP4_FIRE,
		ID_CHAP5_INTRO, ID_CHAP5_ARCHEOLEAVES, ID_CHAP5_AERODROME, ID_CHAP5_PLANETAKEOFF, ID_CHAP5_MORGANAFIGHTS, ID_CHAP5_KIDNAPPING,
		ID_CHAP6_INTRO, ID_CHAP6_MORENOSLAB, ID_CHAP6_BLAKESEARCH, ID_CHAP6_MACHINESTOP,
		Max
	}

	public Texture		paper;
	public Texture		dark;
	public Texture		fog;

	public GUISkin		loadSkin;


	/// <summary>
	/// -1 means hidden, and isVisible tests for it; values from 0 to 1 are the backdrop opacity.
	/// </summary>
	private static float	loadAlpha = -1;
	private static float	loadTime;
	private static int		fadeSign;
	private static float	fadeAlpha;
	/// <summary>
	/// Null once the narration has ended, which tells Update to fade the backdrop out and nothing
	/// else.
	/// </summary>
	private static float[]	fogPos;

	private static string	head;
	private static string	room;
	private static string[]	full;
	private static string	text;
	private static int		currPage;

	private static Globals.Language		lang;
	private static string[]				namStr;
	private static string				wordChapter;
	

	private void Awake () {
		Init();
	}

	/// <summary>
	/// Stops the voice loop so it does not outlive the narration.
	/// </summary>
	private void OnDestroy () {
		if (Sound.IsPlayingSFX("man_voice")) {
			Sound.StopSFX("man_voice");
		}
	}

	private void Update ()
	{
		// Appear & vanish
		if (fogPos == null)
		{
			if (loadAlpha > 0) {
				loadAlpha -= Time.deltaTime * 2;
				if (loadAlpha <= 0)
					loadAlpha = -1;
			}
			return;
		}
		// Nothing else advances until the backdrop is fully opaque.
		if (loadAlpha < 1) {
			loadAlpha += Time.deltaTime * 2;
			if (loadAlpha >= 1) {
				loadAlpha = 1;
			} else {
				return;
			}
		}

		// Fading
		if (fadeSign > 0) {
			fadeAlpha -= Time.deltaTime;
			if (fadeAlpha <= 0) {
				fadeAlpha = 0;
				fadeSign = 0;
			}
		} else if (fadeSign < 0) {
			fadeAlpha += Time.deltaTime;
			if (fadeAlpha >= 1) {
				fadeAlpha = 1;
				fadeSign = 0;
				fogPos = null;
				if (Sound.IsPlayingSFX("man_voice")) {
					Sound.StopSFX("man_voice");
				}
				return;
			}
		}

		// Fog
		fogPos[0] += Time.deltaTime / 12;
		fogPos[1] += Time.deltaTime / 6;
		// The offsets wrap into [0,1), so layer 0 cycles every 12 s and layer 1 every 6 s.
		if (fogPos[0] >= 1)
			fogPos[0]--;
		if (fogPos[1] >= 1)
			fogPos[1]--;

		// Text
		if (fadeAlpha == 0 || fadeSign == -1) {
			loadTime += Time.deltaTime;
			if (loadTime >= 3) {
				float t = loadTime - 3;
				// Seconds needed to type the page, e.g. 100 characters take 4 s; the full page
				// then holds until tEnd + 2.5.
				float tEnd = full[currPage].Length / 25.0f;
				if (tEnd == 0) {
					fadeSign = -1; // Go away if no text
				} else if (TouchManager.GetPhase(0) == TouchPhase.Began) {
					// The first tap completes the page. A tap during the 2 s hold jumps to tEnd +
					// 2, leaving 0.5 s before the next page.
					if (t < tEnd) { // Complete that message
						t = tEnd;
						loadTime = t + 3;
					} else if (t < tEnd + 2) {
						t = tEnd + 2;
						loadTime = t + 3;
					}
				}
				if (t < tEnd) {
					// Shows the characters typed so far, e.g. t = 1.5 gives 37.
					text = full[currPage].Substring(0, (int) (t * 25));
				} else if (t < tEnd + 2.5) {
					text = full[currPage];
				} else if (currPage == full.Length - 1) {
					fadeSign = -1;
				} else {
					// Resetting loadTime to 3 restarts typing for the new page without replaying
					// the title phase.
					currPage ++;
					loadTime = 3;
					text = string.Empty;
				}

				// Custom lines (text may have \n which fix with same original height)
				if (t < tEnd)
				{
					// Pads the partial text with newlines so it has as many lines as the full
					// page, which keeps the layout still while typing. If the full page has 3
					// breaks and the typed part has 1, two are added.
					int lines = 0;
					for (int i = 0; i < full[currPage].Length; i ++)
						if (full[currPage][i] == '\n')
							lines ++;
					for (int i = 0; i < text.Length; i ++)
						if (text[i] == '\n')
							lines --;
					for (int i = 0; i < lines; i ++)
						text += "\n";
					if (!Sound.IsPlayingSFX("man_voice")) {
						Sound.StartSFX("man_voice", true);
					}
				}
				else if (Sound.IsPlayingSFX("man_voice"))
				{
					Sound.StopSFX("man_voice");
				}
			}
		}
	}

	private void OnGUI () {
		if (loadAlpha <= 0) {
			return;
		}
		GUI.depth = Globals.LAYER_DIALOG;
		GUI.color = new Color(1, 1, 1, loadAlpha);
		GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dark);
		// While the backdrop is still fading in, only the backdrop is drawn.
		if (loadAlpha < 1) {
			GUI.color = new Color(1, 1, 1, 1);
			return;
		}

		// Paper
		if (fadeAlpha < 1) {
			GUI.color = new Color(1, 1, 1, 0.5f);
			GUI.DrawTextureWithTexCoords(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), fog, new Rect(fogPos[0], 0, Globals.GAME_WIDTH / (float) fog.width, Globals.GAME_HEIGHT / (float) fog.height));
			GUI.DrawTextureWithTexCoords(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), fog, new Rect(fogPos[1], 0.5f, Globals.GAME_WIDTH / (float) fog.width, Globals.GAME_HEIGHT / (float) fog.height));
			GUI.color = new Color(1, 1, 1, 1);
			GUI.DrawTexture(new Rect((Globals.GAME_WIDTH - paper.width) / 2, (Globals.GAME_HEIGHT - paper.height) / 2, paper.width, paper.height), paper);
			
			// Text
			float headAlpha = 0;
			float roomAlpha = 0;
			float textAlpha = 0;

			// Title timeline: head fades in over 0–0.5 s and room over 1–1.5 s, and both fade out
			// over 2.5–3 s unless the first page is empty.
			if (loadTime < 0.5f) {
				headAlpha = 2 * loadTime;
				roomAlpha = 0;
				textAlpha = 0;
			} else if (loadTime < 1) {
				headAlpha = 1;
				roomAlpha = 0;
				textAlpha = 0;
			} else if (loadTime < 1.5f) {
				headAlpha = 1;
				roomAlpha = 2 * (loadTime - 1);
				textAlpha = 0;
			} else if (loadTime < 2.5f) {
				headAlpha = 1;
				roomAlpha = 1;
				textAlpha = 0;
			} else if (loadTime < 3) {
				headAlpha = full[0].Length > 0 ? 2 * (3 - loadTime) : 1;
				roomAlpha = headAlpha;
				textAlpha = 0;
			} else {
				headAlpha = full[0].Length > 0 ? 0 : 1;
				roomAlpha = headAlpha;
				// Each page but the last fades over the 0.5 s before it advances; the last stays
				// opaque and the overlay covers it.
				textAlpha = currPage == full.Length - 1 ? 1 : 2 * Mathf.Min(0.5f, full[currPage].Length / 25.0f + 2.5f - (loadTime - 3));
			}

			if (headAlpha > 0) {
				GUI.color = new Color(1, 1, 1, headAlpha);
				GUI.Box(new Rect(312, 312, 400, 56), head, loadSkin.GetStyle("head"));
			}
			if (roomAlpha > 0) {
				GUI.color = new Color(1, 1, 1, roomAlpha);
				GUI.Box(new Rect(287, 425, 450, 36), room, loadSkin.GetStyle("room"));
			}
			if (textAlpha > 0) {
				GUI.color = new Color(1, 1, 1, textAlpha);
				GUI.Box(new Rect(312, 265, 400, 268), text, loadSkin.GetStyle("text"));
			}
		}

		// Fade overlay
		GUI.color = new Color(1, 1, 1, fadeAlpha);
		GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dark);
		GUI.color = new Color(1, 1, 1, 1);
	}


	public static void Show (Text id, string roomName = "")
	{
		Init();

		// A head exists only with a room name. Without one, loadTime starts at 3 to skip the title
		// phase, and loadAlpha starts at 0 so the backdrop fades in.
		head = roomName.Length > 0 ? wordChapter + " " + Globals.chapter : string.Empty;
		room = roomName;
		// The pattern is the two characters backslash and p, not an escape.
		full = ToString(id).Split(new string[] { "\\p" }, StringSplitOptions.None);
		text = string.Empty;
		currPage = 0;
		fogPos = new float[]{ 0, 0 };
		fadeAlpha = 1;
		fadeSign = 1;

		loadTime = head.Length == 0 ? 3 : 0;
		loadAlpha = head.Length == 0 ? 0 : 1;
	}

	public static bool isVisible {
		get {
			return loadAlpha >= 0;
		}
	}

	static void Init () {
		// Reloads when the language differs from the one cached.
		if (namStr != null && Globals.language == lang) { // Check language change too
			return;
		}
		TextReader tr = new TextReader ("Text/narra_" + Globals.language, "\t", true);
		namStr = new string[(int) Text.Max];
		for (int i = 0; i < (int) Text.Max; i ++) {
			// The lookup keys are the enum member names.
			namStr[i] = tr.Get("" + (Text) i);
		}
		wordChapter = tr.Get("CHAPTER");
		lang = Globals.language;
	}

	public static string ToString (Text id) {
		// Show with Max gives a single empty page, which Update ends at once because tEnd is 0.
		if (id == Text.Max) {
			return string.Empty;
		}
		return namStr[(int) id];
	}
}
