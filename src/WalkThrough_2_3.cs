/*
 * Runs the underground room scene as a step-driven state machine. UpdateStep is called repeatedly:
 * it sets the cursor for the hovered layer, then advances the integer step once that step's
 * condition holds. Active handles clicks and makes the scene changes those conditions wait for.
 * Both methods switch on the same step, so a click only has an effect in the step that expects it.
 * The next UpdateStep call detects the result through layer visibility, area flags, inventory or
 * travelogue state. The sub-counters frescoStep and narraPazuzu run multi-call stages inside
 * single steps, and they are packed into the save string with the puzzle flags.
 */
using System;
using UnityEngine;

/// <summary>
/// Chapter 2 - Underground room - Timed Puzzle 
/// </summary>
public class WalkThrough_2_3 : WalkThrough
{
    /// <summary>
    /// Fresco puzzle opened during step 6. Its success flag drives that step and is saved as the
    /// first character of the save string, and its visibility makes IsBusy report true.
    /// </summary>
    public Puzzle puzzle;

    /// <summary>
    /// Sub-stage counter inside step 6. It rises from 0 to 6, one stage per UpdateStep call, and
    /// must stay a single digit because SetSaveString reads it from one character.
    /// </summary>
    private int frescoStep;
    /// <summary>
    /// Shared counter for the narration that spans steps 8, 9 and 10. Step 8 takes it from 0 to 4,
    /// step 9 from 4 to 7 and step 10 from 7 to 11, so each step picks up where the previous one
    /// stopped.
    /// </summary>
    private int narraPazuzu;
    /// <summary>
    /// Set in step 11 once the costume is visible, so the dialog shows on one call and the costume
    /// area is enabled on the next.
    /// </summary>
    private bool pazuzuDown;
    /// <summary>
    /// Lets the fresco puzzle open only once. If the room is hidden again without success, step 6
    /// loads the menu instead.
    /// </summary>
    private bool firstPuzzle = true;
	
