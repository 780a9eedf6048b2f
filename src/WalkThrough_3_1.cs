/*
 * Runs one scene as a numbered step machine. Start either restores a save through StartWithLoad or
 * builds the opening inventory and travelogue. UpdateStep runs every frame to set the cursor and
 * advance step once a condition is met. Active handles clicks on room layers, mostly by setting a
 * flag, showing a layer or disabling an area, and the matching UpdateStep case notices that change
 * on a later frame and moves on. The counters talkPolice, firstNarra, morganaLeave and negoStep
 * split single steps into sub-stages, and GetSaveString and SetSaveString pack all of it one
 * character per field so a load can resume mid-step.
 */
using UnityEngine;

/// <summary>
/// Step numbers in UpdateStep and Active must agree: a click in Active counts only when step equals
/// the case that the matching UpdateStep case is waiting on.
/// </summary>
public class WalkThrough_3_1 : WalkThrough {
	/// <summary>
	/// Lock-picking panel; its success flag drives step 8 and is saved, and while it is visible
	/// IsBusy reports true.
	/// </summary>
	public Picking picking;
	
	/// <summary>
	/// Set false when the panel opens in step 8; a later fade-out with no success then loads
	/// MenuScene instead of reopening the panel.
	/// </summary>
	private bool firstPicking = true;
	
	/// <summary>
	/// Character the inventory was last set up for; compared with Globals.player each frame so the
	/// item swap runs once per change, not every frame.
	/// </summary>
	private Actor.Main lastPlayer;
	/// <summary>
	/// Item references kept after Start removes the handkerchief and blank from the inventory;
	/// SwitchItem exchanges them when the character changes or the gadget is used.
	/// </summary>
	private GameItem itemBlake;
	private GameItem itemMortimer;
	private GameItem itemBlank;
	/// <summary>
	/// 0 before talking, 1 after the Policeman click in step 1, 2 once UpdateStep has set the
	/// travelogue target.
	/// </summary>
	private int talkPolice;
	/// <summary>
	/// Set by the GateKeeper click in step 3, which UpdateStep step 3 checks before letting the
	/// player through.
	/// </summary>
	private bool keeperPass = false;
	private bool foundChest;
	/// <summary>
	/// Sub-stage of step 8: 0 while lock picking is pending, then 1 to 4 run fade-in, objectives,
	/// dialog and timer, one per frame.
	/// </summary>
	private int firstNarra;
	/// <summary>
	/// Sub-stage of step 9, counting 0 to 3 after Morgana's area has been disabled.
	/// </summary>
	private int morganaLeave;
	/// <summary>
	/// Sub-stage of step 10, counting 0 to 4; left at 4, it makes step 19 open the second
	/// negotiation exactly once.
	/// </summary>
	private int negoStep;
	/// <summary>
	/// Set by the truncheon click on Police1000kg in step 13.
	/// </summary>
	private bool hitPoliceCar = false;
	
