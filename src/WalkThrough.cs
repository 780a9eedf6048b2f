/*
 * Abstract base for a scene's game logic. Subclasses supply step updates, busy state, the current
 * room, save data and the Active handler that RoomLoader calls on clicks. Each frame, once the
 * room is idle and no narration shows, Update starts queued music, restores a saved timer and
 * writes an autosave into Globals.profile. It then handles pause and exit, runs the countdown,
 * animates the out-of-time popup, and calls UpdateStep only when no overlay or busy state blocks
 * it. OnGUI draws the sliding timer bar and the retry-or-quit popup. A remainTime of 0 makes
 * isBusy true, which is what lets the popup appear.
 */
using System;

using UnityEngine;

public abstract class WalkThrough : MonoBehaviour
{
    // Common object
    public RoomLoader room;

    // Step
    public int step;

    // Inventory
    public GameInventory inventory;
    public GameTravelogue travelogue;

    // Timer
    public Texture timeBorder;
    public Texture timeLife;
    public Texture timeBG;
    public Texture popupDark;
    public Texture popupBoard;
    public GUISkin subSkin;

    /// <summary>
    /// Whether the timer counts down; StopTimer clears it while the bar slides away.
    /// </summary>
    private bool timerShow;
    /// <summary>
    /// Slide position of the timer bar, from -1 (46 px above the screen) to 0 (in place).
    /// </summary>
    private float timerVisi;
    /// <summary>
    /// Full length of the running timer; 0 means no bar is drawn.
    /// </summary>
    private float MAXI_TIME;
    /// <summary>
    /// Seconds left: -1 with no timer, and 0 once time has run out, which makes isBusy true and
    /// shows the end popup.
    /// </summary>
    protected float remainTime;
    private float SAVE_MAXI_TIME;

    /// <summary>
    /// Opacity of the out-of-time popup, from 0 to 1.
    /// </summary>
    private float endPopup;
    private bool playAgain;

    /// <summary>
    /// The sign picks the popup question: 1 shows the retry question, -1 the quit question, and
    /// values in between are the cross-fade.
    /// </summary>
    private float confirmAlpha;
    private bool confirmQuit;
    private bool fadeOut;
    /// <summary>
    /// Opacity of the final fade to black after a popup choice; when it reaches 1 the next scene
    /// loads.
    /// </summary>
    private float fadeAlpha;
    private float delayTime;

    // Sound
    private TextReader reader;
    /// <summary>
    /// Music that StartTimer stopped, restored when the timer stops or runs out.
    /// </summary>
    private string[] lastBGM;
    /// <summary>
    /// Music a subclass sets, started once the room is idle and no narration shows.
    /// </summary>
    protected string[] queueBGM;

    void Awake()
    {
        // The inventory and travelogue belong to the profile, so they carry over between scenes.
        inventory = Globals.profile.inventory;
        travelogue = Globals.profile.travelogue;

        inventory.Awake();
        travelogue.Awake();

        // Localised popup strings, read from a tab-separated table chosen by Globals.language.
        reader = new TextReader("Text/mini_" + Globals.language, "\t", true);

        timerShow = false;
        timerVisi = -1;
        MAXI_TIME = 0.0f;
        remainTime = -1;
        endPopup = 0;
        playAgain = false;
        fadeOut = false;
        fadeAlpha = 0;
        delayTime = 0;
    }

