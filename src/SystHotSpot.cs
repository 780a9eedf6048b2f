/*
 * Shows floating text bubbles in three groups of ids: labels below ID_SYSTEM_TRAVELOGUE_UPDATED,
 * stacked notifications from there up to ID_SYSTEM_WAIT, and centred messages from ID_SYSTEM_WAIT
 * on. Chitchat ids are instead passed to DialogTuto with their speaker. Awake loads the
 * per-language text table into static arrays and resets the static node list, so it must run
 * before Show or Clear. Show sizes and places a new node, Update fades nodes out when dialogs open
 * and drops those whose fade has finished, and OnGUI draws them. Text comes from ToString, indexed
 * by enum value.
 */
using UnityEngine;
using System.Collections.Generic;
public class SystHotSpot : MonoBehaviour {
	public enum Type { NONE,
		#region TrialByFire (ch1)
		ID_HOTSPOT_BODIES,
		ID_HOTSPOT_SHOWCASE,
		ID_HOTSPOT_BROKENSHOWCASE,
		ID_HOTSPOT_BABYLONTOWER,
		ID_HOTSPOT_WINGEDBULL,
		ID_HOTSPOT_PAZUZUSTATUE,
		ID_HOTSPOT_LOCKEDDOOR,
		ID_HOTSPOT_THIRDBODY,
		ID_CHITCHAT_LEGIST_01,
		ID_CHITCHAT_LEGIST_02,
		ID_HOTSPOT_TAP1,
		ID_HOTSPOT_TAP2,
		ID_HOTSPOT_TAP3,
		ID_HOTSPOT_TAP4,
		ID_HOTSPOT_BAR,
		ID_HOTSPOT_LOCKEDDOORUP,
		ID_CHITCHAT_POLICEMAN,
		ID_CHITCHAT_MORGANA1,
		ID_CHITCHAT_MORGANA2,
		ID_HOTSPOT_HOLETARP,
		#endregion
		#region UnaHeroe (ch2)
		ID_HOTSPOT_CAMPFIREDAY,
		ID_HOTSPOT_WOODSTICK,
		ID_HOTSPOT_ROPE,
		ID_HOTSPOT_TENT,
		ID_CHITCHAT_WORKERS_01,
		ID_CHITCHAT_WORKERS_02,
		ID_HOTSPOT_CAMPFIRENIGHT,
		ID_HOTSPOT_SECONDTUNNEL,
		ID_HOTSPOT_TUNNELEXIT,
		ID_HOTSPOT_FIRSTSTATUE,
		ID_HOTSPOT_SECONDSTATUE,
		ID_HOTSPOT_FIRSTDOOR,
		ID_HOTSPOT_SECONDDOOR,
		ID_HOTSPOT_FRESCO,
		ID_HOTSPOT_FIRSTBASE,
		ID_HOTSPOT_SECONDBASE,
		ID_HOTSPOT_FIRSTWEIGHT,
		ID_HOTSPOT_SECONDWEIGHT,
		ID_HOTSPOT_LANTERN,
		ID_HOTSPOT_DEVELOPMENTPLAN,
		ID_CHITCHAT_MORGANA_CH2,
		ID_HOTSPOT_CAPRICORNSIGN,
		ID_HOTSPOT_AQUARIUSSIGN,
		ID_HOTSPOT_PISCESSIGN,
		ID_HOTSPOT_ARIESSIGN,
		ID_HOTSPOT_TAURUSSIGN,
		ID_HOTSPOT_GEMINISIGN,
		ID_HOTSPOT_CANCERSIGN,
		ID_HOTSPOT_LEOSIGN,
		ID_HOTSPOT_VIRGOSIGN,
		ID_HOTSPOT_LIBRASIGN,
		ID_HOTSPOT_SCORPIOSIGN,
		ID_HOTSPOT_SAGITTARIUSSIGN,
		ID_CHITCHAT_PAZUZUBROTHERS,
		ID_HOTSPOT_POLICE1000KG,
		ID_HOTSPOT_LOUVRE1000KG,
		#endregion
		#region InvasionOfTheBodySnatchers (ch3)
		ID_CHITCHAT_GATEKEEPER,
		ID_CHITCHAT_MORGANA,
		ID_HOTSPOT_FIREPPLACEOBJECTS,
		ID_HOTSPOT_SCULPTURES,
		ID_HOTSPOT_PAINTINGS,
		ID_HOTSPOT_FURNITURE,
		ID_CHITCHAT_REPUBLICGUARD,
		ID_CHITCHAT_ELYSEEPOLICEMAN,
		ID_HOTSPOT_STATUE01,
		ID_HOTSPOT_STATUE02,
		ID_HOTSPOT_STATUE03,
		#endregion
		#region ToBlockOrNotToBlock (ch4)
		ID_CHITCHAT_PRIEST,
		ID_HOTSPOT_OFFICEDOOR,
		ID_HOTSPOT_OTHERPRIESTS,
		ID_HOTSPOT_EXITDOOR,
		ID_HOTSPOT_GARBAGE_01,
		ID_HOTSPOT_GARBAGE_02,
		ID_HOTSPOT_OLDLIGHTER,
		ID_HOTSPOT_OBSERVATORYDOOR,
		ID_HOTSPOT_GRID,
		#endregion
		#region WaterAndWhiteWine (ch5)
		ID_HOTSPOT_SECONDTUNNEL_CH5,
		ID_HOTSPOT_FIRE,
		ID_HOTSPOT_TENT_CH5,
		ID_CHITCHAT_WORKERS,
		ID_HOTSPOT_FIRSTSTATUE_CH5,
		ID_HOTSPOT_SECONDSTATUE_CH5,
		ID_CHITCHAT_MORGANA_01,
		ID_CHITCHAT_MORGANA_02,
		ID_CHITCHAT_MORGANA_03,
		ID_CHITCHAT_MORGANA_04,
		ID_CHITCHAT_MORGANA_05,
		ID_HOTSPOT_EXITDOOR_CH5,
		#endregion
		#region TheHourOfTheTrap (ch6)
		ID_HOTSPOT_ARTSANDCRAFTS_01,
		ID_HOTSPOT_ARTSANDCRAFTS_02,
		ID_HOTSPOT_ARTSANDCRAFTS_03,
		ID_HOTSPOT_ARTSANDCRAFTS_04,
		ID_HOTSPOT_ARTSANDCRAFTS_05,
		ID_HOTSPOT_SPICES,
		ID_CHITCHAT_SHOPKEEPER,
		ID_HOTSPOT_PAZUZU,
		#endregion
		#region General
		ID_HOTSPOT_COMMANDPANEL,
		ID_CHITCHAT_MORGANA_CH6,
		#endregion
		#region System message
		ID_SYSTEM_TRAVELOGUE_UPDATED,
		ID_SYSTEM_NEW_OBJECTIVE,
		ID_SYSTEM_WAIT,
		ID_SYSTEM_OBEJCT_NO,
		ID_SYSTEM_NPC_CLUELESS,
		ID_SYSTEM_NO,
		ID_SYSTEM_NOTHING
		#endregion
	};
	/// <summary>
	/// One bubble. Its static skin and ball textures are set by the owning component's Awake and
	/// are shared by every node.
	/// </summary>
	class HotSpotNode {
		public static GUISkin hudSkin;
		public static Texture
			spBallL,
			spBallR,
			spBallD;
		public Type id;
		public string txt;
		public Vector2 pos;
		public Rect box;
		/// <summary>
		/// pop is the open scale from 0 to 1. dur is seconds left, and negative means no timeout.
		/// alp is opacity. fade is the fade speed per second, where 0 means not fading.
		/// </summary>
		public float
			pop,
			dur,
			alp,
			fade;
		public HotSpotNode() {
			alp = 1f;
			fade = 0f;
		}
		public void Update() {
			if (pop<1f) {
				// At 6 per second, the pop-in scale reaches full size in about a sixth of a
				// second.
				pop += Time.deltaTime*6f;
				if (pop>1f) pop = 1f;
			}
			// Only a positive timer counts down, so a negative dur never expires; once the timer
			// drops below zero, a one-second fade starts.
			if (dur>0f) {
				dur -= Time.deltaTime;
				if (dur<0f) fade = 1f;
			}
			if (fade>0f) {
				alp -= Time.deltaTime*fade;
				if (alp<0f) {
					alp = 0f;
					fade = 0f;
					// Setting id to NONE marks the node for removal by the owning Update.
					id = Type.NONE;
				}
			}
		}
		public void OnGUI() {
			if (pop>0f) {
				Matrix4x4 mtx = GUI.matrix;
				GUIUtility.ScaleAroundPivot(new Vector2(pop,pop),pos);
				float offX = 0f;
				float offY = 0f;
				// Shifts the box so the left ball stays at least 8 px from the left edge, or the
				// right ball 8 px inside GAME_WIDTH: box.x 10 with a 16 px ball gives offX 14,
				// which puts the ball at x 8. Both shifts are undone after drawing, so the stored
				// box is unchanged.
				if (box.x-spBallL.width<8) offX = 8-(box.x-spBallL.width);
				else if (box.x+box.width+spBallR.width>(Globals.GAME_WIDTH-8)) offX = Globals.GAME_WIDTH-8-(box.x+box.width+spBallR.width);
				box.x += offX;
				// Notifications are raised by the inventory bar level.
				if (id>=Type.ID_SYSTEM_TRAVELOGUE_UPDATED && id<Type.ID_SYSTEM_WAIT) offY = Globals.profile.inventory.GetBarLevel();
				box.y -= offY;
				GUI.color = new Color(1f,0.9f,0.5f,alp);
				GUI.DrawTexture(new Rect(box.x-spBallL.width,box.y,spBallL.width,spBallL.height),spBallL);
				GUI.DrawTexture(new Rect(box.x+box.width,box.y,spBallR.width,spBallR.height),spBallR);
				GUI.Box(box,txt,hudSkin.GetStyle("hotSpotBox"));
				// The horizontal shift is removed before the tail is drawn, so the tail stays
				// centred under the original anchor while the box slides sideways.
				box.x -= offX;
				if (id<Type.ID_SYSTEM_WAIT) GUI.DrawTexture(new Rect(box.x+box.width/2-spBallD.width/2,box.y+box.height-2,spBallD.width,spBallD.height),spBallD);
				box.y += offY;
				GUI.matrix = mtx;
				GUI.color = new Color(1f,1f,1f,1f);
			}
		}
	}
	static List<HotSpotNode> hotSpotList;
	public GUISkin hudSkin;
	public Texture
		hotSpotTexL,
		hotSpotTexR,
		hotSpotTexD;
	static Globals.Language lang;
	static string[] namStr,nickName;
	void Awake() {
		hotSpotList = new List<HotSpotNode>();
		HotSpotNode.hudSkin = hudSkin;
		HotSpotNode.spBallL = hotSpotTexL;
		HotSpotNode.spBallR = hotSpotTexR;
		HotSpotNode.spBallD = hotSpotTexD;
		// The text arrays are static and outlive the component, so the table is read again only
		// when nothing is loaded yet or the language has changed.
		if (namStr!=null && Globals.language == lang) return;
		TextReader r = new TextReader("Text/hot_"+Globals.language,"\t",true);
		namStr = new string[(int)Type.ID_SYSTEM_NOTHING+1];
		// Entries are looked up by each enum name; index 0, NONE, is left null.
		for (int i=(int)Type.NONE+1; i<(int)Type.ID_SYSTEM_NOTHING+1;++i) namStr[i] = r.Get(""+(Type)i);
		lang = Globals.language;
		nickName = new string[(int)Actor.Main.Max];
		for (int i=0; i<(int)Actor.Main.Max;++i) nickName[i] = r.Get(""+(Actor.Main)i);
	}
	void OnDestroy() {
		hotSpotList = null;
	}
	void Update() {
		// Iterating backwards lets RemoveAt run without skipping the next node.
		for (int i=hotSpotList.Count-1; i>=0; --i) {
			HotSpotNode hotSpot = hotSpotList[i];
			if (hotSpot.id==Type.NONE) hotSpotList.RemoveAt(i);
			else {
				// Only nodes that are not already fading get a fade started. When DialogTuto or
				// NegociateDeduct is visible, labels fade at 6 and centred messages at 1, while
				// notifications fade at 6 only for a non-tutorial dialog or a negotiation.
				if (hotSpot.fade==0f) {
					if (hotSpot.id<Type.ID_SYSTEM_TRAVELOGUE_UPDATED || hotSpot.id>=Type.ID_SYSTEM_WAIT) {
						if (DialogTuto.isVisible || NegociateDeduct.isVisible) hotSpot.fade = hotSpot.id<Type.ID_SYSTEM_TRAVELOGUE_UPDATED? 6:1;
					} else if (DialogTuto.isVisible && !DialogTuto.isTuto || NegociateDeduct.isVisible) hotSpot.fade = 6f;
				}
				hotSpot.Update();
			}
		}
	}
	void OnGUI() {
		GUI.depth = Globals.LAYER_SYS_MSG;
		foreach (HotSpotNode hotSpot in hotSpotList) hotSpot.OnGUI();
	}
	public static void Clear() {
		// Labels fade at 6 per second, taking about a sixth of a second; all others fade at 2,
		// taking half a second.
		foreach (HotSpotNode hotSpot in hotSpotList) hotSpot.fade = hotSpot.id<Type.ID_SYSTEM_TRAVELOGUE_UPDATED? 6:2;
	}
	public static void Show(Type id, Rect src=new Rect()) {
		switch (id) {
			// Chitchat ids open a dialog with their speaker and text and add no node.
			case Type.ID_CHITCHAT_LEGIST_01: 		DialogTuto.Show(Actor.Secondary.Ch1_Legist,			ToString(id)); break;
			case Type.ID_CHITCHAT_LEGIST_02: 		DialogTuto.Show(Actor.Secondary.Ch1_Legist,			ToString(id)); break;
			case Type.ID_CHITCHAT_POLICEMAN:			DialogTuto.Show(Actor.Secondary.Ch1_Policeman,		ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA1: 		DialogTuto.Show(Actor.Main.MorganaMorgani,			ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA2: 		DialogTuto.Show(Actor.Main.MorganaMorgani,			ToString(id)); break;
			case Type.ID_CHITCHAT_WORKERS_01: 		DialogTuto.Show(Actor.Secondary.Ch2_Worker,			ToString(id)); break;
			case Type.ID_CHITCHAT_WORKERS_02: 		DialogTuto.Show(Actor.Secondary.Ch2_Worker,			ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA_CH2:		DialogTuto.Show(Actor.Main.MorganaOutdoor,			ToString(id)); break;
			case Type.ID_CHITCHAT_PAZUZUBROTHERS: 	DialogTuto.Show(Actor.Secondary.Ch2_PazuzuBrother1,	ToString(id)); break;
			case Type.ID_CHITCHAT_GATEKEEPER:		DialogTuto.Show(Actor.Secondary.Ch3_GateKeeper,		ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA: 			DialogTuto.Show(Actor.Main.MorganaMorgani,			ToString(id)); break;
			case Type.ID_CHITCHAT_REPUBLICGUARD:		DialogTuto.Show(Actor.Secondary.Ch3_RepublicGuard,	ToString(id)); break;
			case Type.ID_CHITCHAT_ELYSEEPOLICEMAN: 	DialogTuto.Show(Actor.Secondary.Ch3_ElyseePoliceman,ToString(id)); break;
			case Type.ID_CHITCHAT_PRIEST: 			DialogTuto.Show(Actor.Secondary.Ch4_Priest,			ToString(id)); break;
			case Type.ID_CHITCHAT_WORKERS: 			DialogTuto.Show(Actor.Secondary.Ch5_Worker,			ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA_01: 		DialogTuto.Show(Actor.Main.MorganaOutdoor,			ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA_02: 		DialogTuto.Show(Actor.Main.MorganaOutdoor,			ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA_03: 		DialogTuto.Show(Actor.Main.MorganaOutdoor,			ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA_04: 		DialogTuto.Show(Actor.Main.MorganaOutdoor,			ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA_05: 		DialogTuto.Show(Actor.Main.MorganaOutdoor,			ToString(id)); break;
			case Type.ID_CHITCHAT_SHOPKEEPER: 		DialogTuto.Show(Actor.Secondary.Ch6_Shopkeeper,		ToString(id)); break;
			case Type.ID_CHITCHAT_MORGANA_CH6: 		DialogTuto.Show(Actor.Main.MorganaOutdoor,			ToString(id)); break;
			default:
				bool exist = false;
				// A new label fades out every current label. Showing an id that is already listed
				// fades it along with the others and adds nothing, so a second Show hides it. A
				// new centred message likewise fades the current ones, while notifications stack.
				if (id<Type.ID_SYSTEM_TRAVELOGUE_UPDATED) {
					foreach (HotSpotNode hotSpot in hotSpotList) if (hotSpot.id<Type.ID_SYSTEM_TRAVELOGUE_UPDATED) {
						hotSpot.fade = 6f;
						if (hotSpot.id==id) exist = true;
					}
				} else if (id>=Type.ID_SYSTEM_WAIT) foreach (HotSpotNode hotSpot in hotSpotList) if (hotSpot.id>=Type.ID_SYSTEM_WAIT) hotSpot.fade = 6f;
				if (exist || id==Type.NONE) return;
				HotSpotNode hs = new HotSpotNode();
				hs.id = id;
				hs.txt = ToString(id);
				int boxW = Globals.GAME_WIDTH/2;
				// Box height is fixed to the side ball height; only the width is fitted to the
				// text.
				int boxH = HotSpotNode.spBallR.height;
				GUIStyle style = HotSpotNode.hudSkin.GetStyle("hotSpotBox");
				// h0 and h1 are the style's one-line and two-line heights, measured with unlimited
				// width.
				float h0 = style.CalcHeight(new GUIContent("Test text"),9999f);
				float h1 = style.CalcHeight(new GUIContent("Test\nTxt"),9999f);
				float h = style.CalcHeight(new GUIContent(hs.txt),boxW);
				// Finds the narrowest width, in 8 px steps, that keeps the text at its current
				// line count: if the text fits one line at 480 px and first wraps at 312, the loop
				// stops at 312 and steps back to 320. Text that needs more than two lines widens
				// the box until it fits in two.
				if (h==h0) {
					while (h==h0) {
						boxW -= 8;
						h = style.CalcHeight(new GUIContent(hs.txt),boxW);
					}
					boxW += 8;
				} else if (h==h1) {
					while (h==h1) {
						boxW -= 8;
						h = style.CalcHeight(new GUIContent(hs.txt),boxW);
					}
					boxW += 8;
				} else while (h>h1) {
					boxW += 8;
					h = style.CalcHeight(new GUIContent(hs.txt),boxW);
				}
				if (id<Type.ID_SYSTEM_WAIT) {
					if (id>=Type.ID_SYSTEM_TRAVELOGUE_UPDATED) {
						// Notifications start at a fixed spot at the bottom, and each one already
						// listed pushes the new one up by a ball height plus a tail height, minus
						// a 2 px overlap.
						src = new Rect(883,Globals.GAME_HEIGHT-8,138,8);
						foreach (HotSpotNode hotSpot in hotSpotList) if (hotSpot.id>=Type.ID_SYSTEM_TRAVELOGUE_UPDATED && hotSpot.id<Type.ID_SYSTEM_WAIT) src.y -= HotSpotNode.spBallR.height+HotSpotNode.spBallD.height-2;
					}
					// Keeps the box top at least 8 px from the screen top, since the box sits boxH
					// plus the tail height, less 2, above src.y.
					if (src.y<8+boxH+HotSpotNode.spBallD.height-2) src.y = 8+boxH+HotSpotNode.spBallD.height-2;
					hs.pos = new Vector2(src.x+src.width/2,src.y);
					hs.box = new Rect(hs.pos.x-boxW/2,hs.pos.y-boxH-HotSpotNode.spBallD.height+2,boxW,boxH);
				} else {
					hs.pos = new Vector2(Globals.GAME_WIDTH/2,Globals.GAME_HEIGHT/2);
					hs.box = new Rect(hs.pos.x-boxW/2,hs.pos.y-boxH/2,boxW,boxH);
					// [PLAYER] in centred messages becomes the current player's nickname.
					hs.txt = hs.txt.Replace("[PLAYER]",nickName[(int)Globals.player]);
				}
				hs.pop = 0f;
				// Notifications and centred messages time out after 3 s; labels stay until some
				// fade is triggered.
				hs.dur = id>=Type.ID_SYSTEM_TRAVELOGUE_UPDATED? 3:-1;
				hotSpotList.Add(hs);
				if (id>=Type.ID_SYSTEM_TRAVELOGUE_UPDATED) Sound.StartSFX("info_popup");
				break;
		}
	}
	/// <summary>
	/// Returns the text loaded in Awake for this id; NONE maps to null.
	/// </summary>
	public static string ToString(Type hotSpot) { return namStr[(int)hotSpot]; }
}
