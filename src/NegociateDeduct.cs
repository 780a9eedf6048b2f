/*
 * Runs a branching negotiation dialog. The static Show methods pick the opening line and the two
 * speakers, and this MonoBehaviour's Update and OnGUI animate and draw that line. Next is the
 * branch table: a prompt yields three choice ids, and a choice or loss line yields one successor.
 * A branch ends when a choice resolves to ID_GAME_OVER or ID_VICTORY, which is stored in result as
 * the dialog fades out. All dialog state is static, so one dialog is shared by every instance, and
 * a non-null qText means it is visible. Init loads localized strings once per language before SetQ
 * turns an id into text, and Update then reveals that text at 25 characters per second while a
 * looping voice plays.
 */
using UnityEngine;
using System;

/// <summary>
/// The instance only drives the per-frame animation and drawing; other code starts a dialog through
/// the static Show overloads and then polls isVisible and result.
/// </summary>
public class NegociateDeduct : MonoBehaviour {

    #region definitions
    /// <summary>
    /// Identifiers for the dialog lines, plus NONE and the two outcomes. Init looks each line up in
    /// the text file by its member name and stores it at its integer value, so renaming a member
    /// changes its key, and inserting or reordering members shifts the indices that Init's fixed
    /// bound of 224 relies on. In Next, each _S prompt either lists three _A choices or goes
    /// straight to ID_VICTORY. Each _A choice leads to an _L line, the next _S prompt or
    /// ID_VICTORY, and each _L line leads to ID_GAME_OVER.
    /// </summary>
    public enum Text {
        /// <summary>
        /// Value 0 means "no line" for result, nextQ and itemTxt; Init never loads a string for it.
        /// </summary>
        NONE = 0,
        ID_C01_N01_S01,
	ID_C01_N01_S01_A01,
	ID_C01_N01_S01_A02,
	ID_C01_N01_S01_A03,
	ID_C01_N01_S01_L01,
	ID_C01_N01_S01_L02,
	ID_C01_N01_S02,
	ID_C01_N01_S02_A01,
	ID_C01_N01_S02_A02,
	ID_C01_N01_S02_A03,
	ID_C01_N01_S02_L01,
	ID_C01_N01_S02_L02,
	ID_C01_N01_S03,
	ID_C01_N01_S03_A01,
	ID_C01_N01_S03_A02,
	ID_C01_N01_S03_A03,
	ID_C01_N01_S03_L01,
	ID_C01_N01_S03_L02,
	ID_C01_D02_S01,
	ID_C01_D02_S02,
	ID_C01_D02_S02_A01,
	ID_C01_D02_S02_A02,
	ID_C01_D02_S02_A03,
	ID_C01_D02_S02_L01,
	ID_C01_D02_S02_L02,
	ID_C01_D02_S03,
	ID_C01_D02_S03_A01,
	ID_C01_D02_S03_A02,
	ID_C01_D02_S03_A03,
	ID_C01_D02_S03_L01,
	ID_C01_D02_S03_L02,
	ID_C01_N03_S01,
	ID_C01_N03_S01_A01,
	ID_C01_N03_S01_A02,
	ID_C01_N03_S01_A03,
	ID_C01_N03_S01_L01,
	ID_C01_N03_S01_L02,
	ID_C01_N03_S02,
	ID_C01_N03_S02_A01,
	ID_C01_N03_S02_A02,
	ID_C01_N03_S02_A03,
	ID_C01_N03_S02_L01,
	ID_C01_N03_S02_L02,
	ID_C01_N03_S03,
	ID_C01_N03_S03_A01,
	ID_C01_N03_S03_A02,
	ID_C01_N03_S03_A03,
	ID_C01_N03_S03_L01,
	ID_C01_N03_S03_L02,
	ID_C02_N01_S01,
	ID_C02_N01_S01_A01,
	ID_C02_N01_S01_A02,
	ID_C02_N01_S01_A03,
	ID_C02_N01_S01_L01,
	ID_C02_N01_S01_L02,
	ID_C02_N01_S02,
	ID_C02_N01_S02_A01,
	ID_C02_N01_S02_A02,
	ID_C02_N01_S02_A03,
	ID_C02_N01_S02_L01,
	ID_C02_N01_S02_L02,
	ID_C02_N01_S03,
	ID_C02_N01_S03_A01,
	ID_C02_N01_S03_A02,
	ID_C02_N01_S03_A03,
	ID_C02_N01_S03_L01,
	ID_C02_N01_S03_L02,
	ID_C02_N01_S04,
	ID_C02_N01_S04_A01,
	ID_C02_N01_S04_A02,
	ID_C02_N01_S04_A03,
	ID_C02_N01_S04_L01,
	ID_C02_N01_S04_L02,
	ID_C02_N02_S01,
	ID_C02_N02_S01_A01,
	ID_C02_N02_S01_A02,
	ID_C02_N02_S01_A03,
	ID_C02_N02_S01_L01,
	ID_C03_D01_S01,
	ID_C03_D01_S01_A01,
	ID_C03_D01_S01_A02,
	ID_C03_D01_S01_A03,
	ID_C03_D01_S01_L01,
	ID_C03_D01_S01_L02,
	ID_C03_D01_S02,
	ID_C03_D01_S02_A01,
	ID_C03_D01_S02_A02,
	ID_C03_D01_S02_A03,
	ID_C03_D01_S02_L01,
	ID_C03_D01_S02_L02,
	ID_C03_D01_S03,
	ID_C03_D01_S03_A01,
	ID_C03_D01_S03_A02,
	ID_C03_D01_S03_A03,
	ID_C03_D01_S03_L01,
	ID_C03_D01_S03_L02,
	ID_C03_D02_S01,
	ID_C03_D02_S01_A01,
	ID_C03_D02_S01_A02,
	ID_C03_D02_S01_A03,
	ID_C03_D02_S01_L01,
	ID_C03_D02_S01_L02,
	ID_C03_D03_S01,
	ID_C03_D03_S01_A01,
	ID_C03_D03_S01_A02,
	ID_C03_D03_S01_A03,
	ID_C03_D03_S01_L01,
	ID_C03_D03_S01_L02,
	ID_C03_D03_S02,
	ID_C03_D03_S02_A01,
	ID_C03_D03_S02_A02,
	ID_C03_D03_S02_A03,
	ID_C03_D03_S02_L01,
	ID_C03_D03_S02_L02,
	ID_C03_D03_S03,
	ID_C03_D03_S03_A01,
	ID_C03_D03_S03_A02,
	ID_C03_D03_S03_A03,
	ID_C03_D03_S03_L01,
	ID_C03_D03_S03_L02,
	ID_C03_D03_S04,
	ID_C03_D03_S04_A01,
	ID_C03_D03_S04_A02,
	ID_C03_D03_S04_A03,
	ID_C03_D03_S04_L01,
	ID_C03_D03_S04_L02,
	ID_C04_D01_S01,
	ID_C04_D01_S01_A01,
	ID_C04_D01_S01_A02,
	ID_C04_D01_S01_A03,
	ID_C04_D01_S01_L01,
	ID_C04_D01_S01_L02,
	ID_C04_D01_S02,
	ID_C04_D01_S02_A01,
	ID_C04_D01_S02_A02,
	ID_C04_D01_S02_A03,
	ID_C04_D01_S02_L01,
	ID_C04_D01_S02_L02,
	ID_C04_D01_S03,
	ID_C04_D01_S03_A01,
	ID_C04_D01_S03_A02,
	ID_C04_D01_S03_A03,
	ID_C04_D01_S03_L01,
	ID_C04_D01_S03_L02,
	ID_C04_D01_S04,
	ID_C04_D01_S04_A01,
	ID_C04_D01_S04_A02,
	ID_C04_D01_S04_A03,
	ID_C04_D01_S04_L01,
	ID_C04_D01_S04_L02,
	ID_C04_D02_S01,
	ID_C04_D02_S01_A01,
	ID_C04_D02_S01_A02,
	ID_C04_D02_S01_A03,
	ID_C04_D02_S01_L01,
	ID_C04_D02_S01_L02,
	ID_C04_D02_S02,
	ID_C04_D02_S02_A01,
	ID_C04_D02_S02_A02,
	ID_C04_D02_S02_A03,
	ID_C04_D02_S02_L01,
	ID_C04_D02_S02_L02,
	ID_C04_D02_S03,
	ID_C04_D02_S03_A01,
	ID_C04_D02_S03_A02,
	ID_C04_D02_S03_A03,
	ID_C04_D02_S03_L01,
	ID_C04_D02_S03_L02,
	ID_C05_D01_S01,
	ID_C05_D01_S01_A01,
	ID_C05_D01_S01_A02,
	ID_C05_D01_S01_A03,
	ID_C05_D01_S01_L01,
	ID_C05_D01_S01_L02,
	ID_C05_D01_S02,
	ID_C05_D01_S02_A01,
	ID_C05_D01_S02_A02,
	ID_C05_D01_S02_A03,
	ID_C05_D01_S02_L01,
	ID_C05_D01_S02_L02,
	ID_C05_D02_S01,
	ID_C05_D02_S01_A01,
	ID_C05_D02_S01_A02,
	ID_C05_D02_S01_A03,
	ID_C05_D02_S01_L01,
	ID_C05_D02_S01_L02,
	ID_C05_D02_S02,
	ID_C05_D02_S02_A01,
	ID_C05_D02_S02_A02,
	ID_C05_D02_S02_A03,
	ID_C05_D02_S02_L01,
	ID_C05_D02_S02_L02,
	ID_C05_D02_S03,
	ID_C05_D02_S04,
	ID_C05_D02_S04_A01,
	ID_C05_D02_S04_A02,
	ID_C05_D02_S04_A03,
	ID_C05_D02_S04_L01,
	ID_C05_D02_S04_L02,
	ID_C06_N01_S01,
	ID_C06_N01_S01_A01,
	ID_C06_N01_S01_A02,
	ID_C06_N01_S01_A03,
	ID_C06_N01_S01_L01,
	ID_C06_N01_S01_L02,
	ID_C06_N01_S02,
	ID_C06_N01_S02_A01,
	ID_C06_N01_S02_A02,
	ID_C06_N01_S02_A03,
	ID_C06_N01_S02_L01,
	ID_C06_N01_S02_L02,
	ID_C06_N01_S03,
	ID_C06_N01_S03_A01,
	ID_C06_N01_S03_A02,
	ID_C06_N01_S03_A03,
	ID_C06_N01_S03_L01,
	ID_C06_N01_S03_L02,
	ID_C06_N01_S04,
	ID_C06_N01_S04_A01,
	ID_C06_N01_S04_A02,
	ID_C06_N01_S04_A03,
	ID_C06_N01_S04_L01,
	ID_C06_N01_S04_L02,
	/// <summary>
	/// The two outcome ids. Next returns null for both, which is how OnGUI tells a finished branch
	/// from a line still to show.
	/// </summary>
	ID_GAME_OVER,
	ID_VICTORY
    }
    #endregion

