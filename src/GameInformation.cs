/*
 * Wraps one Information value for the journal and caches, in static fields shared by all
 * instances, each value's description lines in the current language. Init fills the cache and must
 * come before DescriptionString; later calls do nothing until Globals.language changes.
 */
using UnityEngine;

/// <summary>
/// Journal's information text data.
/// </summary>
public class GameInformation
{
  //--------------------------------------------------------------------------------
  //----------------------------------------------------------- MIXIN

  #region Private variable

  //
  // //
  private Information information;
  private static Globals.Language lang;
  private static string[ ][ ] dscStr = null;

  #endregion

  #region Public function

  //
  // //
  public GameInformation(Information information)
  {
    this.information = information;
  }

  #endregion

  #region Variable function

  //
  // //
  public Information type { get { return information; } }

  public override string ToString()
  {
    return "" + information;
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

    // Rows are looked up by the enum member's name in a tab-separated text resource chosen by
    // language.
    TextReader textReader = new TextReader("Text/info_" + Globals.language, "\t", true);

    dscStr = new string[(int)Information.Max][];
    for (int i = 0; i < (int)Information.Max; ++i) {
      string temp = textReader.Get("" + (Information)i);
      dscStr[i] = temp.Split(new char[ ] {'\n'});
    }

    lang = Globals.language;
  }

  //
  // //
  public static string[ ] DescriptionString(Information information)
  {
    // Indexes by the enum's integer value, so it throws while Init has not run and the table is
    // still null.
    return dscStr[(int)information];
  }

  #endregion
}
