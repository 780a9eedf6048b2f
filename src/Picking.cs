/*
 * A sliding-block puzzle minigame. Awake reads a tab-separated level from Resources, builds
 * horizontal and vertical blocks in board pixels, and saves their starting corners for resets.
 * Show starts a round with a timer that depends on the chapter. Update drags the touched block
 * along its one axis, stops it at the board edges and against other blocks, and eases released
 * blocks onto the grid; the round ends when the start block reaches its target or time runs out.
 * OnGUI draws from the alpha, popup and confirmAlpha fades that Update advances. Background music
 * is swapped on Reset and restored on a win or a timeout.
 */
using UnityEngine;
using System.Collections.Generic;

public class Picking : MonoBehaviour
{
	/// <summary>
	/// Cell size in pixels. Block rects are kept in board pixels, cell index times this value, and
	/// ox/oy are added only for drawing and hit testing.
	/// </summary>
	public static int BLOCK_SIZE = 68;
	/// <summary>
	/// Static, so it is shared by every instance. Show overwrites it only for chapters 1, 3 and 4;
	/// any other chapter keeps whatever value the field holds at that moment.
	/// </summary>
	private static float MAX_TIME = 120.0f;
	/// <summary>
	/// Used when the inspector puzzleID is 0. A nonzero value also enables the Back button and the
	/// return to MenuScene after fading out.
	/// </summary>
	public static int debugPuzzleID = 0;
	
	private float remainTime = MAX_TIME;
	
	private List<Block> blocks;
	/// <summary>
	/// Starting top-left corner of each block, matched to blocks by index; Reset copies these back.
	/// </summary>
	private Vector2[] backUp;
	/// <summary>
	/// ox, oy center the board on screen in pixels; nw, nh give the board size in cells.
	/// </summary>
	private int ox, oy, nw, nh;
	
	public GUISkin pickingSkin;
	public GUISkin subSkin;

	public Texture timeBorder;
	public Texture timeLife;
	public Texture timeBG;
	public Texture bg,dark;
	
	public Texture bigBoard;
	
	public int puzzleID;
	
