/*
 * Runs the bottom inventory bar: the list of held items, the item picked up onto the cursor,
 * combining two items, switching between the two main actors, and the pop-ups for items arriving
 * and leaving. Update advances timers and the bar's slide each frame. OnGUI draws the bar and
 * turns clicks into pick-up or combine actions, and OnPopUp draws the item animations on top.
 * Awake must run before OnGUI, since it loads the textures and skin.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Game inventory.
/// </summary>
public class GameInventory
{
  #region Private variable

  /// <summary>
  /// Items in slot order; the index is the slot drawn on the bar and the order GameProfile saves.
  /// </summary>
  private List<GameItem> items;
  /// <summary>
  /// Item shown in the centre pop-up; while it is set, isBusy is true.
  /// </summary>
  private GameItem incomingItem;
  private float incomingTime;
  /// <summary>
  /// True when the incoming item must be appended once its pop-up ends; combined results are
  /// already in the list, so it is false for them.
  /// </summary>
  private bool incomingAddi;
  private GameItem outcomingItem;
  private float outcomingTime;
  private Vector2 outcomingPosi;
  private GameItem swapIn;
  private GameItem swapOut;
  /// <summary>
  /// Runs from 0 to 1 while the old item fades out and the new one fades in.
  /// </summary>
  private float swapFade;
  private int swapIndex;

  #endregion

  //--------------------------------------------------------------------------------
  //----------------------------------------------------------- MAIN

  #region Public static variable

  //
  // //
  public static int MAX_INVENT_MOVE = 100;
  public static int ITEM_BUTTON_SIZE = 100;

  #endregion

  #region Public variable

  //
  // //
  public bool isGameBusy = false;

  //
  // //
  private GameItem pickUpItem;
  public bool allowCombine;
  public bool allowSwitch;

  //
  // //
  private Actor.Main currPlayer;
  /// <summary>
  /// Animated position between the two players' integer values; while it differs from currPlayer a
  /// switch frame is drawn instead of the button.
  /// </summary>
  private float aniSwitchPlayer;
  private Texture[ ][ ] texSwitchPlayer;

  //
  // //
  private Texture hudTex;
  private GUISkin hudSkin;

  //
  // //
  private bool invOn;
  /// <summary>
  /// Vertical offset of the bar: 0 when fully shown, MAX_INVENT_MOVE when hidden below the screen.
  /// </summary>
  private float invMove;
  /// <summary>
  /// Seconds the pointer must stay in the open zone before the bar starts sliding up; it is
  /// restored to 0.25 only once the bar is fully hidden again.
  /// </summary>
  private float invDelay;

  //
  // //
  private bool logOn;

  #endregion

  #region Public function

  //
  // //
  public GameInventory()
  {
    items = new List<GameItem>();
  }

  #endregion

  #region Variable function

  //
  // //
  public bool isBusy { get { return incomingItem != null; } }

  #endregion

  #region Pick Up function

  //
  // //
  public bool IsPickUp(Item item)
  {
    return pickUpItem != null && pickUpItem.type == item;
  }

  //
  // //
  public bool IsPickUp()
  {
    return pickUpItem != null;
  }

  //
  // //
  public bool IsNotPick()
  {
    return pickUpItem == null;
  }

  //
  // //
  public void ReleasePick(bool ani = false)
  {
    if (ani) {
      outcomingItem = pickUpItem;
      outcomingTime = 0;
      // The released item flies from the first touch position back toward its slot over 0.25
      // seconds in OnPopUp.
      outcomingPosi = TouchManager.GetPosition(0);
    }

    pickUpItem = null;
  }

  #endregion

  #region Item function

  //
  // //
  public void AddItem(Item item, bool now = false)
  {
    // Without now, the item is not in the list until Update finishes its 1.5-second pop-up, so
    // ContainsItem returns false for it until then.
    if (!now) {
      incomingItem = new GameItem(item);
      incomingTime = 0f;
      incomingAddi = true;
      // SFX Take.
      Sound.StartSFX("take_object", false);

    } else {
      items.Add(new GameItem(item));
    }
  }

  //
  // //
  public bool ContainsItem(Item item)
  {
    foreach (GameItem i in items) {
      if (i.type == item) {
        return true;
      }
    }
    return false;
  }

  //
  // //
  public void RemoveItem(Item item)
  {
    // Remove the pick up if it is the same item.
    if (pickUpItem != null && pickUpItem.type == item) {
      pickUpItem = null;
    }

    // Scanning from the end removes only the last slot holding that type, then stops.
    for (int i = items.Count - 1; i >= 0; --i) {
      if (items[i].type == item) {
        items.RemoveAt(i);
        return;
      }
    }
  }

  //
  // //
  public void SwitchItem(GameItem oldItem, GameItem newItem)
  {
    if (oldItem == null || newItem == null) {
      return;
    }

    swapIn = newItem;
    swapOut = oldItem;
    swapFade = 0;
    // If oldItem is not in the list nothing is replaced, so no crossfade is drawn, though the swap
    // timer still runs.
    swapIndex = items.IndexOf(oldItem);
    if (swapIndex >= 0) {
      items[swapIndex] = newItem;
    }
  }

  #endregion

  #region Inventory function

  //
  // //
  public void Clear()
  {
    pickUpItem = null;
    incomingItem = null;
    outcomingItem = null;
    items.Clear();
  }

  //
  // //
  public int CountItem()
  {
    return items.Count;
  }

  //
  // //
  public GameItem GetItem(int slot)
  {
    return items[slot];
  }

  //
  // //
  public void SetCurrentPlayer(Actor.Main player)
  {
    Globals.player = player;
    currPlayer = player;
    // Setting the animation value straight to the player's value means no switch animation plays,
    // unlike a change that Update detects.
    aniSwitchPlayer = (int)player;
  }

  //
  // //
  public int GetBarLevel()
  {
    return (int)(MAX_INVENT_MOVE - invMove);
  }

  #endregion

  #region Awake, Update, OnGUI and OnPopUp function

  //
  // //
  public void Awake()
  {
    // Assets load only once per instance; later calls just reset the bar to hidden, with its
    // opening delay.
    if (hudTex == null) {
      hudTex = Resources.Load("Play/Hud/Inventory/board_inventory") as Texture;
      hudSkin = Resources.Load("Play/Hud/hudSkin") as GUISkin;
      texSwitchPlayer = new Texture[2][];
      texSwitchPlayer[0] = new Texture[6];
      texSwitchPlayer[0][0] = Resources.Load("Play/Hud/Inventory/oDoor/b_man1_idle") as Texture;
      texSwitchPlayer[0][1] = Resources.Load("Play/Hud/Inventory/oDoor/b_manX_ani1") as Texture;
      texSwitchPlayer[0][2] = Resources.Load("Play/Hud/Inventory/oDoor/b_manX_ani2") as Texture;
      texSwitchPlayer[0][3] = Resources.Load("Play/Hud/Inventory/oDoor/b_manX_ani3") as Texture;
      texSwitchPlayer[0][4] = Resources.Load("Play/Hud/Inventory/oDoor/b_manX_ani4") as Texture;
      texSwitchPlayer[0][5] = Resources.Load("Play/Hud/Inventory/oDoor/b_man2_idle") as Texture;
      texSwitchPlayer[1] = new Texture[6];
      texSwitchPlayer[1][0] = Resources.Load("Play/Hud/Inventory/iDoor/b_man1_idle") as Texture;
      texSwitchPlayer[1][1] = Resources.Load("Play/Hud/Inventory/iDoor/b_manX_ani1") as Texture;
      texSwitchPlayer[1][2] = Resources.Load("Play/Hud/Inventory/iDoor/b_manX_ani2") as Texture;
      texSwitchPlayer[1][3] = Resources.Load("Play/Hud/Inventory/iDoor/b_manX_ani3") as Texture;
      texSwitchPlayer[1][4] = Resources.Load("Play/Hud/Inventory/iDoor/b_manX_ani4") as Texture;
      texSwitchPlayer[1][5] = Resources.Load("Play/Hud/Inventory/iDoor/b_man2_idle") as Texture;
    }

    //--- Initiate attributes ---//
    invOn = false;
    invMove = MAX_INVENT_MOVE;
    invDelay = 0.25f;
  }

  //
  // //
  public void Update()
  {
    // Switch Player Position.
    if (currPlayer != Globals.player) {
      currPlayer = Globals.player;
      // A change made elsewhere starts the animation at 1 minus the new value, so with values 0
      // and 1 it runs from the old player's end.
      aniSwitchPlayer = 1 - (int)currPlayer;
    }
    if (aniSwitchPlayer < (int)currPlayer) {
      // At 4 units per second, a full swing from 0 to 1 takes 0.25 seconds; the clamp stops it
      // exactly on the target.
      aniSwitchPlayer += Time.deltaTime * 4f;
      if (aniSwitchPlayer > (int)currPlayer) {
        aniSwitchPlayer = (int)currPlayer;
      }
    } else if (aniSwitchPlayer > (int)currPlayer) {
      aniSwitchPlayer -= Time.deltaTime * 4f;
      if (aniSwitchPlayer < (int)currPlayer) {
        aniSwitchPlayer = (int)currPlayer;
      }
    }

    // Incoming item.
    if (incomingItem != null) {
      incomingTime += Time.deltaTime;
      // After 1.5 seconds the item settles: it is added to the list if it was new, and the cursor
      // hold is cleared.
      if (incomingTime >= 1.5f) {
        if (incomingAddi) {
          items.Add(incomingItem);
        }
        incomingItem = null;
        pickUpItem = null;
      }

    } else if (pickUpItem != null && !PauseGame.isVisible) {
      float width = pickUpItem.tex.width * 0.5f;
      float height = pickUpItem.tex.height * 0.5f;
      CursorManager.Attach(pickUpItem.tex, new Rect(width / 2, height / 2, width, height));
    } else {
      CursorManager.Attach(null, new Rect());
    }

    // Outcoming item.
    if (outcomingItem != null) {
      outcomingTime += Time.deltaTime;
      if (outcomingTime >= 0.25f) {
        outcomingItem = null;
      }
    }

    // Swapping item.
    if (swapIn != null) {
      swapFade += Time.deltaTime * 4;
      if (swapFade >= 1) {
        swapIn = null;
        swapOut = null;
      }
    }

    // Inventory on-off.
    Vector2 position = TouchManager.GetPosition(0);
    // The switch tab zone is 200 by 72 pixels, centred on the bottom edge.
    Rect switchRect = new Rect(Globals.GAME_WIDTH / 2 - 100, Globals.GAME_HEIGHT - 72, 200, 72);
    // This zone moves with invMove, so once the bar is up it stays open while the pointer is over
    // it; the 20 pixels above the slots also count.
    Rect barRect = new Rect(0, Globals.GAME_HEIGHT - ITEM_BUTTON_SIZE + invMove - 20, Globals.GAME_WIDTH, ITEM_BUTTON_SIZE + 20);
    // Any of the listed overlays being visible, or isGameBusy, keeps the bar closed whatever the
    // pointer does.
    invOn = !Globals.profile.travelogue.isVisible && !DialogTuto.isVisible && !Narration.isVisible && !NegociateDeduct.isVisible && ! isGameBusy && (position.y >= Globals.GAME_HEIGHT || switchRect.Contains(position) || barRect.Contains(position));
    if (invOn) {
      // Opening waits for invDelay to run out first; at 800 pixels per second the 100-pixel slide
      // then takes 0.125 seconds.
      if (invDelay == 0) {
        if (invMove > 0) {
          invMove -= Time.deltaTime * 8f * MAX_INVENT_MOVE;
          if (invMove < 0) {
            invMove = 0;
          }
        }
      } else {
        invDelay -= Time.deltaTime;
        if (invDelay < 0) {
          invDelay = 0;
        }
      }

    } else if (invMove < MAX_INVENT_MOVE) {
      // Closing has no delay and resets invDelay once the bar is fully hidden, so the next opening
      // waits again.
      invMove += Time.deltaTime * 8f * MAX_INVENT_MOVE;
      if (invMove >= MAX_INVENT_MOVE) {
        invMove = MAX_INVENT_MOVE;
        invDelay = 0.25f;
      }
    }

    // Log off.
    if (logOn && !Globals.profile.travelogue.isVisible) {
      logOn = false;
    }
  }

  //
  // //
  public void OnGUI()
  {
    // Left edge of seven centred slots; a width of 1000 gives (1000 - 700) / 2 = 150.
    int offX = (Globals.GAME_WIDTH - ITEM_BUTTON_SIZE*7) / 2;
    // Unlike the opening test in Update, this also blocks input while the pause menu is visible.
    bool interactable = !Globals.profile.travelogue.isVisible && !DialogTuto.isVisible && !Narration.isVisible && !NegociateDeduct.isVisible && ! PauseGame.isVisible && ! isGameBusy;

    // Variables to be set within thinking.
    Item releaseItem = Item.Max;
    // Filled when a click produces a combination; the list changes only after the loop, so slots
    // do not shift while it runs.
    int releaseSlot = -1;

    // Get needed styles.
    GUIStyle switchbuttonStyle = hudSkin.GetStyle("invSwitch");
    Texture switchButtonTex = switchbuttonStyle.normal.background;
    GUIStyle logbuttonStyle = hudSkin.GetStyle("logButton." + Globals.language);
    Texture logButtonTex = logbuttonStyle.normal.background;
    GUIStyle playbuttonStyle = hudSkin.GetStyle("playerSwitch." + (Globals.chapter == 1 || Globals.chapter == 3 ? "i." : "o.") + Globals.player);
    Texture playButtonTex = playbuttonStyle.normal.background;

    //--- Draw interactable part ---//
    GUI.DrawTexture(new Rect(439, 613 + MAX_INVENT_MOVE, switchButtonTex.width, switchButtonTex.height), switchButtonTex);

    //--- Draw bar part ---//
    // Inventory's board.
    GUI.DrawTexture(new Rect(96, 648 + invMove, hudTex.width, hudTex.height), hudTex);

    // LOG button.
    if (interactable) {
      if (GUI.Button(new Rect(883, 668 + invMove, logButtonTex.width, logButtonTex.height), new GUIContent(string.Empty, "Log_Btn"), logbuttonStyle)) {
        Globals.profile.travelogue.Show();
        Sound.StartSFX("interface_validation", false);
      }

    } else {
      GUI.DrawTexture(new Rect(883, 668 + invMove, logButtonTex.width, logButtonTex.height), logButtonTex);
    }

    // Player switch button.

    Rect playerSwitchRect = new Rect(0, Globals.GAME_HEIGHT - playButtonTex.height * (MAX_INVENT_MOVE - invMove) / MAX_INVENT_MOVE, playButtonTex.width, playButtonTex.height);

    // The rect above rises with the bar: its top is the screen height minus the texture height,
    // scaled by how far the bar is shown. No button is drawn mid-animation, so the player cannot
    // switch again until it ends.
    if (aniSwitchPlayer != (int)currPlayer) {
      // The frame index runs over the six frames as aniSwitchPlayer goes from 0 to 1.
      GUI.DrawTexture(playerSwitchRect, texSwitchPlayer[(Globals.chapter == 1 || Globals.chapter == 3 ? 1 : 0)][(int)(aniSwitchPlayer * texSwitchPlayer[0].Length)]);

    } else if (allowSwitch && interactable) {
      if (GUI.Button(playerSwitchRect, new GUIContent(string.Empty, "Player"), playbuttonStyle)) {
        // Only Globals.player changes here; Update sees the difference and plays the switch
        // animation.
        Globals.player = (Globals.player == Actor.Main.FrancisBlake) ? Actor.Main.PhilipMortimer : Actor.Main.FrancisBlake;
        Sound.StartSFX("interface_validation", false);
        // Remove Pick up.
        if (IsPickUp()) {
          ReleasePick(false);
        }
      }

    } else {
      GUI.DrawTexture(playerSwitchRect, playButtonTex);
    }

    // Item slots.
    for (int i = 0; i < items.Count; ++i) {

      // Swap in animation.
      if (items[i] == swapIn) {
        GUI.color = new Color(1f, 1f, 1f, 1f - swapFade);
        GUI.Button(new Rect(offX + ITEM_BUTTON_SIZE * i, invMove + Globals.GAME_HEIGHT - ITEM_BUTTON_SIZE, ITEM_BUTTON_SIZE, ITEM_BUTTON_SIZE), swapOut.tex, hudSkin.button);
        GUI.color = new Color(1f, 1f, 1f, swapFade);
      }

      // Bottom bar item's slot.
      bool buzz;
      // The slot is drawn empty for blank items and for the item in flight: the incoming item if
      // there is one, otherwise the item held on the cursor.
      if (items[i].type == Item.Blank || (incomingItem == null ? pickUpItem == items[i] : incomingItem == items[i])) {
        buzz = GUI.Button(new Rect(offX + ITEM_BUTTON_SIZE * i, invMove + Globals.GAME_HEIGHT - ITEM_BUTTON_SIZE, ITEM_BUTTON_SIZE, ITEM_BUTTON_SIZE), string.Empty, hudSkin.button);

      } else {
        buzz = GUI.Button(new Rect(offX + ITEM_BUTTON_SIZE * i, invMove + Globals.GAME_HEIGHT - ITEM_BUTTON_SIZE, ITEM_BUTTON_SIZE, ITEM_BUTTON_SIZE), items[i].tex, hudSkin.button);
      }


      // Inventory's action.
      if (buzz && items[i].type != Item.Blank && interactable) {
        // A first click picks the item up. A second click on any item tries to combine the two,
        // and clears the hold when the pair has no recipe or combining is off.
        if (pickUpItem == null) {
          pickUpItem = items[i];
          // SFX Take.
          Sound.StartSFX("take_object", false);

        } else if (allowCombine) {
          // Clicking the held item itself matches no recipe, so it simply drops it.
          releaseItem = GameItem.Combine(pickUpItem.type, items[i].type);
          if (releaseItem != Item.Max) {
            releaseSlot = i;

          } else {
            pickUpItem = null;
          }

        } else {
          pickUpItem = null;
        }
      }

      // Reset color.
      if (items[i] == swapIn) {
        GUI.color = new Color(1f, 1f, 1f, 1);
      }
    }

    // Finish the combination.
    if (releaseItem != Item.Max) {
      // The result is shown as an incoming pop-up, but with incomingAddi false, since it is
      // inserted into the list right here.
      GameItem gameItem = new GameItem(releaseItem);
      incomingItem = gameItem;
      incomingTime = 0;
      incomingAddi = false;

      // Removing the held item first shifts later slots left by one. Example: held item in slot 1,
      // clicked slot 3. releaseSlot becomes 2, removing slot 1 moves the clicked item to 2, and it
      // is removed and replaced by the result there.
      if (releaseSlot > items.IndexOf(pickUpItem)) {
        releaseSlot -= 1;
      }
      items.Remove(pickUpItem);
      items.Remove(items[releaseSlot]);
      items.Insert(releaseSlot, gameItem);

      pickUpItem = gameItem;
      // SFX Item Combine.
      Sound.StartSFX("item_combine", false);
    }
  }

  //
  // //
  public void OnPopUp()
  {
    int offX = (Globals.GAME_WIDTH - ITEM_BUTTON_SIZE*7) / 2;

    //--- Animate incoming item. ---//
    if (incomingItem != null) {
      float sizeAni;
      float fadeAni;
      float moveAni;

      // Three phases over 1.5 seconds: the item grows from half size and fades in until 0.25,
      // holds at full size until 1.25, then shrinks to 0 over the last 0.25 while the box shrinks
      // to half.
      if (incomingTime < 0.25f) {
        sizeAni = 0.5f + incomingTime * 2;
        fadeAni = incomingTime * 4;
        moveAni = sizeAni;
      } else if (incomingTime < 1.25f) {
        sizeAni = 1f;
        fadeAni = 1f;
        moveAni = 1f;
      } else {
        sizeAni = (1.5f - incomingTime) * 4;
        fadeAni = sizeAni;
        moveAni = (1.5f - incomingTime) * 2 + 0.5f;
      }

      // Get needed styles.
      GUIStyle boxStyle = hudSkin.GetStyle("itemBox");
      Texture boxTex = boxStyle.normal.background;

      // BG.
      Matrix4x4 matrix = GUI.matrix;
      GUI.color = new Color(1f, 1f, 1f, fadeAni);
      if (moveAni > 0) {
        GUIUtility.ScaleAroundPivot(new Vector2(moveAni, moveAni), new Vector2(Globals.GAME_WIDTH / 2, Globals.GAME_HEIGHT / 2));
        GUI.Box(new Rect((Globals.GAME_WIDTH - boxTex.width) / 2, (Globals.GAME_HEIGHT - boxTex.height) / 2, boxTex.width, boxTex.height), GameItem.NameString(incomingItem.type), boxStyle);
        GUI.matrix = matrix;
      }
      GUI.color = new Color(1f, 1f, 1f, 1f);

      // Item draw.
      float offsetX;
      float offsetY;

      if (incomingTime < 1.25f) {
        offsetX = 0;
        offsetY = 0;
        if (incomingTime < 0.25f) {
          GUI.color = new Color(1f, 1f, 1f, incomingTime * 4);
        }

      } else {
        // Slot -1 means the item is not yet in the list, so the animation aims at the next free
        // slot after the last item.
        int slot = items.IndexOf(incomingItem);
        if (slot == -1) {
          slot = items.Count;
        }
        // The offset grows as sizeAni shrinks, moving the item from screen centre to its slot's
        // centre on the bottom edge; at incomingTime 1.375, sizeAni is 0.5 and the item is
        // halfway.
        offsetX = (offX + ITEM_BUTTON_SIZE/2 + ITEM_BUTTON_SIZE * slot - Globals.GAME_WIDTH / 2) * (1 - sizeAni);
        offsetY = (Globals.GAME_HEIGHT - Globals.GAME_HEIGHT / 2) * (1 - sizeAni);
      }

      Texture itemTex = incomingItem.tex;
      Rect itemRect = new Rect((Globals.GAME_WIDTH - itemTex.width * sizeAni) / 2 + offsetX, (Globals.GAME_HEIGHT - itemTex.height * sizeAni) / 2 + offsetY, itemTex.width * sizeAni, itemTex.height * sizeAni);
      GUI.DrawTexture(itemRect, itemTex);

      // Reset color.
      if (incomingTime < 0.25f) {
        GUI.color = new Color(1f, 1f, 1f, 1f);
      }

      // Stop the cursor as long as the item on screen.
      CursorManager.Attach(null, new Rect());
    }

    //--- Animate outcoming item. ---//
    if (outcomingItem != null) {
      // Over 0.25 seconds the size falls from 0.5 to 0 while the offset factor rises from 0 to 1,
      // so the item shrinks as it reaches its slot.
      float sizeAni = 0.5f - outcomingTime * 2;

      Texture itemTex = outcomingItem.tex;
      int slot = items.IndexOf(outcomingItem);
      if (slot == -1) {
        slot = items.Count;
      }
      float offsetX = (offX + ITEM_BUTTON_SIZE/2 + ITEM_BUTTON_SIZE * slot - outcomingPosi.x) * outcomingTime * 4;
      float offsetY = (Globals.GAME_HEIGHT - outcomingPosi.y) * outcomingTime * 4;
      Rect itemRect = new Rect(outcomingPosi.x - itemTex.width * sizeAni / 2 + offsetX, outcomingPosi.y - itemTex.height * sizeAni / 2 + offsetY, itemTex.width * sizeAni, itemTex.height * sizeAni);
      GUI.DrawTexture(itemRect, itemTex);
    }
  }

  #endregion
}
