/*
 * Wraps one Place value for the journal and keeps static, per-language description lines for every
 * Place below Place.Max. Init must run before DescriptionString, and it reloads only when
 * Globals.language changes.
 */
using UnityEngine;

/// <summary>
/// Journal's place text data.
/// </summary>
public class GamePlace
{
  //--------------------------------------------------------------------------------
  //----------------------------------------------------------- MIXIN

  #region Private variable

  //
  // //
  private Place place;
  private static Globals.Language lang;
  private static string[ ][ ] dscStr = null;

  #endregion

  #region Public function

  //
  // //
  public GamePlace(Place place)
  {
    this.place = place;
  }

  #endregion

  #region Variable function

  //
  // //
  public Place type { get { return place; } }

  public override string ToString()
  {
    return "" + place;
  }

  #endregion

  #region Mixin function

  //
  // //
  public static void Init()
  {
    if (dscStr != null && Globals.language == lang) {
      return;
    }

    TextReader textReader = new TextReader("Text/place_" + Globals.language, "\t", true);

    dscStr = new string[(int)Place.Max][];
    for (int i = 0; i < (int)Place.Max; ++i) {
      string temp = textReader.Get("" + (Place)i);
      // Each place's entry is looked up by its enum name and split on '\n' into lines.
      dscStr[i] = temp.Split(new char[ ] {'\n'});
    }

    lang = Globals.language;
  }

  //
  // //
  public static string[ ] DescriptionString(Place place)
  {
    // Throws while Init has not run, since the table is still null.
    return dscStr[(int)place];
  }

  #endregion
}