	void Awake() {
		// Load Language
		if (reader == null || Globals.language != lang) {
			reader = new TextReader("Text/mini_"+Globals.language,"\t",true);
			lang = Globals.language;
		}
		
		// Create blocks
		blocks = new List<Block>();
		
		// Load data
		bool debugMode = false;
		if (puzzleID == 0) {
			puzzleID = debugPuzzleID;
			debugMode = true;
		} else {
			// Clearing it keeps a regular puzzle from picking up debug behaviour left by an
			// earlier debug run.
			debugPuzzleID = 0;
		}
		TextAsset asset = Resources.Load("Play/Game/Picking/Data/"+Globals.chapter+"-"+puzzleID) as TextAsset;
		// Splits only on CRLF, so the data file must use those line breaks.
		string[] lines = asset.text.Split(new string[]{"\r\n"}, System.StringSplitOptions.None);
		
		// Level layout: width and height; start cell; target cell; one skipped line; then nh rows
		// of nw tab-separated cells.
		int index = 0;
		string[] data;
		Vector2 start = new Vector2(), target = new Vector2();
		
		// Dimension
		data = lines[index++].Split('\t');
		nw = int.Parse(data[0]);
		nh = int.Parse(data[1]);
		
		// Start Position
		data = lines[index++].Split('\t');
		start.x = int.Parse(data[0]);
		start.y = int.Parse(data[1]);
		
		// Target Position
		data = lines[index++].Split('\t');
		// The target is stored in pixels so it can be compared directly with rect positions. The
		// start stays in cells because it is matched against the loop indices.
		target.x = int.Parse(data[0]) * BLOCK_SIZE;
		target.y = int.Parse(data[1]) * BLOCK_SIZE;
		
		// Blank
		index++;
		
		// Offset
		ox = (Globals.GAME_WIDTH  - nw*BLOCK_SIZE)/2;
		// Integer division. For example, a board 6 cells wide is 408 px, so ox = (GAME_WIDTH -
		// 408) / 2.
		oy = (Globals.GAME_HEIGHT - nh*BLOCK_SIZE)/2;
		
		// Load board
		for (int j=0;j<nh;++j) {
			data = lines[index++].Split('\t');
			for (int i=0;i<nw;++i) {
				Block block = null;
				// A block is listed only at its top-left cell and extends right ("-") or down
				// ("|") over 2 or 3 cells. Any other cell text creates no block.
				if (data[i].Equals("2-")) {
					block = new Block();
					block.tex = pickingSkin.GetStyle("h2");
					block.rect = new Rect(i*BLOCK_SIZE,j*BLOCK_SIZE,2*BLOCK_SIZE,1*BLOCK_SIZE);
				} else if (data[i].Equals("3-")) {
					block = new Block();
					block.tex = pickingSkin.GetStyle("h3");
					block.rect = new Rect(i*BLOCK_SIZE,j*BLOCK_SIZE,3*BLOCK_SIZE,1*BLOCK_SIZE);
				} else if (data[i].Equals("2|")) {
					block = new Block();
					block.tex = pickingSkin.GetStyle("v2");
					block.rect = new Rect(i*BLOCK_SIZE,j*BLOCK_SIZE,1*BLOCK_SIZE,2*BLOCK_SIZE);
				} else if (data[i].Equals("3|")) {
					block = new Block();
					block.tex = pickingSkin.GetStyle("v3");
					block.rect = new Rect(i*BLOCK_SIZE,j*BLOCK_SIZE,1*BLOCK_SIZE,3*BLOCK_SIZE);
				}
				if (block != null) {
					block.start = (start.x == i && start.y == j);
					// Non-start blocks get a zero target, which is never read because the win test
					// also requires start.
					block.target = block.start ? target : Vector2.zero;
					// Only a horizontal start block changes to the s2/s3 style. This relies on
					// each style's name matching the key it was fetched with.
					if (block.start) {
						if (block.tex.name == "h2") {
							block.tex = pickingSkin.GetStyle("s2");
						} else if (block.tex.name == "h3") {
							block.tex = pickingSkin.GetStyle("s3");
						}
					}
					blocks.Add(block);
				}
			}
		}
		
		backUp = new Vector2[blocks.Count];
		for (int i=0;i<blocks.Count;++i) {
			Rect rect = blocks[i].rect;
			backUp[i] = new Vector2(rect.x,rect.y);
		}
		
		// Debug mode has no caller to show the puzzle, so it is shown here.
		if (debugMode) {
			Show();
		}
	}
	
	void Start()
	{
		TouchManager.SetCanvasSize(Globals.GAME_WIDTH, Globals.GAME_HEIGHT);
		TouchManager.SetViewport(0,0,Globals.GAME_WIDTH,Globals.GAME_HEIGHT);
	}
	
	public bool isActive;
	public bool isVisible {
		// True during the fade-in and fade-out as well as while fully shown.
		get { return alpha != 0; }
	}
	public void Show() {
		Reset();
		switch (Globals.chapter) {
			case 1:
				MAX_TIME = 105.0f;
				break;
			case 3:
				MAX_TIME = 360.0f;
				break;
			case 4:
				MAX_TIME = 480.0f;
				break;
		}
		remainTime = MAX_TIME;
		isActive = true;
		// Starting alpha at 0 makes Update fade the screen in. confirmAlpha 1 shows the try-again
		// prompt rather than the quit question.
		alpha = 0;
		popup = 0;
		playAgain = false;
		confirmAlpha = 1;
		confirmQuit = false;
		
		// SHOW TUTO
		if (firstTime) {
			DialogTuto.Show(DialogTuto.Text.ID_TUTO_PICKING);
		}
	}
	
	private Block dragBlock = null;
	private Block overBlock = null;
	private Vector2 lastPos;
	
	/// <summary>
	/// alpha (0 to 1) fades the whole minigame; popup (0 to 1) fades the result board.
	/// </summary>
	private float alpha = 0;
	private float popup = 0;
	
