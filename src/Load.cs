/*
 * Loading screen shown before each play scene. Awake initialises the game data tables and matches
 * Globals.nextScene against the scene table to set chapter, sceneID, a narration text and a room.
 * It then updates and saves the profile, shows the narration and starts the title music. Start
 * loads nextScene asynchronously. GetSceneName maps chapter and sceneID back to a scene name
 * through the same table.
 */
using UnityEngine;
using System.Collections;

public class Load : MonoBehaviour {
    /// <summary>
    /// Indexed as [chapter][sceneID]. Chapter 0 is empty and entry 0 of each chapter is empty, so
    /// both indexes start at 1. For example, chapter 2, scene 3 gives
    /// "PlayScene.room.2-3.undergroundRoom".
    /// </summary>
    private static string[][] sceneName = {
        new string[]{},
        new string[]{string.Empty,
			"PlayScene.room.1-1.britishMuseum",
			"PlayScene.room.1-2.rainsuitPub",
			"PlayScene.room.1-3.britishMuseum"},
        new string[]{string.Empty,
			"PlayScene.room.2-1.archeoCampDay",
			"PlayScene.room.2-2.archeoCampNight",
			"PlayScene.room.2-3.undergroundRoom",
			"PlayScene.room.2-4.tomb",
			"PlayScene.room.2-5.meetingRoom"},
        new string[]{string.Empty,
			"PlayScene.room.3-1.louvreYard",
			"PlayScene.room.3-2.elyseePalace01",
			"PlayScene.room.3-3.elyseePalace02"},
        new string[]{string.Empty,
			"PlayScene.room.4-1.biblicalSchoolYard",
			"PlayScene.room.4-2.fatherHenrisOffice",
			"PlayScene.room.4-3.biblicalSchoolYard",
            "PlayScene.room.4-4.fatherHenrisOffice"},
        new string[]{string.Empty,
			"PlayScene.room.5-1.archeoCamp",
			"PlayScene.room.5-2.secretAirfield",
			"PlayScene.room.5-3.planeInside"},
        new string[]{string.Empty,
			"PlayScene.room.6-1.portSaidShop",
			"PlayScene.room.6-2.morenosLab"}};
    private AsyncOperation asyncOp;