    /// <summary>
    /// Supplies the plain button style and the "dialog-next", "negoBox" and "negoBtn" styles used
    /// in OnGUI.
    /// </summary>
    public GUISkin hudSkin;
    /// <summary>
    /// The frame is drawn behind the text for every speaker pair; the tail below it is drawn only
    /// with a secondary left speaker.
    /// </summary>
    public Texture dialogBig;
    public Texture dialogTail;

    /// <summary>
    /// ID_GAME_OVER or ID_VICTORY once a branch ends, NONE otherwise. It is set when the fade-out
    /// starts, so it can already be read while isVisible is still true, and SetQ clears it on every
    /// new line.
    /// </summary>
    public static Text result = Text.NONE;
    /// <summary>
    /// Id of the line being shown. Its successors are looked up from it, and it is compared with
    /// itemTxt.
    /// </summary>
    private static Text q;
    /// <summary>
    /// Choices for q from Next, or null when q has a single successor; in that case the Next button
    /// advances instead of choice buttons.
    /// </summary>
    private static Text[] a;
    /// <summary>
    /// Tooltip seen on the previous repaint; the hover sound plays only when it changes.
    /// </summary>
    private string lastTooltip = string.Empty;

    /// <summary>
    /// Full question text and the prefix typed so far, which is what gets drawn. A null qText is
    /// the hidden state checked by Update, OnGUI and isVisible.
    /// </summary>
    private static string qText, qDisp;
    /// <summary>
    /// The same pair for each choice, index-aligned with a; both are null when a is null.
    /// </summary>
    private static string[] aText, aDisp;
    /// <summary>
    /// Characters revealed so far, counted across the question and then each choice in turn, as a
    /// float advanced by Update. -1 marks the text as fully shown, which enables the choice
    /// buttons.
    /// </summary>
    private static float length;

    /// <summary>
    /// Length in seconds of every fade. OnGUI also uses 25 times this value, 6.25 characters or
    /// 0.25 s of typing, to fade in the item picture.
    /// </summary>
    private static float MAX_FADE_TIME = 0.25f;
    /// <summary>
    /// +1 while the frame fades in, -1 while it fades out, 0 when neither.
    /// </summary>
    private static int fadeSign;
    /// <summary>
    /// fadeAlpha is the opacity of portraits and frame. fadeText is the opacity of text, item and
    /// buttons, and it dips on its own while switching to nextQ.
    /// </summary>
    private static float fadeAlpha, fadeText;
    /// <summary>
    /// Line waiting to replace q once the text has faded out; SetQ resets it to NONE.
    /// </summary>
    private static Text nextQ = NegociateDeduct.Text.NONE;