	bool playAgain = false;
	
	/// <summary>
	/// Ranges from -1 to 1: positive shows the try-again prompt, negative shows the quit question,
	/// and the buttons respond only at exactly 1 or -1.
	/// </summary>
	float confirmAlpha = 0;
	bool confirmQuit = false;
	
	public bool success = false;
	
	private float successShow = 0;
	
	/// <summary>
	/// Called by Show, the Reset button and Play Again. A win or timeout sets lastBGM to null, so
	/// the next round captures the music again.
	/// </summary>
	private void Reset() {
		dragBlock = null;
		overBlock = null;
		success = false;
		successShow = 0;
		
		for (int i=0;i<blocks.Count;++i) {
			blocks[i].rect.x = backUp[i].x;
			blocks[i].rect.y = backUp[i].y;
		}
		
		
		// Stop BGM; during a round the music from before it is already kept.
		if (lastBGM == null) lastBGM = Sound.GetCurrentBGM();
		foreach (string bgm in lastBGM) {
			Sound.StopBGM(bgm,true);
		}
		// Start BGM
		Sound.StartBGM("B&M_crisis_event");
	}
	
	public bool firstTime;
	
	private string[] lastBGM;
	
	static Globals.Language lang = Globals.Language.Max;
	static TextReader reader = null;
	
	string lastTooltip = string.Empty;
	
