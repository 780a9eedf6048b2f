/*
 * Runs one room of the chapter as a numbered state machine driven by the inherited step counter.
 * Start either hands off to a saved-progress load or sets up the layers, the starting inventory
 * and the first objective. UpdateStep is polled repeatedly: it picks the cursor from the hovered
 * layer, then advances step once that step's condition holds. Active handles clicks, showing a
 * hotspot description or applying the one interaction the current step accepts. Active usually
 * only changes room or inventory state, such as disabling an area or removing an item, and
 * UpdateStep reacts to that change on a later call. GetSaveString and SetSaveString must keep the
 * same character order for the flags and counters they exchange.
 */
using System;
using UnityEngine;

public class WalkThrough_1_3 : WalkThrough
{
    /// <summary>
    /// These stay true until the matching mini-game has been opened once. After that, finding the
    /// room hidden without a success in step 2 or 4 sends the player back to the menu scene.
    /// </summary>
    private bool firstPuzzle = true, firstPicking = true;
    public Puzzle puzzle;
    public Picking picking;

    /// <summary>
    /// These are sub-stage counters for steps 1, 5 and 8, so that each dialog or narration is shown
    /// on its own call and only once. firstNego is also started from Active, which sets it to 1.
    /// </summary>
    private int firstTutoSwitch, firstNarraTrap, firstNego;
    /// <summary>
    /// This texture is passed to the negotiation opened from Active in step 8.
    /// </summary>
    public Texture negoItemTex;