    /// <summary>
    /// Left and right speakers as integers. lID is read as Actor.Main or as Actor.Secondary
    /// depending on lMain.
    /// </summary>
    private static int lID, rID;
    private static bool lMain;
    /// <summary>
    /// Picture drawn in the text area while q equals itemTxt.
    /// </summary>
    private static Texture itemTex;
    private static Text itemTxt;

    /// <summary>
    /// Loads the strings and clears the static dialog state. Static fields belong to the type and
    /// outlive any one object, so without this a dialog left by an earlier instance would show
    /// again.
    /// </summary>
    void Awake()
    {
        Init();
	qText = null;
	aText = null;
	qDisp = null;
	aDisp = null;
	result = Text.NONE;
        Actor.Init();
    }

    /// <summary>
    /// Hides any dialog by clearing its text, and stops the looping voice so it does not keep
    /// playing after the object is gone.
    /// </summary>
    void OnDestroy()
    {
	qText = null;
	aText = null;
	qDisp = null;
	aDisp = null;

	if (Sound.IsPlayingSFX("man_voice"))
		Sound.StopSFX("man_voice");
    }

    /// <summary>
    /// Each frame advances exactly one of four states, checked in order: fade in, fade out, swap to
    /// nextQ, or typing. Nothing runs while hidden.
    /// </summary>
    void Update()
    {
	if (qText == null)
		return;

	// Fade in: with a deltaTime of 0.05, alpha rises by 0.05 / 0.25 = 0.2 per frame and reaches 1
	// after five frames.
	if (fadeSign > 0)
	{
		fadeAlpha += fadeSign * Time.deltaTime / MAX_FADE_TIME;
		if (fadeAlpha >= 1f)
		{
			fadeAlpha = 1f;
			fadeSign = 0;
		}

		// During whole-dialog fades the text follows the frame.
		fadeText = fadeAlpha;
	}
	else if (fadeSign < 0)
	{
		fadeAlpha += fadeSign * Time.deltaTime / MAX_FADE_TIME;
		if (fadeAlpha <= 0f)
		{
			fadeAlpha = 0f;
			fadeSign = 0;
			// Clearing qText at the end of the fade-out is what hides the dialog and makes
			// isVisible false.
			qText = null;
		}

		fadeText = fadeAlpha;
	}
	else if (nextQ != NegociateDeduct.Text.NONE)
	{
		// Only the text fades while switching lines; frame and portraits stay at fadeAlpha.
		if (fadeText > 0f)
		{
			fadeText -= Time.deltaTime / MAX_FADE_TIME;
			if (fadeText <= 0f)
			{
				// SetQ empties qDisp, so the new line starts typing from nothing at full opacity
				// instead of fading back in.
				fadeText = 1f;
				SetQ(nextQ);
			}
		}
	}
	else if (length >= 0f)
	{
		// The total to reveal is the question plus all choices, typed one after another.
		int len = qText.Length;
		if (a != null)
			for (int i = 0; i < a.Length; i++)
				len += aText[i].Length;

		if ((int) length < len)
		{
			// 25 characters per second, so a 100-character total takes 4 s.
			length += Time.deltaTime * 25f;
			if (length >= len)
			{
				// -1 is the finished marker; later frames skip typing because length is no longer
				// >= 0.
				length = -1;
				qDisp = qText;
				if (a != null)
					for (int i = 0; i < a.Length; i++)
						aDisp[i] = aText[i];

				if (Sound.IsPlayingSFX("man_voice"))
					Sound.StopSFX("man_voice");
			}
			else
			{
				// Spreads the revealed count over the strings in order. For example, a
				// 10-character question with two 5-character choices at length 12.4 gives index
				// 12. qDisp is the whole question, leaving 2, so the first choice shows 2
				// characters and the second is empty.
				int index = (int) length;
				if (index < qText.Length)
					qDisp = qText.Substring(0, index);
				else
					qDisp = qText;

				index -= qDisp.Length;
				if (a != null)
					for (int i = 0; i < a.Length; i++)
						if (index >= 0)
						{
							if (index < aText[i].Length)
								aDisp[i] = aText[i].Substring(0,index);
							else
								aDisp[i] = aText[i];
							index -= aDisp[i].Length;
						}

				// Pads the question with the line breaks it has not typed yet, so the partial text
				// spans as many lines as the full one. For example, a text with 2 breaks, none
				// shown yet, gets "\n\n" appended.
				int cnt = 0;
				for (int i = 0; i < qText.Length; i++)
					if (qText[i] == '\n')
						cnt++;
				for (int i = 0; i < qDisp.Length; i++)
					if (qDisp[i] == '\n')
						cnt--;
				for (int i = 0; i < cnt; i++)
					qDisp += "\n";

				// Same padding for each choice, counted per choice.
				if (a != null)
					for (int d = 0; d < a.Length; d++)
					{
						cnt = 0;
						for (int i = 0; i < aText[d].Length; i++)
							if (aText[d][i] == '\n')
								cnt++;
						for (int i = 0; i < aDisp[d].Length; i++)
							if (aDisp[d][i] == '\n')
								cnt--;
						for (int i = 0; i < cnt; i++)
							aDisp[d] += "\n";
					}

				// The voice loops while typing. It is stopped when typing ends, on a skip click,
				// on destroy, or while the pause menu is up.
				if (!Sound.IsPlayingSFX("man_voice"))
					Sound.StartSFX("man_voice", true);
			}
		}
	}

	// Runs on every visible frame after the state branch above, so pausing silences the voice even
	// mid-typing.
	if (PauseGame.isVisible || PauseGame.exit)
		if (Sound.IsPlayingSFX("man_voice"))
			Sound.StopSFX("man_voice");
    }

