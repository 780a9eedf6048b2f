/// <summary>
/// Fills the travelogue of the current profile with the entries that come before a given chapter
/// and sub-scene. Load folds the two numbers into one key, then runs a fixed sequence of threshold
/// checks in ascending order. Every block whose threshold lies below the key adds objectives and
/// marks them complete. It also adds information entries, object symbols, characters and places on
/// the map of that stage. The blocks build on each other in order, so later blocks update
/// characters and symbols that earlier blocks added.
/// </summary>
public class DebugCheat
{
	/// <summary>
	/// Nothing here reads the travelogue's current contents, so calling Load twice issues every Add
	/// and Complete call again for all stages below the key. How such repeats are handled is left
	/// to GameTravelogue.
	/// </summary>
	public static void Load(int chapter, int subScene) {
		// Packs chapter and sub-scene into one ordered integer: chapter 3, sub-scene 2 gives 302.
		// Stages can then be compared across chapters with plain integer comparison. The order
		// only holds for sub-scenes 0 to 99. Chapter 1 with sub-scene 105 gives 205 and gets the
		// same entries as chapter 2, sub-scene 5.
		int key = chapter * 100 + subScene;

		// Read once; every later call in this method goes to this same object.
		GameTravelogue travelogue = Globals.profile.travelogue;

		// Each check is strictly greater-than, so a stage's block runs only once the key is past
		// it. Key 101 or lower fills nothing, and key 102 applies just this block. Key 302 applies
		// every chapter 1 and 2 block plus the one guarded by 301.
		if ( key > 101 ) {
			// objectifs
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_01);
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_02);
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_03);
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_04);
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_05);
			// This blank objective is added here but has no matching CompleteObjective in this
			// block.
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_BLANK);
			
			// Each CompleteObjective follows the AddObjective for the same id and passes the same
			// chapter number, 1 here, as its first argument.
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_01);
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_02);
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_03);
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_04);
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_05);

			// informations
			travelogue.AddInformation(Information.ID_INFO_LEGISTRAPPORT);
			travelogue.AddInformation(Information.ID_INFO_RAINSUITMATCHBOX);

			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_HANDKERCHIEF);
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_DROPEDNOTE);
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_CUNEIFORMDICTIO);

			// personnages
			travelogue.AddCharacter(Character.ID_CHARACTER_FBLAKE);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_LONDON);
			// Chapter 1 object symbols and places all go to the London map; later chapters switch
			// the map argument.
			travelogue.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_BRITISHMUSEUM);
		}

		// Applied for keys 103 and up, on top of everything the previous block added.
		if ( key > 102 ) {
			// objectifs
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_06);
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_07);
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_08);
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_09);

			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_06);
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_07);
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_08);
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_09);

			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_PISTOL);
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_IRAKTICKET);

			// personnages
			travelogue.AddCharacter(Character.ID_CHARACTER_PMORTIMER);
			travelogue.AddCharacter(Character.ID_CHARACTER_MMORGANI);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_RAINSUITPUB);
		}

		// Last chapter 1 block; any key in chapter 2 or later has passed all three chapter 1
		// checks.
		if ( key > 103 ) {
			// objectifs
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_10);
			travelogue.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);
			
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_10);
			travelogue.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);

			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_XRAYMACHINE);
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_SYMBOLE_BABYLONETABLE01);
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_PAZUZU);
			travelogue.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_SYMBOLE_PAZUZUDRAWING);
		}
		
		// First chapter 2 block: objectives now carry chapter 2, and symbols and places go to the
		// Babylon ruins map. Key 201 itself still gets only chapter 1 entries.
		if ( key > 201 ) {
			// objectifs
			travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_01);
			
			travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_01);
			
			// informations
			travelogue.AddInformation(Information.ID_INFO_PAZUZUBROTHERHOOD);

			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUPICTURE);
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_RUINSPLAN);
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PICTURE);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_IRAK);
			travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_BABYLONRUINS);
		}
		
		// A stage can be as small as one objective added and completed.
		if ( key > 202 ) {
			// objectifs
			travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_02);
			
			travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_02);
		}
		
		if ( key > 203 ) {
			// objectifs
			travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_03);
			travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_04);
			travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_05);
			travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_06);
			
			travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_03);
			travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_04);
			travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_05);
			travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_06);
			
			// informations
			travelogue.AddInformation(Information.ID_INFO_DOOROPEN);
			
			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_PAZUZUGRAVURE);
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE);
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_WEIGHT);
		}
		
		// Needs the block guarded by 203 to have run first, which holds because any key above 204
		// is also above 203.
		if ( key > 204 ) {
			// objectifs
			travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_07);
			
			travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_07);
			
			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_BABYLONASTROCALENDAR);
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_BULL);
			
			// ID_OBJECT_PAZUZUDISGUISE is added on the same map by the 203 block, so its add is
			// always issued before this update. The update names it as the old id and
			// ID_OBJECT_PAZUZUDISGUISE_02 as the new one.
			travelogue.UpdateObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE_02);
		}
		
		// Key 206, or any chapter 3 key, ends chapter 2 with this block applied.
		if ( key > 205 ) {
			// objectifs
			travelogue.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_08);
			
			travelogue.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_08);
			
			// informations
			travelogue.AddInformation(Information.ID_INFO_PAZUZUBROTHERHOODPLANS);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_SECRETROOM01);
		}
		
		// Chapter 3 opens on the Paris map with all eight of its first objectives added and
		// completed in one step.
		if ( key > 301 ) {
			// objectifs
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_01);
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_02);
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_03);
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_04);
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_05);
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_06);
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_07);
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_08);
			
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_01);
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_02);
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_03);
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_04);
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_05);
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_06);
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_07);
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_08);

			// informations
			travelogue.AddInformation(Information.ID_INFO_LETTER01);
			travelogue.AddInformation(Information.ID_INFO_LETTER02);
			
			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_BLAKEID);
			travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_CLUB01);
			travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_RENAULTKG);
			travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_SCORPIO);
			travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_LION);
			travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_GEMEAUX);
			
			// personnages
			travelogue.AddCharacter(Character.ID_CHARACTER_RM01);

			// lieux
			travelogue.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_PARIS);
			travelogue.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_LOUVRE);
		}
		
		// ID_CHARACTER_MULINO is first added here; the 502 block later updates it, so this block
		// must stay ahead of that one.
		if ( key > 302 ) {
			// objectifs
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_09);
			
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_09);
			
			// personnages
			travelogue.AddCharacter(Character.ID_CHARACTER_MULINO);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_ELYSEE);
		}
		
		// Adds a second tablet symbol on the Paris map alongside two characters.
		if ( key > 303 ) {
			// objectifs
			travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_10);
			
			travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_10);

			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_BABYLONETABLE02);
			
			// personnages
			travelogue.AddCharacter(Character.ID_CHARACTER_FMITTERAND);
			travelogue.AddCharacter(Character.ID_CHARACTER_SHARKEY);
		}
		
		// Unlike other blocks, this one adds its objective without completing it.
		if ( key > 401 ) {
			// objectifs
			travelogue.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_01);
			
			// personnages
			travelogue.AddCharacter(Character.ID_CHARACTER_FATHERHENRI);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_JERUSALEM, Place.ID_PLACE_JERUSALEM);
			travelogue.AddPlace(Map.ID_MAP_JERUSALEM, Place.ID_PLACE_BIBLICSCHOOL);
		}
		
		if ( key > 402 ) {
			// For key 402 only the 401 block runs, so ID_OBJECTIVE_CHAP04_01 is added but left
			// open. From key 403 on, this line completes it, relying on the add issued by the
			// block above.
			travelogue.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_01);

			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_LETTEROPENER);
			travelogue.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_OLDLIGHTER);
		}
		
		// Also reached by every chapter 5 and 6 key, so they see chapter 4 objectives as done.
		if ( key > 403 ) {
			// objectifs
			travelogue.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_02);
			travelogue.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_03);
			travelogue.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_04);
			
			travelogue.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_02);
			travelogue.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_03);
			travelogue.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_04);
			
			// informations
			travelogue.AddInformation(Information.ID_INFO_LETTER03);
			travelogue.AddInformation(Information.ID_INFO_MINICHOPPERPLANS);
			
			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_MINICHOPPER);
			travelogue.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_BROKENARROW);

			// ID_CHARACTER_RM01 is added by the 301 block, which always runs before this one. The
			// 602 block then updates RM02 to RM03 the same way, so the three ids form a chain that
			// depends on this block order.
			travelogue.UpdateCharacter(Character.ID_CHARACTER_RM01, Character.ID_CHARACTER_RM02);
		}
		
		// This stage only adds an information entry; it brings no objective.
		if ( key > 404 ) {
			travelogue.AddInformation(Information.ID_INFO_EPICOFGILGAMESH);
		}
		
		// Chapter 5 returns to the Babylon ruins map instead of opening a new one.
		if ( key > 501 ) {
			// objectifs
			travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_01);
			travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_02);
			travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_03);
			travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_04);
			
			travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_01);
			travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_02);
			travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_03);
			travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_04);
			
			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_MALLET);
			travelogue.AddCharacter(Character.ID_CHARACTER_ARCHEO01);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_MESOPOTAMIA);
		}
		
		if ( key > 502 ) {
			// objectifs
			travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_05);
			travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_06);
			
			travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_05);
			travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_06);
			
			// The old id comes from the 302 block, which any key above 502 has already passed.
			travelogue.UpdateCharacter(Character.ID_CHARACTER_MULINO, Character.ID_CHARACTER_MULINO2);
			
			// lieux;
			travelogue.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_SECRETAIRFIELD);
		}
		
		// Applied for keys 504 and up, including all chapter 6 keys.
		if ( key > 503 ) {
			// objectifs
			travelogue.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_07);
			
			travelogue.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_07);
			
			// informations
			travelogue.AddInformation(Information.ID_INFO_JUNKERPLAN);
			
			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_JUNKER);
			travelogue.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_FELIDTORTURE);
			
			// personnages
			travelogue.AddCharacter(Character.ID_CHARACTER_OLRIK);
		}
		
		// Chapter 6 entries go to the Port Said map.
		if ( key > 601 ) {
			// objectifs
			travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_01);
			travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_02);
			travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_03);
			travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_04);
			
			travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_01);
			travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_02);
			travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_03);
			travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_04);
			
			// informations
			travelogue.AddInformation(Information.ID_INFO_SUEZCRISIS);
			travelogue.AddInformation(Information.ID_INFO_SALESREGISTER);
			travelogue.AddInformation(Information.ID_INFO_PAZUZULIST);
			
			// symboles d'objets
			travelogue.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_TRANSLATION);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_PORTSAID);
			travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SMALLROADS);
			travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SUEZCANAL);
		}

		// Last block: every key from 603 upward, including chapters above 6, ends here with all
		// blocks applied.
		if ( key > 602 ) {
			// objectifs
			travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_05);
			travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_06);
			travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_07);
			travelogue.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_08);
			
			travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_05);
			travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_06);
			travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_07);
			travelogue.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_08);
			
			// informations
			travelogue.AddInformation(Information.ID_INFO_EVILMACHININSTRUCTIONS);
			// Blank entries are interleaved so that each of the four translation entries is
			// preceded by one; the calls are issued in this order.
			travelogue.AddInformation(Information.ID_INFO_BLANK);
			travelogue.AddInformation(Information.ID_INFO_MACHINETRANSLATION_01);
			travelogue.AddInformation(Information.ID_INFO_BLANK);
			travelogue.AddInformation(Information.ID_INFO_MACHINETRANSLATION_02);
			travelogue.AddInformation(Information.ID_INFO_BLANK);
			travelogue.AddInformation(Information.ID_INFO_MACHINETRANSLATION_03);
			travelogue.AddInformation(Information.ID_INFO_BLANK);
			travelogue.AddInformation(Information.ID_INFO_MACHINETRANSLATION_04);

			// éléments de l'histoire
			travelogue.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_SYMBOLE_THEFLOOD);
			travelogue.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_EVILMACHINE);
			travelogue.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_BLUEVALVE);
			
			// Last link of the RM chain: RM02 was passed in as the new id by the 403 block.
			travelogue.UpdateCharacter(Character.ID_CHARACTER_RM02, Character.ID_CHARACTER_RM03);
			
			// lieux
			travelogue.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SECRETLABO);
		}
	}
}
