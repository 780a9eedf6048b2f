/*
 * Holds one save slot: its name, inventory, journal and the loader fields that say where to
 * resume. It reads and writes them as a plain text file with one value per line. LoadGame and
 * SaveGame must walk the fields in the same order, since the file has no keys; each list is
 * written as a count line followed by its entries. PreLoad reads only the name line and then hands
 * the file to Reset, which loads it fully.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Game profile, all the data that must be saved to recreate the current player step of a game.
/// </summary>
public class GameProfile
{
  #region Private variable

  /// <summary>
  /// Remembered path: LoadGame and SaveGame fall back to it when called without a name, and update
  /// it when given one.
  /// </summary>
  private string fileName = null;
  private string profileName;
  private GameInventory gameInventory;
  private GameTravelogue gameTravelogue;

  #endregion

  //--------------------------------------------------------------------------------
  //----------------------------------------------------------- MAIN

  #region Public variable

  //
  // //
  public bool loadProgress;
  public string sceneName;
  public RoomName.Room roomName;
  public string roomProperty;
  public int saveStep;
  public string saveProperty;
  public float saveMaximumTime;
  public float saveRemainTime;

  #endregion

  #region Public function

  //
  // //
  public GameProfile(string name)
  {
    // The constructor leaves fileName null, so loading and saving do nothing until a path is given
    // or PreLoad sets one.
    profileName = name;
    gameInventory = new GameInventory();
    gameTravelogue = new GameTravelogue();
  }

  #endregion

  #region Variable function

  //
  // //
  public string name { get { return profileName; } }

  //
  // //
  public GameInventory inventory { get { return gameInventory; } }

  //
  // //
  public GameTravelogue travelogue { get { return gameTravelogue; } }

  #endregion

  #region Pre-loader function

  //
  // //
  public static GameProfile PreLoad(string fileName)
  {
    StreamReader reader = File.OpenText(fileName);

    string name = reader.ReadLine();
    reader.Close();

    GameProfile profile = new GameProfile(name);
    profile.fileName = fileName;
    // Reset(false) parses the whole file, then swaps in an empty inventory and travelogue, so only
    // the name, loader fields, loadProgress and the player set on Globals remain.
    profile.Reset(false);

    return profile;
  }

  #endregion

  #region Profile function

  //
  // //
  public void  Reset(bool reload = true)
  {
    // LoadGame appends to the inventory and travelogue rather than clearing them, so a reload
    // first replaces both with new empty objects to avoid doubled entries.
    if (reload) {
      gameInventory = new GameInventory();
      gameTravelogue = new GameTravelogue();
      LoadGame(fileName);
    } else {
      LoadGame(fileName);
      gameInventory = new GameInventory();
      gameTravelogue = new GameTravelogue();
    }
  }

  #endregion

  #region Save-Loader function

  /// <summary>
  /// Load the file and restore it in the GameProfile. 
  /// </summary>
  /// <param name="fileName">File name that need to be loaded.</param>
  public void  LoadGame(string fileName = null)
  {
    if (fileName == null) {
      fileName = this.fileName;
    } else {
      this.fileName = fileName;
    }

    // With no path stored or given, nothing is read and loadProgress keeps its value.
    if (fileName == null) {
      return;
    }

    using StreamReader reader = File.OpenText(fileName);

    //--- Read Profile Informations ---//
    profileName = reader.ReadLine();
    // These flags come before the inventory list, matching the order SaveGame writes them.
    gameInventory.allowCombine = bool.Parse(reader.ReadLine());
    gameInventory.allowSwitch = bool.Parse(reader.ReadLine());

    //--- Read Inventory Informations ---//
    int invSize = int.Parse(reader.ReadLine());
    for (int i = 0; i < invSize; ++i) {
      // Items are added with now set to true, so they go straight into the list without the
      // pick-up animation or sound.
      gameInventory.AddItem((Item)int.Parse(reader.ReadLine()), true);
    }

    //--- Read Travelogue Informations ---//
    for (int chapter = 1; chapter <= Globals.CHAPTER_COUNT; ++chapter) {
      // One block per chapter from 1 to CHAPTER_COUNT: a count, then, for each objective, its enum
      // value and a True/False completion line.
      int objSize = int.Parse(reader.ReadLine());
      for (int i = 0; i < objSize; ++i) {
        Objective objective = (Objective)int.Parse(reader.ReadLine());
        gameTravelogue.AddObjective(chapter, objective);
        if (bool.Parse(reader.ReadLine())) {
          gameTravelogue.CompleteObjective(chapter, objective);
        }
      }
    }

    int infSize = int.Parse(reader.ReadLine());
    for (int i = 0; i < infSize; ++i) {
      gameTravelogue.AddInformation((Information)int.Parse(reader.ReadLine()));
    }

    // Objects/symbols and places are stored per map, with a count block for every Map below
    // Map.Max even when a map has no entries.
    for (int map = 0; map < (int)Map.Max; ++map) {
      int objSize = int.Parse(reader.ReadLine());
      for (int i = 0; i < objSize; ++i) {
        ObjectSymbol objectSymbol = (ObjectSymbol)int.Parse(reader.ReadLine());
        gameTravelogue.AddObjectSymbol((Map)map, objectSymbol);
      }
    }

    int chrSize = int.Parse(reader.ReadLine());
    for (int i = 0; i < chrSize; ++i) {
      gameTravelogue.AddCharacter((Character)int.Parse(reader.ReadLine()));
    }

    for (int map = 0; map < (int)Map.Max; ++map) {
      int plcSize = int.Parse(reader.ReadLine());
      for (int i = 0; i < plcSize; ++i) {
        gameTravelogue.AddPlace((Map)map, (Place)int.Parse(reader.ReadLine()));
      }
    }

    //--- Read Player Informations ---//
    gameInventory.SetCurrentPlayer((Actor.Main)int.Parse(reader.ReadLine()));

    //--- Read Loader Informations ---//
    sceneName = reader.ReadLine();
    // Enums are stored as integer values, so reordering any of these enums changes what old save
    // files load as.
    roomName = (RoomName.Room)int.Parse(reader.ReadLine());
    roomProperty = reader.ReadLine();
    saveStep = int.Parse(reader.ReadLine());
    saveProperty = reader.ReadLine();
    saveMaximumTime = float.Parse(reader.ReadLine());
    saveRemainTime = float.Parse(reader.ReadLine());
    
    reader.Close();

    // Set loadProgress.
    loadProgress = true;
  }

  /// <summary>
  /// Save GameProfile into a file.
  /// </summary>
  /// <param name="fileName">File name that need to be saved.</param>
  public void  SaveGame(string fileName = null)
  {
    // Same path rule as LoadGame; without a path, nothing is written.
    if(fileName == null) {
      fileName = this.fileName;
    } else {
      this.fileName = fileName;
    }

    if (fileName == null) {
      return;
    }

    // CreateText replaces any existing file at that path.
    StreamWriter writer = File.CreateText(fileName);

    //--- Write Profile Informations ---//
    writer.WriteLine(profileName);
    // Booleans are written as True or False, which bool.Parse reads back.
    writer.WriteLine(gameInventory.allowCombine);
    writer.WriteLine(gameInventory.allowSwitch);

    //--- Write Inventory Informations ---//
    writer.WriteLine(gameInventory.CountItem());
    for (int slot = 0; slot < gameInventory.CountItem(); ++slot) {
      writer.WriteLine(((int)gameInventory.GetItem(slot).type).ToString());
    }

    //--- Write Travelogue Informations ---//
    for (int chapter = 1; chapter <= Globals.CHAPTER_COUNT; ++chapter) {
      writer.WriteLine(gameTravelogue.CountObjective(chapter));
      for (int slot = 0; slot < gameTravelogue.CountObjective(chapter); ++slot) {
        writer.WriteLine(((int)gameTravelogue.GetObjective(chapter, slot).type).ToString());
        writer.WriteLine(gameTravelogue.GetObjective(chapter, slot).complete.ToString());
      }
    }

    writer.WriteLine(gameTravelogue.CountInformation());
    for (int i = 0; i < gameTravelogue.CountInformation(); ++i) {
      writer.WriteLine(((int)gameTravelogue.GetInformation(i).type).ToString());
    }
    
    for (int map = 0; map < (int)Map.Max; ++map) {
      writer.WriteLine(gameTravelogue.CountObjectSymbol((Map)map));
      for (int i = 0; i < gameTravelogue.CountObjectSymbol((Map)map); ++i) {
        writer.WriteLine(((int)gameTravelogue.GetObjectSymbol((Map)map, i).type).ToString());
      }
    }

    writer.WriteLine(gameTravelogue.CountCharacter());
    for (int i = 0; i < gameTravelogue.CountCharacter(); ++i) {
      writer.WriteLine(((int)gameTravelogue.GetCharacter(i).type).ToString());
    }

    for (int map = 0; map < (int)Map.Max; ++map) {
      writer.WriteLine(gameTravelogue.CountPlace((Map)map));
      for (int i = 0; i < gameTravelogue.CountPlace((Map)map); ++i) {
        writer.WriteLine(((int)gameTravelogue.GetPlace((Map)map, i).type).ToString());
      }
    }
    
    //--- Write Loader Informations ---//
    writer.WriteLine((int)Globals.player);
    writer.WriteLine(sceneName);
    writer.WriteLine((int)roomName);
    writer.WriteLine(roomProperty);
    writer.WriteLine(saveStep);
    writer.WriteLine(saveProperty);
    writer.WriteLine(saveMaximumTime);
    writer.WriteLine(saveRemainTime);

    writer.Close();
  }

  #endregion
}