	void Update()
	{
		if (isActive) {
			if (alpha < 1) {
				// Rate 2 per second, so the fade-in takes half a second.
				alpha += Time.deltaTime*2;
				if (alpha > 1) {
					alpha = 1;
				}
			}
			
			TouchPhase phase = TouchManager.GetPhase(0);
			Vector2 pos = TouchManager.GetPosition(0);
			
			// Converts to board pixels so the position can be tested against block rects directly.
			pos.x -= ox;
			pos.y -= oy;
			
			// Recomputed every frame and set only when no drag is in progress, for the hover
			// texture.
			overBlock = null;
			
			if (popup == 0) {
				// An open pause menu or tutorial cancels any drag.
				if (PauseGame.isVisible || DialogTuto.isVisible)
				{
					dragBlock = null;
				}
				else if (phase == TouchPhase.Began)
				{
					dragBlock = null;
					// The first block containing the point is taken.
					foreach(Block block in blocks) {
						if (block.rect.Contains(pos)) {
							dragBlock = block;
							break;
						}
					}
					if (dragBlock != null) {
						lastPos = pos;
					}
				} else if (phase == TouchPhase.Moved) {
					if (dragBlock != null) {
						Rect rect = dragBlock.rect;
						Vector2 dist = pos - lastPos;
						// A wider-than-tall block moves only in x, otherwise only in y. Example:
						// nw = 6 and width 136 clamp x to the range 0 to 272.
						if (rect.width > rect.height) {
							rect.x += dist.x;
							if (rect.x < 0) {
								rect.x = 0;
							} else if (rect.x > (nw*BLOCK_SIZE) - rect.width) {
								rect.x = (nw*BLOCK_SIZE) - rect.width;
							}
						} else {
							rect.y += dist.y;
							if (rect.y < 0) {
								rect.y = 0;
							} else if (rect.y > (nh*BLOCK_SIZE) - rect.height) {
								rect.y = (nh*BLOCK_SIZE) - rect.height;
							}
						}
						
						// For each block the moved rect overlaps, the rect is pushed back to the
						// side it approached from. Because of the overlap, both position tests
						// hold, so the sign of dist picks the side. Example: moving right into a
						// block at x = 204, a 136-wide rect is set to x = 68. Corrections apply in
						// list order to the already-corrected rect.
						foreach(Block block in blocks) {
							if (block != dragBlock) {
								Rect intersect = rect;
								Rect other = block.rect;
								
								if (intersect.xMin < other.xMax &&
								    intersect.xMax > other.xMin &&
								    intersect.yMin < other.yMax &&
								    intersect.yMax > other.yMin) {
									if (rect.width > rect.height) {
										if (intersect.x < other.x+other.width &&
										    dist.x < 0) {
											intersect.x = other.x+other.width;
											rect = intersect;
										} else if (intersect.x > other.x-intersect.width &&
										    dist.x > 0) {
											intersect.x = other.x-intersect.width;
											rect = intersect;
										}
									} else {
										if (intersect.y < other.y+other.height &&
										    dist.y < 0) {
											intersect.y = other.y+other.height;
											rect = intersect;
										} else if (intersect.y > other.y-intersect.height &&
										    dist.y > 0) {
											intersect.y = other.y-intersect.height;
											rect = intersect;
										}
									}
								}
							}
						}
						
						// Play slide SFX if the block is still moving
						if (Mathf.Abs(dragBlock.rect.x-rect.x) > 5 || Mathf.Abs(dragBlock.rect.y-rect.y) > 5)
						{
							// check first if slide sfx is not played yet
							if (!Sound.IsPlayingSFX("picking_sliding"))
							{
								// Plays only when this frame's move exceeds 5 px and the clip
								// isn't already playing, so steady dragging doesn't stack copies.
								Sound.StartSFX("picking_sliding", false);
							}
						}
						
						// Rect is a struct, so the edited copy must be written back.
						dragBlock.rect = rect;
						// dist is measured per frame, from the last touch position.
						lastPos = pos;
					}
				} else {
					// Any phase other than Began or Moved ends the drag.
					if (dragBlock != null) {
						dragBlock = null;
						
						// Play end SFX
						Sound.StartSFX("picking_end", false); 
					}
					foreach(Block block in blocks) {
						if (block.rect.Contains(pos)) {
							overBlock = block;
							break;
						}
					}
				}
				
				// Commit
				foreach(Block block in blocks) {
					if (block != dragBlock) {
						// Non-dragged blocks ease toward the nearest cell at 4 cells per second,
						// then snap exactly. Example: x = 100 rounds to 68, giving dx = -32; at 60
						// fps, s is about 4.53 px per frame. The win test needs exact equality,
						// which only the snap produces.
						float bx = Mathf.Round(block.rect.x/BLOCK_SIZE)*BLOCK_SIZE;
						float by = Mathf.Round(block.rect.y/BLOCK_SIZE)*BLOCK_SIZE;
						float dx = bx - block.rect.x;
						float dy = by - block.rect.y;
						float s = (4 *  BLOCK_SIZE)* Time.deltaTime;
						if (Mathf.Abs(dx) < s) {
							block.rect.x = bx;
						} else {
							block.rect.x += dx > 0 ? s : -s;
						}
						if (Mathf.Abs(dy) < s) {
							block.rect.y = by;
						} else {
							block.rect.y += dy > 0 ? s : -s;
						}
						if (block.start && block.target.x == block.rect.x && block.target.y == block.rect.y ) {
							Debug.Log ("WIN!!!");
							success = true;
							// Pause stays off until the result has been shown for 2.5 s.
							PauseGame.SetEnable(false); // DISABLE PAUSE
							// Play VICTORY SFX
							Sound.StartSFX("victory",false);
							
							// Stop BGM
							Sound.StopBGM("B&M_crisis_event",false);
							// Start BGM
							foreach(string bgm in lastBGM) {
								Sound.StartBGM(bgm);
							}
							// Release
							lastBGM = null;
						}
					}
				}
			} else {
				// While the popup is up, no dragging is possible.
				dragBlock = null;
			}
			
			// Progress
			if (success) {
				// The popup rises in 0.25 s and is held for 2.5 s. Then isActive becomes false,
				// and the else branch below fades everything out.
				if (popup < 1) {
					popup += Time.deltaTime*4;
					if (popup > 1) { popup = 1; }
				} else {
					if (successShow < 2.5f) {
						successShow += Time.deltaTime;
						if (successShow >= 2.5f) {
							isActive = false;
							PauseGame.SetEnable(true); // ENABLE PAUSE
						}
					}
				}
			} else if (playAgain) {
				// Reset has already run from the Yes button. The timer refills in step with the
				// fading popup (popup 0.5 gives half of MAX_TIME) and equals MAX_TIME exactly once
				// popup reaches 0.
				if (popup > 0) {
					popup -= Time.deltaTime*4;
					if (popup < 0) { popup = 0; }
					
					remainTime = (1-popup)*MAX_TIME;
					if (remainTime == MAX_TIME) {
						playAgain = false;
						PauseGame.SetEnable(true); // ENABLE PAUSE
					}
				}
			} else if (remainTime == 0) {
				if (popup < 1) {
					popup += Time.deltaTime*4;
					if (popup > 1) { popup = 1; }
				}
			} else if (!PauseGame.isVisible && !DialogTuto.isVisible) {
				// The timer stops while the pause menu or tutorial is visible.
				remainTime -= Time.deltaTime;
				if (remainTime <= 0) {
					remainTime = 0;
					Debug.Log ("TIME OUT!!!");
					dragBlock = null;
					PauseGame.SetEnable(false);
					
					// Play GAME OVER SFX
					Sound.StartSFX("game_over",false);
					
					// Stop BGM
					Sound.StopBGM("B&M_crisis_event",false);
					// Start BGM
					foreach(string bgm in lastBGM) {
						Sound.StartBGM(bgm);
					}
					// Release
					lastBGM = null;
				}
			}
			
			// Moves between 1 and -1 in 0.5 s, crossing 0, where OnGUI switches which question is
			// shown.
			if (confirmQuit) {
				if (confirmAlpha > -1) {
					confirmAlpha -= Time.deltaTime*4;
					if (confirmAlpha < -1) {
						confirmAlpha = -1;
					}
				}
			} else {
				if (confirmAlpha < 1) {
					confirmAlpha += Time.deltaTime*4;
					if (confirmAlpha > 1) {
						confirmAlpha = 1;
					}
				}
			}
		} else {
			if (alpha > 0) {
				alpha -= Time.deltaTime*2;
				if (alpha < 0) {
					alpha = 0;
				}
				
				// In debug mode, the game returns to the menu once the fade-out finishes.
				if (debugPuzzleID != 0 && alpha == 0) {
					Application.LoadLevel ("MenuScene");
				}
			}
		}
	}
	
