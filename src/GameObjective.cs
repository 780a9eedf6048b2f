/*
 * Tracks one Objective and whether it is complete, and caches in static fields the text of every
 * objective in the current language. Init loads the table once per language and must run before
 * DescriptionString.
 */
using UnityEngine;

/// <summary>
/// Journal's objective text data.
/// </summary>
public class GameObjective
{
  //--------------------------------------------------------------------------------
  //----------------------------------------------------------- MIXIN

  #region Private variable

  //
  // //
  private Objective objective;
  private static Globals.Language lang;
  private static string[ ][ ] dscStr = null;

  #endregion

  #region Public variable

  //
  // //
  public bool complete;

  #endregion

  #region Public function

  //
  // //
  public GameObjective(Objective objective)
  {
    this.objective = objective;
    // Objectives start incomplete; saves write this flag next to each objective.
    this.complete = false;
  }

  #endregion

  #region Variable function

  //
  // //
  public Objective type { get { return objective; } }

  public override string ToString()
  {
    return "" + objective;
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

    TextReader textReader = new TextReader("Text/objt_" + Globals.language, "\t", true);

    dscStr = new string[(int)Objective.Max][];
    for (int i = 0; i < (int)Objective.Max; ++i) {
      string temp = textReader.Get("" + (Objective)i);
      // Unlike the other journal tables, the text is kept whole as a single element, so any
      // newlines stay inside one string.
      dscStr[i] = new string[1] {temp};
    }

    lang = Globals.language;
  }

  //
  // //
  public static string[ ] DescriptionString(Objective objective)
  {
    return dscStr[(int)objective];
  }

  #endregion
}
