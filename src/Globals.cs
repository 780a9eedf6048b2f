/*
 * Holds the game's shared state as static fields: screen size, layer and cursor numbers, save
 * slots, current chapter and scene, and user options. Init must run first, because it builds the
 * per-slot save paths and the profiles array that NewGame, LoadGame, SaveGame, DeleteGame and
 * SelectGame index by slot. Options go to and from a text file with four lines in a fixed order.
 */
using UnityEngine;
using System.IO;

public class Globals {
    public static int GAME_WIDTH = 1024;
    public static int GAME_HEIGHT = 768;

    public static int LAYER_PAUSE = 1;
    public static int LAYER_POPUP = 2;
    public static int LAYER_DIALOG = 3;
    public static int LAYER_SYS_MSG = 4;
    public static int LAYER_MINIGAME = 5;
    public static int LAYER_CONTENT = 6;
    /// <summary>
    /// Left uninitialised, so it is 0, as is CURSOR_ARROW.
    /// </summary>
    public static int LAYER_CURSOR;

	public static int CURSOR_ARROW;
	public static int CURSOR_SPEAK_TO = 1;
	public static int CURSOR_GOTO_DOWN = 2;
	public static int CURSOR_GOTO_LEFT = 3;
	public static int CURSOR_GOTO_RIGHT = 4;
	public static int CURSOR_GOTO_UP = 5;
	public static int CURSOR_INTERACT = 6;
	public static int CURSOR_PICK = 7;
	public static int CURSOR_EXAMINE = 8;

    public static int N_SAVE_SLOT = 5;
	private static string[] saveFile;
    private static string SAVE_NAME = "savDat";
	private static string optnFile;
    private static string OPTN_NAME = "options";
    private static GameProfile[] profiles;
    public static GameProfile profile;
    public static string nextScene;

    public static int CHAPTER_COUNT = 6;
    public static int chapter = 1;
    public static int sceneID = 1;

	/// <summary>
	/// Max means no language has been chosen yet; Logo sends the player to LangScene while it is
	/// still Max.
	/// </summary>
	public static Language language = Language.Max;
	public static float bgmVol = 1;
	public static float sfxVol = 1;
    private static bool fullScreen = true;

	public static Actor.Main player;

    public static void Init() {
        Application.targetFrameRate = 60;

        saveFile = new string[N_SAVE_SLOT];
        for(int i = 0; i < N_SAVE_SLOT; i++) {
            // Slot 0 gives persistentDataPath + "/savDat0.bin", and so on up to slot N_SAVE_SLOT -
            // 1.
            saveFile[i] = Application.persistentDataPath + "/" + SAVE_NAME + i + ".bin";
        }
        optnFile = Application.persistentDataPath + "/" + OPTN_NAME + ".bin";

        profiles = new GameProfile[N_SAVE_SLOT];
        for(int i = 0; i < N_SAVE_SLOT; i++) {
            // Slots with no file keep a null profile, so GetGame returns null for them and
            // LoadGame, SaveGame and SelectGame need a non-null slot.
            if(File.Exists(saveFile[i])) {
                profiles[i] = GameProfile.PreLoad(saveFile[i]);
            }
        }
        if(File.Exists(optnFile)) {
            LoadOption();
        }

        // Only switches to full screen. A false value, loaded or default, is not applied here.
        if (fullScreen)
            SetFullScreen(true);
    }

    public static void Reset() {
        for(int i = 0; i < N_SAVE_SLOT; i++) {
            if(profiles[i] != null)
                profiles[i].Reset(false);
        }
    }

	/// <summary>
	/// Replaces any profile already in the slot and overwrites its file. Chapter and sceneID are
	/// reset first so that GetSceneName returns the chapter 1, scene 1 name.
	/// </summary>
	public static void NewGame(int slot, string name) {
        chapter = 1;
        sceneID = 1;
        profiles[slot] = new GameProfile(name);
        profiles[slot].sceneName = Load.GetSceneName();

        profiles[slot].SaveGame(saveFile[slot]);
	}

    public static GameProfile GetGame(int slot) {
        return profiles[slot];
    }

    public static void LoadGame(int slot) {
        profiles[slot].LoadGame(saveFile[slot]);
    }

    public static void SaveGame(int slot) {
        profiles[slot].SaveGame(saveFile[slot]);
    }

    public static void DeleteGame(int slot) {
        File.Delete(saveFile[slot]);
        profiles[slot] = null;
    }

    /// <summary>
    /// nextScene is what Load.Awake reads to decide chapter, scene and room.
    /// </summary>
    public static void SelectGame(int slot) {
        profile = profiles[slot];
        nextScene = profiles[slot].sceneName;
    }

    public static void LoadOption() {
        StreamReader reader = File.OpenText(optnFile);
        // Lines are read in the same order SaveOption writes them: language as an int, music
        // volume, effects volume, full-screen flag.
        language = (Language)int.Parse(reader.ReadLine());
        bgmVol = float.Parse(reader.ReadLine());
        sfxVol = float.Parse(reader.ReadLine());
        fullScreen = bool.Parse(reader.ReadLine());
        reader.Close();
    }

    public static void SaveOption() {
        StreamWriter writer = File.CreateText(optnFile);
        writer.WriteLine(((int)language).ToString());
        writer.WriteLine(bgmVol.ToString());
        writer.WriteLine(sfxVol.ToString());
        writer.WriteLine(fullScreen.ToString());
        writer.Close();
    }

    public static bool IsFullScreen() {
        return fullScreen;
    }

    public static void SetFullScreen(bool full) {
        fullScreen = full;
        Screen.SetResolution(GAME_WIDTH, GAME_HEIGHT, full);
    }

    /// <summary>
    /// Max also serves as the "not chosen" value.
    /// </summary>
    public enum Language {
        EN,
        FR,
        Max
    }
}