    //Chapter Initialisation
    void Start()
    {
        // The load flag is cleared before the check, so it is consumed even when roomProperty is
        // empty. In that case the code falls through to a fresh setup.
        if (Globals.profile.loadProgress)
        {
            Globals.profile.loadProgress = false;

            if (Globals.profile.roomProperty.Length > 0)
            {
                StartWithLoad();
                return;
            }
        }

        //Room Initialization
        room.Show("OmbreLumiere", false);
        room.Show("DrawingOfPazuzu", false);
        room.Show("Showcase", false);
        room.Show("BrokenShowcase", false);
        room.Show("WingedBull", false);
        room.Show("PoliceMan", false);
        room.Show("Morgana", false);
        room.Show("BabylonTower", false);
        room.Show("LockedDoor", false);
        room.Show("Bg", false);

        //Reset inventory
        inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
        inventory.allowCombine = true;
        inventory.allowSwitch = true;
        inventory.Clear();

        //Give items
        inventory.AddItem(Item.Ch1_CuneiformDictionary, true);
        inventory.AddItem(Item.Ch1_BoatHook, true);
        inventory.AddItem(Item.Ch1_TicketPlan, true);

        //Update Travelogue
        travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_10);
        travelogue.Save();
    }

    //Update method (called once per frame)
    public override void UpdateStep()
    {
        RoomLoader.Layer sprite = room.MouseOver();
        if (sprite != null)
        {
            if (sprite.hotSpot)
            {
                // Hotspot layers get the examine cursor, except the two characters, who get the
                // speak cursor. A layer that is not a hotspot (an area) falls to the later
                // branches. For example, after step 6 turns Morgana from a hotspot into an area,
                // hovering her shows the interact cursor.
                if (sprite.name.Equals("PoliceMan") || sprite.name.Equals("Morgana"))
                {
                    CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
                }
                else
                {
                    CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
                }
            }
            else if (sprite.name.Equals("DrawingOfPazuzu"))
            {
                CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
            }
            else if (sprite.name.Equals("HiddenChest") || sprite.name.Equals("Morgana"))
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
            // This step runs once. It restarts the background music with the crowd track and moves
            // on at once.
            case 0: //Reset hotspot & narration messages and inventory
                Sound.StopBGM();
                Sound.StartBGM("crowd");
				
                step++;
                break;

            case 1: //Tutorial & Enable hotspot
                // The counter splits step 1 into three passes. Pass 0 shows the chapter dialog and
                // pass 1 shows the character-switch tutorial. Pass 2 updates the travelogue,
                // enables every hotspot and advances.
                if (firstTutoSwitch == 0)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_10);
                    firstTutoSwitch++;
                }
                else if (firstTutoSwitch == 1)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_TUTO_CHARACTERSWITCH);
                    firstTutoSwitch++;
                }
                else
                {
                    travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_XRAYMACHINE);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);

                    room.EnableHotSpot("Showcase");
                    room.EnableHotSpot("BrokenShowcase");
                    room.EnableHotSpot("BabylonTower");
                    room.EnableHotSpot("WingedBull");
                    room.EnableHotSpot("DrawingOfPazuzu");
                    room.EnableHotSpot("LockedDoor");
                    room.EnableHotSpot("PoliceMan");
                    room.EnableHotSpot("Morgana");

                    step++;
                }
                break;

            case 2: //Puzzle 1 of 2
                // Success is tested first, so a solved puzzle wins even while the room is hidden.
                // While the room is visible, switching to PhilipMortimer fades it out. On a later
                // call the hidden room either opens the puzzle (first time) or, with no success,
                // loads the menu.
                if (puzzle.success)
                {
                    // While the X-ray search runs, the hotspots are switched off so that only the
                    // hidden chest area responds to clicks.
                    room.DisableHotSpot("Showcase");
                    room.DisableHotSpot("BrokenShowcase");
                    room.DisableHotSpot("BabylonTower");
                    room.DisableHotSpot("WingedBull");
                    room.DisableHotSpot("DrawingOfPazuzu");
                    room.DisableHotSpot("LockedDoor");
                    room.DisableHotSpot("PoliceMan");
                    room.DisableHotSpot("Morgana");

                    room.Show("XRay", false);
                    room.Show("HiddenChest", false);
                    room.EnableArea("HiddenChest");

                    room.FadeIn();

                    travelogue.Save();
                    step++;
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
                        Application.LoadLevel("MenuScene");
                    }
                }
                else
                {
                    if (Globals.player == Actor.Main.PhilipMortimer)
                    {
                        room.FadeOut();
                        SystHotSpot.Clear();
                    }
                }
                break;

            case 3:
                // Active disables the HiddenChest area when it is clicked with an empty hand. The
                // next call then restores the hotspots and hides XRay. The call after that finds
                // XRay invisible and takes this first branch: it clears the crop, adds objective
                // 11, re-enables the chest area and advances.
                if (!room.Get("XRay").visible)
                {
                    // CropXRay only sets a crop while XRay is visible, so the crop is cleared here
                    // with a null layer and empty rectangles.
                    room.SetCropLayer(null, new Rect(), new Rect());

                    travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
                    room.EnableArea("HiddenChest");

                    step++;
                }
                else if (!room.Get("HiddenChest").area)
                {
                    room.EnableHotSpot("Showcase");
                    room.EnableHotSpot("BrokenShowcase");
                    room.EnableHotSpot("BabylonTower");
                    room.EnableHotSpot("WingedBull");
                    room.EnableHotSpot("DrawingOfPazuzu");
                    room.EnableHotSpot("LockedDoor");
                    room.EnableHotSpot("PoliceMan");
                    room.EnableHotSpot("Morgana");
                    room.Hide("XRay");
                }

                break;

			case 4: //Puzzle 2 of 2
                // This mirrors step 2. The fade-out is triggered once the boat hook leaves the
                // inventory, which Active does when the hook is used on the hidden chest in step
                // 4.
                if (picking.success)
                {
                    room.FadeIn();
                    step++;
                }
                else if (!room.isVisible)
                {
                    if (firstPicking)
                    {
                        firstPicking = false;
                        picking.Show();
                    }
                    else
                    {
                        Application.LoadLevel("MenuScene");
                    }
                }
                else
                {
                    if (!inventory.ContainsItem(Item.Ch1_BoatHook))
                    {
                        room.FadeOut();
                        SystHotSpot.Clear();
                    }
                }
                break;

            case 5: //Take babylonTablet
                // The branches are tested from the latest sub-stage down. While firstNarraTrap is
                // 0, a first call adds the tablets and plays the unlock sound. The next call sees
                // them held and completes objectives 10 and 11. The next sees objective 11
                // complete and shows the trap narration, setting 1. Then the dialog sets 2, and
                // finally the bomb narration ends the step.
                if (firstNarraTrap == 2)
                {
                    Narration.Show(Narration.Text.ID_CHAP1_BOMB);
                    // The player is forced to PhilipMortimer, and switching is turned off so that
                    // the player cannot change back for the rest of the scene.
                    Globals.player = Actor.Main.PhilipMortimer;
                    inventory.allowSwitch = false;

                    // The drawing stops being an examine hotspot and becomes an area, which Active
                    // step 6 accepts as a pick-up.
                    room.DisableHotSpot("DrawingOfPazuzu");
                    room.EnableArea("DrawingOfPazuzu");

                    step++;
                }
                else if (firstNarraTrap == 1)
                {
                    DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_11);
                    firstNarraTrap++;
                }
				else if (travelogue.IsCompletedObjective(1, Objective.ID_OBJECTIVE_CHAP01_11))
				{
                    Narration.Show(Narration.Text.ID_CHAP1_TRAP);
                    firstNarraTrap = 1;
				}
                else
                {
                    if (inventory.ContainsItem(Item.Ch1_BabylonTablets))
                    {
                        travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_SYMBOLE_BABYLONETABLE01);

                        travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_10);
                        travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);
                        SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
                    }
                    else
                    {
                        Sound.StartSFX("unlock");
                        inventory.AddItem(Item.Ch1_BabylonTablets);
                    }
                }
                break;

            case 6: //Give drawingOfPazuzu
                // This waits for Active step 6 to add the drawing. Morgana then becomes an area
                // for the tablet hand-over.
                if (inventory.ContainsItem(Item.Ch1_DrawingOfPazuzu))
                {
                    travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_PAZUZU);
                    travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_SYMBOLE_PAZUZUDRAWING);
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);

                    room.DisableHotSpot("Morgana");
                    room.EnableArea("Morgana");
                    step++;
                }
                break;

            case 7:
                // Active step 7 disables Morgana's area when the tablets are given. This step
                // re-enables it for the negotiation and saves.
                if (!room.Get("Morgana").area)
                {
                    room.EnableArea("Morgana");
                    travelogue.Save();
                    step++;
                }
                break;

            case 8:
                // A firstNego of 0 means waiting for Active to start the negotiation. At 1 the
                // travelogue target is set. At 2 a false travelogue.result ends the game, and a
                // true one opens the second negotiation. At 3 any result other than victory or
                // game over keeps polling.
                if (firstNego == 3)
                {
                    if (NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
                    {
                        DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_12);
                        step++;
                    }
                    else if (NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
                    {
                        GameOver();
                    }
                }
                else if (firstNego == 2)
                {
                    if (travelogue.result)
                    {
                        NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_D02_S02, Actor.Main.MorganaMorgani, Globals.player);
                        firstNego++;
                    }
                    else
                    {
                        GameOver();
                    }
                }
                else if (firstNego == 1)
                {
                    travelogue.SetTarget(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_PAZUZU);
                    firstNego++;
                }
                break;

            case 9:
                // Active step 9 disables Morgana's area once the ticket plan is handed over, which
                // ends this wait.
                if (!room.Get("Morgana").area)
                {
                    step++;
                }
                break;

            case 10:
                room.FadeOut();
                SystHotSpot.Clear();

                step++;
                break;

            default: 
                // Every step past 10 lands here. The next scene's name is stored before the
                // loading scene is entered.
                Globals.nextScene = "PlayScene.room.2-1.archeoCampDay";
                Application.LoadLevel("LoadScene");
                break;
        }

        // This runs after every step, but it only does work while the XRay layer is visible.
        CropXRay();
    }

    /// <summary>
    /// Computes two rectangles each call: a screen-space visor around the pointer, and the same
    /// region as fractions of the X-ray texture. Both are passed to the room's crop.
    /// </summary>
    private void CropXRay()
    {
        //XRay: compute math for texture cropping
        RoomLoader.Layer xRayLayer = room.Get("XRay");
        if (xRayLayer.visible)
        {
            Rect viewport = new Rect();
            Vector2 mousePos = TouchManager.GetPosition(0);
            // The visor is a 192 by 144 box centred on the pointer, so 96 and 72 are its half
            // sizes.
            Rect visor = new Rect(mousePos.x - 96, mousePos.y - 72, 192, 144);

            // When the pointer is outside the game area, no new crop is set and the previous one
            // stays in place.
            if (mousePos.x >= 0 && mousePos.x < Globals.GAME_WIDTH && mousePos.y >= 0 && mousePos.y < Globals.GAME_HEIGHT)
            {
                //Clip cropping to texture
                if (visor.x < 0)
                {
                    // Clipping the left edge shrinks the width by the overhang. For example, a
                    // pointer at x 50 gives a visor x of -46, which becomes width 146 at x 0.
                    visor.width += visor.x;
                    visor.x = 0;
                }
                else if (visor.width + visor.x > Globals.GAME_WIDTH)
                {
                    // Clipping the right edge trims the overhang. For a pointer 20 pixels inside
                    // the right edge, x is GAME_WIDTH minus 116 and the width drops from 192 to
                    // 116.
                    visor.width -= ((visor.width) + (visor.x) - Globals.GAME_WIDTH);
                }

                if (visor.y < 0)
                {
                    visor.height += visor.y;
                    visor.y = 0;
                }
                else if (visor.height + visor.y > Globals.GAME_HEIGHT)
                {
                    visor.height -= ((visor.height) + (visor.y) - Globals.GAME_HEIGHT);
                }

                //Compute math for texture cropping
                viewport = visor;
                // The y axis is flipped to count from the texture's bottom, then all four values
                // are divided by the texture size to give fractions from 0 to 1. For example, a
                // visor at y 0 with height 144 on a texture of height H gets a viewport y of (H
                // minus 144) divided by H.
                viewport.y = xRayLayer.tex.height - viewport.y - viewport.height;
                viewport.x /= xRayLayer.tex.width;
                viewport.width /= xRayLayer.tex.width;
                viewport.y /= xRayLayer.tex.height;
                viewport.height /= xRayLayer.tex.height;

                room.SetCropLayer(xRayLayer, visor, viewport);
            }
        }
    }

    //[HotSpot] Event
    public override void Active(RoomLoader.Layer layer)
    {
        // A click on no layer drops a held item. With an empty hand during the X-ray search, it
        // shows the "nothing" message instead and returns early. Otherwise the message box is
        // cleared.
        if (layer == null)
        {
            if (inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }
            else
            {
                if (step == 3)
                {
                    SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NOTHING);
                    return;
                }
            }
            SystHotSpot.Show(SystHotSpot.Type.NONE);
            return;
        }

        if (layer.hotSpot)
        {
            // Clicking a hotspot while holding an item only drops the item and shows no
            // description.
            if (inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }
            else
            {
                SystHotSpot.Type sysHotSpotType = SystHotSpot.Type.NONE;

                if (layer.name.Equals("Showcase"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_SHOWCASE;
                }
                else if (layer.name.Equals("BrokenShowcase"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_BROKENSHOWCASE;
                }
                else if (layer.name.Equals("BabylonTower"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_BABYLONTOWER;
                }
                else if (layer.name.Equals("WingedBull"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_WINGEDBULL;
                }
                else if (layer.name.Equals("DrawingOfPazuzu"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_PAZUZUSTATUE;
                }
                else if (layer.name.Equals("LockedDoor"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_HOTSPOT_LOCKEDDOORUP;
                }
                else if (layer.name.Equals("PoliceMan"))
                {
                    sysHotSpotType = SystHotSpot.Type.ID_CHITCHAT_POLICEMAN;
                }
                else if (layer.name.Equals("Morgana"))
                {
                    // Morgana's chit-chat switches to the second text from step 6 onward.
                    sysHotSpotType = (step < 6 ? SystHotSpot.Type.ID_CHITCHAT_MORGANA_01 : SystHotSpot.Type.ID_CHITCHAT_MORGANA_02);
                }

                SystHotSpot.Show(sysHotSpotType, layer.rect);
            }
        }
        else
        {
            // A click on an area that is not the action the current step accepts drops the held
            // item. Each accepted branch sets this flag to false so that the item it used or gave
            // stays handled.
            bool resetPick = true;

            switch (step)
            {
                case 1:
                    break; //Not used step
                case 2:
                    break; //Not used step

                case 3: //HiddenChest
                    if (layer.name.Equals("HiddenChest"))
                    {
                        if (inventory.IsNotPick())
                        {
                            // Disabling the area here is the signal that UpdateStep step 3 waits
                            // for.
                            room.DisableArea("HiddenChest");
                            SystHotSpot.Clear();
                            resetPick = false;
                        }
                    }
                    break;

                case 4: //Test 2
                    if (layer.name.Equals("HiddenChest"))
                    {
                        if (inventory.IsPickUp(Item.Ch1_BoatHook))
                        {
                            room.Hide("HiddenChest", false);
                            // Removing the boat hook is what UpdateStep step 4 watches for before
                            // it fades out and opens the lock-picking game.
                            inventory.RemoveItem(Item.Ch1_BoatHook);
                            resetPick = false;
                        }
                    }
                    break;

                case 6: //Drawing
                    if (layer.name.Equals("DrawingOfPazuzu"))
                    {
                        if (inventory.IsNotPick())
                        {
                            room.DisableArea("DrawingOfPazuzu");
                            // The area is swapped back to a hotspot, so the drawing is taken only
                            // once.
                            room.EnableHotSpot("DrawingOfPazuzu");
                            inventory.AddItem(Item.Ch1_DrawingOfPazuzu);
                            resetPick = false;
                        }
                    }
                    break;

                case 7: //Give BabylonTablets
                    if (layer.name.Equals("Morgana"))
                    {
                        if (inventory.IsPickUp(Item.Ch1_BabylonTablets)) //BabylonTablets
                        {
                            // Disabling Morgana's area ends UpdateStep step 7.
                            room.DisableArea("Morgana");
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_15);
                            resetPick = false;
                        }
                    }
                    break;

                case 8: //Negociate to have DrawingOfPazuzu
                    if (layer.name.Equals("Morgana"))
                    {
                        if (inventory.IsPickUp(Item.Ch1_DrawingOfPazuzu)) //DrawingOfPazuzu
                        {
                            NegociateDeduct.Show(NegociateDeduct.Text.ID_C01_D02_S01, Actor.Main.MorganaMorgani, Globals.player, negoItemTex, NegociateDeduct.Text.ID_C01_D02_S01);
                            // Setting the counter to 1 starts the sub-stage chain in UpdateStep
                            // step 8.
                            firstNego = 1;
                            resetPick = false;
                        }
                    }
                    break;

                case 9: //Give TicketPlan to Morgana
                    if (layer.name.Equals("Morgana"))
                    {
                        if (inventory.IsPickUp(Item.Ch1_TicketPlan))
                        {
                            room.DisableArea("Morgana");
                            DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP01_13);
                            resetPick = false;
                        }
                    }
                    break;
            }

            if (resetPick && inventory.IsPickUp())
            {
                inventory.ReleasePick();
            }

            SystHotSpot.Show(SystHotSpot.Type.NONE);
        }
    }

    //Scene can't start if busy
    protected override bool IsBusy()
    {
        // Either mini-game overlay being visible counts as busy.
        return puzzle.isVisible || picking.isVisible;
    }

    //SAVE & LOAD
    protected override RoomName.Room GetCurrentRoom()
    {
        return RoomName.Room.BritishMuseum;
    }

    /// <summary>
    /// The order is puzzle success, picking success, firstTutoSwitch, firstPuzzle, firstPicking,
    /// firstNarraTrap, firstNego. For example, the values true, false, 2, false, true, 0 and 0 give
    /// the string "1020100".
    /// </summary>
    protected override string GetSaveString()
    {
        string saveString = "";
        saveString += ((puzzle.success) ? ("1") : ("0"));
        saveString += ((picking.success) ? ("1") : ("0"));
        saveString += (firstTutoSwitch);
        saveString += ((firstPuzzle) ? ("1") : ("0"));
        saveString += ((firstPicking) ? ("1") : ("0"));
        saveString += (firstNarraTrap);
        saveString += (firstNego);

        return saveString;
    }

    protected override void SetSaveString(string save)
    {
        CropXRay();
        // Each field is read by index in the same order that GetSaveString writes. Any character
        // other than '0' counts as true.
        puzzle.success = (!(save[0] == '0'));
        picking.success = (!(save[1] == '0'));
        // Subtracting '0' turns a digit character into its number; for example, '2' becomes 2.
        firstTutoSwitch = (save[2] - '0');
        firstPuzzle = (!(save[3] == '0'));
        firstPicking = (!(save[4] == '0'));
        firstNarraTrap = (save[5] - '0');
        firstNego = (save[6] - '0');
        // The load path sets queueBGM to the same crowd track that step 0 starts.
        queueBGM = new string[] { "crowd" };
    }
}
