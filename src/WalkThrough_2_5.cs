/*
 * Drives a three-phase scene (meeting, underground room, night camp) as a per-frame step machine.
 * UpdateStep sets the cursor and then advances `step`, while Active handles clicks. Picking the
 * Taurus figure starts the `listenPlansStep` sequence, and picking any other figure ends the game.
 * Step 3 is a timed puzzle in which pressing one base-and-weight closes both doors, and step 4
 * fades to night before the next scene loads. The current phase is taken from which background
 * layer is visible, so GetCurrentRoom and SetSaveString rely on the layers and the save string
 * holds only two values.
 */
using UnityEngine;
public class WalkThrough_2_5 : WalkThrough
{
    /// <summary>
    /// Sub-stage of step 2, from 0 to 5. Its value 4 also guards against re-running the underground
    /// layer swap while the fade-in is still in progress.
    /// </summary>
    private int listenPlansStep = 0;
    /// <summary>
    /// Records that the door puzzle was solved, so the objective is completed once and the next
    /// frame can move on.
    /// </summary>
    private bool readyToExit = false;

    private void Start()
    {
        // Consumes the load flag once. With saved room properties the state is restored and the
        // fresh setup below is skipped.
        if (Globals.profile.loadProgress)
        {
            Globals.profile.loadProgress = false;
            if (Globals.profile.roomProperty.Length > 0)
            {
                StartWithLoad();
                return;
            }
        }
        room.Show("PazuzuBrothers", false);
        room.Show("Cancer", false);
        room.Show("Gemini", false);
        room.Show("Taurus", false);
        room.Show("Aries", false);
        room.Show("Pisces", false);
        room.Show("BgMeeting", false);
        inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
        inventory.allowCombine = true;
        inventory.allowSwitch = false;
        inventory.Clear();
        inventory.AddItem(Item.Ch2_MorganaPicture, true);
        // Records the secret room in the travelogue before saving, so the restart point already
        // includes it.
        travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_SECRETROOM01);
        travelogue.Save();
    }

    public override void UpdateStep()
    {
        RoomLoader.Layer mouseOver = room.MouseOver();
        if (mouseOver != null)
        {
            if (mouseOver.hotSpot)
            {
                // The only hotspot in this room is the brothers' chitchat, so hotspots get the
                // speak-to cursor.
                CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
            }
            else if (mouseOver.name.Equals("Cancer")
                     || mouseOver.name.Equals("Gemini")
                     || mouseOver.name.Equals("Taurus")
                     || mouseOver.name.Equals("Aries")
                     || mouseOver.name.Equals("Pisces")
                     || mouseOver.name.Equals("FirstBaseAndWeight")
                     || mouseOver.name.Equals("SecondBaseAndWeight"))
                {
                    CursorManager.SetCursor(Globals.CURSOR_INTERACT);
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
                // A second StartBGM adds the wind loop on top of the ruins track; step 2 stops it
                // when the scene moves underground.
                Sound.StartBGM("vent_simple");
                room.EnableHotSpot("PazuzuBrothers");
                room.EnableArea("Cancer");
                room.EnableArea("Gemini");
                room.EnableArea("Taurus");
                room.EnableArea("Aries");
                room.EnableArea("Pisces");
                ++step;
                break;
            case 1:
                DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_24);
                ++step;
                break;
            case 2:
                // The branches are ordered from the last sub-stage down, so only one runs per
                // frame. Clicking Taurus disables every figure area, which makes the final `!area`
                // test true and starts the sequence at 1.
                if (listenPlansStep == 5)
                {
                    travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_08);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
                    // The door puzzle runs against a 15 timer, which step 3 stops once a weight is
                    // pressed.
                    StartTimer(15);
                    room.EnableArea("FirstBaseAndWeight");
                    room.EnableArea("SecondBaseAndWeight");
                    ++step;
                }
                else if (listenPlansStep == 4)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_28);
                    ++listenPlansStep;
                }
                else if (!room.isVisible)
                {
                    room.Hide("PazuzuBrothers");
                    room.Hide("Cancer");
                    room.Hide("Gemini");
                    room.Hide("Taurus");
                    room.Hide("Aries");
                    room.Hide("Pisces");
                    room.Hide("BgMeeting", false);
                    room.Show("FirstMallet", false);
                    room.Show("TorchLight", false);
                    room.Show("WallHoleAndTorch", false);
                    room.Show("FirstBaseAndWeight", false);
                    room.Show("SecondBaseAndWeight", false);
                    room.Show("FirstDoorOpened", false);
                    room.Show("SecondDoorOpened", false);
                    room.Show("BgUnder", false);
                    room.FadeIn();
                    Sound.StopBGM("vent_simple");
                    travelogue.Save();
                    ++listenPlansStep;
                }
                else if (listenPlansStep == 3)
                {
                    // FadeOut is called on each frame at sub-stage 3 until the room reports not
                    // visible, and then the branch above swaps the layers.
                    room.FadeOut();
                    SystHotSpot.Clear();
                }
                else if (listenPlansStep == 2)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_27);
                    ++listenPlansStep;
                }
                else if (listenPlansStep == 1)
                {
                    travelogue.AddInformation(Information.ID_INFO_PAZUZUBROTHERHOODPLANS);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                    ++listenPlansStep;
                }
                else if (!room.Get("Taurus").area)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_26);
                    ++listenPlansStep;
                }
                break;
            case 3:
                if (readyToExit)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_30);
                    ++step;
                }
                else if (room.Get("FirstDoorClosed").visible)
                {
                    travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_08);
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_29);
                    readyToExit = true;
                }
                else if (!room.Get("FirstBaseAndWeight").visible || !room.Get("SecondBaseAndWeight").visible)
                {
                    room.Hide("FirstDoorOpened", false);
                    room.Hide("SecondDoorOpened", false);
                    room.Show("FirstDoorClosed", false);
                    room.Show("SecondDoorClosed", false);
                    StopTimer();
                }
                break;
            case 4:
                // This order prevents the night swap from running twice: after the swap BgNight is
                // visible, so the fade-in frames land here instead of in the swap branch.
                if (room.Get("BgNight").visible)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_32);
                    ++step;
                }
                else if (!room.isVisible)
                {
                    room.Hide("FirstMallet");
                    room.Hide("TorchLight");
                    room.Hide("WallHoleAndTorch");
                    room.Hide("FirstBaseAndWeight");
                    room.Hide("SecondBaseAndWeight");
                    room.Hide("FirstBase");
                    room.Hide("SecondBase");
                    room.Hide("FirstDoorClosed");
                    room.Hide("SecondDoorClosed");
                    room.Hide("BgUnder", false);
                    // Each underground layer is hidden, including whichever base was shown by the
                    // puzzle click, before the night layers are shown.
                    room.Show("MorganaNight");
                    room.Show("BgNight", false);
                    room.FadeIn();
                    Sound.StopBGM(null, false);
                    Sound.StartBGM("babylone_ruins_ext");
                    travelogue.Save();
                }
                else if (room.Get("BgUnder").visible)
                {
                    room.FadeOut();
                }
                break;
            case 5:
                // As in the other steps, the fade takes one frame and the default case loads the
                // next scene on the frame after.
                room.FadeOut();
                SystHotSpot.Clear();
                ++step;
                break;
            default:
                Globals.nextScene = "PlayScene.room.3-1.louvreYard";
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
                SystHotSpot.Type type = SystHotSpot.Type.NONE;
                if (layer.name.Equals("PazuzuBrothers"))
                {
                    type = SystHotSpot.Type.ID_CHITCHAT_PAZUZUBROTHERS;
                }
                SystHotSpot.Show(type, layer.rect);
            }
        }
        else
        {
            bool end = true;
            switch (step)
            {
                case 2:
                    // Only Taurus is a valid choice; clicking any of the other four figures with
                    // an empty hand ends the game.
                    if ((layer.name.Equals("Cancer")
                         || layer.name.Equals("Gemini")
                         || layer.name.Equals("Aries")
                         || layer.name.Equals("Pisces"))
                        && inventory.IsNotPick())
                    {
                        GameOver();
                        end = false;
                    }
                    else if (layer.name.Equals("Taurus") && inventory.IsNotPick())
                    {
                        // Disabling every figure area, Taurus included, is what UpdateStep detects
                        // through `!room.Get("Taurus").area` to begin the dialog sequence.
                        room.DisableHotSpot("PazuzuBrothers");
                        room.DisableArea("Cancer");
                        room.DisableArea("Gemini");
                        room.DisableArea("Taurus");
                        room.DisableArea("Aries");
                        room.DisableArea("Pisces");
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_25);
                        end = false;
                    }
                    break;
                case 3:
                    if (layer.name.Equals("FirstBaseAndWeight") && inventory.IsNotPick())
                    {
                        room.Hide("FirstBaseAndWeight", true);
                        // Swaps the weighted base for the bare one. UpdateStep step 3 sees the
                        // weight layer hidden, then closes the doors and stops the timer.
                        room.Show("FirstBase", true);
                        Sound.StartSFX("circularKeyPressedAndChestOpened");
                        room.DisableArea("SecondBaseAndWeight");
                        end = false;
                    }
                    else if (layer.name.Equals("SecondBaseAndWeight") && inventory.IsNotPick())
                    {
                        room.Hide("SecondBaseAndWeight", true);
                        room.Show("SecondBase", true);
                        Sound.StartSFX("circularKeyPressedAndChestOpened");
                        room.DisableArea("FirstBaseAndWeight");
                        end = false;
                    }
                    break;
            }
            // A held item is released only when the click was not handled by a step.
            if (end && inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }

            SystHotSpot.Show(SystHotSpot.Type.NONE);
        }
    }

    protected override bool IsBusy()
    {
        return false;
    }

    protected override RoomName.Room GetCurrentRoom()
    {
        // BgNight is checked before BgUnder, so the night phase wins if both happened to be
        // visible.
        if (room.Get("BgNight").visible)
        {
            return RoomName.Room.ArcheologicCampNight;
        }
        if (room.Get("BgUnder").visible)
        {
            return RoomName.Room.UndergroundRoom;
        }
        return RoomName.Room.MeetingRoom;
    }

    protected override string GetSaveString()
    {
        // Two characters: the sub-stage digit (0 to 5) followed by "1" or "0" for `readyToExit`.
        // For example, sub-stage 5 with the puzzle unsolved gives "50".
        string save = string.Empty;
        save += listenPlansStep;
        save += readyToExit ? "1" : "0";
        return save;
    }

    protected override void SetSaveString(string save)
    {
        // The digit decode assumes `listenPlansStep` stays below 10, which holds for 0 to 5.
        listenPlansStep = save[0] - '0';
        readyToExit = save[1] != '0';
        // Music is chosen by the restored background layer, so it matches what the live steps had
        // started: the exterior track at night, the ruins track underground, and the ruins track
        // plus the wind loop in the meeting room.
        if (room.Get("BgNight").visible)
        {
            queueBGM = new string[] { "babylone_ruins_ext" };
        }
        else if (room.Get("BgUnder").visible)
        {
            queueBGM = new string[] { "babylone_ruins_int" };
        }
        else
        {
            queueBGM = new string[] { "babylone_ruins_int", "vent_simple" };
        }
    }
}
