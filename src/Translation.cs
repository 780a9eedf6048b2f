/*
 * Runs a picture-symbol translation minigame. Awake builds a dictionary palette from the chapter's
 * A-Z asset and a row layout of quiz slots for one puzzle, matching each quiz word to a dictionary
 * block by texture name. Show resets the round and picks its time limit. Update drives the fades,
 * the countdown and the end popups, while OnGUI draws everything and handles picking a symbol,
 * dropping it on a slot, removing answers and validating. dragBlock carries a pick from a
 * dictionary click to a slot click, and lastBGM holds the music that Reset stops so it can be
 * restarted when the round ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Translation : MonoBehaviour {
	/// <summary>
	/// When puzzleID is 0 in Awake, this value becomes the puzzle and Show runs at once; while
	/// nonzero it also adds a Back button and loads MenuScene after the fade-out.
	/// </summary>
	public static int debugPuzzleID;
	
	/// <summary>
	/// The palette blocks, drawn rotated on the left; quiz blocks are the target slots, and answer
	/// blocks are copies of palette blocks whose parent is the slot they fill.
	/// </summary>
	private List<Block> dictBlocks;
	private List<Block> quizBlocks;
	private List<Block> answBlocks;
	
	public GUISkin translationSkin;
	public GUISkin subSkin;
	/// <summary>
	/// Indexed by the dragged block's width/height ratio: below 1.5 uses 0, above 2.5 uses 2,
	/// otherwise 1.
	/// </summary>
	public Texture[] tooltip;
	public Texture paperBlur;
	public Texture paperBG;
	public Texture timeBorder;
	public Texture timeLife;
	public Texture timeBG;
	public Texture bg;
	public Texture dark;
	public Texture bigBoard;
	
	public int puzzleID;
	
	private Block dragBlock;
	/// <summary>
	/// Time.time of the frame a block was picked, so a touch that ends in that same frame does not
	/// drop the pick at once.
	/// </summary>
	private float pickTime;
	public bool isActive;
	private float remainTime = MAX_TIME;
	private float alpha;
	/// <summary>
	/// 0..1 fade of the win or lose popup.
	/// </summary>
	private float popup;
	/// <summary>
	/// -1 means no retry is under way; otherwise it holds the time left at retry, so the bar can
	/// refill from it while the popup fades out.
	/// </summary>
	private float playAgain = -1;
	private bool gameOver;
	/// <summary>
	/// Slides between 1 (try-again prompt shown) and -1 (quit question shown); the popup buttons
	/// respond only at exactly 1 or -1.
	/// </summary>
	private float confirmAlpha;
	private bool confirmQuit;
	public bool success;
	private float successShow;
	public bool firstTime;

	private string[] lastBGM;

	private static Globals.Language lang;
	/// <summary>
	/// Static, so it is shared by all instances and reloaded only when the language changes.
	/// </summary>
	private static TextReader reader;

	private const int BORDER_SIZE = 10;
	private const int LABEL_HEIGHT = 20;
	/// <summary>
	/// Static and not const because Show overwrites it for each puzzle.
	/// </summary>
	private static float MAX_TIME = 120;
	
	public class Block {
		public Texture tex;
		public Rect rect;
		public string label;
		public Block parent;
	}

	/// <summary>
	/// Dictionary rows start at (-20, 120), and each row sits below the previous one by its tallest
	/// block plus borders and label.
	/// </summary>
	void Awake() {
		if (reader == null || Globals.language != lang) {
			reader = new TextReader("Text/mini_" + Globals.language, "\t", true);
			lang = Globals.language;
		}
		
		dictBlocks = new List<Block>();
		quizBlocks = new List<Block>();
		answBlocks = new List<Block>();
		
		string[] lines;
		string[] words;
		
		var asset = Resources.Load("Play/Game/Translation/Dict" + Globals.chapter + "/A-Z") as TextAsset;
		// Each non-empty line is one row of tab-separated texture names.
		lines = asset.text.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
		
		int startX = -20;
		int startY = 120;
		foreach (string line in lines) {
			words = line.Split(new char[]{'\t'});
			int curX = startX;
			int maxY = 0;
			foreach (string word in words) {
				var tex = Resources.Load("Play/Game/Translation/Dict" + Globals.chapter + "/" + word) as Texture;
				if (maxY < tex.height + BORDER_SIZE * 2 + LABEL_HEIGHT) maxY = tex.height + BORDER_SIZE * 2 + LABEL_HEIGHT;
				Block block = new Block();
				block.tex = tex;
				// The texture is padded by BORDER_SIZE on every side, so a 64x48 texture gets an
				// 84x68 rect.
				block.rect = new Rect(curX, startY, tex.width + BORDER_SIZE * 2, tex.height + BORDER_SIZE * 2);
				block.label = NameString(word);
				dictBlocks.Add(block);
				curX += (int)block.rect.width;
			}
			startY += maxY;
		}
		
		// A scene that starts with puzzleID 0 plays the static debug puzzle; a real puzzle clears
		// the static so later loads are not treated as debug.
		bool debug = false;
		if (puzzleID == 0) {
			puzzleID = debugPuzzleID;
			debug = true;
		} else {
			debugPuzzleID = 0;
		}
		
		asset = Resources.Load("Play/Game/Translation/Data/" + Globals.chapter + "-" + puzzleID) as TextAsset;
		lines = asset.text.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
		
		startX = 500;
		startY = 360;
		foreach (string line in lines) {
			words = line.Split(new char[]{'\t'});
			int curX = startX;
			int maxY = 0;
			
			// The sum uses raw texture widths, without the border padding that each rect adds.
			int totalW = 0;
			foreach (string word in words) {
				foreach (Block block in dictBlocks) {
					if (word.Equals(block.tex.name)) {
						totalW += block.tex.width;
						break;
					}
				}
			}
			// For one word it is centred in 450 px: a 100 px word shifts right by 175. For several
			// words the leftover is split between gaps: three words totalling 300 give paddingX
			// 75, though each rect is a further 20 wider.
			int space = 450;
			int paddingX = 0;
			if (words.Length == 1) {
				curX += (space - totalW) / 2;
			} else if (words.Length > 1) {
				paddingX = (space - totalW) / (words.Length - 1);
			}
			
			foreach (string word in words) {
				Texture tex = null;
				string label = null;
				foreach (Block block in dictBlocks) {
					if (word.Equals(block.tex.name)) {
						tex = block.tex;
						label = block.label;
						break;
					}
				}
				if (maxY < tex.height + BORDER_SIZE * 2 + LABEL_HEIGHT) maxY = tex.height + BORDER_SIZE * 2 + LABEL_HEIGHT;
				Block quizBlock = new Block();
				quizBlock.tex = tex;
				quizBlock.rect = new Rect(curX, startY, tex.width + BORDER_SIZE * 2, tex.height + BORDER_SIZE * 2);
				quizBlock.label = label;
				quizBlocks.Add(quizBlock);
				curX += (int)quizBlock.rect.width + paddingX;
			}
			startY += maxY;
		}

		// Debug mode has no caller to open the game, so it opens itself.
		if (debug) {
			Show();
		}
	}
	
	void Start() {
		TouchManager.SetCanvasSize(Globals.GAME_WIDTH, Globals.GAME_HEIGHT);
		TouchManager.SetViewport(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT);
	}

	public bool isVisible {
		get { return alpha != 0; }
	}
	
	public void Show() {
		// Reset stops the current music and clears answers before the limit below is set.
		Reset();
		
		// Time limits are keyed as chapter * 100 + puzzle, so chapter 6 puzzle 3 is 603. A puzzle
		// without a case gets the default 120.
		switch (Globals.chapter * 100 + puzzleID) {
			case 1 * 100 + 1:
				MAX_TIME = 90;
				break;
			case 6 * 100 + 1:
				MAX_TIME = 30;
				break;
			case 6 * 100 + 2:
				MAX_TIME = 30;
				break;
			case 6 * 100 + 3:
				MAX_TIME = 30;
				break;
			case 6 * 100 + 4:
				MAX_TIME = 30;
				break;
			case 6 * 100 + 5:
				MAX_TIME = 30;
				break;
			default:
				MAX_TIME = 120;
				break;
		}

		// Every counter goes back to its idle value, with alpha at 0 so Update fades the game in.
		remainTime = MAX_TIME;
		isActive = true;
		alpha = 0;
		popup = 0;
		playAgain = -1;
		confirmAlpha = 1;
		confirmQuit = false;
		
		if (firstTime) {
			DialogTuto.Show(DialogTuto.Text.ID_TUTO_TRANSLATION);
		}
	}
	
	private void Reset() {
		dragBlock = null;
		pickTime = 0;
		success = false;
		successShow = 0;
		gameOver = false;
		answBlocks.Clear();

		// The running tracks are stored so the win, loss and timeout paths can restart them.
		lastBGM = Sound.GetCurrentBGM();
		
		foreach (string bgm in lastBGM) {
			Sound.StopBGM(bgm, true);
		}
		Sound.StartBGM("B&M_crisis_event");
	}
	
	void Update () {
		if (isActive) {
			if (alpha < 1) {
				alpha += Time.deltaTime * 2;
				if (alpha > 1) alpha = 1;
			}

			// A released touch drops the held block unless the block was picked during this frame.
			if (
				TouchManager.GetPhase(0) == TouchPhase.Ended &&
				dragBlock != null &&
				pickTime != Time.time
			) {
				dragBlock = null;
			}

			if (PauseGame.isVisible) {
				dragBlock = null;
			}

			// On a win the popup grows in a quarter second, then stays 2.5 s before the game
			// deactivates and fades out.
			if (success) {
				if (popup < 1) {
					popup += Time.deltaTime * 4;
					if (popup > 1) popup = 1;
				} else if (successShow < 2.5f) {
					successShow += Time.deltaTime;
					if (successShow >= 2.5f) {
						isActive = false;
						PauseGame.SetEnable(true);
					}
				}
			} else if (playAgain >= 0) {
				if (popup > 0) {
					popup -= Time.deltaTime * 4;
					if (popup < 0) popup = 0;
					if (popup == 0) {
						playAgain = -1;
						remainTime = MAX_TIME;
						PauseGame.SetEnable(true);
					} else {
						remainTime = playAgain + (1 - popup) * (MAX_TIME - playAgain);
					}
				}
			} else if (gameOver) {
				if (popup < 1) {
					popup += Time.deltaTime * 4;
					if (popup > 1) popup = 1;
				}
			} else if (! PauseGame.isVisible && ! DialogTuto.isVisible) {
				remainTime -= Time.deltaTime;
				if (remainTime <= 0) {
					remainTime = 0;
					Debug.Log("TIME OUT!!!");
					gameOver = true;
					dragBlock = null;
					pickTime = 0;
					PauseGame.SetEnable(false);
					Sound.StartSFX("game_over");
					
					Sound.StopBGM("B&M_crisis_event");
					foreach (string bgm in lastBGM) {
						Sound.StartBGM(bgm);
					}
					lastBGM = null;
				}
			}
			
			// At 4 units per second a full swap between the two prompts takes half a second.
			if (confirmQuit) {
				if (confirmAlpha > -1) {
					confirmAlpha -= Time.deltaTime * 4;
					if (confirmAlpha < -1) confirmAlpha = -1;
				}
			} else {
				if (confirmAlpha < 1) {
					confirmAlpha += Time.deltaTime * 4;
					if (confirmAlpha > 1) confirmAlpha = 1;
				}
			}
		} else {
			// An inactive game fades out at half speed, and a debug session returns to the menu
			// once fully faded.
			if (alpha > 0) {
				alpha -= Time.deltaTime * 2;
				if (alpha < 0) alpha = 0;
				if (debugPuzzleID != 0 && alpha == 0) {
					Application.LoadLevel("MenuScene");
				}
			}
		}
	}
	
	void OnGUI() {
		if (alpha == 0) {
			return;
		}

		GUI.depth = Globals.LAYER_MINIGAME;
		bool visible = ! PauseGame.isVisible && ! DialogTuto.isVisible;

		string SYMBOL_LIST = reader.Get("SYMBOL_LIST");
		string TRANSLATION = reader.Get("TRANSLATION");
		
		GUI.DrawTexture(new Rect(0, 0, bg.width, bg.height), bg);
		
		GUI.DrawTexture(new Rect(11, 10, 1002, 17), timeBG);
		// The bar width scales with the time left: 60 of 120 seconds gives 501 px.
		GUI.DrawTexture(new Rect(11, 10, 1002 * remainTime / MAX_TIME, 17), timeLife);
		GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, 46), timeBorder);
		
		Matrix4x4 oldMatrix = GUI.matrix;
		
		// The palette is drawn tilted 6 degrees about the top-left corner, and its buttons are
		// tested under the same matrix until it is restored below.
		GUIUtility.RotateAroundPivot(-6, new Vector2(0, 0));
		GUI.Label(new Rect(0, 85, 400, 40), SYMBOL_LIST, translationSkin.window);
		foreach (Block block in dictBlocks) {
			GUI.DrawTexture(new Rect(block.rect.x + BORDER_SIZE, block.rect.y + BORDER_SIZE, block.tex.width, block.tex.height), block.tex);
		}
		// Blocks are clickable only while the round is live and no overlay is open; the hover
		// style follows the aspect ratio.
		if (!gameOver && !success && visible) {
			foreach (Block block in dictBlocks) {
				float type = block.rect.width / block.rect.height;
				GUIStyle style;
				if (type < 1.5f) {
					style = translationSkin.GetStyle("hover1");
				} else if (type > 2.5f) {
					style = translationSkin.GetStyle("hover3");
				} else {
					style = translationSkin.GetStyle("hover2");
				}
				if (GUI.Button(block.rect, string.Empty, style)) {
					dragBlock = block;
					pickTime = Time.time;
					Sound.StartSFX("interface_validation");
				}
			}
		}
		foreach (Block block in dictBlocks) {
			GUI.Label(new Rect(block.rect.x, block.rect.y, block.rect.width, block.rect.height + LABEL_HEIGHT), block.label, translationSkin.label);
		}
		GUI.matrix = oldMatrix;
		
		GUI.DrawTexture(new Rect(459, 300, 565, 394), paperBG);
		foreach (Block block in quizBlocks) {
			GUI.DrawTexture(new Rect(block.rect.x + BORDER_SIZE, block.rect.y + BORDER_SIZE, block.tex.width, block.tex.height), block.tex);
		}
		
		if (!gameOver && !success && visible) {
			foreach (Block block in quizBlocks) {
				if (GUI.Button(block.rect, string.Empty, translationSkin.button)) {
					// Clicking a slot first removes any answer already on it, so each slot holds
					// at most one answer. The click sound plays here only when nothing is being
					// placed.
					for (int i = answBlocks.Count-1; i >= 0; --i) {
						if (answBlocks[i].parent == block) {
							answBlocks.RemoveAt(i);
							if (dragBlock == null) {
								Sound.StartSFX("interface_validation");
							}
							break;
						}
					}
					if (dragBlock != null) {
						// The copy is centred on the slot: its offset is half the size difference
						// in each direction.
						float atX = block.rect.x + block.rect.width / 2 - dragBlock.rect.width / 2;
						float atY = block.rect.y + block.rect.height / 2 - dragBlock.rect.height / 2;
						Block answBlock = new Block();
						answBlock.tex = dragBlock.tex;
						answBlock.rect = new Rect(atX, atY, dragBlock.rect.width, dragBlock.rect.height);
						answBlock.label = dragBlock.label;
						answBlock.parent = block;
						answBlocks.Add(answBlock);
						
						dragBlock = null;
						Sound.StartSFX("puzzle_interlocking");
					}
				}
			}
		}
		
		GUI.DrawTexture(new Rect(459, 300, 565, 394), paperBlur);
		GUI.Label(new Rect(490, 315, 512, 40), TRANSLATION, translationSkin.window);
		
		if (!gameOver && !success && visible) {
			// Walking backwards keeps the indices of unvisited entries valid after a RemoveAt.
			for (int i = answBlocks.Count-1; i >= 0; --i) {
				Block block = answBlocks[i];
				if (GUI.Button(block.rect, string.Empty, translationSkin.button)) {
					answBlocks.RemoveAt(i);
					Sound.StartSFX("interface_validation");
				}
			}
		}
		foreach (Block block in answBlocks) {
			float type = block.rect.width / block.rect.height;
			GUIStyle style;
			if (type < 1.5f) {
				style = translationSkin.GetStyle("active1");
			} else if (type > 2.5f) {
				style = translationSkin.GetStyle("active3");
			} else {
				style = translationSkin.GetStyle("active2");
			}
			GUI.Box(block.rect, string.Empty, style);
			GUI.DrawTexture(new Rect(block.rect.x + BORDER_SIZE, block.rect.y + BORDER_SIZE, block.tex.width, block.tex.height), block.tex);
			GUI.Label(new Rect(block.rect.x, block.rect.y, block.rect.width, block.rect.height + LABEL_HEIGHT), block.label, translationSkin.label);
		}

		string VALIDATE = reader.Get("VALIDATE");
		// Since a slot holds at most one answer, equal counts mean every slot is filled.
		if (quizBlocks.Count == answBlocks.Count && !gameOver && !success && visible) {
			if (GUI.Button(new Rect(798, 702, 220, 60), new GUIContent(VALIDATE, "Validate"), translationSkin.GetStyle("validate-enable"))) {
				bool correct = true;
				for (int i = answBlocks.Count - 1; i >= 0; --i) {
					Block block = answBlocks[i];
					// Labels are compared, not textures, so any symbol whose label matches the
					// slot counts as correct.
					if (block.label != block.parent.label) {
						correct = false;
						break;
					}
				}
				Sound.StartSFX("interface_validation");
				if (correct) {
					Debug.Log("WIN!!!");
					success = true;
					PauseGame.SetEnable(false);
					Sound.StartSFX("victory");
				} else {
					Debug.Log("LOL555");
					gameOver = true;
					dragBlock = null;
					pickTime = 0;
					PauseGame.SetEnable(false);
					Sound.StartSFX("game_over");
				}

				// Both outcomes stop the round's music and restart the tracks saved by Reset.
				Sound.StopBGM("B&M_crisis_event");
				foreach (string bgm in lastBGM) {
					Sound.StartBGM(bgm);
				}
				lastBGM = null;
			}
		} else {
			GUI.Box(new Rect(798, 702, 220, 60), VALIDATE, translationSkin.GetStyle("validate-disable"));
		}

		if (dragBlock != null) {
			float type = dragBlock.rect.width / dragBlock.rect.height;
			Texture bg;
			if (type < 1.5f) {
				bg = tooltip[0];
			} else if (type > 2.5f) {
				bg = tooltip[2];
			} else {
				bg = tooltip[1];
			}
			Vector2 cursor = TouchManager.GetPosition(0);
			// The held block is drawn centred on the first touch position, with the tooltip frame
			// behind it.
			GUI.DrawTexture(new Rect(cursor.x - dragBlock.rect.width / 2, cursor.y - dragBlock.rect.height / 2, dragBlock.rect.width, dragBlock.rect.height), bg);
			GUI.DrawTexture(new Rect(cursor.x - dragBlock.rect.width / 2 + BORDER_SIZE, cursor.y - dragBlock.rect.height / 2 + BORDER_SIZE, dragBlock.tex.width, dragBlock.tex.height), dragBlock.tex);
		}
		
		if (popup > 0) {
			// The dark backdrop reaches only half the popup's opacity.
			GUI.color = new Color(1, 1, 1, popup / 2);
			GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dark);
			
			GUI.color = new Color(1, 1, 1, popup);
			GUI.DrawTexture(new Rect(204, 238, 616, 293), bigBoard);
			
			if (success) {
				string SUCCESS = reader.Get("SUCCESS");
				GUI.Box(new Rect(230, 264, 564, 238), SUCCESS, subSkin.window);
			} else {
				string TRY_AGAIN = reader.Get("TRY_AGAIN");
				string QUIT_ASK = reader.Get("QUIT_ASK");
				string YES = reader.Get("YES");
				string NO = reader.Get("NO");
				
				if (confirmAlpha > 0) {
					GUI.color = new Color(1, 1, 1, confirmAlpha * popup);
					GUI.Box(new Rect(230, 264, 564, 132), TRY_AGAIN, subSkin.window);
					// Yes restarts the round: Reset clears gameOver, and the recorded time sends
					// Update into the refill branch.
					if (GUI.Button(new Rect(303, 422, 159, 77), new GUIContent(YES, "Yes"), subSkin.GetStyle("Stone3")) && isActive && visible && confirmAlpha == 1) {
						Reset();
						playAgain = remainTime;
						Sound.StartSFX("interface_validation");
					}
					if (GUI.Button(new Rect(562, 422, 159, 77), new GUIContent(NO, "No"), subSkin.GetStyle("Stone3")) && isActive && visible && confirmAlpha == 1) {
						confirmQuit = true;
						Sound.StartSFX("interface_validation");
					}
				} else {
					GUI.color = new Color(1, 1, 1, -confirmAlpha * popup);
					GUI.Box(new Rect(230, 264, 564, 132), QUIT_ASK, subSkin.window);
					if (GUI.Button(new Rect(303, 422, 159, 77), new GUIContent(YES, "Yes"), subSkin.GetStyle("Stone3")) && isActive && visible && confirmAlpha == -1) {
						// Confirming the quit deactivates the game, so Update fades it out.
						isActive = false;
						Sound.StartSFX("interface_validation");
					}
					if (GUI.Button(new Rect(562, 422, 159, 77), new GUIContent(NO, "No"), subSkin.GetStyle("Stone3")) && isActive && visible && confirmAlpha == -1) {
						confirmQuit = false;
						Sound.StartSFX("interface_validation");
					}
				}
			}
			
			GUI.color = new Color(1, 1, 1, 1);
		}
		
		if (alpha < 1) {
			// The dark overlay fades away as alpha rises, giving the fade-in and fade-out.
			GUI.color = new Color(1, 1, 1, 1 - alpha);
			GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), dark);
			
			GUI.color = new Color(1, 1, 1, 1);
		}
		
		if (debugPuzzleID != 0 && GUI.Button(new Rect(912, 56, 96, 56), "Back")) {
			Application.LoadLevel("MenuScene");
		}
		
		// Avoid input passing to lower level
		GUI.Button(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), string.Empty, subSkin.button);
		
		// Only the Validate, Yes and No buttons carry tooltips, so the hover sound plays when the
		// pointer first enters one of them; the check runs once per repaint.
		if (Event.current.type == EventType.Repaint && lastTooltip != GUI.tooltip) {
			lastTooltip = GUI.tooltip;
			if (lastTooltip != string.Empty) {
				Sound.StartSFX("interface_mouseover");
			}
		}
	}
	
	private string lastTooltip = string.Empty;

	/// <summary>
	/// Looks up a localized label by key and depends on Awake having loaded the reader.
	/// </summary>
	public static string NameString( string key ) {
		return reader.Get (key);
	}
}