    /// <summary>
    /// Draws portraits, frame, item and text, and turns clicks into state changes that Update then
    /// animates.
    /// </summary>
    void OnGUI()
    {
        if (qText != null) {
            // Everything drawn next uses the GUI.color alpha, so the frame and portraits fade with
            // fadeAlpha.
            GUI.depth = Globals.LAYER_DIALOG;
            GUI.color = new Color(1f, 1f, 1f, fadeAlpha);

	    // lID values at or above Max (of Actor.Main or Actor.Secondary) draw no left portrait
	    // or tail, only the right speaker and the frame.
	    if ((lMain && lID < (int)Actor.Main.Max) ||
		(!lMain && lID < (int)Actor.Secondary.Max))
	    {
		// A main-cast left speaker is drawn at full height facing the right one. A secondary left
		// speaker is drawn lower, at y 305, and gets the speech tail.
		if (lMain)
		{
			Actor.DrawMainChar((Actor.Main) lID, 30, 38);
			Actor.DrawMainChar((Actor.Main) rID, 594, 38);
			GUI.DrawTexture(new Rect(17, 434, 992, 323), dialogBig);
		}
		else
		{
			Actor.DrawSecondaryChar((Actor.Secondary) lID, 30, 305);
			Actor.DrawMainChar((Actor.Main) rID, 594, 38);
			GUI.DrawTexture(new Rect(17, 434, 992, 323), dialogBig);
			GUI.DrawTexture(new Rect(156, 326, 141, 111), dialogTail);
		}
	    }
	    else
	    {
		Actor.DrawMainChar((Actor.Main) rID, 594, 38);
		GUI.DrawTexture(new Rect(17, 434, 992, 323), dialogBig);
	    }

	    // Text, item and buttons switch to the text opacity.
	    GUI.color = new Color(1f, 1f, 1f, fadeText);

	    // The item picture appears only on the line passed as when to Show.
	    if (q == itemTxt)
	    {
		// Fades the picture in over the first 6.25 characters of typing, which is 0.25 s; for
		// example, length 3.125 gives alpha 0.5.
		if (length >= 0 && length < 25f*MAX_FADE_TIME)
			GUI.color = new Color(1f, 1f, 1f, length/(25f*MAX_FADE_TIME));
		// Centred horizontally on GAME_WIDTH, and vertically in the 249 px band starting at y 508.
		GUI.DrawTexture(new Rect(Mathf.RoundToInt(Globals.GAME_WIDTH-itemTex.width)/2, 508 + (249-itemTex.height)/2, itemTex.width, itemTex.height), itemTex);
	    }
            // While the pause menu is up or the game is exiting, clicks are ignored and the Next
            // tooltip is blanked, so no hover sound plays either.
            bool enable =
		!PauseGame.isVisible &&
		!PauseGame.exit;

	    bool clicked = false;
	    // The advance controls exist while typing, to skip it, or when the line has no choices, to
	    // continue. Once a prompt is fully typed, only its choice buttons react.
	    if (length != -1f || a == null)
	    {
		    // The small Next button plays the validation sound. The invisible button over the
		    // whole frame also counts as a click, but silently.
		    if (GUI.Button(new Rect(956, 701, 35, 40), 
			new GUIContent(string.Empty, enable ? "Next" : string.Empty),
			hudSkin.button) && enable)
		    {
			clicked = true;
			Sound.StartSFX("interface_validation", false);
		    }

		    if (GUI.Button(new Rect(17, 434, 992, 323), string.Empty, hudSkin.button) && enable)
		    {
			clicked = true;
		    }

		    // Draws the visible arrow over the transparent button.
		    GUI.Box(new Rect(956, 701, 35, 40), string.Empty, hudSkin.GetStyle("dialog-next"));

		    // Clicks during a fade in or out are dropped, because fadeAlpha equals 1 only when
		    // fully faded in.
		    if (clicked && fadeAlpha == 1f)
		    {
			// A click while typing completes the text at once instead of advancing.
			if (length != -1f)
			{
				length = -1;
				qDisp = qText;
				if (a != null)
				    for (int i = 0; i < a.Length; i++)
					aDisp[i] = aText[i];

				if (Sound.IsPlayingSFX("man_voice"))
					Sound.StopSFX("man_voice");
			}
			else
			{
				// Reaching here means a is null, so q has one successor. An outcome ends the
				// dialog with a fade-out, and any other id is queued for Update to swap in. For
				// example, ID_C01_N01_S01_L01 gives ID_GAME_OVER and ID_C01_D02_S01 gives
				// ID_VICTORY.
				Text[] next = Next(q);
				if (next[0] == Text.ID_GAME_OVER ||
				    next[0] == Text.ID_VICTORY)
				{
					fadeAlpha = 1f;
					fadeSign = -1;
					result = next[0];
				}
				else
					nextQ = next[0];
			}
		    }
            	}

	    // The question box sits at the top of the frame. Each choice goes 74 px lower and is
	    // narrowed by 71 px on both sides.
	    Rect rect = new Rect(88, 447, 848, 74);
            GUI.Box(rect, qDisp, hudSkin.GetStyle("negoBox"));
            if (a != null) {
                rect.x += 71;
                rect.width -= 142;
                for (int i = 0; i < a.Length; i++) {
                    rect.y += 74;
		    // Choices are clickable only when fully typed and not fading to nextQ; otherwise they
		    // are drawn as plain boxes.
		    if (length == -1f && fadeText == 1f)
		    {
			    if (GUI.Button(rect, aDisp[i], hudSkin.GetStyle("negoBtn")) && enable)
			    {
				// Looks two steps ahead: a successor whose own Next is null is an outcome and ends
				// the dialog now; otherwise the successor is shown as the next line. For example,
				// ID_C01_N01_S03_A01 gives ID_VICTORY and ends, while ID_C01_N01_S01_A02 gives
				// ID_C01_N01_S01_L01, which is shown before its ID_GAME_OVER.
				Text[] next = Next(a[i]);
				Text[] final = Next(next[0]);
				if (final == null)
				{
					fadeAlpha = 1f;
					fadeSign = -1;
					result = next[0];
				}
				else
					nextQ = next[0];

				Sound.StartSFX("interface_validation", false);
			    }
		    }
		    else
		            GUI.Box(rect, aDisp[i], hudSkin.GetStyle("negoBox"));
                }
            }

            // Restores an opaque colour so later GUI code is not tinted.
            GUI.color = new Color(1f, 1f, 1f, 1f);
        }

        // Compared only on Repaint events, so the hover sound plays once each time the tooltip
        // changes to a non-empty value.
        if (Event.current.type == EventType.Repaint && lastTooltip != GUI.tooltip) {
            lastTooltip = GUI.tooltip;
            if (lastTooltip != string.Empty) {
                Sound.StartSFX("interface_mouseover", false);
            }
        }
    }

    /// <summary>
    /// Starts a dialog at id with a main-cast left speaker. Init runs first because SetQ reads
    /// strings. SetQ clears result and any queued line, then the frame fades in from alpha 0. The
    /// item picture is drawn while the line when is shown.
    /// </summary>
    public static void Show(Text id, Actor.Main left, Actor.Main right, Texture item = null, Text when = Text.NONE) {
        // In chapters 1 and 3 the right speaker is replaced: FrancisBlake becomes FormalBlake and
        // PhilipMortimer becomes PrivateMortimer.
        if (Globals.chapter == 1 || Globals.chapter == 3) {
            if (right == Actor.Main.FrancisBlake) {
                right = Actor.Main.FormalBlake;
            }
            else if (right == Actor.Main.PhilipMortimer) {
                right = Actor.Main.PrivateMortimer;
            }                
        }
        Init();
	// Show
        SetQ(id);
        fadeAlpha = 0f;
        fadeSign = 1;
        lID = (int)left;
        lMain = true;
        rID = (int)right;
	itemTex = item;
	itemTxt = when;
    }

