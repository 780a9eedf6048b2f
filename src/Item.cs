/// <summary>
/// Lists inventory items grouped by chapter, with Blank at value 0 ahead of every real item and Max
/// after the last, so real items run from 1 to 56 and Max is 57. Some names recur in several
/// chapters (Handkerchief, UnloadedGun, FirstWeight, Truncheon) as separate values. Inserting an
/// entry shifts every later value.
/// </summary>
public enum Item
{
  Blank,
  //Chapter1
  Ch1_Handkerchief, Ch1_Hook, Ch1_MetalRod, Ch1_ClosetKey, Ch1_BrokenChairLeg, Ch1_DropedNote, Ch1_BoatHook, Ch1_RainsuitMatchbox, Ch1_CuneiformMessage, Ch1_CuneiformDictionary, Ch1_UnloadedGun, Ch1_Towel, Ch1_TicketPlan, Ch1_BabylonTablets, Ch1_DrawingOfPazuzu,
  //Chapter2
  Ch2_PazuzuStatuePicture, Ch2_RuinsMap, Ch2_MorganaPicture, Ch2_Handkerchief, Ch2_WoodStick, Ch2_Rope, Ch2_StickAndHandkerchief, Ch2_UnlitTorch, Ch2_LitTorch, Ch2_BlakeClothedDisguise, Ch2_Matchbox, Ch2_FirstWeight, Ch2_SecondWeight,
  //Chapter3
  Ch3_MortimersHandkerchief, Ch3_Truncheon, Ch3_UnloadedGun, Ch3_Grid, Ch3_LetterFromRM, Ch3_NotesForSharkey, Ch3_BlakesMandate,
  //Chapter4
  Ch4_LetterOpener, Ch4_OilBottle, Ch4_OldLighter, Ch4_ObservatoryKey, Ch4_Arrowhead,
  //Chapter5
  Ch5_Key, Ch5_FirstWeight, Ch5_SecondWeight, Ch5_FirstMallet, Ch5_SecondMallet, Ch5_TinCan, Ch5_Truncheon, Ch5_EngineersClothing, Ch5_FlightPlan, Ch5_Crank,
  //Chapter6
  Ch6_TobaccoBag, Ch6_PenPaper, Ch6_CuneiformAlphabet, Ch6_SmallKey, Ch6_PazuzuBrothersList, Ch6_BlueValve,

  Max,
}
