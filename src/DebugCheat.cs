public class DebugCheat
{
	public static void Load(int chapter, int subScene) {
		// Packs chapter and scene into one key, e.g. chapter 2, scene 3 gives 203. Scene numbers
		// must stay below 100, or they spill into the next chapter's range.
		int u = chapter * 100 + subScene;

		// Writes into the live profile's journal. Nothing is cleared first, so entries from
		// earlier play stay.
		GameTravelogue d = Globals.profile.travelogue;

		// Every block below tests with a strict ">" and none returns, so the blocks add up.
		// Load(2, 3) applies every block up to 202, but not the block for scene 203 itself.
		// Load(1, 1) adds nothing.
		if ( u > 101 ) {
			// objectifs
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_01);
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_02);
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_03);
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_04);
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_05);
			// Only the blank objective is added without being completed.
			d.AddObjective(1, Objective.ID_OBJECTIVE_BLANK);
			
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_01);
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_02);
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_03);
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_04);
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_05);

			// informations
			d.AddInformation(Information.ID_INFO_LEGISTRAPPORT);
			d.AddInformation(Information.ID_INFO_RAINSUITMATCHBOX);

			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_HANDKERCHIEF);
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_DROPEDNOTE);
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_CUNEIFORMDICTIO);

			// personnages
			d.AddCharacter(Character.ID_CHARACTER_FBLAKE);
			
			// lieux
			d.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_LONDON);
			d.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_BRITISHMUSEUM);
		}

		// Applies from key 103 on, so it always runs after the 101 block has already filled in
		// London.
		if ( u > 102 ) {
			// objectifs
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_06);
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_07);
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_08);
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_09);

			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_06);
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_07);
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_08);
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_09);

			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_PISTOL);
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_IRAKTICKET);

			// personnages
			d.AddCharacter(Character.ID_CHARACTER_PMORTIMER);
			d.AddCharacter(Character.ID_CHARACTER_MMORGANI);
			
			// lieux
			d.AddPlace(Map.ID_MAP_LONDON, Place.ID_PLACE_RAINSUITPUB);
		}

		if ( u > 103 ) {
			// objectifs
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_10);
			d.AddObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);
			
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_10);
			d.CompleteObjective(1, Objective.ID_OBJECTIVE_CHAP01_11);

			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_XRAYMACHINE);
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_SYMBOLE_BABYLONETABLE01);
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_OBJECT_PAZUZU);
			d.AddObjectSymbol(Map.ID_MAP_LONDON, ObjectSymbol.ID_SYMBOLE_PAZUZUDRAWING);
		}
		
		// Any chapter 2 key, e.g. 202, also passes every chapter 1 test above. Chapter 1 is
		// therefore complete before chapter 2 starts.
		if ( u > 201 ) {
			// objectifs
			d.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_01);
			
			d.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_01);
			
			// informations
			d.AddInformation(Information.ID_INFO_PAZUZUBROTHERHOOD);

			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUPICTURE);
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_RUINSPLAN);
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PICTURE);
			
			// lieux
			d.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_IRAK);
			d.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_BABYLONRUINS);
		}
		
		if ( u > 202 ) {
			// objectifs
			d.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_02);
			
			d.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_02);
		}
		
		if ( u > 203 ) {
			// objectifs
			d.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_03);
			d.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_04);
			d.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_05);
			d.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_06);
			
			d.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_03);
			d.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_04);
			d.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_05);
			d.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_06);
			
			// informations
			d.AddInformation(Information.ID_INFO_DOOROPEN);
			
			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_PAZUZUGRAVURE);
			// The disguise added here is replaced in the next block. Any key above 204 also passes
			// this test, so it always exists before the replace.
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE);
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_WEIGHT);
		}
		
		if ( u > 204 ) {
			// objectifs
			d.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_07);
			
			d.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_07);
			
			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_BABYLONASTROCALENDAR);
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_BULL);
			
			// Swaps an entry that must already be in the journal. The 203 block always runs before
			// this one, since 204 is greater than 203.
			d.UpdateObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE, ObjectSymbol.ID_OBJECT_PAZUZUDISGUISE_02);
		}
		
		if ( u > 205 ) {
			// objectifs
			d.AddObjective(2, Objective.ID_OBJECTIVE_CHAP02_08);
			
			d.CompleteObjective(2, Objective.ID_OBJECTIVE_CHAP02_08);
			
			// informations
			d.AddInformation(Information.ID_INFO_PAZUZUBROTHERHOODPLANS);
			
			// lieux
			d.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_SECRETROOM01);
		}
		
		// Keys 206 to 301 add nothing past the 205 block. The next entries need a key of 302 or
		// more.
		if ( u > 301 ) {
			// objectifs
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_01);
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_02);
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_03);
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_04);
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_05);
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_06);
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_07);
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_08);
			
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_01);
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_02);
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_03);
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_04);
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_05);
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_06);
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_07);
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_08);

			// informations
			d.AddInformation(Information.ID_INFO_LETTER01);
			d.AddInformation(Information.ID_INFO_LETTER02);
			
			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_BLAKEID);
			d.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_CLUB01);
			d.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_RENAULTKG);
			d.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_SCORPIO);
			d.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_LION);
			d.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_GEMEAUX);
			
			// personnages
			d.AddCharacter(Character.ID_CHARACTER_RM01);

			// lieux
			d.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_PARIS);
			d.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_LOUVRE);
		}
		
		if ( u > 302 ) {
			// objectifs
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_09);
			
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_09);
			
			// personnages
			d.AddCharacter(Character.ID_CHARACTER_MULINO);
			
			// lieux
			d.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_ELYSEE);
		}
		
		if ( u > 303 ) {
			// objectifs
			d.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_10);
			
			d.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_10);

			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_BABYLONETABLE02);
			
			// personnages
			d.AddCharacter(Character.ID_CHARACTER_FMITTERAND);
			d.AddCharacter(Character.ID_CHARACTER_SHARKEY);
		}
		
		if ( u > 401 ) {
			// objectifs
			d.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_01);
			
			// personnages
			d.AddCharacter(Character.ID_CHARACTER_FATHERHENRI);
			
			// lieux
			d.AddPlace(Map.ID_MAP_JERUSALEM, Place.ID_PLACE_JERUSALEM);
			d.AddPlace(Map.ID_MAP_JERUSALEM, Place.ID_PLACE_BIBLICSCHOOL);
		}
		
		if ( u > 402 ) {
			// Completes the objective added in the 401 block. That block always ran first, since
			// 402 is greater than 401.
			d.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_01);

			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_LETTEROPENER);
			d.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_OLDLIGHTER);
		}
		
		if ( u > 403 ) {
			// objectifs
			d.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_02);
			d.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_03);
			d.AddObjective(4, Objective.ID_OBJECTIVE_CHAP04_04);
			
			d.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_02);
			d.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_03);
			d.CompleteObjective(4, Objective.ID_OBJECTIVE_CHAP04_04);
			
			// informations
			d.AddInformation(Information.ID_INFO_LETTER03);
			d.AddInformation(Information.ID_INFO_MINICHOPPERPLANS);
			
			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_MINICHOPPER);
			d.AddObjectSymbol(Map.ID_MAP_JERUSALEM, ObjectSymbol.ID_OBJECT_BROKENARROW);

			// Needs the first form, which the 301 block added. Any key above 403 has passed that
			// block.
			d.UpdateCharacter(Character.ID_CHARACTER_RM01, Character.ID_CHARACTER_RM02);
		}
		
		if ( u > 404 ) {
			d.AddInformation(Information.ID_INFO_EPICOFGILGAMESH);
		}
		
		if ( u > 501 ) {
			// objectifs
			d.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_01);
			d.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_02);
			d.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_03);
			d.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_04);
			
			d.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_01);
			d.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_02);
			d.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_03);
			d.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_04);
			
			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_MALLET);
			// Sits under the object-symbol heading but adds a character.
			d.AddCharacter(Character.ID_CHARACTER_ARCHEO01);
			
			// lieux
			d.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_MESOPOTAMIA);
		}
		
		if ( u > 502 ) {
			// objectifs
			d.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_05);
			d.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_06);
			
			d.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_05);
			d.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_06);
			
			// Replaces the form added in the 302 block.
			d.UpdateCharacter(Character.ID_CHARACTER_MULINO, Character.ID_CHARACTER_MULINO2);
			
			// lieux;
			d.AddPlace(Map.ID_MAP_BABYLONRUINS, Place.ID_PLACE_SECRETAIRFIELD);
		}
		
		if ( u > 503 ) {
			// objectifs
			d.AddObjective(5, Objective.ID_OBJECTIVE_CHAP05_07);
			
			d.CompleteObjective(5, Objective.ID_OBJECTIVE_CHAP05_07);
			
			// informations
			d.AddInformation(Information.ID_INFO_JUNKERPLAN);
			
			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_OBJECT_JUNKER);
			d.AddObjectSymbol(Map.ID_MAP_BABYLONRUINS, ObjectSymbol.ID_SYMBOLE_FELIDTORTURE);
			
			// personnages
			d.AddCharacter(Character.ID_CHARACTER_OLRIK);
		}
		
		if ( u > 601 ) {
			// objectifs
			d.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_01);
			d.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_02);
			d.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_03);
			d.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_04);
			
			d.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_01);
			d.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_02);
			d.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_03);
			d.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_04);
			
			// informations
			d.AddInformation(Information.ID_INFO_SUEZCRISIS);
			d.AddInformation(Information.ID_INFO_SALESREGISTER);
			d.AddInformation(Information.ID_INFO_PAZUZULIST);
			
			// symboles d'objets
			d.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_TRANSLATION);
			
			// lieux
			d.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_PORTSAID);
			d.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SMALLROADS);
			d.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SUEZCANAL);
		}

		if ( u > 602 ) {
			// objectifs
			d.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_05);
			d.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_06);
			d.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_07);
			d.AddObjective(6, Objective.ID_OBJECTIVE_CHAP06_08);
			
			d.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_05);
			d.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_06);
			d.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_07);
			d.CompleteObjective(6, Objective.ID_OBJECTIVE_CHAP06_08);
			
			// informations
			d.AddInformation(Information.ID_INFO_EVILMACHININSTRUCTIONS);
			// The blank entries alternate with the translations. Keep this order if the list is
			// edited.
			d.AddInformation(Information.ID_INFO_BLANK);
			d.AddInformation(Information.ID_INFO_MACHINETRANSLATION_01);
			d.AddInformation(Information.ID_INFO_BLANK);
			d.AddInformation(Information.ID_INFO_MACHINETRANSLATION_02);
			d.AddInformation(Information.ID_INFO_BLANK);
			d.AddInformation(Information.ID_INFO_MACHINETRANSLATION_03);
			d.AddInformation(Information.ID_INFO_BLANK);
			d.AddInformation(Information.ID_INFO_MACHINETRANSLATION_04);

			// éléments de l'histoire
			d.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_SYMBOLE_THEFLOOD);
			d.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_EVILMACHINE);
			d.AddObjectSymbol(Map.ID_MAP_PORTSAID, ObjectSymbol.ID_OBJECT_BLUEVALVE);
			
			// Upgrades the second form set in the 403 block. Every key above 602 also passes 403,
			// so the second form is present.
			d.UpdateCharacter(Character.ID_CHARACTER_RM02, Character.ID_CHARACTER_RM03);
			
			// lieux
			d.AddPlace(Map.ID_MAP_PORTSAID, Place.ID_PLACE_SECRETLABO);
		}
	}
}