    /// <summary>
    /// Same as the other overload, but with a secondary left speaker, which OnGUI draws lower with
    /// a speech tail. The chapter 1 and 3 swap of the right speaker is repeated here.
    /// </summary>
    public static void Show(Text id, Actor.Secondary left, Actor.Main right, Texture item = null, Text when = Text.NONE) {
        if (Globals.chapter == 1 || Globals.chapter == 3) {
            if (right == Actor.Main.FrancisBlake) {
                right = Actor.Main.FormalBlake;
            }
            else if (right == Actor.Main.PhilipMortimer) {
                right = Actor.Main.PrivateMortimer;
            }                
        }
        Init();
	// Show
        SetQ(id);
        fadeAlpha = 0f;
        fadeSign = 1;
        lID = (int)left;
        lMain = false;
        rID = (int)right;
	itemTex = item;
	itemTxt = when;
    }

    /// <summary>
    /// Makes id the current line: fetches its successors, resolves the texts, resets typing to
    /// zero, and clears nextQ and result. A single successor is dropped from a because it is not a
    /// choice; OnGUI fetches it again with Next(q) when the player advances.
    /// </summary>
    private static void SetQ(Text id)
    {
	q = id;
        a = Next(id);
        // For example, a loss line's {ID_GAME_OVER} becomes null, so no choice boxes are drawn.
        if (a != null && a.Length == 1)
            a = null;

        qText = ToString(id);
        aText = (a == null) ? null : new string[a.Length];
        if (a != null)
            for (int i = 0; i < a.Length; i++)
                aText[i] = ToString(a[i]);

        // Empty displayed strings plus a length of 0 make Update restart typing from the first
        // character.
        qDisp = String.Empty;
        aDisp = (a == null) ? null : new string[a.Length];
        if (a != null)
            for (int i = 0; i < a.Length; i++)
                aDisp[i] = String.Empty;
	length = 0f;

	nextQ = NegociateDeduct.Text.NONE;
	result = NegociateDeduct.Text.NONE;
    }

    /// <summary>
    /// True from Show until the fade-out after an outcome finishes, or until Awake or OnDestroy
    /// clears the text.
    /// </summary>
    public static bool isVisible { get { return qText != null; } }