	void Awake () {
        // These tables are initialised before the room lookup and before Narration.Show below.
        GameItem.Init();
        GameObjective.Init();
        GameInformation.Init();
        GameObjectSymbol.Init();
        GameCharacter.Init();
        GamePlace.Init();

        RoomName.Init();
        
        // Max serves as "none" for both. Scenes whose branch leaves textID at Max, such as 2-4,
        // 3-3, 4-2 to 4-4 and 5-3, get no narration text.
        Narration.Text textID = Narration.Text.Max;
        RoomName.Room room = RoomName.Room.Max;
        // Each branch also sets chapter and sceneID, so a later GetSceneName returns this same
        // scene name.
        if(Globals.nextScene == sceneName[1][1]) {
            Globals.chapter = 1;
            Globals.sceneID = 1;
            textID = Narration.Text.ID_CHAP1_INTRO;
            room = RoomName.Room.BritishMuseum;
        } else if(Globals.nextScene == sceneName[1][2]) {
            Globals.chapter = 1;
            Globals.sceneID = 2;
            textID = Narration.Text.ID_CHAP1_RAINSUIT;
            room = RoomName.Room.Rainsuit;
        } else if(Globals.nextScene == sceneName[1][3]) {
            Globals.chapter = 1;
            Globals.sceneID = 3;
            textID = Narration.Text.ID_CHAP1_BRITISHMUSEUM;
            room = RoomName.Room.BritishMuseum;
        } else if(Globals.nextScene == sceneName[2][1]) {
            Globals.chapter = 2;
            Globals.sceneID = 1;
            textID = Narration.Text.ID_CHAP2_INTRO;
            room = RoomName.Room.ArcheologicCampDay;
        } else if(Globals.nextScene == sceneName[2][2]) {
            Globals.chapter = 2;
            Globals.sceneID = 2;
            textID = Narration.Text.ID_CHAP2_ARCHEOLOGICCAMPNIGHT;
            room = RoomName.Room.ArcheologicCampNight;
        } else if(Globals.nextScene == sceneName[2][3]) {
            Globals.chapter = 2;
            Globals.sceneID = 3;
            textID = Narration.Text.ID_CHAP2_UNDERGROUNDROOM;
            room = RoomName.Room.UndergroundRoom;
        } else if(Globals.nextScene == sceneName[2][4]) {
            Globals.chapter = 2;
            Globals.sceneID = 4;
            textID = Narration.Text.Max;
            room = RoomName.Room.Tomb;
        } else if(Globals.nextScene == sceneName[2][5]) {
            Globals.chapter = 2;
            Globals.sceneID = 5;
            textID = Narration.Text.ID_CHAP2_MEETINGROOM;
            room = RoomName.Room.MeetingRoom;
        } else if(Globals.nextScene == sceneName[3][1]) {
            Globals.chapter = 3;
            Globals.sceneID = 1;
            textID = Narration.Text.ID_CHAP3_INTRO;
            room = RoomName.Room.LouvreYard;
        } else if(Globals.nextScene == sceneName[3][2]) {
            Globals.chapter = 3;
            Globals.sceneID = 2;
            textID = Narration.Text.ID_CHAP3_ELYSEE;
            room = RoomName.Room.ElyseePalace01;
        } else if(Globals.nextScene == sceneName[3][3]) {
            Globals.chapter = 3;
            Globals.sceneID = 3;
            textID = Narration.Text.Max;
            room = RoomName.Room.ElyseePalace02;
        } else if(Globals.nextScene == sceneName[4][1]) {
            Globals.chapter = 4;
            Globals.sceneID = 1;
            textID = Narration.Text.ID_CHAP4_INTRO;
            room = RoomName.Room.BiblicalSchoolYard;
        } else if(Globals.nextScene == sceneName[4][2]) {
            Globals.chapter = 4;
            Globals.sceneID = 2;
            textID = Narration.Text.Max;
            room = RoomName.Room.FatherHenrisOffice;
        } else if(Globals.nextScene == sceneName[4][3]) {
            Globals.chapter = 4;
            Globals.sceneID = 3;
            textID = Narration.Text.Max;
            room = RoomName.Room.BiblicalSchoolYard;
        } else if(Globals.nextScene == sceneName[4][4]) {
            Globals.chapter = 4;
            Globals.sceneID = 4;
            textID = Narration.Text.Max;
            room = RoomName.Room.FatherHenrisOffice;
        } else if(Globals.nextScene == sceneName[5][1]) {
            Globals.chapter = 5;
            Globals.sceneID = 1;
            textID = Narration.Text.ID_CHAP5_INTRO;
            room = RoomName.Room.ArcheologicCampDay;
        } else if(Globals.nextScene == sceneName[5][2]) {
            Globals.chapter = 5;
            Globals.sceneID = 2;
            textID = Narration.Text.ID_CHAP5_AERODROME;
            room = RoomName.Room.SecretAirfield;
        } else if(Globals.nextScene == sceneName[5][3]) {
            Globals.chapter = 5;
            Globals.sceneID = 3;
            textID = Narration.Text.Max;
            room = RoomName.Room.PlaneInside;
        } else if(Globals.nextScene == sceneName[6][1]) {
            Globals.chapter = 6;
            Globals.sceneID = 1;
            textID = Narration.Text.ID_CHAP6_INTRO;
            room = RoomName.Room.PortSaidShop;
        } else if(Globals.nextScene == sceneName[6][2]) {
            Globals.chapter = 6;
            Globals.sceneID = 2;
            textID = Narration.Text.ID_CHAP6_MORENOSLAB;
            room = RoomName.Room.MorenosLab;
        }

        // An unmatched nextScene leaves room at Max. It is only logged and loading continues.
        if(room == RoomName.Room.Max) {
            Debug.LogError("error @" + Globals.nextScene);
        }

        Debug.Log("loadProgress=" + Globals.profile.loadProgress + ", profile.name=" + Globals.profile.name);
        // When the profile is resuming saved progress, narration is suppressed and the room saved
        // in the profile replaces the one looked up above.
        if(Globals.profile.loadProgress) {
            textID = Narration.Text.Max;
            room = Globals.profile.roomName;
        } else if(Globals.profile.name.Length > 0) {
            Globals.profile.sceneName = Globals.nextScene;
            Globals.profile.roomName = room;
            Globals.profile.roomProperty = string.Empty;
            Globals.profile.SaveGame(null);
            Debug.Log("save... while Narration");
        }

        Narration.Show(textID, RoomName.ToString(room));

        // Any playing music is stopped before the title track starts.
        Sound.StopBGM(null, false);
        Sound.StartBGM("B&M_maintitle");
    }
	
	IEnumerator Start () {
        // The level loads in the background while the narration shows. The coroutine ends when
        // loading completes.
        asyncOp = Application.LoadLevelAsync(Globals.nextScene);
        yield return asyncOp;
	}
	
	void Update () {
	}

    void OnGUI () {
	}

    public static string GetSceneName() {
        // A chapter outside 1..CHAPTER_COUNT returns an empty string. NewGame calls this right
        // after setting chapter 1, scene 1, which gives the 1-1 britishMuseum scene.
        if(Globals.chapter <= 0 || Globals.chapter > Globals.CHAPTER_COUNT) {
            return string.Empty;
        }
        return sceneName[Globals.chapter][Globals.sceneID];
    }
}