    private void Start()
    {
        // When progress is being loaded and a room property string exists, restoring is handed to
        // StartWithLoad and the fresh setup below is skipped. The flag is cleared first so it is
        // consumed by this one Start.
        if (Globals.profile.loadProgress)
        {
            Globals.profile.loadProgress = false;
            if (Globals.profile.roomProperty.Length > 0)
            {
                StartWithLoad();
                return;
            }
        }

        // Fresh start: every layer that appears later is hidden, so only later steps reveal them.
        room.Show("Darkness", false);
        room.Show("MorganaUnder", false);
        room.Show("FirstMallet", false);
        room.Show("WallHole", false);
        room.Show("FirstWeight", false);
        room.Show("FirstBase", false);
        room.Show("SecondWeight", false);
        room.Show("SecondBase", false);
        room.Show("Fresco", false);
        room.Show("Piece01", false);
        room.Show("Piece02", false);
        room.Show("Piece03", false);
        room.Show("Piece04", false);
        room.Show("Piece05", false);
        room.Show("SecondDoorClosed", false);
        room.Show("FirstDoorClosed", false);
        room.Show("DevelopmentPlan", false);
        room.Show("Lantern", false);
        room.Show("FirstStatus", false);
        room.Show("SecondStatus", false);
        room.Show("BgUnder", false);

        // The inventory follows the global player, with combining and character switching allowed;
        // step 16 turns switching off again.
        inventory.SetCurrentPlayer(Globals.player);
        inventory.allowCombine = true;
        inventory.allowSwitch = true;

        //Inventory
        inventory.Clear();
        // The ruins map is spent in step 3 and the lit torch in step 2.
        inventory.AddItem(Item.Ch2_RuinsMap, true);
        inventory.AddItem(Item.Ch2_MorganaPicture, true);
        inventory.AddItem(Item.Ch2_LitTorch, true);
		
        //Travelogue
        travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_03);
        // The starting objective is saved at once; step 2 completes it.
        travelogue.Save();
    }

    public override void UpdateStep()
    {
        // Hotspots get the examine cursor, except Morgana, who gets speak. Pieces and the second
        // weight get pick, usable areas get interact, open doors get go-right, and anything else
        // or no layer gets the arrow.
        RoomLoader.Layer layer = room.MouseOver();
        if (layer != null)
        {
            if (layer.hotSpot)
            {
                if (layer.name.Equals("MorganaUnder"))
                    CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
                else
                    CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
            }
            else if (layer.name.Equals("Piece01") || layer.name.Equals("Piece02") || layer.name.Equals("Piece03") ||
					 layer.name.Equals("Piece04") || layer.name.Equals("Piece05") || layer.name.Equals("SecondWeight"))
                CursorManager.SetCursor(Globals.CURSOR_PICK);
            else if (layer.name.Equals("WallHole") || layer.name.Equals("DevelopmentPlan") || layer.name.Equals("Fresco")
				|| layer.name.Equals("WallHoleAndTorch") || layer.name.Equals("SecondBase")
				|| layer.name.Equals("PazuzuBrother03") || layer.name.Equals("PazuzuCostume"))
                CursorManager.SetCursor(Globals.CURSOR_INTERACT);
            else if (layer.name.Equals("FirstDoorOpened") || layer.name.Equals("SecondDoorOpened"))
                CursorManager.SetCursor(Globals.CURSOR_GOTO_RIGHT);
            else
                CursorManager.SetCursor(Globals.CURSOR_ARROW);
        }
        else
        {
            CursorManager.SetCursor(Globals.CURSOR_ARROW);
        }

        // Each case either acts once and increments step, or waits for a change made by Active. A
        // waiting case just breaks and is tested again on the next call.
        switch (step)
        {
            case 0:
                // Starts the room music and enables every examinable hotspot, plus the wall hole
                // area that Active step 2 expects the lit torch on.
                Sound.StopBGM();
                Sound.StartBGM("babylone_ruins_int");

                room.EnableHotSpot("MorganaUnder");
                room.EnableHotSpot("FirstStatus");
                room.EnableHotSpot("SecondStatus");
                room.EnableHotSpot("FirstDoorClosed");
                room.EnableHotSpot("SecondDoorClosed");
                room.EnableHotSpot("Fresco");
                room.EnableHotSpot("FirstBase");
                room.EnableHotSpot("SecondBase");
                room.EnableHotSpot("FirstWeight");
                room.EnableHotSpot("SecondWeight");
                room.EnableHotSpot("Lantern");
                room.EnableHotSpot("DevelopmentPlan");
                room.EnableArea("WallHole");
                step++;
                break;
            case 1:
                DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_08);
                step++;
                break;
            case 2:
                // In this step TorchLight only becomes visible when Active step 2 puts the lit
                // torch in the wall hole.
                if (room.Get("TorchLight").visible)
                {
                    travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_03);
                    travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_04);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);

                    // The plan stops being an examine hotspot and becomes a clickable area. This
                    // is the pattern used throughout to move an object from description to
                    // interaction.
                    room.DisableHotSpot("DevelopmentPlan");
                    room.EnableArea("DevelopmentPlan");

                    step++;
                }
                break;
            case 3:
                // Active step 3 disables this area when the ruins map is used on the plan, which
                // ends the wait.
                if (!room.Get("DevelopmentPlan").area)
                {
                    travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_04);

                    room.DisableHotSpot("Fresco");
                    room.EnableArea("Fresco");

                    step++;
                }
                break;
            case 4:
                // Active step 4 disables the fresco area on an empty-handed click. The five pieces
                // then become collectable and the fresco goes back to being a hotspot.
                if (!room.Get("Fresco").area)
                {
                    travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_05);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);

                    room.EnableArea("Piece01");
                    room.EnableArea("Piece02");
                    room.EnableArea("Piece03");
                    room.EnableArea("Piece04");
                    room.EnableArea("Piece05");
                    room.EnableHotSpot("Fresco");

                    step++;
                }
                break;
            case 5:
                // Active step 5 hides each piece as it is clicked, so this passes once all five
                // are hidden, in any order.
                if (!room.Get("Piece01").visible && !room.Get("Piece02").visible && !room.Get("Piece03").visible
                    && !room.Get("Piece04").visible && !room.Get("Piece05").visible)
                {
                    room.DisableHotSpot("Fresco");
                    room.EnableArea("Fresco");

                    step++;
                }
                break;
            case 6:
                // Branches are tested from the highest frescoStep down, so each call runs exactly
                // one stage. At frescoStep 0 the puzzle flow in the last branches decides what
                // happens.
                if (frescoStep == 6)
                {
                    // Last stage: starts a 60-second timer and enables the torch in the wall,
                    // which Active step 7 lets the player take back.
                    StartTimer(60.0f);
                    room.EnableArea("WallHoleAndTorch");
                    step++;
                }
                else if (frescoStep == 5)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_13);
                    frescoStep++;
                }
                else if (frescoStep == 4)
                {
                    Sound.StartSFX("footstep");
                    Delay(0.5f);
                    frescoStep++;
                }
                else if (frescoStep == 3)
                {
                    travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_PAZUZUGRAVURE);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                    Delay(0.5f);
                    frescoStep++;
                }
                else if (frescoStep == 2)
                {
                    // Checks the result of the travelogue target set at frescoStep 1; a false
                    // result ends the game here.
                    if (travelogue.result)
                    {
                        travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_05);
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_12);
                        frescoStep++;
                    }
                    else
                    {
                        GameOver();
                    }
                }
                else if (frescoStep == 1)
                {
                    travelogue.SetTarget(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUPICTURE);
                    frescoStep++;
                }
                else if (puzzle.success && room.isVisible)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_11);
                    frescoStep++;
                }
                else if (puzzle.success)
                {
                    room.FadeIn();
                }
                else if (!room.isVisible)
                {
                    if (firstPuzzle)
                    {
                        firstPuzzle = false;
                        puzzle.Show();
                    }
                    else
                    {
                        // Reached when the room is hidden, the puzzle is unsolved and it has
                        // already been shown once.
                        Application.LoadLevel("MenuScene");
                    }
                }
                break;
            case 7:
                // Active step 7 adds the unlit torch when the torch is taken from the wall.
                if (inventory.ContainsItem(Item.Ch2_UnlitTorch))
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_14);
                    room.DisableHotSpot("SecondBase");
                    room.EnableArea("SecondBase");
                    step++;
                }
                break;
            case 8:
                // Descending checks again. At 0 it waits for Morgana to be hidden by Active step
                // 8, at 1 it shows narration, at 2 and 3 it pauses and shows the first brother. At
                // 4 it hides the first weight and moves to step 9 without resetting the counter.
                if (narraPazuzu == 4)
                {
                    room.Hide("FirstWeight", true);
                    Delay(1.5f);
                    step++;
                }
                else if (narraPazuzu == 3)
                {
                    room.Show("PazuzuBrother01", true);
                    Delay(1.0f);
                    narraPazuzu++;
                }
                else if (narraPazuzu == 2)
                {
                    Delay(0.5f);
                    narraPazuzu++;
                }
                else if (narraPazuzu == 1)
                {
                    Narration.Show(Narration.Text.ID_CHAP2_PAZUZUBROTHER_01);
                    narraPazuzu++;
                }
                else if (!room.Get("MorganaUnder").visible)
                {
                    Delay(0.5f);
                    narraPazuzu++;
                }
		
                break;
            case 9:
                // Continues narraPazuzu from 4 to 7: narration, a pause, the swap to the second
                // brother, then the first weight appears on its base.
                if (narraPazuzu == 7)
                {
                    room.Hide("FirstBase", true);
                    room.Show("FirstBaseAndWeight", true);
                    Sound.StartSFX("circularKeyPressedAndChestOpened");
                    Delay(1.5f);
                    step++;
                }
                else if (narraPazuzu == 6)
                {
                    room.Hide("PazuzuBrother01", true);
                    room.Show("PazuzuBrother02", true);
                    Delay(1.0f);
                    narraPazuzu++;
                }
                else if (narraPazuzu == 5)
                {
                    Delay(0.5f);
                    narraPazuzu++;
                }
                else if (narraPazuzu == 4)
                {
                    Narration.Show(Narration.Text.ID_CHAP2_PAZUZUBROTHER_02);
                    narraPazuzu++;
                }
                break;
            case 10:
                // Continues from 7 to 11 and ends by starting a 20-second timer. Within that time
                // Active step 11 expects the unlit torch to be used on the third brother.
                if (narraPazuzu == 11)
                {
                    StartTimer(20.0f);
                    room.EnableArea("PazuzuBrother03");
                    step++;
                }
                else if (narraPazuzu == 10)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_15);
                    narraPazuzu++;
                }
                else if (narraPazuzu == 9)
                {
                    room.Hide("PazuzuBrother02", true);
                    room.Show("PazuzuBrother03", true);
                    Delay(1.0f);
                    narraPazuzu++;
                }
                else if (narraPazuzu == 8)
                {
                    Delay(0.5f);
                    narraPazuzu++;
                }
                else if (narraPazuzu == 7)
                {
                    Narration.Show(Narration.Text.ID_CHAP2_PAZUZUBROTHER_03);
                    narraPazuzu++;
                }
                break;
            case 11:
                // pazuzuDown is tested first, so the dialog fires once when the costume appears
                // and the costume area is enabled on the following call.
                if (pazuzuDown)
                {
                    room.EnableArea("PazuzuCostume");
                    step++;
                }
                else if (room.Get("PazuzuCostume").visible)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_16);
                    pazuzuDown = true;
                }
                break;
            case 12:
                // Checks run from the last stage backward, so each call advances one stage. First
                // Active disables the costume area; then the costume is hidden and the fourth
                // brother shown. Next the disguise item is added once the costume is no longer
                // visible, then the travelogue symbol, then the matchbox. Finally the dialog moves
                // to step 13.
                if (inventory.ContainsItem(Item.Ch2_Matchbox))
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_17);
                    step++;
                }
                else if (travelogue.ContainsObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE))
                {
                    inventory.AddItem(Item.Ch2_Matchbox, false);
                }
                else if (inventory.ContainsItem(Item.Ch2_BlakeClothedDisguise))
                {
                    travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                }
                else if (!room.Get("PazuzuCostume").visible)
                {
                    inventory.AddItem(Item.Ch2_BlakeClothedDisguise, false);
                }
                else if (!room.Get("PazuzuCostume").area)
                {
                    room.Hide("PazuzuCostume", true);
                    room.Show("PazuzuBrother04", false);
                }
                break;
            case 13:
                // Does nothing itself; it waits until the inventory again holds a lit torch.
                if (inventory.ContainsItem(Item.Ch2_LitTorch))
                {
                    room.EnableArea("WallHole");
                    step++;
                }
                break;
            case 14:
                // The same wall-hole check as step 2, now driven by Active step 14. It opens the
                // final objective and makes the second weight pickable.
                if (room.Get("WallHoleAndTorch").visible)
                {
                    travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_06);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);

                    room.DisableHotSpot("SecondWeight");
                    room.EnableArea("SecondWeight");

                    step++;
                }
                break;
            case 15:
                // Active step 15 adds the second weight on an empty-handed click.
                if (inventory.ContainsItem(Item.Ch2_SecondWeight))
                {
                    travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_WEIGHT);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);

                    room.DisableHotSpot("SecondBase");
                    room.EnableArea("SecondBase");

                    step++;
                }
                break;
            case 16:
                // Takes two calls. After Active step 16 removes the weight, the second branch
                // swaps closed doors for open ones and shows a dialog. On the next call the opened
                // door is visible, so the first branch enables both door areas and locks the
                // inventory to one character.
                if (room.Get("FirstDoorOpened").visible)
                {
                    travelogue.AddInformation(Information.ID_INFO_DOOROPEN);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);

                    room.EnableArea("FirstDoorOpened");
                    room.EnableArea("SecondDoorOpened");

                    inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
                    inventory.allowSwitch = false;
		
                    step++;
                }
                else if (!inventory.ContainsItem(Item.Ch2_SecondWeight))
                {
                    room.Hide("FirstDoorClosed", false);
                    room.Hide("SecondDoorClosed", false);
                    room.Show("FirstDoorOpened", false);
                    room.Show("SecondDoorOpened", false);
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_18);
                }
                break;
            case 17:
                // Active step 17 completes this objective when an open door is clicked
                // empty-handed.
                if (travelogue.IsCompletedObjective(2, Objective.ID_OBJECTIVE_CHAP02_06))
                {
                    step++;
                }
                break;
            case 18:
                // Fades out; on the next call the default case, which covers every step above 18,
                // loads the next scene.
                room.FadeOut();
                SystHotSpot.Clear();
                step++;
                break;
            default:
                // The target scene is passed through Globals.nextScene and the loading scene opens
                // it.
                Globals.nextScene = "PlayScene.room.2-4.tomb";
                Application.LoadLevel("LoadScene");
                break;
        }
    }

    public override void Active(RoomLoader.Layer layer)
    {
        // Clicking empty space drops any held item and clears the hotspot popup.
        if (layer == null)
        {
            if (inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }
            SystHotSpot.Show(SystHotSpot.Type.NONE);
        }
        else
        {
            if (layer.hotSpot)
            {
                // On a hotspot, a held item is only released. With empty hands, the matching
                // description is shown at the layer's rectangle, and a name with no match passes
                // NONE.
                if (inventory.IsPickUp())
                {
                    inventory.ReleasePick();
                }
                else
                {
                    SystHotSpot.Type type = SystHotSpot.Type.NONE;

                    if (layer.name.Equals("FirstStatus")) 
                        type = SystHotSpot.Type.ID_HOTSPOT_FIRSTSTATUE;
                    else if (layer.name.Equals("SecondStatus")) 
                        type = SystHotSpot.Type.ID_HOTSPOT_SECONDSTATUE;
                    else if (layer.name.Equals("FirstDoorClosed")) 
                        type = SystHotSpot.Type.ID_HOTSPOT_FIRSTDOOR;
                    else if (layer.name.Equals("SecondDoorClosed")) 
                        type = SystHotSpot.Type.ID_HOTSPOT_SECONDDOOR;
                    else if (layer.name.Equals("Fresco"))
                        type = SystHotSpot.Type.ID_HOTSPOT_FRESCO;
                    else if (layer.name.Equals("FirstBase"))
                        type = SystHotSpot.Type.ID_HOTSPOT_FIRSTBASE;
                    else if (layer.name.Equals("SecondBase"))
                        type = SystHotSpot.Type.ID_HOTSPOT_SECONDBASE;
                    else if (layer.name.Equals("FirstWeight"))
                        type = SystHotSpot.Type.ID_HOTSPOT_FIRSTWEIGHT;
                    else if (layer.name.Equals("SecondWeight"))
                        type = SystHotSpot.Type.ID_HOTSPOT_SECONDWEIGHT;
                    else if (layer.name.Equals("Lantern"))
                        type = SystHotSpot.Type.ID_HOTSPOT_LANTERN;
                    else if (layer.name.Equals("DevelopmentPlan"))
                        type = SystHotSpot.Type.ID_HOTSPOT_DEVELOPMENTPLAN;
                    else if (layer.name.Equals("MorganaUnder"))
                        type = SystHotSpot.Type.ID_CHITCHAT_MORGANA_CH2;

                    SystHotSpot.Show(type, layer.rect);
                }
            }
            else
            {
                // Stays true unless a step accepts the click, so any click that matches nothing
                // releases a held item.
                bool unsetPickUp = true;

                switch (step)
                {
                    case 1:
                        break;
                    case 2:
                        // The lit torch must be the held item. It is consumed, the darkness is
                        // lifted and TorchLight is made visible, which UpdateStep step 2 waits
                        // for.
                        if (layer.name.Equals("WallHole") && inventory.IsPickUp(Item.Ch2_LitTorch))
                        {
                            room.DisableArea("WallHole");
                            room.Hide("WallHole", false);
                            inventory.RemoveItem(Item.Ch2_LitTorch);
                            room.Hide("Darkness", true);
                            room.Show("WallHoleAndTorch", false);
                            room.Show("TorchLight", true);
                            unsetPickUp = false;
                        }
                        break;
                    case 3:
                        if (layer.name.Equals("DevelopmentPlan") && inventory.IsPickUp(Item.Ch2_RuinsMap))
                        {
                            room.DisableArea("DevelopmentPlan");
                            inventory.RemoveItem(Item.Ch2_RuinsMap);
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_09);
                            unsetPickUp = false;
                        }
                        break;
                    case 4: 
                        // IsNotPick requires empty hands here, as in the other bare-click
                        // interactions.
                        if (layer.name.Equals("Fresco") && inventory.IsNotPick())
                        {
                            room.DisableArea("Fresco");
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP02_10);
                            unsetPickUp = false;
                        }
                        break;
                    case 5: 
                        if (layer.name.Equals("Piece01") || layer.name.Equals("Piece02") || layer.name.Equals("Piece03")
                            || layer.name.Equals("Piece04") || layer.name.Equals("Piece05"))
                        {
                            if (inventory.IsNotPick())
                            {
                                // Hiding the piece is all the collection does; UpdateStep step 5
                                // checks that all pieces are hidden.
                                room.Hide(layer.name, false);
                                Sound.StartSFX("take_object");
                                unsetPickUp = false;
                            }
                        }
                        break;
                    case 6:
                        if (layer.name.Equals("Fresco") && inventory.IsNotPick())
                        {
                            room.DisableArea("Fresco");
                            // Fading the room out is what lets UpdateStep step 6 open the puzzle
                            // while the room is not visible.
                            room.FadeOut();
                            SystHotSpot.Clear();
                            unsetPickUp = false;
                        }
                        break;
                    case 7:
				
                        if (layer.name.Equals("WallHoleAndTorch") && inventory.IsNotPick())
                        {
                            // Reverses the torch placement: the room goes dark again and the torch
                            // returns as an unlit item.
                            room.DisableArea("WallHoleAndTorch");
                            room.Hide("WallHoleAndTorch", false);
                            room.Hide("TorchLight", false);
                            room.Show("Darkness", false);
                            room.Show("WallHole", false);
                            inventory.AddItem(Item.Ch2_UnlitTorch, false);
                            unsetPickUp = false;
                        }
                        break;
                    case 8: //Special case
                        if (layer.name.Equals("SecondBase") && inventory.IsNotPick())
                        {
                            // SecondBase becomes a hotspot again and hiding Morgana starts the
                            // narration in UpdateStep step 8. The 60-second timer from step 6 is
                            // stopped.
                            room.DisableArea("SecondBase");
                            room.EnableHotSpot("SecondBase");
                            room.Hide("MorganaUnder", true);
                            StopTimer();
                            unsetPickUp = false;
                        }
                        break;
                    case 9:
                        break;
                    case 10:
                        break;
                    case 11: //Timed chrono step
                        if (layer.name.Equals("PazuzuBrother03") && inventory.IsPickUp(Item.Ch2_UnlitTorch))
                        {
                            // Striking the third brother with the unlit torch replaces him with
                            // the costume and stops the 20-second timer from step 10. The torch
                            // stays in the inventory.
                            room.Hide("PazuzuBrother03", true);
                            room.Show("PazuzuCostume", true);
                            Sound.StartSFX("hit", false);
                            StopTimer();
                            unsetPickUp = false;
                        }
                        break;
                    case 12: //Pickup Object on case 11
                        if (layer.name.Equals("PazuzuCostume") && inventory.IsNotPick())
                        {
                            // Disabling the area is the signal UpdateStep step 12 waits for.
                            room.DisableArea("PazuzuCostume");
                            Narration.Show(Narration.Text.ID_CHAP2_PAZUZUBROTHER_04);
                            unsetPickUp = false;
                        }
                        break;
                    case 13:
                        break;
                    case 14:
                        // Repeats the step 2 placement for the second visit to the wall hole.
                        if (layer.name.Equals("WallHole") && inventory.IsPickUp(Item.Ch2_LitTorch))
                        {
                            room.DisableArea("WallHole");
                            room.Hide("WallHole", false);
                            inventory.RemoveItem(Item.Ch2_LitTorch);
                            room.Hide("Darkness", true);
                            room.Show("WallHoleAndTorch", false);
                            room.Show("TorchLight", true);
                            unsetPickUp = false;
                        }
                        break;
                    case 15:
                        if (layer.name.Equals("SecondWeight") && inventory.IsNotPick())
                        {
                            room.Hide("SecondWeight", false);
                            inventory.AddItem(Item.Ch2_SecondWeight, false);
                            unsetPickUp = false;
                        }
                        break;
                    case 16: //Place weight on base
                        if (layer.name.Equals("SecondBase") && inventory.IsPickUp(Item.Ch2_SecondWeight))
                        {
                            // Removing the weight from the inventory is what triggers the door
                            // opening in UpdateStep step 16.
                            room.Hide("SecondBase", true);
                            room.Show("SecondBaseAndWeight", true);
                            inventory.RemoveItem(Item.Ch2_SecondWeight);
                            Sound.StartSFX("circularKeyPressedAndChestOpened");
                            unsetPickUp = false;
                        }
                        break;
                    case 17: 
                        if (layer.name.Equals("FirstDoorOpened") || layer.name.Equals("SecondDoorOpened")) 
                        {
                            if (inventory.IsNotPick())
                            {
                                room.DisableArea("FirstDoorOpened");
                                room.DisableArea("SecondDoorOpened");
                                travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_06);
                                unsetPickUp = false;
                            }
                        }
                        break;
                }
                // Any click no step accepted, including clicks in steps whose cases are empty,
                // releases a held item before the popup is cleared.
                if (unsetPickUp && inventory.IsPickUp())
                {
                    inventory.ReleasePick();
                }
                SystHotSpot.Show(SystHotSpot.Type.NONE);

            }
        }
    }

    protected override bool IsBusy()
    {
        // Reports busy while the fresco puzzle is on screen.
        return puzzle.isVisible;
    }

    protected override RoomName.Room GetCurrentRoom()
    {
        return RoomName.Room.UndergroundRoom;
    }

    protected override string GetSaveString()
    {
        // Layout: puzzle success and firstPuzzle take one character each, then frescoStep and
        // narraPazuzu as decimal numbers, then pazuzuDown. Example: solved, already shown,
        // frescoStep 6, narraPazuzu 11 and pazuzuDown true give "10"+"6"+"11"+"1" = "106111".
        string save = string.Empty;
        save += puzzle.success == true ? "1" : "0";
        save += firstPuzzle == true ? "1" : "0";
        save += frescoStep;
        save += narraPazuzu;
        save += pazuzuDown == true ? "1" : "0";
        return save;
    }

    protected override void SetSaveString(string save)
    {
        puzzle.success = !save[0].Equals('0');
        firstPuzzle = !save[1].Equals('0');
        // Subtracting 48, the character code of '0', turns the single digit back into a number.
        // This works because frescoStep never exceeds 6.
        frescoStep = save[2] - 48;
        // narraPazuzu has one or two digits, and a length above 5 means two, read from index 3
        // with length Length - 4. For "106111" that is Substring(3, 2) = "11"; for "10640" the
        // length is 5, so save[3] gives 4.
        narraPazuzu = save.Length > 5 ? int.Parse(save.Substring(3, save.Length - 4)) : save[3] - 48;
        // pazuzuDown is always the last character, whatever the width of the numbers before it.
        pazuzuDown = !save[save.Length - 1].Equals('0');

        // Queues the room music for the restored scene.
        queueBGM = new string[]{ "babylone_ruins_int" };
    }
}
