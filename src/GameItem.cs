/*
 * Pairs an Item value with its texture, loaded when the GameItem is built, and keeps a static,
 * per-language table of item names. Combine holds the crafting recipes. The static form maps two
 * item types to a result, or to Item.Max when they do not combine. The instance form wraps that
 * result in a new GameItem or returns null.
 */
using UnityEngine;

/// <summary>
/// Store item texture with its type.
/// </summary>
public class GameItem
{
  //--------------------------------------------------------------------------------
  //----------------------------------------------------------- MIXIN

  #region Private variable

  //
  // //
  private Item item;
  private static Globals.Language lang;
  private static string[ ] namStr = null;

  #endregion

  #region Public variable

  //
  // //
  public Texture tex;

  #endregion

  #region Public function

  //
  // //
  public GameItem(Item type)
  {
    item = type;

    // Blank has its own "blank" texture, since there is no Play/Item file for it.
    if (type == Item.Blank) {
      tex = Resources.Load("blank") as Texture;

    } else {
      tex = Resources.Load("Play/Item/" + type) as Texture;      
    }
  }

  //
  // //
  public Item type { get { return item; } }

  //
  // //
  public GameItem Combine(GameItem other)
  {
    Item combination = Combine(item, other.item);
    if (combination != Item.Max) {
      return new GameItem(combination);
    }

    return null;
  }

  public override string ToString()
  {
    return "" + item;
  }

  #endregion

  #region Mixin function
  
  //
  // //
  public static void Init()
  {
    if (namStr != null && Globals.language == lang) {
      return;
    }

    TextReader textReader = new TextReader("Text/item_" + Globals.language, "\t", true);

    // There is one name per enum value below Item.Max; Item.Max itself serves as the "no item"
    // result and has no entry, so NameString(Item.Max) would be out of range.
    namStr = new string[(int)Item.Max];
    for (int i = 0; i < (int)Item.Max; ++i) {
      namStr[i] = textReader.Get("" + (Item)i);
    }

    lang = Globals.language;
  }

  //
  // //
  public static string NameString(Item item)
  {
    return namStr[(int)item];
  }

  //
  // //
  public static Item Combine(Item item1, Item item2)
  {
    // Every recipe is listed in both orders, so the result does not depend on which item is held
    // and which is clicked; a hook with a broken chair leg gives a boat hook either way. Torch
    // recipes chain: stick with handkerchief, then with rope, then with matchbox.
    switch (item1) {
      case Item.Ch1_Hook:
      if (item2 == Item.Ch1_BrokenChairLeg) {
        return Item.Ch1_BoatHook;
      }
      break;

      case Item.Ch1_BrokenChairLeg:
      if (item2 == Item.Ch1_Hook) {
        return Item.Ch1_BoatHook;
      }
      break;

      case Item.Ch2_WoodStick:
      if (item2 == Item.Ch2_Handkerchief) {
        return Item.Ch2_StickAndHandkerchief;
      }
      break;

      case Item.Ch2_Handkerchief:
      if (item2 == Item.Ch2_WoodStick) {
        return Item.Ch2_StickAndHandkerchief;
      }
      break;

      case Item.Ch2_StickAndHandkerchief:
      if (item2 == Item.Ch2_Rope) {
        return Item.Ch2_UnlitTorch;
      }
      break;

      case Item.Ch2_Rope:
      if (item2 == Item.Ch2_StickAndHandkerchief) {
        return Item.Ch2_UnlitTorch;
      }
      break;

      case Item.Ch2_UnlitTorch:
      if (item2 == Item.Ch2_Matchbox) {
        return Item.Ch2_LitTorch;
      }
      break;

      case Item.Ch2_Matchbox:
      if (item2 == Item.Ch2_UnlitTorch) {
        return Item.Ch2_LitTorch;
      }
      break;
    }

    return Item.Max;
  }

  #endregion
}