    // Update
    private string lastTooltip = string.Empty;
    void Update()
    {
        // Music, timer restore and autosave all wait until the room's fades end and narration
        // closes.
        if (!room.isBusy && !Narration.isVisible)
        {
            // delay BGM
            if (queueBGM != null)
            {
                Sound.StopBGM();
                foreach (string bgm in queueBGM)
                {
                    Sound.StartBGM(bgm);
                }
                queueBGM = null;
            }

            // Save
            if (saveRemainTime >= 0)
            {
                // A loaded save had a running timer. StartTimer restarts it with the saved length,
                // which also swaps the music, and remainTime is then set back to the saved value.
                StartTimer(SAVE_MAXI_TIME);
                remainTime = saveRemainTime;
                saveRemainTime = -1;
            }

            // An autosave happens only when the travelogue asks for one and the subclass allows
            // it; scene, room, room layers, step, subclass state and timer all go into the
            // profile.
            if (travelogue.needToSave && IsSaveable())
            {
                travelogue.needToSave = false;

                Globals.profile.sceneName = Load.GetSceneName();
                Globals.profile.roomName = GetCurrentRoom();
                Globals.profile.roomProperty = room.GetSaveString();
                Globals.profile.saveStep = step;
                Globals.profile.saveProperty = GetSaveString();
                Globals.profile.saveMaximumTime = MAXI_TIME;
                // -1 marks that no timer was running, which matches the check in StartWithLoad.
                Globals.profile.saveRemainTime = timerShow ? remainTime : -1;

                Globals.profile.SaveGame();
                Debug.Log("save...");
            }
        }

        // While paused, nothing below runs, so the timer and step logic freeze.
        if (PauseGame.isVisible)
        {
            CursorManager.SetCursor(Globals.CURSOR_ARROW);
            return;
        }
        // Releases any held item before leaving for the menu.
        if (PauseGame.exit)
        {
            if (inventory.IsPickUp()) { inventory.ReleasePick(false); }
            CursorManager.SetCursor(Globals.CURSOR_ARROW);
            CursorManager.Attach(null);
            Application.LoadLevel("MenuScene");
            return;
        }

        if (delayTime > 0)
        {
            delayTime -= Time.deltaTime;
            if (delayTime < 0) { delayTime = 0; }
        }
		
        // The bar first slides in at 4 per second, taking a quarter second, and the countdown
        // starts only once it is in place.
        if (timerShow)
        {
            if (timerVisi < 0)
            {
                timerVisi += Time.deltaTime * 4;
                if (timerVisi > 0) { timerVisi = 0; }
            }
            else if (remainTime > 0)
            {
                remainTime -= Time.deltaTime;
                if (remainTime <= 0)
                {
                    // Out of time: remainTime 0 makes isBusy true, so later frames take the busy
                    // branch below, which shows the end popup.
                    remainTime = 0;

                    DialogTuto.Hide();
                    PauseGame.SetEnable(false);
                    if (travelogue.isVisible) { travelogue.Hide(); }

                    // Resume BGM
                    if (lastBGM != null)
                    {
                        foreach (string bgm in lastBGM)
                        {
                            Debug.Log("WalkThrough: resume " + bgm);
                        }
                        Sound.StopBGM("B&M_crisis_event");
                        foreach (string bgm in lastBGM)
                        {
                            Sound.StartBGM(bgm);
                        }
                        lastBGM = null;
                    }

                    Sound.StartSFX("game_over");
                    // The profile is reset, and a profile with an empty name also calls
                    // DebugCheat.Load with the current chapter and scene id.
                    Globals.profile.Reset(true);
                    if (Globals.profile.name == string.Empty)
                    {                        
                        DebugCheat.Load(Globals.chapter, Globals.sceneID);
                    }
                }
            }
        }
        else if (timerVisi > -1)
        {
            // After StopTimer the bar slides out; once it is hidden, MAXI_TIME and remainTime
            // reset, so OnGUI stops drawing it and isTimer stays false.
            timerVisi -= Time.deltaTime * 4;
            if (timerVisi <= -1)
            {
                timerVisi = -1;
                MAXI_TIME = 0;
                remainTime = -1;
            }
        }

        if (confirmQuit)
        {
            if (confirmAlpha > -1)
            {
                // confirmAlpha glides toward -1 or 1 at 4 per second and clamps there, so the
                // exact values the popup buttons check for are reached.
                confirmAlpha -= Time.deltaTime * 4;
                if (confirmAlpha < -1)
                {
                    confirmAlpha = -1;
                }
            }
        }
        else
        {
            if (confirmAlpha < 1)
            {
                confirmAlpha += Time.deltaTime * 4;
                if (confirmAlpha > 1)
                {
                    confirmAlpha = 1;
                }
            }
        }
		
        if (inventory.IsPickUp())
        {
            SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
        }

        inventory.isGameBusy = (isBusy || room.isBusy);

        // When any overlay or busy state is active, step logic is skipped, any held item is
        // dropped and the arrow cursor is shown.
        if (DialogTuto.isVisible || Narration.isVisible || NegociateDeduct.isVisible || travelogue.isVisible || inventory.isBusy || room.isBusy || isBusy)
        {
            // The end popup only animates here, which works because remainTime 0 already makes
            // isBusy true.
            if (remainTime == 0)
            {
                if (endPopup < 1.0f)
                {
                    endPopup += Time.deltaTime * 4;
                    if (endPopup > 1.0f) { endPopup = 1.0f; }
                }

                if (fadeOut && fadeAlpha < 1)
                {
                    // The fade moves at 2 per second; at 1, pause is re-enabled and LoadScene
                    // loads to retry or MenuScene to quit.
                    fadeAlpha += Time.deltaTime * 2;
                    if (fadeAlpha >= 1)
                    {
                        fadeAlpha = 1;
                        fadeOut = false;
                        PauseGame.SetEnable(true);
                        if (playAgain)
                        {
                            Application.LoadLevel("LoadScene");
                        }
                        else
                        {
                            Application.LoadLevel("MenuScene");
                        }
                    }
                }
            }
            if (inventory.IsPickUp()) { inventory.ReleasePick(false); }
            CursorManager.SetCursor(Globals.CURSOR_ARROW);
            return;
        }

        // Subclass logic runs only when nothing above has made the scene busy.
        UpdateStep();

        // Checked again after UpdateStep, which may have opened an overlay; a fully dark room also
        // forces the arrow cursor.
        if (DialogTuto.isVisible || Narration.isVisible || NegociateDeduct.isVisible || travelogue.isVisible || inventory.isBusy || room.isBusy || !room.isVisible || isBusy)
        {
            CursorManager.SetCursor(Globals.CURSOR_ARROW);
        }
    }

