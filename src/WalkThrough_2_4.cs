/*
 * Runs one room scene as a per-frame step machine. UpdateStep first sets the cursor from the
 * hovered layer, then advances `step`, while Active handles clicks and raises the flags
 * (`startNego`, `ansPwdStep`) that UpdateStep reads on later frames. Step 1 waits until the bull
 * symbol is recorded, either by examining the Taurus sign or after the negotiation outcome arms a
 * timer. Step 3 walks `ansPwdStep` from 1 to 4 to open the door, and step 4 waits for the
 * objective completed by clicking the opened door. The three fields and the negotiation result are
 * packed into a save string so that a reload resumes mid-sequence.
 */
using UnityEngine;

public class WalkThrough_2_4 : WalkThrough
{
    /// <summary>
    /// Set when the closed door is clicked in step 1; while no negotiation result exists,
    /// UpdateStep then shows the negotiation.
    /// </summary>
    private bool startNego = false;
    /// <summary>
    /// Password sub-stage used in step 3: 0 is idle, a door click sets 1, and each frame moves it
    /// on by one until 4 opens the door.
    /// </summary>
    private int ansPwdStep = 0;
    /// <summary>
    /// -1 means no negotiation outcome yet. Victory stores 0 and game over stores 120, which is
    /// consumed once as a timer length, and 999 marks it consumed.
    /// </summary>
    private int passwordTime = -1;

    private void Start()
    {
        // The flag is cleared before checking for saved properties, so it applies to this load
        // only; with saved data StartWithLoad restores state and the fresh setup below is skipped.
        if (Globals.profile.loadProgress)
        {
            Globals.profile.loadProgress = false;
            if (Globals.profile.roomProperty.Length > 0)
            {
                StartWithLoad();
                return;
            }
        }
        room.Show("CapricornSign", false);
        room.Show("AquariusSign", false);
        room.Show("PiscesSign", false);
        room.Show("AriesSign", false);
        room.Show("TaurusSign", false);
        room.Show("GeminiSign", false);
        room.Show("CancerSign", false);
        room.Show("LeoSign", false);
        room.Show("VirgoSign", false);
        room.Show("LibraSign", false);
        room.Show("ScorpioSign", false);
        room.Show("SagittariusSign", false);
        room.Show("Calendar", false);
        room.Show("ClosedDoor", false);
        room.Show("BgTomb", false);
        // Fresh entry resets the inventory to a single item and saves the travelogue so this room
        // is the restart point.
        inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
        inventory.allowCombine = true;
        inventory.allowSwitch = false;
        inventory.Clear();
        inventory.AddItem(Item.Ch2_MorganaPicture, true);
        travelogue.Save();
    }