    /// <summary>
    /// Branch table. Prompts return their three choices, and choices and loss lines return one
    /// successor. Any id without a case, including NONE, ID_GAME_OVER and ID_VICTORY, returns null,
    /// which OnGUI uses to spot an outcome. Each call allocates a new array.
    /// </summary>
    public static Text[] Next(Text id)
    {
	switch(id)
	{
		// Madame Mortimer & Police Inspector
        	case Text.ID_C01_N01_S01:
			return new Text[3]{ Text.ID_C01_N01_S01_A01,Text.ID_C01_N01_S01_A02,Text.ID_C01_N01_S01_A03 };
        	case Text.ID_C01_N01_S01_A01:
			return new Text[1]{ Text.ID_C01_N01_S02 };
		case Text.ID_C01_N01_S01_A02:
			return new Text[1]{ Text.ID_C01_N01_S01_L01 };
        	case Text.ID_C01_N01_S01_A03:
			return new Text[1]{ Text.ID_C01_N01_S01_L02 };
        	case Text.ID_C01_N01_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C01_N01_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C01_N01_S02:
			return new Text[3]{ Text.ID_C01_N01_S02_A01,Text.ID_C01_N01_S02_A02,Text.ID_C01_N01_S02_A03 };
        	case Text.ID_C01_N01_S02_A01:
			return new Text[1]{ Text.ID_C01_N01_S02_L01 };
        	case Text.ID_C01_N01_S02_A02:
			return new Text[1]{ Text.ID_C01_N01_S03 };
        	case Text.ID_C01_N01_S02_A03:
			return new Text[1]{ Text.ID_C01_N01_S02_L02 };
        	case Text.ID_C01_N01_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C01_N01_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C01_N01_S03:
			return new Text[3]{ Text.ID_C01_N01_S03_A01,Text.ID_C01_N01_S03_A02,Text.ID_C01_N01_S03_A03 };
        	case Text.ID_C01_N01_S03_A01:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C01_N01_S03_A02:
			return new Text[1]{ Text.ID_C01_N01_S03_L01 };
        	case Text.ID_C01_N01_S03_A03:
			return new Text[1]{ Text.ID_C01_N01_S03_L02 };
        	case Text.ID_C01_N01_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C01_N01_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
        	case Text.ID_C01_N03_S01:
			return new Text[3]{ Text.ID_C01_N03_S01_A01,Text.ID_C01_N03_S01_A02,Text.ID_C01_N03_S01_A03 };
        	case Text.ID_C01_N03_S01_A01:
			return new Text[1]{ Text.ID_C01_N03_S01_L01 };
        	case Text.ID_C01_N03_S01_A02:
			return new Text[1]{ Text.ID_C01_N03_S02 };
        	case Text.ID_C01_N03_S01_A03:
			return new Text[1]{ Text.ID_C01_N03_S01_L02 };
        	case Text.ID_C01_N03_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C01_N03_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C01_N03_S02:
			return new Text[3]{ Text.ID_C01_N03_S02_A01,Text.ID_C01_N03_S02_A02,Text.ID_C01_N03_S02_A03 };
        	case Text.ID_C01_N03_S02_A01:
			return new Text[1]{ Text.ID_C01_N03_S02_L01 };
        	case Text.ID_C01_N03_S02_A02:
			return new Text[1]{ Text.ID_C01_N03_S02_L02 };
        	case Text.ID_C01_N03_S02_A03:
			return new Text[1]{ Text.ID_C01_N03_S03 };
        	case Text.ID_C01_N03_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C01_N03_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C01_N03_S03:
			return new Text[3]{ Text.ID_C01_N03_S03_A01,Text.ID_C01_N03_S03_A02,Text.ID_C01_N03_S03_A03 };
        	case Text.ID_C01_N03_S03_A01:
			return new Text[1]{ Text.ID_C01_N03_S03_L01 };
        	case Text.ID_C01_N03_S03_A02:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C01_N03_S03_A03:
			return new Text[1]{ Text.ID_C01_N03_S03_L02 };
        	case Text.ID_C01_N03_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C01_N03_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C01_D02_S01:
			return new Text[1]{ Text.ID_VICTORY };
		case Text.ID_C01_D02_S02:
			return new Text[3]{ Text.ID_C01_D02_S02_A01,Text.ID_C01_D02_S02_A02,Text.ID_C01_D02_S02_A03 };
        	case Text.ID_C01_D02_S02_A01:
			return new Text[1]{ Text.ID_C01_D02_S02_L01 };
        	case Text.ID_C01_D02_S02_A02:
			return new Text[1]{ Text.ID_C01_D02_S03 };
        	case Text.ID_C01_D02_S02_A03:
			return new Text[1]{ Text.ID_C01_D02_S02_L02 };
        	case Text.ID_C01_D02_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C01_D02_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C01_D02_S03:
			return new Text[3]{ Text.ID_C01_D02_S03_A01,Text.ID_C01_D02_S03_A02,Text.ID_C01_D02_S03_A03 };
        	case Text.ID_C01_D02_S03_A01:
			return new Text[1]{ Text.ID_C01_D02_S03_L01 };
        	case Text.ID_C01_D02_S03_A02:
			return new Text[1]{ Text.ID_C01_D02_S03_L02 };
        	case Text.ID_C01_D02_S03_A03:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C01_D02_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C01_D02_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		// Karl & Edgar 1
		case Text.ID_C02_N01_S01:
			return new Text[3]{ Text.ID_C02_N01_S01_A01,Text.ID_C02_N01_S01_A02,Text.ID_C02_N01_S01_A03 };
        	case Text.ID_C02_N01_S01_A01:
			return new Text[1]{ Text.ID_C02_N01_S01_L01 };
        	case Text.ID_C02_N01_S01_A02:
			return new Text[1]{ Text.ID_C02_N01_S01_L02 };
        	case Text.ID_C02_N01_S01_A03:
			return new Text[1]{ Text.ID_C02_N01_S02 };
        	case Text.ID_C02_N01_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C02_N01_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C02_N01_S02:
			return new Text[3]{ Text.ID_C02_N01_S02_A01,Text.ID_C02_N01_S02_A02,Text.ID_C02_N01_S02_A03 };
        	case Text.ID_C02_N01_S02_A01:
			return new Text[1]{ Text.ID_C02_N01_S03 };
        	case Text.ID_C02_N01_S02_A02:
			return new Text[1]{ Text.ID_C02_N01_S02_L01 };
        	case Text.ID_C02_N01_S02_A03:
			return new Text[1]{ Text.ID_C02_N01_S02_L02 };
        	case Text.ID_C02_N01_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C02_N01_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C02_N01_S03:
			return new Text[3]{ Text.ID_C02_N01_S03_A01,Text.ID_C02_N01_S03_A02,Text.ID_C02_N01_S03_A03 };
        	case Text.ID_C02_N01_S03_A01:
			return new Text[1]{ Text.ID_C02_N01_S04 };
        	case Text.ID_C02_N01_S03_A02:
			return new Text[1]{ Text.ID_C02_N01_S03_L01 };
        	case Text.ID_C02_N01_S03_A03:
			return new Text[1]{ Text.ID_C02_N01_S03_L02 };
        	case Text.ID_C02_N01_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C02_N01_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C02_N01_S04:
			return new Text[3]{ Text.ID_C02_N01_S04_A01,Text.ID_C02_N01_S04_A02,Text.ID_C02_N01_S04_A03 };
        	case Text.ID_C02_N01_S04_A01:
			return new Text[1]{ Text.ID_C02_N01_S04_L01 };
        	case Text.ID_C02_N01_S04_A02:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C02_N01_S04_A03:
			return new Text[1]{ Text.ID_C02_N01_S04_L02 };
        	case Text.ID_C02_N01_S04_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C02_N01_S04_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		// Meeting at Cartography Dept
		case Text.ID_C02_N02_S01:
			return new Text[3]{ Text.ID_C02_N02_S01_A01,Text.ID_C02_N02_S01_A02,Text.ID_C02_N02_S01_A03 };
        	// Choices A01 and A02 of this prompt both lead to the same loss line, the only one
        	// this prompt has.
        	case Text.ID_C02_N02_S01_A01:
			return new Text[1]{ Text.ID_C02_N02_S01_L01 };
        	case Text.ID_C02_N02_S01_A02:
			return new Text[1]{ Text.ID_C02_N02_S01_L01 };
        	case Text.ID_C02_N02_S01_A03:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C02_N02_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		// Karl & Edgar 2
		case Text.ID_C03_D01_S01:
			return new Text[3]{ Text.ID_C03_D01_S01_A01,Text.ID_C03_D01_S01_A02,Text.ID_C03_D01_S01_A03 };
        	case Text.ID_C03_D01_S01_A01:
			return new Text[1]{ Text.ID_C03_D01_S01_L01 };
        	case Text.ID_C03_D01_S01_A02:
			return new Text[1]{ Text.ID_C03_D01_S01_L02 };
        	case Text.ID_C03_D01_S01_A03:
			return new Text[1]{ Text.ID_C03_D01_S02 };
        	case Text.ID_C03_D01_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C03_D01_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C03_D01_S02:
			return new Text[3]{ Text.ID_C03_D01_S02_A01,Text.ID_C03_D01_S02_A02,Text.ID_C03_D01_S02_A03 };
        	case Text.ID_C03_D01_S02_A01:
			return new Text[1]{ Text.ID_C03_D01_S02_L01 };
        	case Text.ID_C03_D01_S02_A02:
			return new Text[1]{ Text.ID_C03_D01_S03 };
        	case Text.ID_C03_D01_S02_A03:
			return new Text[1]{ Text.ID_C03_D01_S02_L02 };
        	case Text.ID_C03_D01_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C03_D01_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C03_D01_S03:
			return new Text[3]{ Text.ID_C03_D01_S03_A01,Text.ID_C03_D01_S03_A02,Text.ID_C03_D01_S03_A03 };
        	case Text.ID_C03_D01_S03_A01:
			return new Text[1]{ Text.ID_C03_D01_S03_L01 };
        	case Text.ID_C03_D01_S03_A02:
			return new Text[1]{ Text.ID_C03_D01_S03_L02 };
        	case Text.ID_C03_D01_S03_A03:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C03_D01_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C03_D01_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C03_D02_S01:
			return new Text[3]{ Text.ID_C03_D02_S01_A01,Text.ID_C03_D02_S01_A02,Text.ID_C03_D02_S01_A03 };
        	case Text.ID_C03_D02_S01_A01:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C03_D02_S01_A02:
			return new Text[1]{ Text.ID_C03_D02_S01_L02 };
        	case Text.ID_C03_D02_S01_A03:
			return new Text[1]{ Text.ID_C03_D02_S01_L01 };
        	case Text.ID_C03_D02_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C03_D02_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C03_D03_S01:
			return new Text[3]{ Text.ID_C03_D03_S01_A01,Text.ID_C03_D03_S01_A02,Text.ID_C03_D03_S01_A03 };
        	case Text.ID_C03_D03_S01_A01:
			return new Text[1]{ Text.ID_C03_D03_S02 };
        	case Text.ID_C03_D03_S01_A02:
			return new Text[1]{ Text.ID_C03_D03_S01_L01 };
        	case Text.ID_C03_D03_S01_A03:
			return new Text[1]{ Text.ID_C03_D03_S01_L02 };
        	case Text.ID_C03_D03_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C03_D03_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C03_D03_S02:
			return new Text[3]{ Text.ID_C03_D03_S02_A01,Text.ID_C03_D03_S02_A02,Text.ID_C03_D03_S02_A03 };
        	case Text.ID_C03_D03_S02_A01:
			return new Text[1]{ Text.ID_C03_D03_S02_L01 };
        	case Text.ID_C03_D03_S02_A02:
			return new Text[1]{ Text.ID_C03_D03_S03 };
        	case Text.ID_C03_D03_S02_A03:
			return new Text[1]{ Text.ID_C03_D03_S02_L02 };
        	case Text.ID_C03_D03_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C03_D03_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C03_D03_S03:
			return new Text[3]{ Text.ID_C03_D03_S03_A01,Text.ID_C03_D03_S03_A02,Text.ID_C03_D03_S03_A03 };
        	case Text.ID_C03_D03_S03_A01:
			return new Text[1]{ Text.ID_C03_D03_S03_L01 };
        	case Text.ID_C03_D03_S03_A02:
			return new Text[1]{ Text.ID_C03_D03_S03_L02 };
        	case Text.ID_C03_D03_S03_A03:
			return new Text[1]{ Text.ID_C03_D03_S04 };
        	case Text.ID_C03_D03_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C03_D03_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C03_D03_S04:
			return new Text[3]{ Text.ID_C03_D03_S04_A01,Text.ID_C03_D03_S04_A02,Text.ID_C03_D03_S04_A03 };
        	case Text.ID_C03_D03_S04_A01:
			return new Text[1]{ Text.ID_C03_D03_S04_L01 };
        	case Text.ID_C03_D03_S04_A02:
			return new Text[1]{ Text.ID_C03_D03_S04_L02 };
        	case Text.ID_C03_D03_S04_A03:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C03_D03_S04_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C03_D03_S04_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		// The Forced Order
		case Text.ID_C04_D01_S01:
			return new Text[3]{ Text.ID_C04_D01_S01_A01,Text.ID_C04_D01_S01_A02,Text.ID_C04_D01_S01_A03 };
        	case Text.ID_C04_D01_S01_A01:
			return new Text[1]{ Text.ID_C04_D01_S01_L01 };
        	case Text.ID_C04_D01_S01_A02:
			return new Text[1]{ Text.ID_C04_D01_S02 };
        	case Text.ID_C04_D01_S01_A03:
			return new Text[1]{ Text.ID_C04_D01_S01_L02 };
        	case Text.ID_C04_D01_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C04_D01_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C04_D01_S02:
			return new Text[3]{ Text.ID_C04_D01_S02_A01,Text.ID_C04_D01_S02_A02,Text.ID_C04_D01_S02_A03 };
        	case Text.ID_C04_D01_S02_A01:
			return new Text[1]{ Text.ID_C04_D01_S03 };
        	case Text.ID_C04_D01_S02_A02:
			return new Text[1]{ Text.ID_C04_D01_S02_L01 };
        	case Text.ID_C04_D01_S02_A03:
			return new Text[1]{ Text.ID_C04_D01_S02_L02 };
        	case Text.ID_C04_D01_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C04_D01_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C04_D01_S03:
			return new Text[3]{ Text.ID_C04_D01_S03_A01,Text.ID_C04_D01_S03_A02,Text.ID_C04_D01_S03_A03 };
        	case Text.ID_C04_D01_S03_A01:
			return new Text[1]{ Text.ID_C04_D01_S03_L01 };
        	case Text.ID_C04_D01_S03_A02:
			return new Text[1]{ Text.ID_C04_D01_S03_L02 };
        	case Text.ID_C04_D01_S03_A03:
			return new Text[1]{ Text.ID_C04_D01_S04 };
        	case Text.ID_C04_D01_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C04_D01_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C04_D01_S04:
			return new Text[3]{ Text.ID_C04_D01_S04_A01,Text.ID_C04_D01_S04_A02,Text.ID_C04_D01_S04_A03 };
        	case Text.ID_C04_D01_S04_A01:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C04_D01_S04_A02:
			return new Text[1]{ Text.ID_C04_D01_S04_L01 };
        	case Text.ID_C04_D01_S04_A03:
			return new Text[1]{ Text.ID_C04_D01_S04_L02 };
        	case Text.ID_C04_D01_S04_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C04_D01_S04_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C04_D02_S01:
			return new Text[3]{ Text.ID_C04_D02_S01_A01,Text.ID_C04_D02_S01_A02,Text.ID_C04_D02_S01_A03 };
        	case Text.ID_C04_D02_S01_A01:
			return new Text[1]{ Text.ID_C04_D02_S02 };
        	case Text.ID_C04_D02_S01_A02:
			return new Text[1]{ Text.ID_C04_D02_S01_L01 };
        	case Text.ID_C04_D02_S01_A03:
			return new Text[1]{ Text.ID_C04_D02_S01_L02 };
        	case Text.ID_C04_D02_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C04_D02_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C04_D02_S02:
			return new Text[3]{ Text.ID_C04_D02_S02_A01,Text.ID_C04_D02_S02_A02,Text.ID_C04_D02_S02_A03 };
        	case Text.ID_C04_D02_S02_A01:
			return new Text[1]{ Text.ID_C04_D02_S02_L01 };
        	case Text.ID_C04_D02_S02_A02:
			return new Text[1]{ Text.ID_C04_D02_S03 };
        	case Text.ID_C04_D02_S02_A03:
			return new Text[1]{ Text.ID_C04_D02_S02_L02 };
        	case Text.ID_C04_D02_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C04_D02_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C04_D02_S03:
			return new Text[3]{ Text.ID_C04_D02_S03_A01,Text.ID_C04_D02_S03_A02,Text.ID_C04_D02_S03_A03 };
        	case Text.ID_C04_D02_S03_A01:
			return new Text[1]{ Text.ID_C04_D02_S03_L01 };
        	case Text.ID_C04_D02_S03_A02:
			return new Text[1]{ Text.ID_C04_D02_S03_L02 };
        	case Text.ID_C04_D02_S03_A03:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C04_D02_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C04_D02_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		// Gathering at Tunnel Gate
		case Text.ID_C05_D01_S01:
			return new Text[3]{ Text.ID_C05_D01_S01_A01,Text.ID_C05_D01_S01_A02,Text.ID_C05_D01_S01_A03 };
        	case Text.ID_C05_D01_S01_A01:
			return new Text[1]{ Text.ID_C05_D01_S01_L01 };
        	case Text.ID_C05_D01_S01_A02:
			return new Text[1]{ Text.ID_C05_D01_S01_L02 };
        	case Text.ID_C05_D01_S01_A03:
			return new Text[1]{ Text.ID_C05_D01_S02 };
        	case Text.ID_C05_D01_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C05_D01_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C05_D01_S02:
			return new Text[3]{ Text.ID_C05_D01_S02_A01,Text.ID_C05_D01_S02_A02,Text.ID_C05_D01_S02_A03 };
        	case Text.ID_C05_D01_S02_A01:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C05_D01_S02_A02:
			return new Text[1]{ Text.ID_C05_D01_S02_L01 };
        	case Text.ID_C05_D01_S02_A03:
			return new Text[1]{ Text.ID_C05_D01_S02_L02 };
        	case Text.ID_C05_D01_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C05_D01_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		// Talk with Private Mortimer & End Dialogue
		case Text.ID_C05_D02_S01:
			return new Text[3]{ Text.ID_C05_D02_S01_A01,Text.ID_C05_D02_S01_A02,Text.ID_C05_D02_S01_A03 };
        	case Text.ID_C05_D02_S01_A01:
			return new Text[1]{ Text.ID_C05_D02_S01_L01 };
        	case Text.ID_C05_D02_S01_A02:
			return new Text[1]{ Text.ID_C05_D02_S01_L02 };
        	case Text.ID_C05_D02_S01_A03:
			return new Text[1]{ Text.ID_C05_D02_S02 };
        	case Text.ID_C05_D02_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C05_D02_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C05_D02_S02:
			return new Text[3]{ Text.ID_C05_D02_S02_A01,Text.ID_C05_D02_S02_A02,Text.ID_C05_D02_S02_A03 };
        	case Text.ID_C05_D02_S02_A01:
			return new Text[1]{ Text.ID_C05_D02_S02_L01 };
        	case Text.ID_C05_D02_S02_A02:
			return new Text[1]{ Text.ID_C05_D02_S03 };
        	case Text.ID_C05_D02_S02_A03:
			return new Text[1]{ Text.ID_C05_D02_S02_L02 };
        	case Text.ID_C05_D02_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C05_D02_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
        	case Text.ID_C05_D02_S03:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C05_D02_S04:
			return new Text[3]{ Text.ID_C05_D02_S04_A01,Text.ID_C05_D02_S04_A02,Text.ID_C05_D02_S04_A03 };
        	case Text.ID_C05_D02_S04_A01:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C05_D02_S04_A02:
			return new Text[1]{ Text.ID_C05_D02_S04_L01 };
        	case Text.ID_C05_D02_S04_A03:
			return new Text[1]{ Text.ID_C05_D02_S04_L02 };
        	case Text.ID_C05_D02_S04_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C05_D02_S04_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		// Tunnel Interrogatory
		case Text.ID_C06_N01_S01:
			return new Text[3]{ Text.ID_C06_N01_S01_A01,Text.ID_C06_N01_S01_A02,Text.ID_C06_N01_S01_A03 };
        	case Text.ID_C06_N01_S01_A01:
			return new Text[1]{ Text.ID_C06_N01_S01_L01 };
        	case Text.ID_C06_N01_S01_A02:
			return new Text[1]{ Text.ID_C06_N01_S02 };
        	case Text.ID_C06_N01_S01_A03:
			return new Text[1]{ Text.ID_C06_N01_S01_L02 };
        	case Text.ID_C06_N01_S01_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C06_N01_S01_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C06_N01_S02:
			return new Text[3]{ Text.ID_C06_N01_S02_A01,Text.ID_C06_N01_S02_A02,Text.ID_C06_N01_S02_A03 };
        	case Text.ID_C06_N01_S02_A01:
			return new Text[1]{ Text.ID_C06_N01_S02_L01 };
        	case Text.ID_C06_N01_S02_A02:
			return new Text[1]{ Text.ID_C06_N01_S02_L02 };
        	case Text.ID_C06_N01_S02_A03:
			return new Text[1]{ Text.ID_C06_N01_S03 };
        	case Text.ID_C06_N01_S02_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C06_N01_S02_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C06_N01_S03:
			return new Text[3]{ Text.ID_C06_N01_S03_A01,Text.ID_C06_N01_S03_A02,Text.ID_C06_N01_S03_A03 };
        	case Text.ID_C06_N01_S03_A01:
			return new Text[1]{ Text.ID_C06_N01_S04 };
        	case Text.ID_C06_N01_S03_A02:
			return new Text[1]{ Text.ID_C06_N01_S03_L01 };
        	case Text.ID_C06_N01_S03_A03:
			return new Text[1]{ Text.ID_C06_N01_S03_L02 };
        	case Text.ID_C06_N01_S03_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C06_N01_S03_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
		case Text.ID_C06_N01_S04:
			return new Text[3]{ Text.ID_C06_N01_S04_A01,Text.ID_C06_N01_S04_A02,Text.ID_C06_N01_S04_A03 };
        	case Text.ID_C06_N01_S04_A01:
			return new Text[1]{ Text.ID_C06_N01_S04_L01 };
        	case Text.ID_C06_N01_S04_A02:
			return new Text[1]{ Text.ID_C06_N01_S04_L02 };
        	case Text.ID_C06_N01_S04_A03:
			return new Text[1]{ Text.ID_VICTORY };
        	case Text.ID_C06_N01_S04_L01: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	        case Text.ID_C06_N01_S04_L02: // Loose
			return new Text[1]{ Text.ID_GAME_OVER };
	}
	// Null is the end marker tested by OnGUI's look-ahead and by SetQ's checks on a.
	return null;
    }
    #region I18n
    /// <summary>
    /// Loads the strings for the current language once. It returns early while namStr is filled and
    /// the language still matches lang, so a change of Globals.language takes effect at the next
    /// Show or Awake.
    /// </summary>
    private static void Init() {
        if (namStr != null && Globals.language == lang) {
            return;
        }
        // The file name is built from the language value's name, and fields are split on tabs.
        var reader = new TextReader("Text/nego_" + Globals.language, "\t", true);
        // Indices 1 to 223 run from ID_C01_N01_S01 through ID_C06_N01_S04_L02. NONE stays null,
        // and ID_GAME_OVER and ID_VICTORY, at 224 and 225, fall outside the array.
        namStr = new string[224];
        for (int i = 1; i < 224; i++) {
            // Concatenating with String.Empty turns the value into its member name, for example
            // "ID_C01_N01_S01", which is the lookup key.
            namStr[i] = reader.Get(String.Empty + (Text)i);
        }
        lang = Globals.language;
    }

    /// <summary>
    /// Indexes the cache by the enum's integer value. Init must have run first, and only ids 0 to
    /// 223 lie inside the array.
    /// </summary>
    public static string ToString(Text id) {
        return namStr[(int)id];
    }

    /// <summary>
    /// Language that namStr was loaded for; Init compares it with Globals.language to detect a
    /// change.
    /// </summary>
    private static Globals.Language lang;
    private static string[] namStr;

    #endregion
}