    // GUI draw
    void OnGUI()
    {
        GUI.depth = Globals.LAYER_POPUP;
        if (MAXI_TIME != 0)
        {
            // At timerVisi -1 this moves the whole bar up by 46 px, off the top of the screen.
            float p = 46 * timerVisi;

            Rect rTime = new Rect(11, 10 + p, 1002, 17);
            GUI.DrawTexture(rTime, timeBG);

            // The life bar shrinks with the time left: with 60 s total and 15 s left, it is 1002 ×
            // 0.25 = 250.5 px wide.
            rTime.width *= (remainTime / MAXI_TIME);
            GUI.DrawTexture(rTime, timeLife);

            rTime = new Rect(0, 0 + p, Globals.GAME_WIDTH, 46);
            GUI.DrawTexture(rTime, timeBorder);
        }

        inventory.OnPopUp();
        travelogue.OnPopUp();

        // The backdrop rises to half opacity while the board rises to full opacity.
        if (endPopup > 0)
        {
            // BG
            GUI.color = new Color(1, 1, 1, endPopup / 2);
            GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), popupDark);

            // Popup
            GUI.color = new Color(1, 1, 1, endPopup);
            GUI.DrawTexture(new Rect(204, 238, 616, 293), popupBoard);

            // Text
            string info = reader.Get("TRY_AGAIN");
            string qInfo = reader.Get("QUIT_ASK");
            string yes = reader.Get("YES");
            string no = reader.Get("NO");

            // On the retry question, Yes retries and No switches to the quit question; on the quit
            // question, Yes quits and No switches back.
            if (confirmAlpha > 0)
            {
                GUI.color = new Color(1, 1, 1, confirmAlpha * endPopup);
                GUI.Box(new Rect(230, 264, 564, 132), info, subSkin.window);

                if (GUI.Button(new Rect(303, 422, 159, 77), new GUIContent(yes,"Yes"), subSkin.GetStyle("Stone3")))
                {
                    // The click is ignored until the popup has fully appeared, no fade has begun
                    // and the cross-fade has finished, so a choice is not taken mid-transition or
                    // twice.
                    if (endPopup == 1 && fadeAlpha == 0 && confirmAlpha == 1)
                    {
                        playAgain = true;
                        fadeOut = true;
                        Sound.StartSFX("interface_validation");
                    }
                }
                if (GUI.Button(new Rect(562, 422, 159, 77), new GUIContent(no,"No"), subSkin.GetStyle("Stone3")))
                {
                    if (endPopup == 1 && fadeAlpha == 0 && confirmAlpha == 1)
                    {
                        confirmQuit = true;
                        Sound.StartSFX("interface_validation");
                    }
                }
            }
            else
            {
                GUI.color = new Color(1, 1, 1, -confirmAlpha * endPopup);
                GUI.Box(new Rect(230, 264, 564, 132), qInfo, subSkin.window);

                if (GUI.Button(new Rect(303, 422, 159, 77), new GUIContent(yes, "Yes"), subSkin.GetStyle("Stone3")))
                {
                    if (endPopup == 1 && fadeAlpha == 0 && confirmAlpha == -1)
                    {
                        playAgain = false;
                        fadeOut = true;
                        Sound.StartSFX("interface_validation");
                    }
                }
                if (GUI.Button(new Rect(562, 422, 159, 77), new GUIContent(no, "No"), subSkin.GetStyle("Stone3")))
                {
                    if (endPopup == 1 && fadeAlpha == 0 && confirmAlpha == -1)
                    {
                        confirmQuit = false;
                        Sound.StartSFX("interface_validation");
                    }
                }
            }

