/*
 * Wraps one Character value for the journal and keeps, in static fields shared by all instances,
 * that enum's description lines in the current language. Init must run before DescriptionString,
 * and it reloads only when Globals.language differs from the language last loaded.
 */
using UnityEngine;

/// <summary>
/// Journal's character text data.
/// </summary>
public class GameCharacter
{
  //--------------------------------------------------------------------------------
  //----------------------------------------------------------- MIXIN

  #region Private variable

  //
  // //
  private Character character;
  private static Globals.Language lang;
  private static string[ ][ ] dscStr = null;

  #endregion

  #region Public function

  //
  // //
  public GameCharacter(Character character)
  {
    this.character = character;
  }

  #endregion

  #region Variable function

  //
  // //
  public Character type { get { return character; } }

  public override string ToString()
  {
    return "" + character;
  }

  #endregion

  #region Mixin function

  //
  // //
  public static void Init()
  {
    // On the first call dscStr is null, so the table loads whatever the default value of lang is.
    if (dscStr != null && Globals.language == lang) {
      return;
    }

    TextReader textReader = new TextReader("Text/char_" + Globals.language, "\t", true);

    dscStr = new string[(int)Character.Max][];
    for (int i = 0; i < (int)Character.Max; ++i) {
      string temp = textReader.Get("" + (Character)i);
      // Each entry is split on '\n' into separate display lines.
      dscStr[i] = temp.Split(new char[ ] {'\n'});
    }

    lang = Globals.language;
  }

  //
  // //
  public static string[ ] DescriptionString(Character character)
  {
    return dscStr[(int)character];
  }

  #endregion
}