    public override void UpdateStep()
    {
        RoomLoader.Layer mouseOver = room.MouseOver();
        if (mouseOver != null)
        {
            if (mouseOver.hotSpot)
            {
                CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
            }
            else if (mouseOver.name.Equals("ClosedDoor") || mouseOver.name.Equals("Calendar"))
                {
                    CursorManager.SetCursor(Globals.CURSOR_INTERACT);
                }
                else if (mouseOver.name.Equals("OpenedDoor"))
                    {
                        CursorManager.SetCursor(Globals.CURSOR_GOTO_RIGHT);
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
        switch (step)
        {
            case 0:
                Sound.StopBGM(null, false);
                Sound.StartBGM("babylone_ruins_int");
                // Both clickable areas are enabled here because their Active handlers disable them
                // on use.
                room.EnableArea("ClosedDoor");
                room.EnableArea("Calendar");
                ++step;
                break;
            case 1:
                // The bull symbol is checked before any other branch, so finding it by examining
                // Taurus ends step 1 whatever the negotiation state is. ClosedDoor is re-enabled
                // because the step-1 door click disabled it, and step 3 needs it clickable.
                if (travelogue.ContainsObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_BULL))
                {
                    room.EnableArea("ClosedDoor");
                    ++step;
                }
                else if (passwordTime >= 0)
                {
                    // Victory leaves 0 and starts no timer, while game over leaves 120 and starts
                    // a 120 timer. Setting 999 afterwards makes this branch a no-op on later
                    // frames, so the timer starts only once.
                    if (passwordTime > 0 && passwordTime < 999)
                    {
                        StartTimer(passwordTime);
                    }
                    passwordTime = 999;
                }
                else if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
                {
                    // Both outcomes add the same objective and differ only in the dialog and in
                    // the timer armed through `passwordTime`.
                    travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_07);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_23);
                    passwordTime = 0;
                }
                else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
                {
                    travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_07);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_22);
                    passwordTime = 120;
                }
                else if (startNego)
                {
                    NegociateDeduct.Show(NegociateDeduct.Text.ID_C02_N02_S01, Actor.Secondary.Ch2_ClosedDoor, Globals.player, null);
                }
                break;
            case 2:
                // Step 2 only passes one frame before the password stages begin.
                ++step;
                break;
            case 3:
                // The stages are tested from 4 down to 1, so each frame runs exactly one stage.
                // For example, a door click sets 1, the next frame shows dialog 20 and sets 2,
                // then the target is set and 3 is reached.
                if (ansPwdStep == 4)
                {
                    room.Hide("ClosedDoor", false);
                    room.Show("OpenedDoor", false);
                    Sound.StartSFX("woodOpened");
                    room.EnableArea("OpenedDoor");
                    ++step;
                }
                else if (ansPwdStep == 3)
                {
                    // At stage 3 `travelogue.result` decides the outcome: true stops the timer and
                    // moves to stage 4, false ends the game.
                    if (travelogue.result)
                    {
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_21);
                        StopTimer();
                        ++ansPwdStep;
                    }
                    else
                    {
                        GameOver();
                    }
                }
                else if (ansPwdStep == 2)
                {
                    travelogue.SetTarget(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_BULL);
                    ++ansPwdStep;
                }
                else if (ansPwdStep == 1)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_20);
                    ++ansPwdStep;
                }
                break;
            case 4:
                // Completion is done by clicking the opened door in Active, which also adds the
                // objective if neither negotiation outcome had added it.
                if (travelogue.IsCompletedObjective(2, Objective.ID_OBJECTIVE_CHAP02_07))
                {
                    ++step;
                }
                break;
            case 5:
                // Fading out takes one frame here, and the default case loads the next scene on
                // the following frame.
                room.FadeOut();
                SystHotSpot.Clear();
                ++step;
                break;
            default:
                Globals.nextScene = "PlayScene.room.2-5.meetingRoom";
                Application.LoadLevel("LoadScene");
                break;
        }
    }

    public override void Active(RoomLoader.Layer layer)
    {
        if (layer == null)
        {
            if (inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }
            // Clicking empty space drops any held item and hides the hotspot panel.
            SystHotSpot.Show(SystHotSpot.Type.NONE);
        }
        else if (layer.hotSpot)
        {
            if (inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }
            else
            {
                // The sign hotspots only become active after the calendar is clicked in step 1. An
                // unmatched hotspot name falls through with type NONE.
                SystHotSpot.Type type = SystHotSpot.Type.NONE;
                if (layer.name.Equals("CapricornSign"))
                {
                    type = SystHotSpot.Type.ID_HOTSPOT_CAPRICORNSIGN;
                }
                else if (layer.name.Equals("AquariusSign"))
                    {
                        type = SystHotSpot.Type.ID_HOTSPOT_AQUARIUSSIGN;
                    }
                    else if (layer.name.Equals("PiscesSign"))
                        {
                            type = SystHotSpot.Type.ID_HOTSPOT_PISCESSIGN;
                        }
                        else if (layer.name.Equals("AriesSign"))
                            {
                                type = SystHotSpot.Type.ID_HOTSPOT_ARIESSIGN;
                            }
                            else if (layer.name.Equals("TaurusSign"))
                                {
                                    type = SystHotSpot.Type.ID_HOTSPOT_TAURUSSIGN;
                                }
                                else if (layer.name.Equals("GeminiSign"))
                                    {
                                        type = SystHotSpot.Type.ID_HOTSPOT_GEMINISIGN;
                                    }
                                    else if (layer.name.Equals("CancerSign"))
                                        {
                                            type = SystHotSpot.Type.ID_HOTSPOT_CANCERSIGN;
                                        }
                                        else if (layer.name.Equals("LeoSign"))
                                            {
                                                type = SystHotSpot.Type.ID_HOTSPOT_LEOSIGN;
                                            }
                                            else if (layer.name.Equals("VirgoSign"))
                                                {
                                                    type = SystHotSpot.Type.ID_HOTSPOT_VIRGOSIGN;
                                                }
                                                else if (layer.name.Equals("LibraSign"))
                                                    {
                                                        type = SystHotSpot.Type.ID_HOTSPOT_LIBRASIGN;
                                                    }
                                                    else if (layer.name.Equals("ScorpioSign"))
                                                        {
                                                            type = SystHotSpot.Type.ID_HOTSPOT_SCORPIOSIGN;
                                                        }
                                                        else if (layer.name.Equals("SagittariusSign"))
                                                            {
                                                                type = SystHotSpot.Type.ID_HOTSPOT_SAGITTARIUSSIGN;
                                                            }
                SystHotSpot.Show(type, layer.rect);
                // Examining Taurus is the only shown way to record the bull symbol, and the check
                // stops the "travelogue updated" notice from repeating on later clicks.
                if (type == SystHotSpot.Type.ID_HOTSPOT_TAURUSSIGN 
                        && !travelogue.ContainsObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_BULL))
                {
                    travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_BULL);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                }
            }
        }
        else
        {
            // `end` stays true when no step handled the click. Only then is a held item released;
            // handled clicks already required an empty hand.
            bool end = true;
            switch (step)
            {
                case 1:
                    if (layer.name.Equals("ClosedDoor") && inventory.IsNotPick())
                    {
                        room.DisableArea("ClosedDoor");
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_19);
                        // Only the flag is set here, and UpdateStep opens the negotiation on a
                        // later frame.
                        startNego = true;
                        end = false;
                    }
                    else if (layer.name.Equals("Calendar") && inventory.IsNotPick())
                    {
                        room.DisableArea("Calendar");
                        travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_BABYLONASTROCALENDAR);
                        // The calendar click also records the calendar symbol, changes the
                        // disguise symbol, and unlocks all twelve sign hotspots.
                        travelogue.UpdateObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE_02);
                        SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                        room.EnableHotSpot("CapricornSign");
                        room.EnableHotSpot("AquariusSign");
                        room.EnableHotSpot("PiscesSign");
                        room.EnableHotSpot("AriesSign");
                        room.EnableHotSpot("TaurusSign");
                        room.EnableHotSpot("GeminiSign");
                        room.EnableHotSpot("CancerSign");
                        room.EnableHotSpot("LeoSign");
                        room.EnableHotSpot("VirgoSign");
                        room.EnableHotSpot("LibraSign");
                        room.EnableHotSpot("ScorpioSign");
                        room.EnableHotSpot("SagittariusSign");
                        end = false;
                    }
                    break;
                case 3:
                    if (layer.name.Equals("ClosedDoor") && inventory.IsNotPick())
                    {
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_19);
                        // Starts the password stages that UpdateStep step 3 runs.
                        ansPwdStep = 1;
                        end = false; 
                    }
                    break;
                case 4:
                    if (layer.name.Equals("OpenedDoor") && inventory.IsNotPick())
                    {
                        room.DisableArea("OpenedDoor");
                        // The guard covers the case where no negotiation outcome added the
                        // objective, because the bull was found before any negotiation.
                        if (!travelogue.ContainsObjective(2, Objective.ID_OBJECTIVE_CHAP02_07))
                        {
                            travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_07);
                        }
                        travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_07);
                        end = false;
                    }
                    break;
            }
            if (end && inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }

            SystHotSpot.Show(SystHotSpot.Type.NONE);
        }
    }

    protected override bool IsBusy()
    {
        // Always reports not busy.
        return false;
    }

    protected override RoomName.Room GetCurrentRoom()
    {
        // The room reported is Tomb in every step.
        return RoomName.Room.Tomb;
    }
    
    protected override string GetSaveString()
    {
        // The layout is fixed: char 0 is `startNego`, char 1 is `ansPwdStep` (0 to 4, one digit),
        // char 2 is the result code, and the rest is `passwordTime` in decimal. For example, no
        // negotiation, stage 0, victory and a consumed timer gives "0" + "0" + "1" + "999" =
        // "001999".
        string save = string.Empty;
        save += startNego ? "1" : "0";
        save += ansPwdStep;
        // Any result other than NONE or VICTORY is written as "2" and reads back as ID_GAME_OVER.
        save += (NegociateDeduct.result == NegociateDeduct.Text.NONE) ? "0" :
                   (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY) ? "1" :
                   "2";
        save += passwordTime;
        return save;
    }

    protected override void SetSaveString(string save)
    {
        startNego = save[0] != '0';
        // Decodes the digit by subtracting '0', so the value is correct only while `ansPwdStep`
        // stays a single digit.
        ansPwdStep = save[1] - '0';
        NegociateDeduct.result = (save[2] == '0') ? NegociateDeduct.Text.NONE :
                                    (save[2] == '1') ? NegociateDeduct.Text.ID_VICTORY :
                                    NegociateDeduct.Text.ID_GAME_OVER;
        // The tail can be "-1", "0", "120" or "999", so it is parsed as a whole rather than by
        // position.
        passwordTime = int.Parse(save.Substring(3));
        queueBGM = new string[] {"babylone_ruins_int"};
    }

    protected override bool IsSaveable()
    {
        // Saving is refused whenever `remainTime` holds any value other than -1.
        return remainTime == -1;
    }
}