            // Fade
            if (fadeAlpha > 0)
            {
                // Drawn over the popup so the screen goes fully dark before the scene change.
                GUI.color = new Color(1, 1, 1, fadeAlpha);
                GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), popupDark);
            }

            GUI.color = new Color(1, 1, 1, 1);
        }

        // Tooltip
        if (Event.current.type == EventType.Repaint && lastTooltip != GUI.tooltip)
        {
            // The Yes and No buttons carry tooltips, so moving onto one of them plays the
            // mouseover sound once per change.
            lastTooltip = GUI.tooltip;
            if (lastTooltip != string.Empty)
            {
                Sound.StartSFX("interface_mouseover");
            }
        }
    }

    /*
     * Timer
     */

    public void StartTimer(float sec)
    {
        // Starts a countdown of sec seconds with the bar hidden so that it slides in, and resets
        // the popup to the retry question. It also stops the current music, keeping that list in
        // lastBGM, and starts the timer track.
        remainTime = sec;
        MAXI_TIME = sec;
        timerShow = true;
        timerVisi = -1;
        confirmAlpha = 1;
        confirmQuit = false;

        // Background music
        lastBGM = Sound.GetCurrentBGM();
        foreach (string bgm in lastBGM)
        {
            Sound.StopBGM(bgm, true);
        }

        Sound.StartBGM("B&M_crisis_event");
    }

    public void StopTimer()
    {
        // Does nothing when no timer exists. Otherwise the bar slides out from its shown position
        // and the music saved in lastBGM resumes.
        if (MAXI_TIME == 0) { return; }

        timerShow = false;
        timerVisi = 0;

        // Resume background music
        Sound.StopBGM("B&M_crisis_event");
        foreach (string bgm in lastBGM)
        {
            Sound.StartBGM(bgm);
        }
        lastBGM = null;
    }

    public bool isTimer
    {
        get
        {
            // True only while time is left; false both with no timer (-1) and after running out
            // (0).
            return remainTime > 0;
        }
    }

    public void GameOver()
    {
        // Ends the game at once as if time had run out: remainTime 0 brings up the end popup
        // through isBusy, while MAXI_TIME 0 keeps the timer bar from drawing.
        remainTime = 0;
        MAXI_TIME = 0;
        confirmAlpha = 1;
        confirmQuit = false;

        // Resume background music
        if (lastBGM != null)
        {
            foreach (string bgm in lastBGM)
            {
                Debug.Log("WalkThrough: resume " + bgm);
            }
            Sound.StopBGM("B&M_crisis_event");
            foreach (string bgm in lastBGM)
            {
                Sound.StartBGM(bgm);
            }
            lastBGM = null;
        }

        Sound.StartSFX("game_over");
        Globals.profile.Reset(true);
        if (Globals.profile.name == string.Empty)
        {
            DebugCheat.Load(Globals.chapter, Globals.sceneID);
        }
    }
    
    /*
     * Busy/Delay
     */

    public void Delay(float sec)
    {
        // Makes isBusy true, and so pauses UpdateStep, until Update has counted sec down to 0.
        delayTime = sec;
    }
    
    public bool isBusy
    {
        get
        {
            // remainTime 0 means time has run out; -1, meaning no timer, does not count as busy.
            return (remainTime == 0 || delayTime > 0 || IsBusy());
        }
    }

    // Load
    protected abstract bool IsBusy();
    public abstract void UpdateStep();
    protected abstract RoomName.Room GetCurrentRoom();
    protected abstract string GetSaveString();
    protected abstract void SetSaveString(string save);

    /// <summary>
    /// A subclass calls this to resume from the profile. Step, room layers and subclass state are
    /// restored in that order. A running timer is handed to Update through saveRemainTime and
    /// restarts once the room is idle.
    /// </summary>
    protected void StartWithLoad()
    {
        Globals.profile.loadProgress = false;

        step = Globals.profile.saveStep;
        room.SetSaveString(Globals.profile.roomProperty);
        SetSaveString(Globals.profile.saveProperty);

        if (Globals.profile.saveRemainTime >= 0)
        {
            SAVE_MAXI_TIME = Globals.profile.saveMaximumTime;
            saveRemainTime = Globals.profile.saveRemainTime;
        }
    }

    // Save
    public abstract void Active(RoomLoader.Layer layer);

    /// <summary>
    /// -1 when no saved timer is waiting to be restored.
    /// </summary>
    private float saveRemainTime = -1;
    /// <summary>
    /// Subclasses can override this to block autosave; the request stays pending, because
    /// needToSave is cleared only when a save actually happens.
    /// </summary>
    protected virtual bool IsSaveable()
    {
        return true;
    }
}