	// Use this for initialization
	private void Start () {
		// A load request with stored room properties restores state through StartWithLoad and
		// skips the fresh setup; the flag is cleared first so the request is honoured once.
		if(Globals.profile.loadProgress)
		{
			Globals.profile.loadProgress = false;
			if(Globals.profile.roomProperty.Length > 0)
			{
				StartWithLoad();
				return;
			}
		}
		
        //Calque DesactiverParDéfaut
        room.Show("Morgana", false);
        room.Show("Policeman", false);
		room.Show("GateKeeper", false);
		room.Show("DoorsClosed", false);
		room.Show("Police1000kg", false);
		room.Show("Louvre1000kg", false);
		room.Show("Bg", false);
		
		//Live Inventaire
		inventory.SetCurrentPlayer(Actor.Main.FrancisBlake);
		inventory.allowCombine = true;
		inventory.allowSwitch = true;
		// Clear makes the three additions fill slots 0 to 2, so GetItem(0), (1) and (2) return
		// them; the handkerchief and blank are then removed from the inventory but stay referenced
		// through itemMortimer and itemBlank.
		inventory.Clear();
		inventory.AddItem(Item.Ch3_BlakesMandate, true);//Slot 0
		inventory.AddItem(Item.Ch3_MortimersHandkerchief, true);//Slot 1
		inventory.AddItem(Item.Blank, true);//Slot2
		itemBlake = inventory.GetItem(0);
		itemMortimer = inventory.GetItem(1);
		itemBlank = inventory.GetItem(2);
		inventory.RemoveItem(Item.Ch3_MortimersHandkerchief);
		inventory.RemoveItem(Item.Blank);
		
		//Live Travelogue
		travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_01);
		travelogue.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_PARIS);
		travelogue.AddPlace(Map.ID_MAP_PARIS, Place.ID_PLACE_LOUVRE);
		travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_BLAKEID);
		travelogue.Save();
	}
	
	// Update is called once per frame
	public override void UpdateStep () {
		// Runs only when the active character changes, passing the two characters' items to
		// SwitchItem in the order matching the new character; Mortimer's item is the handkerchief
		// or, after step 9, the blank.
		if(lastPlayer != Globals.player)
		{
			lastPlayer = Globals.player;
			if(lastPlayer == Actor.Main.FrancisBlake)
				inventory.SwitchItem(itemMortimer, itemBlake);
			else
				inventory.SwitchItem(itemBlake, itemMortimer);
		}
		
		//Curseur
		RoomLoader.Layer layerMouse = room.MouseOver();
		// Hot-spot layers are handled first; for area layers the chain order matters, so Morgana
		// matches the interact branch before any speak branch, while Policeman shows interact only
		// in step 2, where the mandate is handed over.
		if(layerMouse != null)
		{
			if(layerMouse.hotSpot)
			{
				if(layerMouse.name.Equals("Morgana") || layerMouse.name.Equals("Policeman")
					|| layerMouse.name.Equals("GateKeeper"))
					CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
				else
					CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			}
			else if(layerMouse.name.Equals("Grid") || layerMouse.name.Equals("NotesForSharkey") || layerMouse.name.Equals("LetterFromRM"))
				CursorManager.SetCursor(Globals.CURSOR_PICK);
			else if(layerMouse.name.Equals("Chest"))
				CursorManager.SetCursor(Globals.CURSOR_EXAMINE);
			else if(layerMouse.name.Equals("Police1000kg") || layerMouse.name.Equals("Louvre1000kg")
					 || layerMouse.name.Equals("DoorsClosed") || layerMouse.name.Equals("Morgana") || layerMouse.name.Equals("Corpses")
			 || layerMouse.name.Equals("Hole") || layerMouse.name.Equals("Crate"))
				CursorManager.SetCursor(Globals.CURSOR_INTERACT);
			else if(layerMouse.name.Equals("Policeman"))
			{
				if(step == 2)
					CursorManager.SetCursor(Globals.CURSOR_INTERACT);
				else
					CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
			}
			else if(layerMouse.name.Equals("GateKeeper"))
				CursorManager.SetCursor(Globals.CURSOR_SPEAK_TO);
			else
				CursorManager.SetCursor(Globals.CURSOR_ARROW);
		}
		else
			CursorManager.SetCursor(Globals.CURSOR_ARROW);
		
		//Merge en inventaire
		switch(step) //Attention ne pas faire que des "else if"
		{
			// Each case tests its condition once per frame and increments step only when it is
			// met, so a case may run over many frames; cases with sub-stages test the highest
			// counter first so exactly one sub-stage runs per frame.
			case 0: //Entree dans la cour : premier dialogue + a parler policeman
				Sound.StopBGM();
				Sound.StartBGM("Ambiance_Oiseaux");
				Sound.StartBGM("Brise_Legere");
				room.EnableHotSpot("Police1000kg");
				room.EnableHotSpot("Louvre1000kg");
				room.EnableHotSpot("Morgana");
				room.EnableArea("Policeman");
				room.EnableArea("GateKeeper");
				DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_31);
				step++;
				break;
			case 1: //Towncar mandat dialog suite -> objectif 1
				// The Policeman click sets talkPolice to 1; this case sets the travelogue target
				// and bumps it to 2, and on the next frame travelogue.result decides: true shows
				// the dialog and advances, false calls GameOver.
				if(talkPolice == 2)
				{
					if(travelogue.result)
					{
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_02);
						step++;
					}
					else
						GameOver();
				}
				else if(talkPolice == 1)
				{
					travelogue.SetTarget(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_BLAKEID, false);
					talkPolice++;
				}
				break;
			case 2: //Apres mandat - libre : attends que policeman s'ecarte
				// The Policeman area is turned off by the mandate click in Active step 2, which is
				// the signal to move on.
				if(!room.Get("Policeman").area)
				{
					room.DisableHotSpot("GateKeeper");
					step++;
				}
				break;
			case 3: //Lorsqu'on a mortimer il laisse passer
				if(keeperPass) //keeperPass sur clickOK en inventaire
				{
					room.DisableArea("GateKeeper");
					travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_02);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					room.EnableArea("Policeman");//Premier entree sur le grand hall
					step++;
				}
				else
				{
					// Only Mortimer can use the gatekeeper area at this step; Blake's click is
					// ignored until keeperPass is set.
					if(Globals.player == Actor.Main.PhilipMortimer)
						room.EnableArea("GateKeeper");
					else
						room.DisableArea("GateKeeper");
				}
				break;
			case 4: //Obtient truncheon
				// Once the Policeman area is off after the step 4 click, the truncheon is added;
				// ContainsItem is true on the next frame and the Louvre car turns from a hot spot
				// into a clickable area.
				if(inventory.ContainsItem(Item.Ch3_Truncheon))
				{
					travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_CLUB01);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
					room.DisableHotSpot("Louvre1000kg");
					room.EnableArea("Louvre1000kg");
					step++;
				}
				else if(!room.Get("Policeman").area)//Il s'eloigne -> choper truncheon
					inventory.AddItem(Item.Ch3_Truncheon);
				break;
			case 5: //Fenetre cassee voiture = police
				// BrokenWindow01 is shown by the truncheon click on Louvre1000kg in Active step 5.
				if(room.Get("BrokenWindow01").visible)
				{
					step++;
				}
				break;
			case 6: //Obj Passer odre malveillant en cours de route
				// The objective is completed by the Louvre1000kg click in Active step 6.
				if(travelogue.IsCompletedObjective(3, Objective.ID_OBJECTIVE_CHAP03_02))
				{
					room.EnableArea("DoorsClosed");
					step++;
				}
				break;
			case 7: //Trouve le coffre
				// Takes two frames: the first sees the Chest layer shown by the door click, shows
				// the dialog and sets foundChest; the next hides the Policeman and enables the
				// chest.
				if(foundChest)
				{
					//permet de passer le policier - nous desole
					room.Hide("Policeman", true);
					room.EnableArea("Chest");
					step++;
				}
				else
				{
					if(room.Get("Chest").visible)
					{
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_07);
						foundChest = true;
					}
				}
				break;
			case 8: //Fait apparaitre morgana - passer a perso
				// firstNarra 0 goes through the lower branches: the objective added by the chest
				// click starts a fade-out, the invisible room opens the picking panel, and success
				// sets 1. For example, after success, frame two fades in (2), frame three swaps
				// objectives (3), frame four shows the dialog (4), and frame five starts the
				// 60-second timer and advances.
				if(firstNarra == 4)
				{
					StartTimer(60f);
					room.DisableHotSpot("Morgana");
					room.EnableArea("Morgana");
					step++;
				}
				else if(firstNarra == 3)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_08);
					firstNarra++;
				}
				else if(firstNarra == 2)
				{
					travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_03);
					travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_04);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					Delay(0.5f);
					firstNarra++;
				}
				else if(firstNarra == 1)
				{
					room.FadeIn();
					firstNarra++;
				}
				else if(picking.success) //Serrure crochetee avec succee
				{
					Sound.StartSFX("unlock");
					Narration.Show(Narration.Text.ID_CHAP3_SCORPIO);
					firstNarra = 1;
				}
				else if(!room.isVisible) //Partir de l'ecran premier fondu
				{
					if(firstPicking)//Premiere fois
					{
						firstPicking = false;
						picking.Show();
					}
					else//deuxieme quitter
						Application.LoadLevel("MenuScene");
				}
				else if(travelogue.ContainsObjective(3, Objective.ID_OBJECTIVE_CHAP03_03)) //1er arrivé en premier gadget - skip crochetage
				{
					// Objective 03 is added by the chest click in Active step 8 and starts the
					// fade-out into lock picking.
					room.FadeOut();
					SystHotSpot.Clear();
				}
				break;
			case 9: //Morgana + perso : eloigne mort fichier trouve
				// The handkerchief click disables Morgana's area; the symbol, hiding, narration
				// and switch to Mortimer then each take one frame, and allowSwitch is turned off.
				if(morganaLeave == 3)
				{
					travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_04);
					
					//Passage perso
					inventory.SetCurrentPlayer(Actor.Main.PhilipMortimer);
					inventory.allowSwitch = false;
					
					step++;
				}
				else if(morganaLeave == 2)
				{
					Narration.Show(Narration.Text.ID_CHAP3_MORGANALEAVES);
					morganaLeave++;
				}
				else if(morganaLeave == 1)
				{
					room.Hide("Morgana", true);
					morganaLeave++;
				}
				else if(!room.Get("Morgana").area)
				{
					travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_SCORPIO);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
					Delay(0.5f);
					morganaLeave = 1;
				}
				break;
			case 10: //Trombinoscope dialog
				// negoStep counts 0 to 4; at 3 the negotiation result is polled each frame, a
				// victory shows the dialog, a game-over result ends the game, and any other result
				// keeps waiting.
				if(negoStep == 4)
				{
					travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_05);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					room.EnableArea("Corpses");
					step++;
				}
				else if(negoStep == 3)
				{
					if(NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
					{
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_11);
						negoStep++;
					}
					else if(NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
						GameOver();
				}
				else if(negoStep == 2)
				{
					NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D01_S01, Actor.Secondary.Max, Globals.player,
				                     null, NegociateDeduct.Text.NONE); //Pas de skip chat
					negoStep++;
				}
				else if(negoStep == 1)
				{
					Narration.Show(Narration.Text.ID_CHAP3_MORTITHINKS);
					negoStep++;
				}
				else if(negoStep == 0)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_10);
					negoStep++;
				}
				break;
			case 11: //Pistolet charge
				// The gun is added by the Corpses click in Active step 11.
				if(inventory.ContainsItem(Item.Ch3_UnloadedGun))
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_12);
					room.DisableHotSpot("Police1000kg");
					room.EnableArea("Police1000kg");
					step++;
				}
				break;
			case 12: //tire dans peinture
				if(travelogue.ContainsObjective(3, Objective.ID_OBJECTIVE_CHAP03_06))
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_13);
					step++;
				}
				else if(room.Get("GreenPaint").visible)
				{
					travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_05);
					travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_06);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					Delay(0.5f);
				}
				break;
			case 13: //Apres avoir tapperr avec le truncheon le polcier
				// Set by the truncheon click in Active step 13; this frame shows the second broken
				// window.
				if(hitPoliceCar)
				{
					room.Show("BrokenWindow02");
					Sound.StartSFX("brokenGlass");
					step++;
				}
				break;
			case 14: //Montre objets dans truck police - fondu
				// Active step 14 starts the fade-out; once the room is invisible the yard layers
				// are swapped for the car interior and faded back in, and when Police1000kgInside
				// is visible the objectives move on.
				if(room.Get("Police1000kgInside").visible)
				{
					travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_06);
					travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_07);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					room.EnableArea("Grid");
					step++;
				}
				else if(!room.isVisible)
				{
					room.Hide("GateKeeper");
					room.Hide("GreenPaint");
					room.Hide("BrokenWindow02");
					room.Hide("Police1000kg");
					room.Hide("BrokenWindow01");
					room.Hide("Chest");
					room.Hide("Corpses");
					room.Hide("DoorsOpened");
					room.Hide("Louvre1000kg");
					room.Hide("Bg");
					
					room.Show("NotesForSharkey");
					room.Show("LetterFromRM");
					room.Show("Crate");
					room.Show("Grid");
					room.Show("Hole");
					room.Show("Police1000kgInside");

					room.FadeIn();

					Sound.StopBGM();
					Sound.StartBGM("Ambiance_Oiseaux_lower");
					Sound.StartBGM("Brise_Legere_lower");

					travelogue.Save();
				}
				break;
			case 15: //Obtient la grille
				// The grid is added by the Grid click in Active step 15.
				if(inventory.ContainsItem(Item.Ch3_Grid))
				{
					room.EnableArea("Hole");
					step++;
				}
				break;
			case 16: //troue avec le truncheon
				// GridOnHole is shown by placing the grid in Active step 16.
				if(room.Get("GridOnHole").visible)
				{
					room.EnableArea("Crate");
					step++;
				}
				break;
			case 17: //Trouve les objets : cratte et journaux - skippe chat de verif grille, recupere les deux objets
				// The Crate click in Active step 17 swaps in CrateOnHole; that frame shows the
				// dialog and completes 07, and the next frame sees it completed.
				if(travelogue.IsCompletedObjective(3, Objective.ID_OBJECTIVE_CHAP03_07))
				{
					travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_08);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
					room.EnableArea("NotesForSharkey");
					room.EnableArea("LetterFromRM");
					step++;
				}
				else if(room.Get("CrateOnHole").visible)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_15);
					travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_07);
				}
				break;
			case 18: //obtient deux lettres
				// The letters can be taken in either order. With LetterFromRM held, each frame
				// handles one award: the letter info, then the RM character and symbols, then, if
				// the notes are also held, the notes info and objective. Contains checks make each
				// award happen once, and step advances only with both items.
				if(inventory.ContainsItem(Item.Ch3_LetterFromRM))
				{
					if(!travelogue.ContainsInformation(Information.ID_INFO_LETTER01))
					{
						travelogue.AddInformation(Information.ID_INFO_LETTER01);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_16);
					}
					else if(!travelogue.ContainsCharacter(Character.ID_CHARACTER_RM01))
					{
						travelogue.AddCharacter(Character.ID_CHARACTER_RM01);
						travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_LION);
						travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_SYMBOLE_GEMEAUX);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
					}
					else if(inventory.ContainsItem(Item.Ch3_NotesForSharkey))
					{
						if(!travelogue.ContainsInformation(Information.ID_INFO_LETTER02))
						{
							travelogue.AddInformation(Information.ID_INFO_LETTER02);
							SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
						}
						travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_08);
						Delay(0.5f);
						step++;
					}
				}
				else if(inventory.ContainsItem(Item.Ch3_NotesForSharkey) && !travelogue.ContainsInformation(Information.ID_INFO_LETTER02))
				{
					travelogue.AddInformation(Information.ID_INFO_LETTER02);
					SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
				}
				break;
			case 19: //Demande de revoir le Max - negociation
				// negoStep is still 4 from step 10, so the second negotiation opens once and the
				// counter resets to 0; later frames poll its result.
				if(negoStep > 0)
				{
					negoStep = 0;
					NegociateDeduct.Show(NegociateDeduct.Text.ID_C03_D02_S01, Actor.Secondary.Max, Globals.player,
				                     null, NegociateDeduct.Text.NONE); //Pas de skip chat
				}
				else if(NegociateDeduct.result == NegociateDeduct.Text.ID_VICTORY)
				{
					DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_17);
					step++;
				}
				else if(NegociateDeduct.result == NegociateDeduct.Text.ID_GAME_OVER)
					GameOver();
				break;
			case 20: //Fondu LoadScene Chapitre 3-2
				// Fades out for one frame; the default case then sets the next scene and loads
				// LoadScene.
				room.FadeOut();
				SystHotSpot.Clear();
				step++;
				break;
			default:
				Globals.nextScene = "PlayScene.room.3-2.elyseePalace01";
				Application.LoadLevel("LoadScene");
				break;
		}
	}
	
	//Fonctionnement a double tapper sur hotspot
	public override void Active (RoomLoader.Layer layer) {
		// Clicking empty space drops any held item and clears chat hot spots.
		if(layer == null) {
			if(inventory.IsPickUp())
				inventory.ReleasePick(true);
			SystHotSpot.Show(SystHotSpot.Type.NONE);
			return;
		}
		
		// Hot-spot layers open a chat or examine prompt at the layer's rect unless an item is
		// held, which is dropped instead; the first look at either car also adds the Renault
		// symbol.
		if(layer.hotSpot) {
			if(inventory.IsPickUp()) {//Lache item en main, on annulle
				inventory.ReleasePick(true);
			}
			else {
				//Zone du clique
				SystHotSpot.Type type = SystHotSpot.Type.NONE;
				if(layer.name.Equals("Police1000kg"))
					type = SystHotSpot.Type.ID_HOTSPOT_POLICE1000KG;
				else if(layer.name.Equals("Louvre1000kg"))
					type = SystHotSpot.Type.ID_HOTSPOT_LOUVRE1000KG;
				else if(layer.name.Equals("GateKeeper"))
					type = SystHotSpot.Type.ID_CHITCHAT_GATEKEEPER;
				else if(layer.name.Equals("Morgana"))
					type = SystHotSpot.Type.ID_CHITCHAT_MORGANA;
				SystHotSpot.Show(type, layer.rect);
				
				if(type == SystHotSpot.Type.ID_HOTSPOT_POLICE1000KG || type == SystHotSpot.Type.ID_HOTSPOT_LOUVRE1000KG)
				{
					if(!travelogue.ContainsObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_RENAULTKG))
					{
						travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_RENAULTKG);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
					}
				}
			}
		}
		else {
			// Defaults to dropping the held item afterwards; each branch that consumes the click
			// sets it false, so a wrong item or target only releases the pick.
			bool resetPickup = true;

			switch(step) //Attention ne pas faire que des "else if"
			{
				case 1: //Entree - dialog initial pas de truncheurh
					// The GateKeeper area becomes a hot spot, so later clicks on it go through the
					// hot-spot branch above.
					if(layer.name.Equals("GateKeeper") && inventory.IsNotPick())
					{
						room.DisableArea("GateKeeper");
						room.EnableHotSpot("GateKeeper");
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_32);
						resetPickup = false;
					}
					else if(layer.name.Equals("Policeman") && inventory.IsNotPick())
					{
						// UpdateStep step 1 picks up talkPolice = 1.
						talkPolice = 1;
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_01);
						resetPickup = false;
					}
					break;
					
				case 2: //Apres dialogue et truncheon + mandat blake + blakeperso
					if(layer.name.Equals("GateKeeper") && inventory.IsNotPick())
					{
						room.DisableArea("GateKeeper");
						room.EnableHotSpot("GateKeeper");
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_32);
						resetPickup = false;
					}
					else if(layer.name.Equals("Policeman") && inventory.IsPickUp(Item.Ch3_BlakesMandate))
					{
						// Handing Blake's mandate to the Policeman disables his area, which
						// UpdateStep step 2 waits for.
						room.DisableArea("Policeman");
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_03);
						resetPickup = false;
					}
					break;
					
				case 3: //laisse passer avec mortimer
					if(layer.name.Equals("GateKeeper") && inventory.IsNotPick())
					{
						// UpdateStep step 3 enables this area only for Mortimer, so in practice
						// only he sets keeperPass.
						keeperPass = true;
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_04);
						travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_01);
						resetPickup = false;
					}
					break;
					
				case 4: //Gouvenour vertify dialog
					if(layer.name.Equals("Policeman") && inventory.IsNotPick())
					{
						// Disabling the area lets UpdateStep step 4 add the truncheon.
						room.DisableArea("Policeman");
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_05);
						resetPickup = false;
					}
					break;
					
				case 5: //Truncheon + casser fenetre voiture
					if(layer.name.Equals("Louvre1000kg") && inventory.IsPickUp(Item.Ch3_Truncheon))
					{
						inventory.ReleasePick(false);
						room.Show("BrokenWindow01");
						Sound.StartSFX("brokenGlass");
						if(!travelogue.ContainsObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_RENAULTKG))
						{
							travelogue.AddObjectSymbol(Map.ID_MAP_PARIS, ObjectSymbol.ID_OBJECT_RENAULTKG);
							SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_TRAVELOGUE_UPDATED);
						}
						
						resetPickup = false;
					}
					break;

				case 6: //Obtient ordre malveillant
					if(layer.name.Equals("Louvre1000kg") && inventory.IsNotPick())
					{
						room.DisableArea("Louvre1000kg");
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_06);
						travelogue.CompleteObjective(3, Objective.ID_OBJECTIVE_CHAP03_02);
						resetPickup = false;
					}
					break;
					
				case 7: //Trouve le coffre
					if(layer.name.Equals("DoorsClosed") && inventory.IsNotPick())
					{
						// Opening the doors shows Chest, which UpdateStep step 7 watches.
						room.Hide("DoorsClosed");
						room.Show("DoorsOpened");
						room.Show("Corpses");
						room.Show("Chest");
						Delay(0.5f);
						resetPickup = false;
					}
					break;
					
				case 8: //Examine le coffre
					if(layer.name.Equals("Chest") && inventory.IsNotPick())
					{
						// Adds objective 03, which UpdateStep step 8 uses to start the fade-out
						// into lock picking.
						room.DisableArea("Chest");
						travelogue.AddObjective(3, Objective.ID_OBJECTIVE_CHAP03_03);
						SystHotSpot.Show(SystHotSpot.Type.ID_SYSTEM_NEW_OBJECTIVE);
						resetPickup = false;
					}
					break;
					
				case 9: //Utiliser gadget morgana (mortimer)
					if(layer.name.Equals("Morgana") && inventory.IsPickUp(Item.Ch3_MortimersHandkerchief))
					{
						// Mortimer's handkerchief is exchanged for the blank and itemMortimer now
						// points at the blank, so later character switches and the save's first
						// digit use the blank; StopTimer ends the timer started in step 8.
						inventory.SwitchItem(itemMortimer, itemBlank);
						itemMortimer = itemBlank;
						StopTimer();
						
						room.DisableArea("Morgana");
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_09);
						resetPickup = false;
					}
					break;
					
				case 10: //Examiner trombinoscope
					break;
					
				case 11: //Aratre les deux criminels = obtiens pistolat
					if(layer.name.Equals("Corpses") && inventory.IsNotPick())
					{
						room.DisableArea("Corpses");
						// UpdateStep step 11 waits for this gun.
						inventory.AddItem(Item.Ch3_UnloadedGun);
						resetPickup = false;
					}
					break;
					
				case 12: //Examiner + tirer avec pistolet non loade avec peinture
					if(layer.name.Equals("Police1000kg") && inventory.IsPickUp(Item.Ch3_UnloadedGun))
					{
						// The gun leaves the inventory and GreenPaint appears, which UpdateStep
						// step 12 checks.
						inventory.RemoveItem(Item.Ch3_UnloadedGun);
						room.Show("GreenPaint");
						resetPickup = false;
					}
					break;
					
				case 13: //Frapper la voiture de police avec le truncheon
					if(layer.name.Equals("Police1000kg") && inventory.IsPickUp(Item.Ch3_Truncheon))
					{
						DialogTuto.Show(DialogTuto.Text.ID_DIALOG_CHAP03_14);
						hitPoliceCar = true;
						resetPickup = false;
					}
					break;
					
				case 14: //Examiner l'interieur de la voiture de police - fondu
					if(layer.name.Equals("Police1000kg") && inventory.IsNotPick())
					{
						// The fade-out is finished by UpdateStep step 14, which swaps to the
						// interior.
						room.DisableArea("Police1000kg");
						room.FadeOut();
						resetPickup = false;
					}
					break;
					
				case 15: //Examiner + prendre la grille
					if(layer.name.Equals("Grid") && inventory.IsNotPick())
					{
						room.Hide("Grid");
						inventory.AddItem(Item.Ch3_Grid);
						resetPickup = false;
					}
					break;
					
				case 16: //Deplace grille sur hole
					if(layer.name.Equals("Hole") && inventory.IsPickUp(Item.Ch3_Grid))
					{
						// The grid leaves the inventory and GridOnHole is shown, the condition
						// UpdateStep step 16 checks.
						inventory.RemoveItem(Item.Ch3_Grid);
						room.DisableArea("Hole");//Devient grid on hole
						room.Show("GridOnHole");
						resetPickup = false;
					}
					break;
					
				case 17: //Examine cratte
					 if(layer.name.Equals("Crate") && inventory.IsNotPick())
					{
						// CrateOnHole becomes visible, which UpdateStep step 17 turns into the
						// dialog and objective.
						room.Hide("Crate", true);
						room.Show("CrateOnHole", true);
						resetPickup = false;
					}
					break;
					
				case 18: //Aratre les deux letters
					if(layer.name.Equals("LetterFromRM") && inventory.IsNotPick())
					{
						room.Hide("LetterFromRM");
						inventory.AddItem(Item.Ch3_LetterFromRM);
						resetPickup = false;
					}
					else if(layer.name.Equals("NotesForSharkey") && inventory.IsNotPick())
					{
						room.Hide("NotesForSharkey");
						inventory.AddItem(Item.Ch3_NotesForSharkey);
						resetPickup = false;
					}
					break;
					
				case 19: //Demander audience avec max
					break;
			}
			
			//Remise a zero du pickup
			if(resetPickup && inventory.IsPickUp())
				inventory.ReleasePick(true);

			//Suppr hotspots chat
			SystHotSpot.Show(SystHotSpot.Type.NONE);
		}
		
	}
	
	protected override bool IsBusy() {
		// Reports the scene as busy to the base class while the lock-picking panel is visible.
		return picking.isVisible;
	}
	
	protected override RoomName.Room GetCurrentRoom() {
		// The interior is reported whenever its layer is visible, from step 14 on; otherwise the
		// yard.
		if(room.Get("Police1000kgInside").visible)
			return RoomName.Room.Police1000kgInside;
		return RoomName.Room.LouvreYard;	
	}
	
	protected override string GetSaveString () {
		// Builds an 11-character string, one character per field in the commented index order;
		// SetSaveString reads each field back by that fixed index, so each value must stay a
		// single digit. For example, talkPolice 2 and firstNarra 4 put '2' at index 3 and '4' at
		// index 7.
		string save = string.Empty;
		// '1' while Mortimer still has the handkerchief, meaning the step 9 gadget click has not
		// happened.
		save += itemMortimer.type != Item.Blank ? "1" : "0"; //0
		save += picking.success ? "1" : "0"; //1
		// The enum is stored as its integer value and read back as one digit.
		save += (int)lastPlayer; //2
		save += talkPolice; //3
		save += keeperPass ? "1" : "0"; //4
		save += foundChest ? "1" : "0"; //5
		save += firstPicking ? "1" : "0"; //6
		save += firstNarra; //7
		save += morganaLeave; //8
		save += negoStep; //9
		save += hitPoliceCar ? "1" : "0"; //10
		
		
		return save;
	}
	
	protected override void SetSaveString (string save) {
		//On reset les items
		int count = inventory.CountItem();
		for(int i = 0; i < count; i++) {
			if(inventory.GetItem(i).type == Item.Ch3_BlakesMandate)
				itemBlake = inventory.GetItem(i);
			else if(inventory.GetItem(i).type == Item.Ch3_MortimersHandkerchief)
				itemMortimer = inventory.GetItem(i);
			else if(inventory.GetItem(i).type == Item.Blank)
				itemBlank = inventory.GetItem(i);
		}
		// A type not found is added, read back at index count (the slot just past the items
		// scanned) and removed again, as in Start.
		if(itemBlake == null) {
			inventory.AddItem(Item.Ch3_BlakesMandate, true);
			itemBlake = inventory.GetItem(count);
			inventory.RemoveItem(Item.Ch3_BlakesMandate);
		}
		if(itemMortimer == null) {
			inventory.AddItem(Item.Ch3_MortimersHandkerchief, true);
			itemMortimer = inventory.GetItem(count);
			inventory.RemoveItem(Item.Ch3_MortimersHandkerchief);
		}
		if(itemBlank == null) {
			inventory.AddItem(Item.Blank, true);
			itemBlank = inventory.GetItem(count);
			inventory.RemoveItem(Item.Blank);
		}
		
		//On charge la sauvegarde
		itemMortimer = save[0] != '0' ? itemMortimer : itemBlank;
		picking.success = save[1] != '0';
		// Digits are converted by subtracting '0', so '4' becomes 4.
		lastPlayer = (Actor.Main)(save[2] - '0');
		talkPolice = save[3] - '0';
		keeperPass = save[4] != '0';
		foundChest = save[5] != '0';
		firstPicking = save[6] != '0';
		firstNarra = save[7] - '0';
		morganaLeave = save[8] - '0';
		negoStep = save[9] - '0';
		hitPoliceCar = save[10] != '0';
		
		// Replays the swap UpdateStep does on a character change; with lastPlayer restored,
		// UpdateStep swaps again only if Globals.player differs from it.
		if(lastPlayer == Actor.Main.FrancisBlake)
				inventory.SwitchItem(itemMortimer, itemBlake);
		else
			inventory.SwitchItem(itemBlake, itemMortimer);
			
			//Musique
			if(room.Get("Police1000kgInside").visible)
				queueBGM = new string[]{"Ambiance_Oiseaux_lower", "Brise_Legere_lower"};
			else
				queueBGM = new string[]{"Ambiance_Oiseaux", "Brise_Legere"};
	}
}
