using UnityEngine;

/// <summary>
/// Journal's object/symbol text data.
/// </summary>
public class GameObjectSymbol
{
  //--------------------------------------------------------------------------------
  //----------------------------------------------------------- MIXIN

  #region Private variable

  //
  // //
  private ObjectSymbol objectSymbol;
  private static Globals.Language lang;
  private static string[ ][ ] dscStr = null;

  #endregion

  #region Public function

  //
  // //
  public GameObjectSymbol(ObjectSymbol objectSymbol)
  {
    this.objectSymbol = objectSymbol;
  }

  #endregion

  #region Variable function

  //
  // //
  public ObjectSymbol type { get { return objectSymbol; } }

  public override string ToString()
  {
    return "" + objectSymbol;
  }

  #endregion

  #region Mixin function

  //
  // //
  public static void Init()
  {
    // The cached texts are kept until Globals.language differs from the language they were loaded
    // for.
    if (dscStr != null && Globals.language == lang) {
      return;
    }

    TextReader textReader = new TextReader("Text/objSym_" + Globals.language, "\t", true);

    dscStr = new string[(int)ObjectSymbol.Max][];
    for (int i = 0; i < (int)ObjectSymbol.Max; ++i) {
      string temp = textReader.Get("" + (ObjectSymbol)i);
      // Newlines in a text entry become separate lines of the description array.
      dscStr[i] = temp.Split(new char[ ] {'\n'});
    }

    lang = Globals.language;
  }

  //
  // //
  public static string[ ] DescriptionString(ObjectSymbol objectSymbol)
  {
    return dscStr[(int)objectSymbol];
  }

  // See which is object and which is symbol.
  public static bool IsObject(ObjectSymbol type)
  {
    // The enum order is significant: every value before ID_SYMBOLE_BABYLONETABLE01 is an object and every
    // value from it on is a symbol, so new entries must be placed on the right side.
    return (int)type < (int)ObjectSymbol.ID_SYMBOLE_BABYLONETABLE01;
  }
  
  //
  // //
  public static bool IsSymbol(ObjectSymbol type)
  {
    return (int)type >= (int)ObjectSymbol.ID_SYMBOLE_BABYLONETABLE01;
  }

  #endregion
}
