/*
 * Runs one scene as a step machine. Start either restores saved progress or shows the airfield
 * layers, clears the inventory and records an objective and a place; after that, UpdateStep is
 * called repeatedly and moves the inherited step counter forward. On each call, UpdateStep sets
 * the cursor from the layer under the mouse and then runs the current step. Active handles clicks,
 * and for the current step it hides, shows or disables layers and adds or removes items. Most
 * steps wait for a change that Active makes to room layers or the inventory, so the two methods
 * cooperate through that shared state. The sub-counters startStep, willExit and fightStep order
 * cutscenes that span several calls, and they are what GetSaveString writes.
 */
using UnityEngine;

public class WalkThrough_5_2 : WalkThrough
{
    /// <summary>
    /// Sub-counter for step 1. At 0 it shows the opening dialog and moves to 1; at 1 it adds the
    /// second objective and advances step.
    /// </summary>
    int startStep;
    /// <summary>
    /// Sub-counter for step 2's exit cutscene. It stays 0 until a click disables Mulino's area,
    /// then runs through stages 1 to 5, one stage per UpdateStep call.
    /// </summary>
    int willExit;
    /// <summary>
    /// Sub-counter for step 3's fight cutscene, running from 0 to 8. It starts once the room is
    /// visible and ends by giving the truncheon and switching the player.
    /// </summary>
    int fightStep;
    void Start()
    {
        // On a load, the flag is cleared first so it is consumed only once. Progress is restored
        // only when there is saved room data; otherwise the scene starts fresh below.
        if (Globals.profile.loadProgress)
        {
            Globals.profile.loadProgress = false;
            if (Globals.profile.roomProperty.Length > 0)
            {
                StartWithLoad();
                return;
            }
        }
        // On a fresh start, show the airfield layers that steps 0 to 8 work with.
        room.Show("TinCan", false);
        room.Show("Calque", false);
        room.Show("Archeologist", false);
        room.Show("Mechanic", false);
        room.Show("Caisses", false);
        room.Show("Morgana", false);
        room.Show("Mulino", false);
        room.Show("Plane01", false);
        room.Show("Plane02", false);
        room.Show("Plane", false);
        room.Show("Bg", false);
        inventory.SetCurrentPlayer(Globals.player);
        inventory.allowCombine = true;
        inventory.allowSwitch = true;
        // The inventory is emptied on every fresh start, so it begins this scene with nothing
        // held.
        inventory.Clear();
        travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_05);
        travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_SECRETAIRFIELD);
        travelogue.Save();
    }
    public override void UpdateStep()
    {
        // Cursor feedback runs before the step logic on every call and depends only on the layer
        // under the mouse. Hot spots get examine, or speak for Morgana; the named interactive
        // layers get interact, speak or pick; anything else gets the arrow.
        RoomLoader.Layer mover = room.MouseOver();
        if (mover != null)
        {
            if (mover.hotSpot)
            {
                if (mover.name.Equals("Morgana")) CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
                else CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
            }
            else if (mover.name.Equals("Plane01") || mover.name.Equals("Plane02") || mover.name.Equals("Mechanic") || mover.name.Equals("MechanicTurned") || mover.name.Equals("MechanicDown")) CursorManager.SetCursor(Globals.CURSOR_INTERACT);
            else if (mover.name.Equals("Mulino")) CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
            else if (mover.name.Equals("TinCan")) CursorManager.SetCursor(Globals.CURSOR_PICK);
            else CursorManager.SetCursor(Globals.CURSOR_ARROW);
        }
        else CursorManager.SetCursor(Globals.CURSOR_ARROW);

        // Each case either acts once and advances step, or polls a condition and returns without
        // advancing. Where a sub-counter is used, only one of its stages runs per call, so fades,
        // narrations and dialogs fall on separate calls.
        switch (step)
        {
            case 0:
                Sound.StopBGM();
                Sound.StartBGM("rainsuit");
                room.EnableArea("Mulino");
                room.EnableHotSpot("Morgana");
                step++;
                break;
            case 1:
                // The first call shows the dialog and sets startStep to 1. The next call adds the
                // objective and advances, so the dialog always comes before the objective notice.
                if (startStep == 1)
                {
                    travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_06);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
                    step++;
                }
                else
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_13);
                    startStep++;
                }
                break;
            case 2:
                // Stages are tested from the highest down, so each call runs exactly one stage.
                // With willExit at 0, the step waits for the click in Active that disables
                // Mulino's area.
                if (willExit == 5)
                {
                    room.Hide("TinCan", false);
                    room.Hide("Calque", false);
                    room.Hide("Archeologist", false);
                    room.Hide("Mechanic", false);
                    room.Hide("Caisses", false);
                    room.Hide("MulinOrgana", false);
                    room.Hide("Plane01", false);
                    room.Hide("Plane02", false);
                    room.Hide("Plane", false);
                    room.Hide("Bg", false);
                    room.Show("MulinOrganaMeeting", false);
                    room.Show("MeetingRoom", false);
                    room.FadeIn();
                    Sound.StopBGM();
                    // Both tracks are started one after the other, and SetSaveString queues the
                    // same pair whenever the meeting room is visible.
                    Sound.StartBGM("babylone_ruins_int");
                    Sound.StartBGM("vent_simple");
                    travelogue.Save();
                    step++;
                }
                else if (willExit == 4)
                {
                    Narration.Show(Narration.Text.ID_CHAP5_KIDNAPPING);
                    willExit++;
                }
                else if (willExit == 3)
                {
                    // Fade out
                    room.FadeOut();
                    SystHotSpot.Clear();
                    willExit++;
                }
                else if (willExit == 2)
                {
                    room.Hide("MulinOrgana", true);
                    travelogue.UpdateCharacter(Character.ID_CHARACTER_MULINO, Character.ID_CHARACTER_MULINO2);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                    willExit++;
                }
                else if (willExit == 1)
                {
                    Delay(0.5f); // Wait Animation
                    willExit++;
                }
                else if (!room.Get("Mulino").area)
                {
                    // This is reached once Active has disabled Mulino's area. The two separate
                    // figures are swapped for the combined MulinOrgana layer, and the cutscene
                    // begins at stage 1.
                    room.Hide("Mulino", true);
                    room.Hide("Morgana", true);
                    room.Show("MulinOrgana", true);
                    willExit = 1;
                }
                break;
            case 3:
                // As in step 2, stages are tested from 8 downward so that one runs per call. Stage
                // 0 waits for room.isVisible before showing the first dialog.
                if (fightStep == 8)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_31);
                    room.EnableArea("TinCan");
                    // The scene's inventory is switched to Francis Blake with switching turned
                    // off, so the remaining steps stay on that character.
                    inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
                    inventory.allowSwitch = false; // not allow switch
                    step++;
                }
                else if (fightStep == 7)
                {
                    // This truncheon is what Active checks for in steps 5 and 6 when the mechanic
                    // is clicked.
                    inventory.AddItem(Item.Ch5_Truncheon, false);
                    fightStep++;                    
                }
                else if (fightStep == 6)
                {
                    // Show normal
                    room.Hide("MulinoDown", false);
                    room.Hide("MorganaMeeting", false);
                    room.Hide("MeetingRoom", false);
                    // Restore the airfield layers that Start showed, except Archeologist, Morgana
                    // and Mulino, which are not shown again here.
                    room.Show("TinCan", false);
                    room.Show("Calque", false);
                    room.Show("Mechanic", false);
                    room.Show("Caisses", false);
                    room.Show("Plane01", false);
                    room.Show("Plane02", false);
                    room.Show("Plane", false);
                    room.Show("Bg", false);
                    room.FadeIn();
                    Sound.StopBGM();
                    Sound.StartBGM("rainsuit");
                    // Save once back on the airfield. GetCurrentRoom and SetSaveString both decide
                    // by whether MeetingRoom is visible, and it was hidden just above.
                    travelogue.Save();
                    fightStep++;
                }
                else if (fightStep == 5)
                {
                    // Fade out
                    room.FadeOut();
                    fightStep++;
                }
                else if (fightStep == 4)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_33);
                    fightStep++;
                }
                else if (fightStep == 3)
                {
                    room.Hide("MulinOrganaMeeting", false);
                    room.Show("MulinoDown", false);
                    room.Show("MorganaMeeting", false);
                    room.FadeIn();
                    fightStep++;
                }
                else if (fightStep == 2)
                {
                    Narration.Show(Narration.Text.ID_CHAP5_MORGANAFIGHTS);
                    fightStep++;
                }
                else if (fightStep == 1)
                {
                    room.FadeOut();                    
                    SystHotSpot.Clear();
                    fightStep++;
                }
                else if (room.isVisible)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_30);
                    fightStep++;
                }
                break;
            case 4:
                // Waits for the tin can that Active adds when TinCan is clicked during this step.
                // Then the planes and the mechanic become clickable for step 5.
                if (inventory.ContainsItem(Item.Ch5_TinCan))
                {
                    room.EnableArea("Plane01");
                    room.EnableArea("Plane02");
                    room.EnableArea("Mechanic");
                    step++;
                }
                break;
            case 5:
                // Advances once Active has shown MechanicTurned after the tin can is used on a
                // plane.
                if (room.Get("MechanicTurned").visible)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_16);
                    room.EnableArea("MechanicTurned");
                    step++;
                }
                break;
            case 6:
                // Advances once Active has shown MechanicDown after the truncheon is used on
                // MechanicTurned, and completes the sixth objective.
                if (room.Get("MechanicDown").visible)
                {
                    travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_06);
                    room.EnableArea("MechanicDown");
                    step++;
                }
                break;
            case 7:
                // Active disables MechanicDown's area on an empty-handed click. That is the signal
                // here to hand over the engineer's clothing and re-enable the planes.
                if (!room.Get("MechanicDown").area)
                {
                    inventory.AddItem(Item.Ch5_EngineersClothing, false);
                    room.Hide("MechanicDown", true);
                    room.EnableArea("Plane01");
                    room.EnableArea("Plane02");
                    step++;
                }
                break;
            case 8:
                // Active disables the two plane areas together on an empty-handed click, so
                // checking Plane01 alone is enough.
                if (!room.Get("Plane01").area)
                {
                    travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_05);
                    step++;
                }
                break;
            case 9:
                // Fade out on this call, then load the next scene on the following call through
                // the default case.
                room.FadeOut();
                SystHotSpot.Clear();
                step++;
                break;
            default:
                // Any step past 9 ends up here, which sets the target scene before loading
                // LoadScene.
                Globals.nextScene = "PlayScene.room.5-3.planeInside";
                Application.LoadLevel("LoadScene");
                break;
        }
    }
    public override void Active(RoomLoader.Layer layer)
    {
        // A click on nothing drops any held item and closes the hotspot popup.
        if (layer == null)
        {
            if (inventory.IsPickUp()) inventory.ReleasePick();
            SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
            return;
        }
        // Hot-spot clicks never run step logic. With an item held, the click only drops it;
        // otherwise the popup opens over the layer's rect, and Morgana's chitchat is the only
        // specific type.
        if (layer.hotSpot)
        {
            if (inventory.IsPickUp()) inventory.ReleasePick();
            else
            {
                SystHotSpot.Type type = SystHotSpot.Type.NONE;
                if (layer.name.Equals("Morgana")) type = SystHotSpot.Type.ID_CHITCHAT_MORGANA_05;
                SystHotSpot.Show(type, layer.rect);
            }
        }

        else
        {
            // pickUp stays true unless a step uses the click. A held item is released at the end
            // only when the click went unused.
            bool pickUp = true;
            switch (step)
            {
                case 0: break;
                case 1: break;
                case 2:
                    // IsNotPick requires an empty hand, so clicking Mulino while holding an item
                    // only releases the item.
                    if (layer.name.Equals("Mulino") && inventory.IsNotPick())
                    {
                        // Disabling the area is the signal that step 2 in UpdateStep polls to
                        // start the exit cutscene.
                        room.DisableArea("Mulino");
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_14);
                        pickUp = false;
                    }
                    break;
                case 3:
                    break;
                case 4:
                    if (layer.name.Equals("TinCan") && inventory.IsNotPick())
                    {
                        room.Hide("TinCan", false);
                        inventory.AddItem(Item.Ch5_TinCan, false);
                        pickUp = false;
                    }
                    break;
                case 5:
                    // The truncheon on the standing mechanic only shows a dialog. The tin can has
                    // to be used on a plane first to turn him.
                    if (layer.name.Equals("Mechanic") && inventory.IsPickUp(Item.Ch5_Truncheon))
                    {
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_15);
                        pickUp = false;
                    }
                    else if (layer.name.Equals("Plane01") || layer.name.Equals("Plane02"))
                    {
                        if (inventory.IsPickUp(Item.Ch5_TinCan))
                        {
                            // The can is consumed and both planes are disabled. MechanicTurned is
                            // made visible, which is what step 5 in UpdateStep waits for.
                            inventory.RemoveItem(Item.Ch5_TinCan);
                            Sound.StartSFX("bam");
                            room.DisableArea("Plane01");
                            room.DisableArea("Plane02");
                            room.Hide("Mechanic", true);
                            room.Show("MechanicTurned", true);
                            pickUp = false;
                        }
                    }
                    break;
                case 6:
                    if (layer.name.Equals("MechanicTurned") && inventory.IsPickUp(Item.Ch5_Truncheon))
                    {
                        Sound.StartSFX("hit");
                        room.Hide("MechanicTurned", true);
                        room.Show("MechanicDown", true);
                        pickUp = false;
                    }
                    break;
                case 7:
                    if (layer.name.Equals("MechanicDown") && inventory.IsNotPick())
                    {
                        room.DisableArea("MechanicDown");
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_17);
                        pickUp = false;
                    }
                    break;
                case 8:
                    if (layer.name.Equals("Plane01") || layer.name.Equals("Plane02"))
                    {
                        // Only an empty-handed click on a plane counts here. The disabled areas
                        // are what step 8 checks.
                        if(inventory.IsNotPick())
                        {
                            room.DisableArea("Plane01");
                            room.DisableArea("Plane02");
                            pickUp = false;
                        }
                    }
                    break;
            }
            if (pickUp && inventory.IsPickUp()) inventory.ReleasePick();
            SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
        }
    }
    protected override bool IsBusy()
    {
        return false;
    }
    protected override RoomName.Room GetCurrentRoom()
    {
        // The room reported depends only on whether the meeting-room layer is visible; step 2
        // shows it and fight stage 6 hides it.
        if (room.Get("MeetingRoom").visible) return RoomName.Room.MeetingRoom_02;
        else return RoomName.Room.SecretAirfield;
    } 
    protected override string GetSaveString()
    {
        // Each counter is appended as its decimal digits. For example, startStep 1, willExit 5 and
        // fightStep 0 give "150". SetSaveString reads one character per counter, so each must stay
        // within 0 to 9; the largest here is fightStep at 8.
        string save = string.Empty;
        save += startStep;
        save += willExit;
        save += fightStep;
        return save;
    }
    protected override void SetSaveString(string save)
    {
        // Subtracting 48, the character code of '0', turns each digit back into its value, so
        // "150" gives 1, 5 and 0.
        startStep = save[0] - 48;
        willExit = save[1] - 48;
        fightStep = save[2] - 48;
        // Replayed Sound
        if (room.Get("MeetingRoom").visible) queueBGM = new string[] { "babylone_ruins_int", "vent_simple" };
        else queueBGM = new string[] { "rainsuit" };
    }
}
