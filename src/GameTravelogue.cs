/*
 * Keeps a journal of objectives per chapter, informations, characters, and objects, symbols and
 * places per map, and draws it as an animated two-page book with Unity's immediate-mode GUI. The
 * Add methods append wrapper entries and call Save, which only raises needToSave; the Contains,
 * Count and Get methods read the lists; the Update methods replace an entry in place. Awake loads
 * textures and text and must run before OnPopUp draws anything. A Show overload picks a start page
 * and starts the pop-up, Update advances showStep and showTime each frame, and OnPopUp draws the
 * current step and hands page content to the Draw methods, whose buttons set the next step, page
 * and page number. SetTarget opens the book in a choosing mode where picking an entry closes it
 * and sets result when the pick matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameTravelogue
{
	//others
	private List<GameObjective>[] objectives;
	/// <summary>
	/// Flat list in insertion order. AddInformation does not check for duplicates.
	/// </summary>
	private List<GameInformation> informations;
	/// <summary>
	/// Objects and symbols of a map share one list. They are split only when drawn, through
	/// GameObjectSymbol.IsObject and IsSymbol.
	/// </summary>
	private List<GameObjectSymbol>[] objectsSymbols;
	private List<GameCharacter> characters;
	private List<GamePlace>[] places;
	/// <summary>
	/// Holds the map-name table during the first Awake, then the travelogue text table that every
	/// Draw method reads its titles from.
	/// </summary>
	private TextReader reader;
	/// <summary>
	/// Set to true by Save after each change. This class only ever sets it to true, so clearing it
	/// after the data is persisted falls to the caller.
	/// </summary>
	public bool needToSave;

	/// <summary>
	/// Allocates every outer array and fills each slot with an empty list, so no chapter or map
	/// index in range ever yields null. Textures and text are not loaded until Awake.
	/// </summary>
	public GameTravelogue()
	{
		objectives = new List<GameObjective>[Globals.CHAPTER_COUNT];
		informations = new List<GameInformation>();
		// Object/symbol and place lists are per map and indexed by (int)Map.
		objectsSymbols = new List<GameObjectSymbol>[(int)Map.Max];
		characters = new List<GameCharacter>();
		places = new List<GamePlace>[(int)Map.Max];

		for ( int i = 0; i < objectives.Length; i++ )
			objectives[i] = new List<GameObjective>();
		for ( int i = 0; i < objectsSymbols.Length; i++ )
			objectsSymbols[i] = new List<GameObjectSymbol>();
		for ( int i = 0; i < places.Length; i++ )
			places[i] = new List<GamePlace>();
	}

	/// <summary>
	/// True from the moment a Show overload sets BookPopUp until Update ends BookPopDown and sets
	/// Step.None, so the pop-up and pop-down animation frames count as visible.
	/// </summary>
	public bool isVisible
	{
		get{ return ( showStep != Step.None ); }
	}

	/// <summary>
	/// Appends without a duplicate check; ContainsObjective can be called first when an objective
	/// must appear only once in a chapter.
	/// </summary>
	public void AddObjective(int chapter, Objective objective)
	{
		objectives[chapter-1].Add( new GameObjective( objective ) );
		Save();
	}

	public bool ContainsObjective(int chapter, Objective objective)
	{
		// Linear search by objective type; stops at the first match.
		foreach ( GameObjective obj in objectives[chapter-1] )
		{
			if ( obj.type == objective )
				return true;
		}
		return false;
	}

	public int CountObjective(int chapter)
	{
		// The count includes ID_OBJECTIVE_BLANK entries, which take a slot in the list but are
		// skipped only when the list page is drawn.
		return objectives[chapter-1].Count;
	}

	public GameObjective GetObjective(int chapter, int index)
	{
		// index is 0-based within the chapter's list, unlike the 1-based chapter.
		return objectives[chapter-1][index];
	}

	public void CompleteObjective(int chapter, Objective objective)
	{
		// Only the first entry of that type is marked complete; later duplicates keep their flag.
		foreach ( GameObjective obj in objectives[chapter-1] )
		{
			if ( obj.type == objective )
			{
				obj.complete = true;
				break;
			}
		}
		// Save runs even when no entry matched, so needToSave is raised for a call that changed
		// nothing.
		Save();
	}

	public bool IsCompletedObjective(int chapter, Objective objective)
	{
		// Returns false both when the objective is incomplete and when it is not in the chapter at
		// all.
		foreach ( GameObjective obj in objectives[chapter-1] )
		{
			if ( obj.type == objective )
				return obj.complete;
		}
		return false;
	}

	public void AddInformation(Information information)
	{
		informations.Add( new GameInformation( information ) );
		Save();
	}

	public bool ContainsInformation(Information information)
	{
		foreach ( GameInformation info in informations )
		{
			if ( info.type == information )
				return true;
		}
		return false;
	}

	public int CountInformation()
	{
		return informations.Count;
	}

	public GameInformation GetInformation(int index)
	{
		return informations[index];
	}

	public void AddObjectSymbol(Map map, ObjectSymbol objectSymbol)
	{
		// The map enum is cast to an index; Map.Max itself is one past the last slot and would
		// throw.
		objectsSymbols[(int)map].Add( new GameObjectSymbol( objectSymbol ) );
		Save();
	}

	public bool ContainsObjectSymbol(Map map, ObjectSymbol objectSymbol)
	{
		foreach ( GameObjectSymbol objSym in objectsSymbols[(int)map] )
		{
			if ( objSym.type == objectSymbol )
				return true;
		}
		return false;
	}

	public int CountObjectSymbol(Map map)
	{
		return objectsSymbols[(int)map].Count;
	}

	public GameObjectSymbol GetObjectSymbol(Map map, int index)
	{
		return objectsSymbols[(int)map][index];
	}

	public void UpdateObjectSymbol(Map map, ObjectSymbol oldObjSym, ObjectSymbol newObjSym)
	{
		// Searches from the end, so with duplicates the last entry of oldObjSym is the one
		// replaced.
		for ( int i = objectsSymbols[(int)map].Count-1; i >= 0; i-- )
		{
			if ( objectsSymbols[(int)map][i].type == oldObjSym )
			{
				// RemoveAt followed by Insert at the same index keeps the entry's position, and so
				// its place in the drawn grid. Save runs only when a match was found; otherwise
				// nothing changes.
				objectsSymbols[(int)map].RemoveAt(i);
				objectsSymbols[(int)map].Insert(i, new GameObjectSymbol(newObjSym));
				Save();
				break;
			}
		}
	}

	public void AddCharacter(Character character)
	{
		characters.Add( new GameCharacter( character ) );
		Save();
	}

	public bool ContainsCharacter(Character character)
	{
		foreach ( GameCharacter chara in characters )
		{
			if ( chara.type == character )
				return true;
		}
		return false;
	}

	public int CountCharacter()
	{
		return characters.Count;
	}

	public GameCharacter GetCharacter(int index)
	{
		return characters[index];
	}

	public void UpdateCharacter(Character oldChar, Character newChar)
	{
		// Same replace-in-place rule as UpdateObjectSymbol: the last matching character is swapped
		// for a new wrapper at the same index, and Save runs only on a match.
		for ( int i = characters.Count-1; i >= 0; i-- )
		{
			if ( characters[i].type == oldChar )
			{
				characters.RemoveAt(i);
				characters.Insert(i, new GameCharacter(newChar));
				Save();
				break;
			}
		}
	}

	public void AddPlace(Map map, Place place)
	{
		places[(int)map].Add( new GamePlace( place ) );
		Save();
	}

	public bool ContainsPlace(Map map, Place place)
	{
		foreach ( GamePlace pl in places[(int)map] )
		{
			if ( pl.type == place )
				return true;
		}
		return false;
	}

	public int CountPlace(Map map)
	{
		return places[(int)map].Count;
	}

	public GamePlace GetPlace(Map map, int index)
	{
		return places[(int)map][index];
	}

	public void UpdatePlace(Map map, Place oldPlace, Place newPlace)
	{
		// Same replace-in-place rule for places of one map: last match replaced at its index, Save
		// only on a match.
		for ( int i = places[(int)map].Count-1; i >= 0; i-- )
		{
			if ( places[(int)map][i].type == oldPlace )
			{
				places[(int)map].RemoveAt(i);
				places[(int)map].Insert(i, new GamePlace(newPlace));
				Save();
				break;
			}
		}
	}

	/// <summary>
	/// Marks the data dirty without writing anything; each Add, CompleteObjective and each
	/// successful Update call goes through here.
	/// </summary>
	public void Save()
	{
		needToSave = true;
	}

	//resource
	private GUISkin trvlSkin;
	/// <summary>
	/// book_Big points at either the EN or the FR cover, re-chosen on every Awake from
	/// Globals.language.
	/// </summary>
	private Texture book_BigEN, book_BigFR, book_Big, book_Low, dark;
	/// <summary>
	/// Four frames per page half: index 0 is the flat open page, indices 1 to 3 are the curl frames
	/// used while a page turns.
	/// </summary>
	private Texture[] bookL, bookR;
	//show
	private bool clickClose;
	/// <summary>
	/// Progress of the current step. Its ranges are BookPopUp 0 to 1, BookPopDown 1 to -0.25,
	/// BookOpening 0 to 2, BookClosing 2 to 0, PageNext 0 to 4 and PagePrev 4 to 0.
	/// </summary>
	private float showTime;
	private Step showStep;
	/// <summary>
	/// showPage is the page being shown and showGoTo the destination of a turn. When the two are
	/// equal, a finished turn changes only the page number.
	/// </summary>
	private Page showPage,showGoTo;
	/// <summary>
	/// Page number within a paged list, eight entries per spread. pageGoToNum takes effect only
	/// when a turn ends on the same page type.
	/// </summary>
	private int pageCurrNum, pageGoToNum;
	/// <summary>
	/// The numeric order matters: (int)Page.ObjectSymbol, which is 5, sizes the main-menu icon
	/// arrays and bounds the icon loop in DrawTravelogue, so inserting a value before ObjectSymbol
	/// changes that count.
	/// </summary>
	private enum Page { Travelogue,
						Objective, Objective_List,
						Information, Information_Detail,
						ObjectSymbol, ObjectSymbol_List, ObjectSymbol_Detail,
						Character, Character_Detail,
						Place, Place_List, Place_Detail }
	/// <summary>
	/// None means hidden. Only StandBy lets page buttons act; the other steps are animations driven
	/// by showTime.
	/// </summary>
	private enum Step { None, BookPopUp, BookPopDown, BookOpening, BookClosing,
						StandBy, PageNext, PagePrev }
	//btn
	private Texture[] texTravelogueEN, texTravelogueFR, texTravelogue;
	//objective
	private int objtChapter;
	//information
	private Information infoType;
	//objectSymbol
	private Texture[] texObjSym;
	/// <summary>
	/// Frame texture drawn behind each object or symbol thumbnail.
	/// </summary>
	private Texture texObjSymBtn;
	private Map objSymMap;
	/// <summary>
	/// True shows objects and false shows symbols on the object/symbol list page. SetTarget and
	/// Show can preset it.
	/// </summary>
	private bool objSelMode = true;
	/// <summary>
	/// Eases toward 1 while objects are selected and toward -1 for symbols. Its sign picks which
	/// grid DrawObjectSymbolList draws and its absolute value scales that grid's opacity, so a
	/// switch fades one grid out through 0 and the other in. At 8 per second a full swing from 1 to
	/// -1 takes 0.25 s.
	/// </summary>
	private float objSymAlpha;
	private ObjectSymbol objSymType;
	//character
	private Texture[] texCharSml, texCharBig;
	private Character charType;
	//place
	private Texture texPlaceMapL, texPlaceMapR;
	private Map placeMap;
	private Place placeType;
	/// <summary>
	/// Indexed as [language][place]; texPlaceDetail is the row for the current language, picked in
	/// Awake.
	/// </summary>
	private Texture[][] texPlaceDetailLang;
	private Texture[] texPlaceDetail;

	/// <summary>
	/// Heavy loading runs once, guarded by trvlSkin being null. The language-dependent choices and
	/// the travelogue text reader are redone on every call, and any choosing mode is cleared.
	/// </summary>
	public void Awake()
	{
		if ( trvlSkin == null )
		{
			trvlSkin = Resources.Load( "Play/Hud/Travelogue/trvlSkin" ) as GUISkin;
			book_BigEN = Resources.Load( "Play/Hud/Travelogue/book_big_en") as Texture;
			book_BigFR = Resources.Load( "Play/Hud/Travelogue/book_big_fr") as Texture;
			book_Low = Resources.Load( "Play/Hud/Travelogue/book_low" ) as Texture;
			bookL = new Texture[4];
			bookR = new Texture[4];
			// Loads frames 0 to 3 for both halves by appending the index to the resource name.
			for ( int i = 0; i < 4; i++ )
			{
				bookL[i] = Resources.Load( "Play/Hud/Travelogue/book_big_open_L" + i) as Texture;
				bookR[i] = Resources.Load( "Play/Hud/Travelogue/book_big_open_R" + i) as Texture;
			}
			dark = Resources.Load( "black" ) as Texture;
			// Five slots, in the order DrawTravelogue's switch expects: 0 objective, 1
			// information, 2 object/symbol, 3 character, 4 place.
			texTravelogueEN = new Texture[(int)Page.ObjectSymbol]; //5
			texTravelogueEN[0] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_en_objective" ) as Texture;
			texTravelogueEN[1] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_en_information" ) as Texture;
			texTravelogueEN[2] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_en_objectSymbol" ) as Texture;
			texTravelogueEN[3] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_en_character" ) as Texture;
			texTravelogueEN[4] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_en_place" ) as Texture;
			texTravelogueFR = new Texture[(int)Page.ObjectSymbol]; //5
			texTravelogueFR[0] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_fr_objective" ) as Texture;
			texTravelogueFR[1] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_fr_information" ) as Texture;
			texTravelogueFR[2] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_fr_objectSymbol" ) as Texture;
			texTravelogueFR[3] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_fr_character" ) as Texture;
			texTravelogueFR[4] = Resources.Load( "Play/Hud/Travelogue/trvl_icon_normal_fr_place" ) as Texture;
			// Drawn as texObjSym[(int)type], so slot i is the picture for ObjectSymbol value i and
			// this order must follow that enum. Some pictures come from inventory item resources
			// and others from the travelogue folder.
			texObjSym = new Texture[36];
			texObjSym[0] = Resources.Load( "Play/Item/" + Item.Ch1_Handkerchief ) as Texture;
			texObjSym[1] = Resources.Load( "Play/Item/" + Item.Ch1_DropedNote ) as Texture;
			texObjSym[2] = Resources.Load( "Play/Item/" + Item.Ch1_CuneiformDictionary ) as Texture;
			texObjSym[3] = Resources.Load( "Play/Item/" + Item.Ch1_UnloadedGun ) as Texture;
			texObjSym[4] = Resources.Load( "Play/Item/" + Item.Ch1_TicketPlan ) as Texture;
			texObjSym[5] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_OBJECT_XRAYMACHINE ) as Texture;
			texObjSym[6] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_OBJECT_PAZUZU ) as Texture;
			texObjSym[7] = Resources.Load( "Play/Item/" + Item.Ch2_PazuzuStatuePicture ) as Texture;
			texObjSym[8] = Resources.Load( "Play/Item/" + Item.Ch2_RuinsMap ) as Texture;
			texObjSym[9] = Resources.Load( "Play/Item/" + Item.Ch2_MorganaPicture ) as Texture;
			texObjSym[10] = Resources.Load( "Play/Item/" + Item.Ch2_BlakeClothedDisguise ) as Texture;
			texObjSym[11] = Resources.Load( "Play/Item/" + Item.Ch2_SecondWeight ) as Texture;
			texObjSym[12] = Resources.Load( "Play/Item/" + Item.Ch2_BlakeClothedDisguise ) as Texture;
			texObjSym[13] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_OBJECT_BABYLONASTROCALENDAR ) as Texture;
			texObjSym[14] = Resources.Load( "Play/Item/" + Item.Ch3_BlakesMandate ) as Texture;
			texObjSym[15] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_OBJECT_RENAULTKG ) as Texture;
			texObjSym[16] = Resources.Load( "Play/Item/" + Item.Ch3_Truncheon ) as Texture;
			texObjSym[17] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_OBJECT_SCORPIO ) as Texture;
			texObjSym[18] = Resources.Load( "Play/Item/" + Item.Ch4_LetterOpener ) as Texture;
			texObjSym[19] = Resources.Load( "Play/Item/" + Item.Ch4_OldLighter ) as Texture;
			texObjSym[20] = Resources.Load( "Play/Item/" + Item.Ch4_Arrowhead ) as Texture;
			texObjSym[21] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_OBJECT_MINICHOPPER ) as Texture;
			texObjSym[22] = Resources.Load( "Play/Item/" + Item.Ch5_FirstMallet ) as Texture;
			texObjSym[23] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_OBJECT_JUNKER ) as Texture;
			texObjSym[24] = Resources.Load( "Play/Item/" + Item.Ch6_CuneiformAlphabet ) as Texture;
			texObjSym[25] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_OBJECT_EVILMACHINE ) as Texture;
			texObjSym[26] = Resources.Load( "Play/Item/" + Item.Ch6_BlueValve ) as Texture;
			texObjSym[27] = Resources.Load( "Play/Item/" + Item.Ch1_BabylonTablets ) as Texture;
			texObjSym[28] = Resources.Load( "Play/Item/" + Item.Ch1_DrawingOfPazuzu ) as Texture;
			texObjSym[29] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_SYMBOLE_PAZUZUGRAVURE ) as Texture;
			texObjSym[30] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_SYMBOLE_BULL ) as Texture;
			texObjSym[31] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_SYMBOLE_LION ) as Texture;
			texObjSym[32] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_SYMBOLE_GEMEAUX ) as Texture;
			texObjSym[33] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_SYMBOLE_BABYLONETABLE02 ) as Texture;
			texObjSym[34] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_SYMBOLE_FELIDTORTURE ) as Texture;
			texObjSym[35] = Resources.Load( "Play/Hud/Travelogue/ObjectSymbol/" + ObjectSymbol.ID_SYMBOLE_THEFLOOD ) as Texture;
			texObjSymBtn = Resources.Load( "Play/Hud/Travelogue/pic_btn_normal" ) as Texture;
			// Fourteen character slots. Each path is built from the Character enum name of the
			// index, and the draw code indexes by (int)Character.
			texCharSml = new Texture[14];
			texCharBig = new Texture[14];
			for ( int i = 0; i < 14; i++ )
			{
				texCharSml[i] = Resources.Load( "Play/Hud/Travelogue/Character/pic_" + (Character)i ) as Texture;
				texCharBig[i] = Resources.Load( "Play/Hud/Travelogue/Character/big_" + (Character)i ) as Texture;
			}
			texPlaceMapL = Resources.Load( "Play/Hud/Travelogue/Place/map_page_L" ) as Texture;
			texPlaceMapR = Resources.Load( "Play/Hud/Travelogue/Place/map_page_R" ) as Texture;
			// Two language rows of 18 place pictures each. Only the entries with a language suffix
			// differ between rows; the others load the same resource into both.
			texPlaceDetailLang = new Texture[2][];
			for ( int i = 0; i < 2; i++ )
			{
				texPlaceDetailLang[i] = new Texture[18];
				texPlaceDetailLang[i][0] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_LONDON + "_" + (Globals.Language)i ) as Texture;
				texPlaceDetailLang[i][1] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_BRITISHMUSEUM ) as Texture;
				texPlaceDetailLang[i][2] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_RAINSUITPUB ) as Texture;
				texPlaceDetailLang[i][3] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_IRAK + "_" + (Globals.Language)i ) as Texture;
				texPlaceDetailLang[i][4] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_BABYLONRUINS ) as Texture;
				texPlaceDetailLang[i][5] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_SECRETROOM01 ) as Texture;
				texPlaceDetailLang[i][6] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_PARIS + "_" + (Globals.Language)i ) as Texture;
				texPlaceDetailLang[i][7] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_LOUVRE ) as Texture;
				texPlaceDetailLang[i][8] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_ELYSEE ) as Texture;
				texPlaceDetailLang[i][9] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_JERUSALEM ) as Texture;
				texPlaceDetailLang[i][10] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_BIBLICSCHOOL ) as Texture;
				texPlaceDetailLang[i][11] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_MESOPOTAMIA + "_" + (Globals.Language)i ) as Texture;
				texPlaceDetailLang[i][12] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_SECRETROOM02 ) as Texture;
				texPlaceDetailLang[i][13] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_SECRETAIRFIELD ) as Texture;
				texPlaceDetailLang[i][14] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_PORTSAID + "_" + (Globals.Language)i ) as Texture;
				texPlaceDetailLang[i][15] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_SUEZCANAL + "_" + (Globals.Language)i ) as Texture;
				texPlaceDetailLang[i][16] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_SMALLROADS ) as Texture;
				texPlaceDetailLang[i][17] = Resources.Load( "Play/Hud/Travelogue/Place/" + Place.ID_PLACE_SECRETLABO ) as Texture;
			}
			// A temporary reader over the map-name table, used only to fill namStr keyed by each
			// Map enum name; it is replaced at the end of Awake.
			reader = new TextReader("Text/map_" + Globals.language, "\t", true);
			// namStr is filled only inside this first-time block, so later Awake calls keep the
			// map names of the first language even though the covers, icons and place pictures are
			// re-picked below.
			namStr = new string[(int)Map.Max];
			for ( int i = 0; i < (int)Map.Max; i++ )
				namStr[i] = reader.Get("" + (Map)i);
		}
		// Re-chosen on every Awake, so calling Awake again after Globals.language changes swaps
		// the cover, the menu icons and the place pictures.
		book_Big = (Globals.language == Globals.Language.EN) ? book_BigEN : book_BigFR;
		texTravelogue = (Globals.language == Globals.Language.EN) ? texTravelogueEN : texTravelogueFR;
		texPlaceDetail = texPlaceDetailLang[(int)Globals.language];

		// Tab-separated travelogue text in the current language; the Draw methods read keys such
		// as TITLE_OBJT from it.
		reader = new TextReader( "Text/trvl_" + Globals.language, "\t", true );
		// -1 means no choosing mode is active.
		targetID = -1;
	}

	/// <summary>
	/// Advances the show state machine by frame time. At these speeds the pop-up lasts 0.5 s (0 to
	/// 1 at 2 per second), opening and closing 0.5 s each (2 units at 4 per second), a page turn
	/// 0.5 s (4 units at 8 per second), and the pop-down 0.625 s (1 down to -0.25 at 2 per second).
	/// </summary>
	public void Update()
	{
		if ( showStep == Step.BookPopUp )
		{
			showTime += Time.deltaTime * 2;
			if ( showTime >= 1.0f )
			{
				// Hands over to BookOpening from 0 and plays the opening sound once.
				showTime = 0.0f;
				showStep = Step.BookOpening;
				Sound.StartSFX("travelogue_open", false);
			}
		}
		else if ( showStep == Step.BookPopDown )
		{
			showTime -= Time.deltaTime * 2;
			// Runs past 0 to -0.25, so the book keeps shrinking and rotating away for a further
			// 0.125 s before it is hidden.
			if ( showTime <= -0.25f )
			{
				showTime = 0.0f;
				showStep = Step.None;
				// Ends choosing mode only after the book is fully hidden. targetResult is left as
				// is, so result stays readable until the next SetTarget.
				targetID = -1;
			}
		}
		else if ( showStep == Step.BookOpening )
		{
			showTime += Time.deltaTime * 4;
			if ( showTime >= 2 )
			{
				showTime = 0.0f;
				showStep = Step.StandBy;
			}
		}
		else if ( showStep == Step.BookClosing )
		{
			showTime -= Time.deltaTime * 4;
			if ( showTime <= 0.0f )
			{
				// BookPopDown starts at 1 so it plays the pop-up in reverse from full size;
				// StopBGM then restores the music that was playing before the book opened.
				showTime = 1.0f;
				showStep = Step.BookPopDown;
				StopBGM();
			}
		}
		else if ( showStep == Step.PageNext )
		{
			showTime += Time.deltaTime * 8;
			if ( showTime >= 4 )
			{
				showTime = 0.0f;
				showStep = Step.StandBy;
				// When the turn stays on the same page type only the number changes. Otherwise the
				// page type switches and pageCurrNum keeps whatever the button that started the
				// turn set.
				if ( showPage == showGoTo )
					pageCurrNum = pageGoToNum;
				else
					showPage = showGoTo;
			}
		}
		else if ( showStep == Step.PagePrev )
		{
			// PagePrev counts down from 4, so OnPopUp plays the same frames in reverse order.
			showTime -= Time.deltaTime * 8;
			if ( showTime <= 0.0f  )
			{
				showTime = 0.0f;
				showStep = Step.StandBy;
				if ( showPage == showGoTo )
					pageCurrNum = pageGoToNum;
				else
					showPage = showGoTo;
			}
		}
		else if ( showStep == Step.StandBy )
		{
			// Close requests are acted on only here, so a close clicked or Hide called during a
			// turn takes effect once the turn ends.
			if ( clickClose )
			{
				// BookClosing starts at 2 and counts down, reversing the opening animation.
				showStep = Step.BookClosing;
				showTime = 2.0f;
				Sound.StartSFX("travelogue_open", false);
			}
		}
		//
		if ( objSelMode )
		{
			if ( objSymAlpha < 1.0f )
			{
				objSymAlpha += Time.deltaTime * 8;
				if ( objSymAlpha > 1.0f )
					objSymAlpha = 1.0f;
			}
		}
		else
		{
			if ( objSymAlpha > -1.0f )
			{
				objSymAlpha -= Time.deltaTime * 8;
				if ( objSymAlpha < -1.0f )
					objSymAlpha = -1.0f;
			}
		}
	}

	/// <summary>
	/// Draws nothing; the book is drawn by OnPopUp.
	/// </summary>
	public void OnGUI()
	{
	}

	/// <summary>
	/// Draws the book for the current step and must run inside a GUI pass. With Step.None nothing
	/// is drawn.
	/// </summary>
	public void OnPopUp()
	{
		if ( showStep == Step.BookPopUp || showStep == Step.BookPopDown ) //popup
		{
			// Dim overlay alpha is 0.4*showTime, so it fades in with the pop-up and out with the
			// pop-down.
			GUI.color = new Color( 1, 1, 1, 0.4f * showTime );
			GUI.DrawTexture( new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dark );
			GUI.color = new Color( 1, 1, 1, 1 );
			// The matrix is saved before rotating and restored after drawing, so the rotation does
			// not leak into later GUI calls.
			Matrix4x4 matrix = GUI.matrix;
			// At showTime 0 the book is rotated 58 degrees about the screen origin and scaled to
			// 0.2, with the right page at x GAME_WIDTH/2+559 and y 14-515 = -501. At showTime 1
			// rotation is 0, scale is 1 and the page sits at (GAME_WIDTH/2, 14), where StandBy
			// draws it.
			GUIUtility.RotateAroundPivot(58 * (1-showTime), new Vector2(0, 0) );
			float rateR = 0.2f + 0.8f * showTime;
			float rightW = bookR[0].width * rateR;
			float rightH = bookR[0].height * rateR;
			float rightX = Globals.GAME_WIDTH/2 + 559 * (1-showTime);
			float rightY = 14 - 515 * (1-showTime);
			//Big
			float bookWBb = book_Big.width * rateR;
			float bookHBb = book_Big.height * rateR;
			// The cover starts 32 scaled pixels left of the right page, so it overhangs the spine.
			float bookXBb = rightX - 32*rateR;
			float bookYBb = rightY;
			float lowW = book_Low.width * rateR;
			float lowH = book_Low.height * rateR;
			float lowX = bookXBb;
			// The lower cover texture is aligned to the bottom edge of the big cover.
			float lowY = bookYBb + bookHBb - lowH;
			GUI.DrawTexture( new Rect(rightX,rightY, rightW, rightH), bookR[0] );
			GUI.DrawTexture( new Rect(bookXBb,bookYBb, bookWBb, bookHBb), book_Big );
			GUI.DrawTexture( new Rect(lowX,lowY, lowW, lowH), book_Low );
			GUI.matrix = matrix;
		}
		else if ( showStep == Step.BookOpening || showStep == Step.BookClosing ) //anm
		{
			// During opening and closing showTime runs between 0 and 2. Below 1 the cover narrows
			// from 32 plus a page width down to 32 pixels; from 1 upward the left page and the
			// page contents grow out of the spine.
			GUI.color = new Color( 1, 1, 1, 0.4f );
			GUI.DrawTexture( new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dark );
			GUI.color = new Color( 1, 1, 1, 1 );
			float baseRightW = bookR[0].width;
			float baseRightH = bookR[0].height;
			float rightX = Globals.GAME_WIDTH/2;
			float rightY = 14;
			float baseLeftW = bookL[0].width;
			float baseLeftH = bookL[0].height;
			// leftX moves left as the width grows, so the left page extends outwards from the
			// spine. At showTime 1.5 it is half a page wide, starting half a page left of centre.
			float leftX = Globals.GAME_WIDTH/2 - baseLeftW*(showTime-1);
			float leftY = rightY;
			//Big
			float bookWaC = 32 + baseRightW * (1-showTime);
			float bookHaC = book_Big.height;
			float bookXaC = rightX - 32;
			float bookYaC = rightY;
			float lowWaC = book_Low.width;
			float lowHaC = book_Low.height;
			float lowXaC = bookXaC;
			float lowYaC = bookYaC + bookHaC - lowHaC;
			GUI.DrawTexture( new Rect(rightX,rightY, baseRightW, baseRightH), bookR[0] );
			if ( showTime < 1 )
			{
				GUI.DrawTexture( new Rect(bookXaC,bookYaC, bookWaC, bookHaC), book_Big );
				GUI.DrawTexture( new Rect(lowXaC,lowYaC, lowWaC, lowHaC), book_Low );
			}
			else
			{
				GUI.DrawTexture( new Rect(leftX,leftY, baseLeftW*(showTime-1), baseLeftH), bookL[0] );
				// Alpha and width both follow showTime-1, so the page contents fade and stretch in
				// together with the left page.
				DrawPage( showPage, pageCurrNum, showTime-1, showTime-1, showTime-1, 1 );
			}
		}
		else if ( showStep == Step.StandBy ) //page
		{
			// StandBy draws the full open spread with contents at full alpha and width; only in
			// this step do the page buttons act.
			GUI.color = new Color( 1, 1, 1, 0.4f );
			GUI.DrawTexture( new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dark );
			GUI.color = new Color( 1, 1, 1, 1 );
			float baseLeftW = bookL[0].width;
			float baseLeftH = bookL[0].height;
			float leftX = Globals.GAME_WIDTH/2 - baseLeftW;
			float leftY = 14;
			float baseRightW = bookR[0].width;
			float baseRightH = bookR[0].height;
			float rightX = Globals.GAME_WIDTH/2;
			float rightY = leftY;
			GUI.DrawTexture( new Rect( leftX, leftY, baseLeftW, baseLeftH ), bookL[0] );
			GUI.DrawTexture( new Rect( rightX, rightY, baseRightW, baseRightH ), bookR[0] );
			DrawPage( showPage, pageCurrNum, 1, 1, 1, 1 );
		}
		else if ( showStep == Step.PageNext || showStep == Step.PagePrev ) //translate page
		{
			// For showTime in [0,4) this gives 1 to 6. For example 0.7 gives 2, 2.0 gives 4 and
			// 3.4 gives 6.
			int animNum = (int)(showTime*1.5f) + 1; //1-6
			int bookLNum = 0, bookRNum = 0;
			// Frames 1 to 3 curl the right half while the left stays flat, then frames 4 to 6
			// uncurl onto the left half, turning a page from right to left. PagePrev runs the same
			// frames backwards.
			switch ( animNum )
			{
			case 1: bookLNum = 0; bookRNum = 1; break;
			case 2: bookLNum = 0; bookRNum = 2; break;
			case 3: bookLNum = 0; bookRNum = 3; break;
			case 4: bookLNum = 3; bookRNum = 0; break;
			case 5: bookLNum = 2; bookRNum = 0; break;
			case 6: bookLNum = 1; bookRNum = 0; break;
			}
			//DarkBack
			GUI.color = new Color( 1, 1, 1, 0.4f );
			GUI.DrawTexture( new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dark );
			GUI.color = new Color( 1, 1, 1, 1 );
			//Book
			float baseLeftW = bookL[0].width;
			float baseLeftH = bookL[0].height;
			float leftX = Globals.GAME_WIDTH/2 - baseLeftW;
			float leftY = 14;
			float baseRightW = bookR[0].width;
			float baseRightH = bookR[0].height;
			float rightX = Globals.GAME_WIDTH/2;
			float rightY = leftY;
			GUI.DrawTexture( new Rect( leftX, leftY, baseLeftW, baseLeftH ), bookL[bookLNum] );
			GUI.DrawTexture( new Rect( rightX, rightY, baseRightW, baseRightH ), bookR[bookRNum] );
			//Page
			Page[] pageType = new Page[2];
			int[] pageNum = new int[2];
			// Index 0 is the page visible at showTime 0 and index 1 the page visible at 4. On a
			// next turn that is current then destination; on a previous turn time runs from 4
			// down, so the current page sits at index 1 and the destination at 0.
			if ( showStep == Step.PageNext )
			{
				pageType[0] = showPage;
				pageType[1] = showGoTo;
				pageNum[0] = pageCurrNum;
				pageNum[1] = pageGoToNum;
			}
			else
			{
				pageType[0] = showGoTo;
				pageType[1] = showPage;
				pageNum[0] = pageGoToNum;
				pageNum[1] = pageCurrNum;
			}
			float[] alphaL = new float[2];
			float[] alphaR = new float[2];
			float[] widthL = new float[2];
			float[] widthR = new float[2];
			// Each quarter of the turn hands content over. At showTime 0.5 page 0 shows its right
			// half at alpha and width 0.75 and page 1 is hidden. At 1.5 page 0's right half is
			// down to 0.25 and page 1's right half fades in at 0.25. At 2.5 page 1's left half is
			// at 0.25. At 3.5 page 1's left half reaches 0.75.
			if ( showTime < 1 )
			{
				alphaL[0] = 1;
				alphaR[0] = (1-showTime)/2 + 0.5f;
				alphaL[1] = 0;
				alphaR[1] = 0;
				widthL[0] = 1;
				widthR[0] = (1-showTime)/2 + 0.5f;
				widthL[1] = 0;
				widthR[1] = 1;
			}
			else if ( showTime < 2 )
			{
				alphaL[0] = (2-showTime)/2 + 0.5f;
				alphaR[0] = (2-showTime)/2;
				alphaL[1] = 0;
				alphaR[1] = (showTime-1)/2;
				widthL[0] = 1;
				widthR[0] = (2-showTime)/2;
				widthL[1] = 0;
				widthR[1] = 1;
			}
			else if ( showTime < 3 )
			{
				alphaL[0] = (3-showTime)/2;
				alphaR[0] = 0;
				alphaL[1] = (showTime-2)/2;
				alphaR[1] = (showTime-2)/2 + 0.5f;
				widthL[0] = 1;
				widthR[0] = 0;
				widthL[1] = (showTime-2)/2;
				widthR[1] = 1;
			}
			else if ( showTime < 4 )
			{
				alphaL[0] = 0;
				alphaR[0] = 0;
				alphaL[1] = (showTime-3)/2 + 0.5f;
				alphaR[1] = 1;
				widthL[0] = 1;
				widthR[0] = 0;
				widthL[1] = (showTime-3)/2 + 0.5f;
				widthR[1] = 1;
			}
			// Both pages are drawn every frame, page 0 first so page 1 lies on top. A half with
			// zero alpha or width is skipped inside the Draw methods.
			for ( int i = 0; i < 2; i++ )
				DrawPage( pageType[i], pageNum[i],
					alphaL[i], alphaR[i],
					widthL[i], widthR[i] );
		}
	}

	/// <summary>
	/// Routes to the Draw method for pageType. alphaL and alphaR are the opacity of each half, and
	/// widthL and widthR the horizontal scale of each half around the screen centre; a value of 1
	/// draws that half unchanged.
	/// </summary>
	private void DrawPage(Page pageType, int pageNum,
						   float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		switch( pageType )
		{
		case Page.Travelogue:
			DrawTravelogue( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Objective:
			DrawObjective( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Objective_List:
			DrawObjectiveList( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Information:
			DrawInformation( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Information_Detail:
			DrawInformationDetail( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.ObjectSymbol:
			DrawObjectSymbol( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.ObjectSymbol_List:
			DrawObjectSymbolList( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.ObjectSymbol_Detail:
			DrawObjectSymbolDetail( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Character:
			DrawCharacter( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Character_Detail:
			DrawCharacterDetail( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Place:
			DrawPlace( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Place_List:
			DrawPlaceList( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		case Page.Place_Detail:
			DrawPlaceDetail( pageNum, alphaL, alphaR, widthL, widthR);
			break;
		}
	}

	//Travelogue
	private void DrawTravelogue(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			// Each Draw method follows the same pattern: save GUI.matrix, tint with the half's
			// alpha, scale horizontally around (GAME_WIDTH/2, 0) so the half narrows toward the
			// spine, then restore the matrix and reset the color to opaque white.
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			// Five category icons in a zigzag: x alternates between 135 and 303 while y steps by
			// 72, so icon 0 is at (135, 161), icon 1 at (303, 233) and icon 2 at (135, 305).
			for ( int i = 0; i < (int)Page.ObjectSymbol; i++ )
			{
				Rect rect = new Rect( 135 + (i%2)*168, 161 + i*72, 185, 92 );
				GUI.DrawTexture(rect, texTravelogue[i]);
				// The clickable area is the icon inset by 10 px on every side, 165 by 72.
				rect.x += 10;
				rect.width -= 20;
				rect.y += 10;
				rect.height -= 20;
				// The button is created only in StandBy, so icons drawn during a turn do not react
				// to clicks.
				if (showStep == Step.StandBy && GUI.Button(rect, new GUIContent( "", "Trvl_"+i ), trvlSkin.GetStyle("trvlButton")) )
				{
					switch(i)
					{
					case 0: showStep = Step.PageNext; showTime = 0.0f; showGoTo = Page.Objective; break;
					case 1: showStep = Step.PageNext; showTime = 0.0f; showGoTo = Page.Information; break;
					case 2: showStep = Step.PageNext; showTime = 0.0f; showGoTo = Page.ObjectSymbol; break;
					case 3: showStep = Step.PageNext; showTime = 0.0f; showGoTo = Page.Character; break;
					case 4: showStep = Step.PageNext; showTime = 0.0f; showGoTo = Page.Place; break;
					}
					// The chosen category opens on its first page, since Update switches showPage
					// on arrival but keeps pageCurrNum.
					pageCurrNum = 0;
					Sound.StartSFX("interface_validation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			// The right half of the menu has no content of its own; the scale is undone
			// immediately and only the Close button follows.
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			if ( widthR < 1 )
				GUI.matrix = matrix;
			// Unlike the list and detail pages, this Close button stays available while a target
			// is set.
			if (GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
	}
	
	//Objectives
	private void DrawObjective(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// The chapter menu: chapters with objectives become buttons, the first half of the
		// chapters on the left page and the rest on the right.
		string title = reader.Get("TITLE_OBJT");
		string chapter = reader.Get("CHAPTER");
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );

			// Each chapter keeps its own 100-px row even when skipped, so an empty chapter leaves
			// a gap: with chapter 2 empty, chapter 3's button still sits at y 420.
			for ( int i = 1; i <= Globals.CHAPTER_COUNT/2; i++ )
			{
				if ( objectives[i-1].Count == 0 )
					continue;
				if ( GUI.Button( new Rect( 172, 220 + (i-1)*100, 280, 100), chapter+ " " + i, trvlSkin.GetStyle("objtButton") ) && showStep == Step.StandBy )
				{
					showStep = Step.PageNext; showTime = 0.0f; showGoTo = Page.Objective_List;
					// Stores the 1-based chapter, and pageCurrNum is reset so the list opens on
					// its first spread.
					objtChapter = i; pageCurrNum = 0;
					Sound.StartSFX("interface_validation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}
			
			// Back turns to the menu with PagePrev, starting at 4 because that step counts down.
			if ( GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Travelogue;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			// The right page starts at CHAPTER_COUNT/2+1. With integer division an odd chapter
			// count puts the extra chapter on the right.
			for ( int i = 1+Globals.CHAPTER_COUNT/2; i <= Globals.CHAPTER_COUNT; i++ )
			{
				if ( objectives[i-1].Count == 0 )
					continue;
				// Rows restart at y 220 on the right page by subtracting the left page's chapter
				// count.
				if ( GUI.Button( new Rect( 572, 220 + (i-1-Globals.CHAPTER_COUNT/2)*100, 280, 100), chapter+ " " + i, trvlSkin.GetStyle("objtButton") ) && showStep == Step.StandBy )
				{
					showStep = Step.PageNext; showTime = 0.0f; showGoTo = Page.Objective_List;
					objtChapter = i; pageCurrNum = 0;
					Sound.StartSFX("interface_validation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}

			if ( widthR < 1 )
				GUI.matrix = matrix;
			if (GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
	}

	private void DrawObjectiveList(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// Objectives of chapter objtChapter, eight per spread: four on the left and four on the
		// right, each a checkbox showing its completion.
		string title = reader.Get("TITLE_OBJT");
		string chapter = reader.Get("CHAPTER") + " " + objtChapter;
		// A toggle change on either half is only recorded here and handled after both halves are
		// drawn.
		bool checkResult = false;
		int checkedIndex = -1;
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );
			GUI.Box( new Rect(157, 155, 310, 100), chapter , trvlSkin.GetStyle("subTitle") );
			
			// Both bounds are clamped to the list size. With 10 objectives and pageNum 1 the left
			// half shows indices 8 and 9 (start 8, count 2) and the right half shows none (start
			// 10, count 0).
			int startIndex = Mathf.Min(0 + pageNum*8, objectives[objtChapter-1].Count);
			int tempNum = Mathf.Min(4 + pageNum*8, objectives[objtChapter-1].Count) - startIndex;
			for ( int i = 0; i < tempNum; i++ )
			{
				// A blank entry is skipped but keeps its row, leaving an empty line.
				if ( objectives[objtChapter-1][i+startIndex].type == Objective.ID_OBJECTIVE_BLANK )
					continue;
				bool oldCheck = objectives[objtChapter-1][i+startIndex].complete;
                // The toggled value is never written back to complete; a change only marks this
                // entry as the one clicked.
                bool check = GUI.Toggle(new Rect(162, 220 + i * 90, 300, 85),
                    oldCheck,
                    GameObjective.DescriptionString(objectives[objtChapter - 1][i + startIndex].type)[0],
                    trvlSkin.GetStyle("objtCheck"));
				if ( check != oldCheck )
				{
					checkResult = true;
					checkedIndex = i + startIndex;
				}
			}

			// Back appears only on the first spread outside choosing mode. On later spreads the
			// Prev button appears instead, and on the first spread in choosing mode neither does.
			if ( pageNum == 0 && targetID == -1 )
			{
				if ( GUI.Button(new Rect(129, 586, 143, 64), new GUIContent("", "Back"), trvlSkin.GetStyle("back_" + Globals.language)) && showStep == Step.StandBy)
				{
					showStep = Step.PagePrev; showTime = 4.0f;
					showGoTo = Page.Objective;
					Sound.StartSFX("interface_annulation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}
			else if ( pageNum > 0 && showStep == Step.StandBy && GUI.Button( new Rect(111, 561, 93, 105), "", trvlSkin.GetStyle("prev") ) ) //Prev
			{
				showStep = Step.PagePrev;
				showTime = 4.0f;
				showGoTo = Page.Objective_List;
				// showGoTo equals the current page, so when the turn ends Update changes only the
				// page number.
				pageGoToNum = pageCurrNum - 1;
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			
			// The right half uses the slice from 4+pageNum*8 up to 8+pageNum*8, clamped the same
			// way as the left.
			int startIndex = Mathf.Min(4 + pageNum*8, objectives[objtChapter-1].Count);
			int tempNum = Mathf.Min(8 + pageNum*8, objectives[objtChapter-1].Count) - startIndex;
			for ( int i = 0; i < tempNum; i++ )
			{
				if ( objectives[objtChapter-1][i+startIndex].type == Objective.ID_OBJECTIVE_BLANK )
					continue;
				bool oldCheck = objectives[objtChapter-1][i+startIndex].complete;
                bool check = GUI.Toggle(new Rect(562, 220 + i * 90, 300, 85),
                    oldCheck,
                    GameObjective.DescriptionString(objectives[objtChapter - 1][i + startIndex].type)[0],
                    trvlSkin.GetStyle("objtCheck"));
				if ( check != oldCheck )
				{
					checkResult = true;
					checkedIndex = i + startIndex;
				}
			}

			// Next appears only when entries remain past this spread. With 10 objectives on page 0
			// the right half ends at 8, which is less than 10, so Next is shown.
			if ( showStep == Step.StandBy && startIndex+tempNum < objectives[objtChapter-1].Count && GUI.Button( new Rect(820, 561, 93, 105), "", trvlSkin.GetStyle("next") ) ) //Next
			{
				showStep = Step.PageNext;
				showTime = 0.0f;
				showGoTo = Page.Objective_List;
				pageGoToNum = pageCurrNum + 1;
				Sound.StartSFX("travelogue_turnpage", false);
			}

			if ( widthR < 1 )
				GUI.matrix = matrix;
			// Close is hidden in choosing mode, so that mode ends only by picking an entry.
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Outer
		if ( checkResult && targetID != -1 && targetPage == Page.Objective_List )
		{
			// In choosing mode any toggle click on the target page counts as the answer: result
			// becomes true when the clicked type matches targetID, and the book closes either way.
			// Outside choosing mode a toggle click does nothing.
			if ( (int)objectives[objtChapter-1][checkedIndex].type == targetID )
				targetResult = true;
			showStep = Step.BookClosing;
			showTime = 2.0f;
			Sound.StartSFX("interface_validation", false);
			Sound.StartSFX("travelogue_open", false);
		}
	}

	//Informations
	private void DrawInformation(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// Information list with the same eight-per-spread paging as the objectives; each entry is
		// a button labelled with its first description string.
		string title = reader.Get("TITLE_INFO");
		bool clickCheck = false;
		int clickedIndex = -1;
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );

			int startIndex = Mathf.Min(0 + pageNum*8, informations.Count);
			int tempNum = Mathf.Min(4 + pageNum*8, informations.Count) - startIndex;
			for ( int i = 0; i < tempNum; i++ )
			{
				if ( informations[i+startIndex].type == Information.ID_INFO_BLANK )
					continue;
				// Index 0 of DescriptionString is used as the entry's label; the detail page uses
				// indices 1 and 2 for its two text blocks.
				if ( GUI.Button(new Rect( 162, 220 + i*80, 300, 80), GameInformation.DescriptionString(informations[i+startIndex].type)[0],
								trvlSkin.GetStyle("infoButton") ) && showStep == Step.StandBy )
				{
					// Outside choosing mode, or with a target that is not short, the click opens
					// the detail page. With a short target the click itself is the answer, handled
					// after both halves are drawn.
					if ( targetID == -1 || !targetShort )
					{
						showStep = Step.PageNext;
						showTime = 0.0f;
						showGoTo = Page.Information_Detail;
						infoType = informations[i+startIndex].type;
						Sound.StartSFX("interface_validation", false);
						Sound.StartSFX("travelogue_turnpage", false);
					}
					else
					{
						clickCheck = true;
						clickedIndex = i+startIndex;
					}
				}
			}
			
			// Same Back/Prev rule as the objective list: Back only on the first spread when no
			// target is set.
			if ( pageNum == 0 && targetID == -1 )
			{
				if ( GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
				{
					showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Travelogue;
					Sound.StartSFX("interface_annulation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}
			else if ( pageNum > 0 && showStep == Step.StandBy && GUI.Button( new Rect(111, 561, 93, 105), "", trvlSkin.GetStyle("prev") ) ) //Prev
			{
				showStep = Step.PagePrev;
				showTime = 4.0f;
				showGoTo = Page.Information;
				// A turn to the same page type, so only the spread number changes.
				pageGoToNum = pageCurrNum - 1;
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			// The right half shows indices 4+pageNum*8 up to 8+pageNum*8, clamped to the list
			// size.
			int startIndex = Mathf.Min(4 + pageNum*8, informations.Count);
			int tempNum = Mathf.Min(8 + pageNum*8, informations.Count) - startIndex;
			for ( int i = 0; i < tempNum; i++ )
			{
				if ( informations[i+startIndex].type == Information.ID_INFO_BLANK )
					continue;
				if ( GUI.Button(new Rect( 562, 220 + i*80, 300, 80), GameInformation.DescriptionString(informations[i+startIndex].type)[0],
								trvlSkin.GetStyle("infoButton") ) && showStep == Step.StandBy )
				{
					if ( targetID == -1 || !targetShort )
					{
						showStep = Step.PageNext;
						showTime = 0.0f;
						showGoTo = Page.Information_Detail;
						infoType = informations[i+startIndex].type;
						Sound.StartSFX("interface_validation", false);
						Sound.StartSFX("travelogue_turnpage", false);
					}
					else
					{
						clickCheck = true;
						clickedIndex = i+startIndex;
					}
				}
			}

			// Next appears only while entries remain beyond this spread.
			if ( showStep == Step.StandBy && startIndex+tempNum < informations.Count && GUI.Button( new Rect(820, 561, 93, 105), "", trvlSkin.GetStyle("next") ) ) //Next
			{
				showStep = Step.PageNext;
				showTime = 0.0f;
				showGoTo = Page.Information;
				pageGoToNum = pageCurrNum + 1;
				Sound.StartSFX("travelogue_turnpage", false);
			}

			if ( widthR < 1 )
				GUI.matrix = matrix;
			// Close is hidden in choosing mode.
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Outer
		if ( clickCheck && targetID != -1 && targetPage == Page.Information )
		{
			// Only a short-answer click on the target page reaches here; the match sets result,
			// and the book closes whatever was picked.
			if ( (int)informations[clickedIndex].type == targetID )
				targetResult = true;
			showStep = Step.BookClosing;
			showTime = 2.0f;
			Sound.StartSFX("interface_validation", false);
			Sound.StartSFX("travelogue_open", false);
		}
	}
	
	private void DrawInformationDetail(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// DescriptionString gives the title at index 0, the left page text at 1 and the right page
		// text at 2.
		string[] descriptions = GameInformation.DescriptionString(infoType);
		string title = reader.Get("TITLE_INFO");
		string subTitle = descriptions[0];
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );
			GUI.Box( new Rect(157, 155, 310, 100), subTitle , trvlSkin.GetStyle("subTitle") );

			// Left page text sits under the title and subtitle in a 295 by 360 box.
			GUI.Box( new Rect(172, 220, 295, 360), descriptions[1] , trvlSkin.GetStyle("infoText") );

			// Back stays available in choosing mode, returning to the list the player came from.
			if ( GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Information;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}

			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			// Measures the right page text at the box width of 295 to see whether it overflows.
			float textHeight = trvlSkin.GetStyle("infoText").CalcHeight( new GUIContent(descriptions[2]), 295 );
			float textDown = 0;
			// A text taller than 364 px is shifted up by the overflow: at 400 px, textDown is -36
			// and the box starts at y 184, keeping the bottom in place.
			if ( textHeight > 364 )
				textDown = 364 - textHeight;
			GUI.Box( new Rect(572, 220 + textDown, 295, 360), descriptions[2] , trvlSkin.GetStyle("infoText") );
			// Validate appears only in choosing mode. It compares the shown information with
			// targetID, sets result on a match and closes the book either way.
			if ( targetID != -1 && GUI.Button( new Rect( 620, 573, 189, 58), new GUIContent( "", "Validate"), trvlSkin.GetStyle("validate_"+Globals.language) ) && showStep == Step.StandBy )
			{
				if ( targetID == (int)infoType )
					targetResult = true;
				showStep = Step.BookClosing;
				showTime = 2.0f;
				Sound.StartSFX("interface_validation", false);
				Sound.StartSFX("travelogue_open", false);
			}
			if ( widthR < 1 )
				GUI.matrix = matrix;
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
	}

	//ObjectSym
	private void DrawObjectSymbol(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// Map menu for objects and symbols: one button per map that has entries, and a Close
		// button.
		string title = reader.Get("TITLE_OBJ_SYM");
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );

			// Rows are placed by map index (y 180 plus 72 per map), so a map with no entries
			// leaves a gap.
			for ( int i = 0; i < (int)Map.Max; i++ )
			{
				if ( objectsSymbols[i].Count == 0 )
					continue;
				if ( GUI.Button(new Rect( 172, 180 + i*72, 280, 72), NameString((Map)i) , trvlSkin.GetStyle("objSymMap") ) && showStep == Step.StandBy )
				{
					showStep = Step.PageNext;
					showTime = 0.0f;
					showGoTo = Page.ObjectSymbol_List;
					objSymMap = (Map)i;
					// The list always opens on objects; objSymAlpha is not reset here, so Update
					// eases it from its current value.
					objSelMode = true;
					Sound.StartSFX("interface_validation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}
			
			if ( GUI.Button(new Rect( 129, 586, 143, 64), new GUIContent("", "Back"), trvlSkin.GetStyle("back_" + Globals.language)) && showStep == Step.StandBy)
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Travelogue;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			// The right half draws no page content; the scale is undone at once, so the Close
			// button is drawn unscaled.
			if ( widthR < 1 )
				GUI.matrix = matrix;
			if ( GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
	}

	private void DrawObjectSymbolList(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// Two-grid list for one map. The left page holds the Object and Symbol toggles, the right
		// page a three-column grid of whichever kind is selected.
		string title = reader.Get("TITLE_OBJ_SYM");
		string subTitle = NameString(objSymMap);
		string txtObject = reader.Get("OBJECT");
		string txtSymbol = reader.Get("SYMBOL");
		// checkedIndex is an index into the map's full list, not the grid position.
		bool clickCheck = false;
		int checkedIndex = -1;
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );
			GUI.Box( new Rect(157, 155, 310, 100), subTitle , trvlSkin.GetStyle("subTitle") );

			// The Object and Symbol toggles drive objSelMode; oldCheck keeps the value from before
			// this frame for the checks that follow.
			bool oldCheck = objSelMode;
			objSelMode = GUI.Toggle( new Rect(192, 270, 240, 100), objSelMode, txtObject, trvlSkin.GetStyle("objSymCheck") );
			// Clicking the already selected Object toggle is undone, so objects stay selected.
			if ( !objSelMode && oldCheck )
				objSelMode = oldCheck;
			objSelMode = !GUI.Toggle( new Rect(192, 370, 240, 100), !objSelMode, txtSymbol, trvlSkin.GetStyle("objSymCheck") );
			if ( objSelMode && !oldCheck )
				objSelMode = !oldCheck;
			// In choosing mode the selection stays at what SetTarget chose; the toggles have no
			// effect.
			if ( targetID != -1 )
				objSelMode = oldCheck;
			// The click sound plays only when the selection actually changed this frame.
			if ( objSelMode != oldCheck )
				Sound.StartSFX("interface_validation", false);

			// Back is hidden in choosing mode, like Close.
			if ( targetID == -1 && GUI.Button(new Rect( 129, 586, 143, 64), new GUIContent("", "Back"), trvlSkin.GetStyle("back_" + Globals.language)) && showStep == Step.StandBy)
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.ObjectSymbol;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}

			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			// Right page opacity is the turn alpha times the fade level: alphaR 1 with objSymAlpha
			// -0.5 gives 0.5.
			if ( alphaR * Mathf.Abs(objSymAlpha) < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR * Mathf.Abs(objSymAlpha) );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			// A positive objSymAlpha draws the objects grid; zero or negative draws the symbols
			// grid.
			if ( objSymAlpha > 0 )
			{
				// showNum counts only entries of the drawn kind, so the grid has no gaps. Entry 4
				// falls in column 1 and row 1, at (657, 240).
				int showNum = 0;
				for ( int i = 0; i < objectsSymbols[(int)objSymMap].Count; i++ )
				{
					if ( !GameObjectSymbol.IsObject(objectsSymbols[(int)objSymMap][i].type) )
						continue;
					Rect rect = new Rect( 537 + (showNum%3)*120, 120 + (showNum/3)*120, 112, 112);
					GUI.DrawTexture(rect, texObjSymBtn);
					// Thumbnails are looked up by the ObjectSymbol value, matching the order
					// loaded in Awake.
					Texture tex = texObjSym[(int)objectsSymbols[(int)objSymMap][i].type];
					Rect drawRect = new Rect(rect.x, rect.y, 0, 0);
					// Fits the texture into 100 px on its longer side and centres it in the 112-px
					// frame. A 200 by 100 texture becomes 100 by 50, placed 6 px in and 31 px
					// down.
					if ( tex.width > tex.height )
					{
						drawRect.width = 100;
						drawRect.height = 100 * tex.height/tex.width;
						drawRect.x += 6;
						drawRect.y += (112-drawRect.height)/2;
					}
					else
					{
						drawRect.height = 100;
						drawRect.width = 100 * tex.width/tex.height;
						drawRect.y += 6;
						drawRect.x += (112-drawRect.width)/2;
					}
					GUI.DrawTexture(drawRect, tex);
					// Buttons exist only when the objects grid has fully faded in, which the clamp
					// in Update makes exactly 1.0.
					if ( showStep == Step.StandBy && objSymAlpha == 1.0f && GUI.Button( rect, new GUIContent( "", "Object_"+i), trvlSkin.GetStyle("objSymButton")) )
					{
						// Same rule as the other lists: the detail page opens unless a
						// short-answer target is set, in which case the click is the answer.
						if ( targetID == -1 || !targetShort )
						{
							showStep = Step.PageNext;
							showTime = 0.0f;
							showGoTo = Page.ObjectSymbol_Detail;
							objSymType = objectsSymbols[(int)objSymMap][i].type;
							Sound.StartSFX("interface_validation", false);
							Sound.StartSFX("travelogue_turnpage", false);
						}
						else
						{
							clickCheck = true;
							checkedIndex = i;
						}
					}
					showNum++;
				}
			}
			else
			{
				// The symbols grid mirrors the objects grid, filtered by IsSymbol instead.
				int showNum = 0;
				for ( int i = 0; i < objectsSymbols[(int)objSymMap].Count; i++ )
				{
					// An entry that is neither an object nor a symbol appears in neither grid.
					if ( !GameObjectSymbol.IsSymbol(objectsSymbols[(int)objSymMap][i].type) )
						continue;
					Rect rect = new Rect( 537 + (showNum%3)*120, 120 + (showNum/3)*120, 112, 112);
					GUI.DrawTexture(rect, texObjSymBtn);
					Texture tex = texObjSym[(int)objectsSymbols[(int)objSymMap][i].type];
					Rect drawRect = new Rect(rect.x, rect.y, 0, 0);
					if ( tex.width > tex.height )
					{
						drawRect.width = 100;
						drawRect.height = 100 * tex.height/tex.width;
						drawRect.x += 6;
						drawRect.y += (112-drawRect.height)/2;
					}
					else
					{
						drawRect.height = 100;
						drawRect.width = 100 * tex.width/tex.height;
						drawRect.y += 6;
						drawRect.x += (112-drawRect.width)/2;
					}
					GUI.DrawTexture(drawRect, tex);
					// Symbol buttons exist only once the fade has reached exactly -1.0.
					if ( showStep == Step.StandBy && objSymAlpha == -1.0f && GUI.Button( rect, new GUIContent( "", "Symbol_"+i), trvlSkin.GetStyle("objSymButton")) )
					{
						if ( targetID == -1 || !targetShort )
						{
							showStep = Step.PageNext;
							showTime = 0.0f;
							showGoTo = Page.ObjectSymbol_Detail;
							objSymType = objectsSymbols[(int)objSymMap][i].type;
							Sound.StartSFX("interface_validation", false);
							Sound.StartSFX("travelogue_turnpage", false);
						}
						else
						{
							clickCheck = true;
							checkedIndex = i;
						}
					}
					showNum++;
				}
			}

			if ( widthR < 1 )
				GUI.matrix = matrix;
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Outer
		if ( clickCheck && targetID != -1 && targetPage == Page.ObjectSymbol_List )
		{
			// A short-answer pick on the target page: a match sets result, and the book closes
			// either way.
			if ( (int)objectsSymbols[(int)objSymMap][checkedIndex].type == targetID )
				targetResult = true;
			showStep = Step.BookClosing;
			showTime = 2.0f;
			Sound.StartSFX("interface_validation", false);
			Sound.StartSFX("travelogue_open", false);
		}
	}

	private void DrawObjectSymbolDetail(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// The detail page uses description index 1 for its right page text; the left page shows
		// only the picture.
		string[] descriptions = GameObjectSymbol.DescriptionString(objSymType);
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			// The picture is drawn at its native pixel size, centred on (312, 340).
			Texture img = texObjSym[(int)objSymType];
			GUI.DrawTexture( new Rect( 312-img.width/2, 340-img.height/2, img.width, img.height)
				, img );

			if ( GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.ObjectSymbol_List;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}

			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			// The style comes from the skin, so it is the same object every page uses; any change
			// must be undone.
			GUIStyle usingStyle = trvlSkin.GetStyle("objSymText");
			float textHeight = usingStyle.CalcHeight( new GUIContent(descriptions[1]), 295 );
			// When the text measures taller than 468 px at width 295, the font is made one step
			// smaller for this draw.
			if ( textHeight > 468 )
				usingStyle.fontSize--;
			GUI.Box( new Rect(572, 170, 295, 360), descriptions[1], usingStyle );
			// Restores the font size right after drawing so other users of the style and later
			// frames start from the original size.
			if ( textHeight > 468 )
				usingStyle.fontSize++;
			// Validate compares the shown object or symbol with targetID, sets result on a match
			// and closes the book either way.
			if ( targetID != -1 && GUI.Button( new Rect( 620, 573, 189, 58), new GUIContent( "", "Validate"), trvlSkin.GetStyle("validate_"+Globals.language) ) && showStep == Step.StandBy )
			{
				if ( targetID == (int)objSymType )
					targetResult = true;
				showStep = Step.BookClosing;
				showTime = 2.0f;
				Sound.StartSFX("interface_validation", false);
				Sound.StartSFX("travelogue_open", false);
			}
			if ( widthR < 1 )
				GUI.matrix = matrix;
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
	}

	//Characters
	private void DrawCharacter(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// Character grid: eight portraits per spread, a 2 by 2 block on each half, with the same
		// Back/Prev/Next and short-answer rules as the information list.
		string title = reader.Get("TITLE_CHAR");
		bool clickCheck = false;
		int clickedIndex = -1;
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );

			// The left half shows indices pageNum*8 to pageNum*8+3, clamped to the character
			// count.
			int startIndex = Mathf.Min(0 + pageNum*8, characters.Count);
			int tempNum = Mathf.Min(4 + pageNum*8, characters.Count) - startIndex;
			for ( int i = 0; i < tempNum; i++ )
			{
				// Two columns 144 px apart: the left block's entry 3 sits at (336, 364).
				Rect rect = new Rect( 192 + (i%2)*144, 220 + (i/2)*144, 112, 112 );
				GUI.DrawTexture( rect, texCharSml[(int)characters[i+startIndex].type] );
				// The tooltip carries the character's absolute index in the list.
				if ( showStep == Step.StandBy && GUI.Button(rect, new GUIContent( "", "Char_" + (i+startIndex)),
															trvlSkin.GetStyle("charButton") ) )
				{
					// Opens the detail page unless a short-answer target is set, in which case the
					// click is the answer.
					if ( targetID == -1 || !targetShort )
					{
						showStep = Step.PageNext;
						showTime = 0.0f;
						showGoTo = Page.Character_Detail;
						charType = characters[i+startIndex].type;
						Sound.StartSFX("interface_validation", false);
						Sound.StartSFX("travelogue_turnpage", false);
					}
					else
					{
						clickCheck = true;
						clickedIndex = i+startIndex;
					}
				}
			}
			
			// Back only on the first spread outside choosing mode; later spreads get Prev.
			if ( pageNum == 0 && targetID == -1 )
			{
				if ( GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
				{
					showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Travelogue;
					Sound.StartSFX("interface_annulation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}
			else if ( pageNum > 0 && showStep == Step.StandBy && GUI.Button( new Rect(111, 561, 93, 105), "", trvlSkin.GetStyle("prev") ) ) //Prev
			{
				showStep = Step.PagePrev;
				showTime = 4.0f;
				showGoTo = Page.Character;
				pageGoToNum = pageCurrNum - 1;
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			
			// The right block shows indices 4+pageNum*8 to 7+pageNum*8, clamped to the count.
			int startIndex = Mathf.Min(4 + pageNum*8, characters.Count);
			int tempNum = Mathf.Min(8 + pageNum*8, characters.Count) - startIndex;
			for ( int i = 0; i < tempNum; i++ )
			{
				// The right block starts at x 576, two columns 144 px apart.
				Rect rect = new Rect( 576 + (i%2)*144, 220 + (i/2)*144, 112, 112 );
				GUI.DrawTexture( rect, texCharSml[(int)characters[i+startIndex].type] );
				if ( showStep == Step.StandBy && GUI.Button(rect, new GUIContent( "", "Char_" + (i+startIndex)),
															trvlSkin.GetStyle("charButton") ) )
				{
					if ( targetID == -1 || !targetShort )
					{
						showStep = Step.PageNext;
						showTime = 0.0f;
						showGoTo = Page.Character_Detail;
						charType = characters[i+startIndex].type;
						Sound.StartSFX("interface_validation", false);
						Sound.StartSFX("travelogue_turnpage", false);
					}
					else
					{
						clickCheck = true;
						clickedIndex = i+startIndex;
					}
				}
			}

			// Next appears only while characters remain beyond this spread.
			if (showStep == Step.StandBy && startIndex + tempNum < characters.Count && GUI.Button(new Rect(820, 561, 93, 105), "", trvlSkin.GetStyle("next")) ) //Next
			{
				showStep = Step.PageNext;
				showTime = 0.0f;
				showGoTo = Page.Character;
				pageGoToNum = pageCurrNum + 1;
				Sound.StartSFX("travelogue_turnpage", false);
			}

			if ( widthR < 1 )
				GUI.matrix = matrix;
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Outer
		if ( clickCheck && targetID != -1 && targetPage == Page.Character )
		{
			if ( (int)characters[clickedIndex].type == targetID )
				targetResult = true;
			showStep = Step.BookClosing;
			showTime = 2.0f;
			Sound.StartSFX("interface_validation", false);
			Sound.StartSFX("travelogue_open", false);
		}
	}
	
	private void DrawCharacterDetail(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// Title at index 0, short text under the portrait at index 1, long text on the right page
		// at index 2.
		string[] descriptions = GameCharacter.DescriptionString(charType);
		string title = reader.Get("TITLE_CHAR");
		string subTitle = descriptions[0];
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			
			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );
			GUI.Box( new Rect(157, 155, 310, 100), subTitle , trvlSkin.GetStyle("subTitle") );
			// A subtitle longer than 48 characters moves the portrait 32 px lower, to y 252
			// instead of 220.
			if ( subTitle.Length > 48 )
				GUI.DrawTexture( new Rect( 224, 252, 176, 177 ),
					texCharBig[(int)charType] );
			else
				GUI.DrawTexture( new Rect( 224, 220, 176, 177 ),
					texCharBig[(int)charType] );
			// The short text box lies below the portrait.
			GUI.Box( new Rect( 172, 440, 295, 108), descriptions[1] , trvlSkin.GetStyle("charText") );

			if ( GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Character;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			
			GUI.Box( new Rect(572, 170, 295, 360), descriptions[2] , trvlSkin.GetStyle("charText") );
			// Validate compares the shown character with targetID, sets result on a match and
			// closes the book either way.
			if ( targetID != -1 && GUI.Button( new Rect( 620, 573, 189, 58), new GUIContent( "", "Validate"), trvlSkin.GetStyle("validate_"+Globals.language) ) && showStep == Step.StandBy )
			{
				if ( targetID == (int)charType )
					targetResult = true;
				showStep = Step.BookClosing;
				showTime = 2.0f;
				Sound.StartSFX("interface_validation", false);
				Sound.StartSFX("travelogue_open", false);
			}
			if ( widthR < 1 )
				GUI.matrix = matrix;
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
	}
	
	//Places
	private void DrawPlace(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// A two-page map with pins for five fixed maps. Only these maps can be reached from this
		// page, and only when they have at least one place.
		string title = reader.Get("TITLE_PLACE");
		// maps, mapLeft and mapTop are parallel arrays of pin positions in screen pixels. Entries
		// 0 and 1 are pinned on the left page, entries 2 to 4 on the right.
		Map[] maps = new Map[5];
		int[] mapLeft = new int[5], mapTop = new int[5];
		maps[0] = Map.ID_MAP_LONDON;
		mapLeft[0]=305; mapTop[0]=222;
		maps[1] = Map.ID_MAP_PARIS;
		mapLeft[1]=307; mapTop[1]=265;
		maps[2] = Map.ID_MAP_PORTSAID;
		mapLeft[2]=589; mapTop[2]=473;
		maps[3] = Map.ID_MAP_JERUSALEM;
		mapLeft[3]=629; mapTop[3]=484;
		maps[4] = Map.ID_MAP_BABYLONRUINS;
		mapLeft[4]=713; mapTop[4]=462;
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.DrawTexture( new Rect(117, 124, 395, 464), texPlaceMapL );
			// Left page pins: a map with no recorded places gets no pin.
			for ( int i = 0; i < 2; i++ )
			{
				if ( places[(int)maps[i]].Count == 0 )
					continue;
				if ( GUI.Button( new Rect( mapLeft[i], mapTop[i], 40, 40), new GUIContent( "", "Place_" + i), trvlSkin.GetStyle("placePin") )
						&& showStep == Step.StandBy )
				{
					showStep = Step.PageNext;
					showTime = 0.0f;
					showGoTo = Page.Place_List;
					placeMap  = maps[i];
					Sound.StartSFX("interface_validation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}
			
			if ( GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Travelogue;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );

			GUI.DrawTexture( new Rect(512, 124, 395, 464), texPlaceMapR );
			// Right page pins, for map entries 2 to 4.
			for ( int i = 2; i < 5; i++ )
			{
				if ( places[(int)maps[i]].Count == 0 )
					continue;
				if ( GUI.Button( new Rect( mapLeft[i], mapTop[i], 40, 40), new GUIContent( "", "Place_" + i), trvlSkin.GetStyle("placePin") )
						&& showStep == Step.StandBy )
				{
					showStep = Step.PageNext;
					showTime = 0.0f;
					showGoTo = Page.Place_List;
					placeMap  = maps[i];
					Sound.StartSFX("interface_validation", false);
					Sound.StartSFX("travelogue_turnpage", false);
				}
			}
			// The title is drawn on the right page after the pins.
			GUI.Box( new Rect(572, 80, 280, 100), title , trvlSkin.GetStyle("title") );

			if ( widthR < 1 )
				GUI.matrix = matrix;
			// Close is not hidden while a target is set, as on the other menu pages.
			if ( GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
		
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
	}

	private void DrawPlaceList(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// Lists the places of placeMap: the first three on the left page and any further ones on
		// the right. pageNum is not used, so there is no paging.
		string title = reader.Get("TITLE_PLACE");
		string subTitle = NameString(placeMap);
		bool checkClick = false;
		int clickedIndex = -1;
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			
			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );
			GUI.Box( new Rect(157, 155, 310, 100), subTitle , trvlSkin.GetStyle("subTitle") );

			// At most three entries on the left, 90 px apart from y 240.
			for ( int i = 0; i < Mathf.Min(3, places[(int)placeMap].Count); i++ )
			{
				if ( GUI.Button( new Rect( 172, 240 + i*90, 280, 90), GamePlace.DescriptionString(places[(int)placeMap][i].type)[0],
								trvlSkin.GetStyle("placeButton") )
					&& showStep == Step.StandBy )
				{
					// Opens the detail page unless a short-answer target is set, in which case the
					// click is the answer.
					if ( targetID == -1 || !targetShort )
					{
						showStep = Step.PageNext;
						showTime = 0.0f;
						showGoTo = Page.Place_Detail;
						placeType = places[(int)placeMap][i].type;
						Sound.StartSFX("interface_validation", false);
						Sound.StartSFX("travelogue_turnpage", false);
					}
					else
					{
						checkClick = true;
						clickedIndex = i;
					}
				}
			}
			
			// Back is hidden in choosing mode.
			if ( targetID == -1 && GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Place;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			
			// The right page takes every place from index 3 on, with no upper bound, at 90 px per
			// row.
			for ( int i = 3; i < places[(int)placeMap].Count; i++ )
			{
				if ( GUI.Button( new Rect( 572, 240 + (i-3)*90, 280, 90), GamePlace.DescriptionString(places[(int)placeMap][i].type)[0],
				                trvlSkin.GetStyle("placeButton") )
					&& showStep == Step.StandBy )
				{
					if ( targetID == -1 || !targetShort )
					{
						showStep = Step.PageNext;
						showTime = 0.0f;
						showGoTo = Page.Place_Detail;
						placeType = places[(int)placeMap][i].type;
						Sound.StartSFX("interface_validation", false);
						Sound.StartSFX("travelogue_turnpage", false);
					}
					else
					{
						checkClick = true;
						clickedIndex = i;
					}
				}
			}

			if ( widthR < 1 )
				GUI.matrix = matrix;
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Outer
		if ( checkClick && targetID != -1 && targetPage == Page.Place_List )
		{
			// A short-answer pick on the target page: a match sets result, and the book closes
			// either way.
			if ( (int)places[(int)placeMap][clickedIndex].type == targetID )
				targetResult = true;
			showStep = Step.BookClosing;
			showTime = 2.0f;
			Sound.StartSFX("interface_validation", false);
			Sound.StartSFX("travelogue_open", false);
		}
	}

	private void DrawPlaceDetail(int pageNum, float alphaL, float alphaR,
						   float widthL, float widthR)
	{
		// Title at index 0, short text at 1, long text on the right page at 2.
		string[] descriptions = GamePlace.DescriptionString(placeType);
		string title = reader.Get("TITLE_PLACE");
		string subTitle = descriptions[0];
		//Left
		if ( alphaL > 0 && widthL > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, alphaL );
			if ( widthL < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthL,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			
			GUI.Box( new Rect(172, 80, 280, 100), title , trvlSkin.GetStyle("title") );
			GUI.Box( new Rect(157, 155, 310, 100), subTitle , trvlSkin.GetStyle("subTitle") );
			// The picture comes from the current language's row, indexed by the Place value.
			GUI.DrawTexture( new Rect( 172, 220, 280, 180),
					texPlaceDetail[(int)placeType] );
			GUI.Box( new Rect( 172, 440, 295, 108), descriptions[1] , trvlSkin.GetStyle("placeText") );


			if ( GUI.Button( new Rect( 129, 586, 143, 64), new GUIContent( "", "Back"), trvlSkin.GetStyle("back_"+Globals.language) ) && showStep == Step.StandBy )
			{
				showStep = Step.PagePrev; showTime = 4.0f; showGoTo = Page.Place_List;
				Sound.StartSFX("interface_annulation", false);
				Sound.StartSFX("travelogue_turnpage", false);
			}
			
			if ( widthL < 1 )
				GUI.matrix = matrix;
			if ( alphaL < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
		//Right
		if ( alphaR > 0 && widthR > 0 )
		{
			Matrix4x4 matrix = GUI.matrix;
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, alphaR );
			if ( widthR < 1 )
				GUIUtility.ScaleAroundPivot( new Vector2(widthR,1), new Vector2(Globals.GAME_WIDTH/2,0) );
			
			GUI.Box( new Rect(572, 170, 295, 360), descriptions[2] , trvlSkin.GetStyle("placeText") );
			// Validate compares the shown place with targetID, sets result on a match and closes
			// the book either way.
			if ( targetID != -1 && GUI.Button( new Rect( 620, 573, 189, 58), new GUIContent( "", "Validate"), trvlSkin.GetStyle("validate_"+Globals.language) ) && showStep == Step.StandBy )
			{
				if ( targetID == (int)placeType )
					targetResult = true;
				showStep = Step.BookClosing;
				showTime = 2.0f;
				Sound.StartSFX("interface_validation", false);
				Sound.StartSFX("travelogue_open", false);
			}
			if ( widthR < 1 )
				GUI.matrix = matrix;
			if ( targetID == -1 && GUI.Button( new Rect(923, 39, 60, 60), new GUIContent( "", "Close"), trvlSkin.GetStyle("close") ) && showStep == Step.StandBy )
			{
				clickClose = true;
				Sound.StartSFX("interface_annulation", false);
			}
			if ( alphaR < 1 )
				GUI.color = new Color( 1, 1, 1, 1 );
		}
	}

	//Show and Hide
	public void Show()
	{
		//To Book
		showStep = Step.BookPopUp;
		// The parameterless Show opens on the category menu. Each Show overload resets clickClose
		// and the page numbers, starts the pop-up from 0 and switches to the interface music;
		// targetID is left as is, so SetTarget can set it just before calling.
		showTime = 0.0f;
		//To Page
		showPage = Page.Travelogue;
		//Close Event
		clickClose = false;
		//Page number
		pageCurrNum = 0;
		pageGoToNum = 0;
		//sound
		StartBGM();
	}

	/// <summary>
	/// Three modes: a chapter below 1 opens the chapter menu, Objective.Max opens the chapter's
	/// list, and any other objective opens that list on the spread holding it. If the objective is
	/// not in the chapter, nothing happens and the book stays hidden.
	/// </summary>
	public void Show(int chapter, Objective target)
	{
		// Chapter 0 and negative chapters both land here.
		if ( chapter < 1 ) //first objectives
		{
			//To Book
			showStep = Step.BookPopUp;
			showTime = 0.0f;
			//To Page
			showPage = Page.Objective;
			//Close Event
			clickClose = false;
			//Page number
			pageCurrNum = 0;
			pageGoToNum = 0;
			//sound
			StartBGM();
			return;
		}
		// Objective.Max serves as the "whole list" marker rather than as a real objective.
		if ( target == Objective.Max ) //objective list of chapter
		{
			//To Book
			showStep = Step.BookPopUp;
			showTime = 0.0f;
			//To Page
			showPage = Page.Objective_List;
			//Close Event
			clickClose = false;
			objtChapter = chapter;
			//Page number
			pageCurrNum = 0;
			pageGoToNum = 0;
			//sound
			StartBGM();
			return;
		}
		// Finds the objective's index so the list can open on its spread.
		for ( int i = 0; i < objectives[chapter-1].Count; i++ )
		{
			if ( objectives[chapter-1][i].type == target )
			{
				//To Book
				showStep = Step.BookPopUp;
				showTime = 0.0f;
				//To Page
				showPage = Page.Objective_List;
				//Close Event
				clickClose = false;
				objtChapter = chapter;
				//Page number
				pageCurrNum = i/8;
				pageGoToNum = pageCurrNum;
				//sound
				StartBGM();
				return;
			}
		}
	}

	/// <summary>
	/// Information.Max opens the list; any other value opens its detail page, or does nothing if it
	/// was never added.
	/// </summary>
	public void Show(Information target)
	{
		if ( target == Information.Max ) //informations
		{
			//To Book
			showStep = Step.BookPopUp;
			showTime = 0.0f;
			//To Page
			showPage = Page.Information;
			//Close Event
			clickClose = false;
			//Page number
			pageCurrNum = 0;
			pageGoToNum = 0;
			//sound
			StartBGM();
			return;
		}
		// Only the first entry of that type is used.
		for ( int i = 0; i < informations.Count; i++ )
		{
			if ( informations[i].type == target )
			{
				//To Book
				showStep = Step.BookPopUp;
				showTime = 0.0f;
				//To Page
				showPage = Page.Information_Detail;
				//Close Event
				clickClose = false;
				infoType = target;
				//Page number
				pageCurrNum = i/8;
				pageGoToNum = pageCurrNum;
				//sound
				StartBGM();
				return;
			}
		}
	}

	/// <summary>
	/// Map.Max opens the map menu, ObjectSymbol.Max opens the map's grid, and any other value opens
	/// its detail page if that map holds it; otherwise nothing happens.
	/// </summary>
	public void Show(Map map, ObjectSymbol target)
	{
		if ( map == Map.Max ) //list of map
		{
			//To Book
			showStep = Step.BookPopUp;
			showTime = 0.0f;
			//To Page
			showPage = Page.ObjectSymbol;
			//Close Event
			clickClose = false;
			objSelMode = true;
			// Starting the fade at 0 makes the grid fade in from transparent once Update runs.
			objSymAlpha = 0;
			//Page number
			pageCurrNum = 0;
			pageGoToNum = 0;
			//sound
			StartBGM();
			return;
		}
		if ( target == ObjectSymbol.Max ) //list of map
		{
			//To Book
			showStep = Step.BookPopUp;
			showTime = 0.0f;
			//To Page
			showPage = Page.ObjectSymbol_List;
			//Close Event
			clickClose = false;
			objSymMap = map;
			objSelMode = true;
			objSymAlpha = 0;
			//Page number
			pageCurrNum = 0;
			pageGoToNum = 0;
			//sound
			StartBGM();
			return;
		}
		for ( int i = 0; i < objectsSymbols[(int)map].Count; i++ )
		{
			if ( objectsSymbols[(int)map][i].type == target )
			{
				//To Book
				showStep = Step.BookPopUp;
				showTime = 0.0f;
				//To Page
				showPage = Page.ObjectSymbol_Detail;
				//Close Event
				clickClose = false;
				objSymMap = map;
				// Picks the grid matching the shown entry, so Back from the detail page lands on
				// the right kind.
				objSelMode = GameObjectSymbol.IsObject(target);
				objSymAlpha = 0;
				objSymType = target;
				//Page number
				pageCurrNum = 0;
				pageGoToNum = pageCurrNum;
				//sound
				StartBGM();
				return;
			}
		}
	}

	/// <summary>
	/// Character.Max opens the grid; any other value opens its detail page, or does nothing if
	/// absent.
	/// </summary>
	public void Show(Character target)
	{
		if ( target == Character.Max ) //all chars
		{
			//To Book
			showStep = Step.BookPopUp;
			showTime = 0.0f;
			//To Page
			showPage = Page.Character;
			//Close Event
			clickClose = false;
			//Page number
			pageCurrNum = 0;
			pageGoToNum = 0;
			//sound
			StartBGM();
			return;
		}
		// The spread i/8 is stored so Back from the detail page returns to the spread holding the
		// character.
		for ( int i = 0; i < characters.Count; i++ )
		{
			if ( characters[i].type == target )
			{
				//To Book
				showStep = Step.BookPopUp;
				showTime = 0.0f;
				//To Page
				showPage = Page.Character_Detail;
				//Close Event
				clickClose = false;
				charType = target;
				//Page number
				pageCurrNum = i/8;
				pageGoToNum = pageCurrNum;
				//sound
				StartBGM();
				return;
			}
		}
	}

	/// <summary>
	/// Map.Max opens the map page, Place.Max opens the list for map, and any other value opens its
	/// detail page if that map holds it; otherwise nothing happens.
	/// </summary>
	public void Show(Map map, Place target)
	{
		if ( map == Map.Max ) //list of map
		{
			//To Book
			showStep = Step.BookPopUp;
			showTime = 0.0f;
			//To Page
			showPage = Page.Place;
			//Close Event
			clickClose = false;
			//Page number
			pageCurrNum = 0;
			pageGoToNum = 0;
			//sound
			StartBGM();
			return;
		}
		// Place.Max is used as the "whole list" marker.
		if ( target == Place.Max ) //all places
		{
			//To Book
			showStep = Step.BookPopUp;
			showTime = 0.0f;
			//To Page
			showPage = Page.Place_List;
			//Close Event
			clickClose = false;
			placeMap = map;
			//Page number
			pageCurrNum = 0;
			pageGoToNum = 0;
			//sound
			StartBGM();
			return;
		}
		// Detail mode sets both the map and the place, so Back from the detail page returns to the
		// right list.
		for ( int i = 0; i < places[(int)map].Count; i++ )
		{
			if ( places[(int)map][i].type == target )
			{
				//To Book
				showStep = Step.BookPopUp;
				showTime = 0.0f;
				//To Page
				showPage = Page.Place_Detail;
				//Close Event
				clickClose = false;
				placeMap = map;
				placeType = target;
				//Page number
				pageCurrNum = 0;
				// The place list has no paging, so the spread is always 0.
				pageGoToNum = pageCurrNum;
				//sound
				StartBGM();
				return;
			}
		}
	}

	/// <summary>
	/// Only requests a close; Update starts closing once the book is in StandBy.
	/// </summary>
	public void Hide()
	{
		//Close Event
		clickClose = true;
	}

	//BGM
	private string[] lastBGM;
	/// <summary>
	/// Swaps the current music for the interface track and remembers what was playing. If the
	/// crisis track is playing, music is left alone and lastBGM stays null, so the matching StopBGM
	/// does nothing.
	/// </summary>
	private void StartBGM()
	{
		if ( Sound.IsPlayingBGM("B&M_crisis_event") )
			return;
		//
		lastBGM = Sound.GetCurrentBGM();
		foreach ( string bgmName in lastBGM )
			Sound.StopBGM(bgmName, true);
		Sound.StartBGM("B&M_interfaces");
	}
	/// <summary>
	/// Runs when closing ends. It stops the interface track and restarts the remembered tracks, and
	/// clearing lastBGM makes a second call a no-op.
	/// </summary>
	private void StopBGM()
	{
		if ( lastBGM == null )
			return;
		Sound.StopBGM("B&M_interfaces", false);
		foreach ( string bgmName in lastBGM )
			Sound.StartBGM(bgmName);
		lastBGM = null;
	}

	//Target for checkbook
	//objTargets
	private Page targetPage;
	/// <summary>
	/// -1 means no choosing mode. Otherwise it holds the target's enum value as an int, compared
	/// against the picked entry's enum value.
	/// </summary>
	private int targetID = -1;
	/// <summary>
	/// True makes a click in a list the answer right away; false opens the detail page, whose
	/// Validate button gives the answer.
	/// </summary>
	private bool targetShort;
	/// <summary>
	/// Set true only when the picked entry matches targetID; cleared by each SetTarget.
	/// </summary>
	private bool targetResult;
	/// <summary>
	/// Each SetTarget overload sets the target fields, clears result and opens the book on the
	/// target's list through the matching Show overload.
	/// </summary>
	public void SetTarget(int chapter, Objective target, bool shortAns = false)
	{
		targetPage = Page.Objective_List;
		targetID = (int)target;
		targetShort = shortAns;
		targetResult = false;
		Show( chapter, Objective.Max );
	}
	/// <summary>
	/// Opens the full information list.
	/// </summary>
	public void SetTarget(Information target, bool shortAns = false)
	{
		targetPage = Page.Information;
		targetID = (int)target;
		targetShort = shortAns;
		targetResult = false;
		Show( Information.Max );
	}
	/// <summary>
	/// Opens the grid of map's objects and symbols.
	/// </summary>
	public void SetTarget(Map map, ObjectSymbol target, bool shortAns = false)
	{
		targetPage = Page.ObjectSymbol_List;
		targetID = (int)target;
		targetShort = shortAns;
		targetResult = false;
		Show( map, ObjectSymbol.Max );
		// Show preset objSelMode to objects, so a symbol target flips it here; since the toggles
		// are locked in choosing mode, the player stays on that grid.
		if ( GameObjectSymbol.IsSymbol( target ) )
			objSelMode = false;
	}
	/// <summary>
	/// Opens the full character grid.
	/// </summary>
	public void SetTarget(Character target, bool shortAns = false)
	{
		targetPage = Page.Character;
		targetID = (int)target;
		targetShort = shortAns;
		targetResult = false;
		Show( Character.Max );
	}
	/// <summary>
	/// Opens the place list of map.
	/// </summary>
	public void SetTarget(Map map, Place target, bool shortAns = false)
	{
		targetPage = Page.Place_List;
		targetID = (int)target;
		targetShort = shortAns;
		targetResult = false;
		Show( map, Place.Max );
	}
	/// <summary>
	/// True from SetTarget until the pop-down finishes and Update resets targetID.
	/// </summary>
	public bool hasTarget
	{
		get{ return ( targetID != -1 ); }
	}
	/// <summary>
	/// Still readable after the book has closed, until the next SetTarget clears it.
	/// </summary>
	public bool result
	{
		get{ return targetResult; }
	}
	//WordList
	private static string[] namStr;
	/// <summary>
	/// Reads the static table filled on the first Awake; before that namStr is null and this throws
	/// NullReferenceException.
	/// </summary>
	public static string NameString(Map map)
	{
		return namStr[(int)map];
	}
}
