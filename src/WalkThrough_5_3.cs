/*
 * Runs a scene as a step machine. Start restores saved progress or shows the plane-interior
 * layers, clears the inventory and sets Francis Blake as the player; after that, UpdateStep
 * advances the inherited step on repeated calls while Active reacts to clicks. Most steps poll for
 * a change that Active makes: taking the flight plan, disabling the cage area, opening the latch,
 * taking the crank or closing the exit doors. A 120-second timer starts at the end of step 1 and
 * is stopped when the crank closes the doors. The sub-counters startStep, cageStep and lastStep
 * order multi-call stages and make up the save string.
 */
using UnityEngine;

public class WalkThrough_5_3 : WalkThrough
{
    /// <summary>
    /// Sub-counter for step 1. At 0 it waits for the flight plan, at 1 it shows a dialog, and at 2
    /// it starts the timer and opens up the cage and doors.
    /// </summary>
    int startStep;
    /// <summary>
    /// Flag for step 2, set to 1 after the cage dialog so that the next call records the symbol and
    /// advances.
    /// </summary>
    int cageStep;
    /// <summary>
    /// Sub-counter for step 5's take-off cutscene, running from 0 to 4, one stage per call.
    /// </summary>
    int lastStep;
    void Start()
    {
        // The load flag is consumed once, and saved room data restores progress instead of the
        // fresh layout below.
        if (Globals.profile.loadProgress)
        {
            Globals.profile.loadProgress = false;
            if (Globals.profile.roomProperty.Length > 0)
            {
                StartWithLoad();
                return;
            }
        }
        room.Show("Crank", false);
        room.Show("Caisse", false);
        room.Show("LatchClosed", false);
        room.Show("Cage", false);
        room.Show("FlightPlan", false);
        room.Show("Ramp", false);
        room.Show("ExitDoors01", false);
        room.Show("ExitDoors02", false);
        room.Show("PlaneInside", false);
        // On a fresh start, the player is fixed to Francis Blake with switching allowed, and the
        // inventory is emptied.
        inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
        inventory.allowCombine = true;
        inventory.allowSwitch = true;
        inventory.Clear();
        travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_07);
        travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_JUNKER);
        travelogue.Save();
    }
    public override void UpdateStep()
    {
        // Every hot spot gets the examine cursor. The cage, latch and door layers get interact,
        // and the flight plan and crank get pick.
        RoomLoader.Layer mover = room.MouseOver();
        if (mover != null)
        {
            if (mover.hotSpot) CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
            else if (mover.name.Equals("Cage") || mover.name.Equals("LatchClosed") || mover.name.Equals("ExitDoors01") || mover.name.Equals("ExitDoors02")) CursorManager.SetCursor(Globals.CURSOR_INTERACT);
            else if (mover.name.Equals("FlightPlan") || mover.name.Equals("Crank")) CursorManager.SetCursor(Globals.CURSOR_PICK);
            else CursorManager.SetCursor(Globals.CURSOR_ARROW);
        }
        else CursorManager.SetCursor(Globals.CURSOR_ARROW);

        switch (step)
        {
            case 0:
                Sound.StopBGM();
                Sound.StartBGM("rainsuit_lower");
                room.EnableArea("FlightPlan");
                step++;
                break;
            case 1:
                // Stages are checked from 2 down, so one runs per call. Taking the flight plan
                // sets startStep to 1 after a 0.5 second delay, the next call shows a dialog, and
                // the call after that starts the timer.
                if (startStep == 2)
                {
                    travelogue.AddCharacter(Character.ID_CHARACTER_OLRIK);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                    // IsSaveable allows saving at step 2 only while remainTime still equals this
                    // 120.
                    StartTimer(120f); // 2 min
                    room.EnableArea("Cage");
                    // The exit doors start as hot spots, which gives the exit-door popup in
                    // Active. They become clickable areas only once the crank is taken in step 4.
                    room.EnableHotSpot("ExitDoors01");
                    room.EnableHotSpot("ExitDoors02");
                    step++;
                }
                else if (startStep == 1)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_19);
                    startStep++;
                }
                else if (inventory.ContainsItem(Item.Ch5_FlightPlan))
                {
                    travelogue.AddInformation(Information.ID_INFO_JUNKERPLAN);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                    Delay(0.5f); // Delay Pick Up to Next Step
                    startStep = 1;
                }
                break;
            case 2:
                // Active disables the cage area on an empty-handed click. The first call after
                // that shows the dialog, and the next records the symbol and enables the latch.
                if (cageStep == 1)
                {
                    travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_FELIDTORTURE);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                    room.EnableArea("LatchClosed");
                    step++;;
                }
                else if (!room.Get("Cage").area)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_20);
                    cageStep = 1;
                }
                break;
            case 3:
                // LatchOpen becomes visible when Active opens the latch during step 3.
                if (room.Get("LatchOpen").visible)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_21);
                    room.EnableArea("Crank");
                    step++;
                }
                break;
            case 4:
                if (inventory.ContainsItem(Item.Ch5_Crank))
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_22);
                    // The doors switch from hot spot to area so that Active's step 5 branch can
                    // receive the crank on them.
                    room.DisableHotSpot("ExitDoors01");
                    room.DisableHotSpot("ExitDoors02");
                    room.EnableArea("ExitDoors01");
                    room.EnableArea("ExitDoors02");
                    step++;
                }
                break;
            case 5:
                // Stages run from the highest down, one per call. With lastStep at 0, the step
                // waits for ExitDoorsClosed, which Active shows when the crank is used on the
                // doors.
                if (lastStep == 4)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP05_23);
                    step++;
                }
                else if(lastStep == 3)
                {
                    // Show Sequence Shape
                    room.Hide("Caisse", false);
                    // Swap the plane interior for the airfield layers, including Bg.
                    // GetCurrentRoom and SetSaveString treat a visible Bg as being back on the
                    // airfield.
                    room.Hide("LatchOpen", false);
                    room.Hide("Cage", false);
                    room.Hide("ExitDoorsClosed", false);
                    room.Hide("PlaneInside", false);
                    room.Show("MorganaRadio", false);
                    room.Show("Calque", false);
                    room.Show("Caisses", false);
                    room.Show("Bg", false);
                    room.FadeIn();
                    Sound.StopBGM();
                    Sound.StartBGM("rainsuit");
                    lastStep++;
                }
                else if(lastStep == 2)
                {
                    Narration.Show(Narration.Text.ID_CHAP5_PLANETAKEOFF);
                    lastStep++;
                }
                else if(lastStep == 1)
                {
                    room.FadeOut();
                    SystHotSpot.Clear();
                    lastStep++;
                }
                else if(room.Get("ExitDoorsClosed").visible)
                {
                    Delay(0.5f); // Wait Animation
                    lastStep = 1;
                }
                break;
            case 6:
                // Final fade on this call; the default case loads the next scene on the following
                // call.
                room.FadeOut();
                SystHotSpot.Clear();
                step++;
                break;
            default:
                Globals.nextScene = "PlayScene.room.6-1.portSaidShop";
                Application.LoadLevel("LoadScene");
                break;
        }
    }
    public override void Active(RoomLoader.Layer layer)
    {
        // A click on nothing drops any held item and closes the popup.
        if (layer == null)
        {
            if (inventory.IsPickUp()) inventory.ReleasePick();
            SystHotSpot.Show(SystHotSpot.Type.NONE, new Rect());
            return;
        }
        // Hot-spot clicks only drop a held item or open the popup. The exit doors get their own
        // popup type while they are still hot spots.
        if (layer.hotSpot)
        {
            if (inventory.IsPickUp()) inventory.ReleasePick();
            else
            {
                SystHotSpot.Type type = SystHotSpot.Type.NONE;
                if (layer.name.Equals("ExitDoors01") || layer.name.Equals("ExitDoors02")) type = SystHotSpot.Type.ID_HOTSPOT_EXITDOOR_CH5;
                SystHotSpot.Show(type, layer.rect);
            }
        }
        else
        {
            // pickUp marks a click that no step used, and only then is a held item released at the
            // end.
            bool pickUp = true;
            switch (step)
            {
                case 1:
                    // The flight plan layer is hidden and the item added; step 1 in UpdateStep
                    // polls the inventory for it.
                    if (layer.name.Equals("FlightPlan") && inventory.IsNotPick())
                    {
                        room.Hide("FlightPlan", false);
                        inventory.AddItem(Item.Ch5_FlightPlan, false);
                        pickUp = false;
                    }
                    break;
                case 2:
                    if (layer.name.Equals("Cage") && inventory.IsNotPick())
                    {
                        // Disabling the cage area is the signal that step 2 in UpdateStep polls
                        // for.
                        room.DisableArea("Cage");
                        pickUp = false;
                    }
                    break;
                case 3:
                    if (layer.name.Equals("LatchClosed") && inventory.IsNotPick())
                    {
                        room.Hide("LatchClosed", false);
                        room.Show("LatchOpen", false);
                        Sound.StartSFX("unlock");
                        Delay(0.5f);
                        pickUp = false;
                    }
                    break;
                case 4:
                    if (layer.name.Equals("Crank") && inventory.IsNotPick())
                    {
                        room.Hide("Crank", false);
                        inventory.AddItem(Item.Ch5_Crank, false);
                        pickUp = false;
                    }
                    break;
                case 5:
                    if (layer.name.Equals("ExitDoors01") || layer.name.Equals("ExitDoors02"))
                    {
                        // Only the held crank works on the doors. It is consumed, the objective is
                        // completed, and ExitDoorsClosed is shown for step 5 to detect.
                        if (inventory.IsPickUp(Item.Ch5_Crank))
                        {
                            inventory.RemoveItem(Item.Ch5_Crank);
                            room.Hide("ExitDoors01", false);
                            room.Hide("ExitDoors02", false);
                            StopTimer(); // The End! Stop the Timer and New Sequence will be start!
                            travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_07);
                            room.Hide("Ramp", true);
                            room.Show("ExitDoorsClosed", true); // Show Closed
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
        // Bg is shown by the take-off cutscene in step 5, so its visibility decides between the
        // airfield and the plane interior.
        if (room.Get("Bg").visible) return RoomName.Room.SecretAirfield;
        else return RoomName.Room.PlaneInside;
    } 
    protected override string GetSaveString()
    {
        // One digit per counter. For example, startStep 2, cageStep 1 and lastStep 0 give "210".
        // SetSaveString reads single characters, so each counter stays within 0 to 9, and lastStep
        // peaks at 4.
        string save = string.Empty;
        save += startStep;
        save += cageStep;
        save += lastStep;
        return save;
    }
    protected override void SetSaveString(string save)
    {
        // Each character minus 48, the code of '0', gives back its digit, so "210" restores 2, 1
        // and 0. The queued music follows the same Bg test as GetCurrentRoom.
        startStep = save[0] - 48;
        cageStep = save[1] - 48;
        lastStep = save[2] - 48;
        // Replayed Sound
        if (room.Get("Bg").visible) queueBGM = new string[] { "rainsuit" };
        else queueBGM = new string[] { "rainsuit_lower" };
    }
    protected override bool IsSaveable()
    {
        // Saving is allowed when no timer is running (remainTime of -1), or at step 2 while the
        // timer still reads its full 120 seconds. The exact float comparison holds only until time
        // first starts counting down.
        return remainTime == -1f || (step == 2 && remainTime == 120f);
    }
}