	void OnGUI()
	{
		if (alpha == 0) {
			return;
		}
		
		GUI.depth = Globals.LAYER_MINIGAME;
		
		bool enablePause = !PauseGame.isVisible && !DialogTuto.isVisible;
		
		GUI.DrawTexture(new Rect(0,0,bg.width,bg.height),bg);
		
		// Time
		GUI.DrawTexture(new Rect(11,10,1002,17),timeBG);
		// The bar width is proportional to remaining time; for example, 60 of 120 s gives 501 px.
		GUI.DrawTexture(new Rect(11,10,1002*remainTime/MAX_TIME,17),timeLife);
		GUI.DrawTexture(new Rect(0,0,Globals.GAME_WIDTH,46),timeBorder);
		
		foreach(Block block in blocks) {
			Rect rect = block.rect;
			rect.x += ox;
			rect.y += oy;
			if (block == dragBlock) {
				// Style states serve as texture sets: active while dragged, hover under the
				// pointer, normal otherwise.
				GUI.DrawTexture(rect,block.tex.active.background);
			} else if (block == overBlock) {
				GUI.DrawTexture(rect,block.tex.hover.background);
			} else {
				GUI.DrawTexture(rect,block.tex.normal.background);
			}
		}
		
		// Reset Button
		if (isActive && enablePause && popup == 0) {
			// The "Reset" tooltip feeds the mouse-over sound at the end of OnGUI.
			if (GUI.Button(new Rect(408,680,209,60),new GUIContent(reader.Get("RESET"),"Reset"),pickingSkin.GetStyle("reset"))) {
				// Reset
				Reset ();
				
				// Play button SFX
				Sound.StartSFX("interface_validation",false);
			}
		} else {
			GUI.Box(new Rect(408,680,209,60),reader.Get("RESET"),pickingSkin.GetStyle("reset-disable"));
		}
		
		// Result popup
		if (popup > 0) {
			GUI.color = new Color(1,1,1,popup/2);
			GUI.DrawTexture(new Rect(0,0,Globals.GAME_WIDTH,Globals.GAME_HEIGHT),dark);
			GUI.color = new Color(1,1,1,popup);
			GUI.DrawTexture(new Rect(204,238,616,293),bigBoard);
			
			if (success) {
				// This local variable hides the success field inside this block.
				string success = reader.Get("SUCCESS");
				GUI.Box(new Rect(230,264,564,238),success,subSkin.window);
			} else {
				// localization
				string tryAgain = reader.Get("TRY_AGAIN");
				string areYouSure = reader.Get("QUIT_ASK");
				string yes = reader.Get("YES");
				string no = reader.Get("NO");
				
				if (confirmAlpha > 0) {
					GUI.color = new Color(1,1,1,confirmAlpha*popup);
					GUI.Box(new Rect(230,264,564,132),tryAgain,subSkin.window);
					// The button is drawn every frame. Its action runs only while the game is
					// active, unpaused and fully faded in.
					if (GUI.Button(new Rect(303,422,159,77),new GUIContent(yes,"Yes"),subSkin.GetStyle("Stone3")) && isActive && enablePause && confirmAlpha == 1) {
						Reset ();
						// Update's playAgain branch then lowers the popup and refills the timer.
						playAgain = true;
						Sound.StartSFX("interface_validation",false);
					}
					if (GUI.Button(new Rect(562,422,159,77),new GUIContent(no,"No"),subSkin.GetStyle("Stone3")) && isActive && enablePause && confirmAlpha == 1) {
						confirmQuit = true;
						Sound.StartSFX("interface_validation",false);
					}
				} else if (confirmAlpha < 0) {
					GUI.color = new Color(1,1,1,-confirmAlpha*popup);
					GUI.Box(new Rect(230,264,564,132),areYouSure,subSkin.window);
					if (GUI.Button(new Rect(303,422,159,77),new GUIContent(yes,"Yes"),subSkin.GetStyle("Stone3")) && isActive && enablePause && confirmAlpha == -1) {
						// Clearing isActive fades the minigame out with success still false.
						isActive = false;
						Sound.StartSFX("interface_validation",false);
					}
					if (GUI.Button(new Rect(562,422,159,77),new GUIContent(no,"No"),subSkin.GetStyle("Stone3")) && isActive && enablePause && confirmAlpha == -1) {
						confirmQuit = false;
						Sound.StartSFX("interface_validation",false);
					}
				}
			}
			
			GUI.color = new Color(1,1,1,1);
		}
		
		if (alpha < 1) {
			// Darken
			GUI.color = new Color(1,1,1,1-alpha);
			GUI.DrawTexture(new Rect(0,0,Globals.GAME_WIDTH,Globals.GAME_HEIGHT),dark);
			GUI.color = new Color(1,1,1,1);
		}
		
		if (debugPuzzleID != 0 && GUI.Button(new Rect(912,56,96,56),"Back")) {
			Application.LoadLevel ("MenuScene");
		}
		
		// Block inputs
		GUI.Button(new Rect(0,0,Globals.GAME_WIDTH,Globals.GAME_HEIGHT),string.Empty,subSkin.button);
		
		// Play MOUSE OVER SFX
		if (Event.current.type == EventType.Repaint && lastTooltip != GUI.tooltip)
		{
			lastTooltip = GUI.tooltip;
			if (lastTooltip != string.Empty)
			{
				Sound.StartSFX("interface_mouseover", false);
			}
		}
	}
	
	/// <summary>
	/// tex holds the state textures; rect is in board pixels; start marks the block to solve, whose
	/// target is its winning corner in pixels.
	/// </summary>
	public class Block 
	{
		public GUIStyle tex;
		public Rect rect;
		public bool start;
		public Vector2 target;
	}
}
