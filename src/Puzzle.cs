/*
 * Runs a timed drag-and-drop jigsaw minigame. Awake reads a chapter-specific data file into a tree
 * of PuzzNode pieces, whose roots are solved one after another. Show and Reset scatter the leaf
 * pieces and start the timer. Update turns touch input into dragging, snapping, and win or
 * time-out states, and OnGUI draws the board, the timer bar and the end prompts. Pieces that have
 * snapped together share one List, kept in descending priority order, so its last entry leads the
 * group and alone draws and hit-tests it; subclasses hook in through Init, Reset and DrawDecorate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Puzzle : MonoBehaviour
{
	/// <summary>
	/// A piece or an assembly of pieces: a leaf has textures and an offset, a composite has childs.
	/// Pieces fit against each other when their pos values are equal, since each is drawn at pos
	/// plus its own off.
	/// </summary>
	public class PuzzNode
	{
		/// <summary>
		/// Static, so shared by every puzzle; OnGUI gives texture 1 to the hovered node's group and
		/// texture 2 to the dragged node's group.
		/// </summary>
		public static PuzzNode dragNode = null;
		public static PuzzNode overNode = null;

		/// <summary>
		/// Key that comp and snap fields of other lines use to refer to this node.
		/// </summary>
		public string name;
		/// <summary>
		/// Either a 1-based fragment index or child names joined by '+'.
		/// </summary>
		public string comp;
		/// <summary>
		/// Comma-separated names of nodes this one may snap against.
		/// </summary>
		public string snap;
		/// <summary>
		/// Optional fixed "x,y" start position; without it Reset places the piece at random.
		/// </summary>
		public string refP;
		/// <summary>
		/// Only its presence matters: when non-null, Reset locks the node.
		/// </summary>
		public string bLck;
		/// <summary>
		/// Indexed 0 normal, 1 hovered, 2 dragged; index 0 also gives the size for hit-testing and
		/// layout.
		/// </summary>
		public Texture[] tex;
		public Vector2 pos;
		public Vector2 off;
		public PuzzNode parent;
		public PuzzNode[] childs;
		public PuzzNode[] snappable;
		/// <summary>
		/// Set by snapWith once every child has joined one group; see isComplete.
		/// </summary>
		private bool complete;
		/// <summary>
		/// Pre-order number from SetPriority; a parent gets a smaller value than its descendants.
		/// </summary>
		private int priority;
		/// <summary>
		/// Shared by every node of a snapped group, so changing it through one member changes it
		/// for all.
		/// </summary>
		private List<PuzzNode> snapped;
		public bool isLock;
		
		/// <summary>
		/// Only the group's last entry draws, so a group is painted once. Entries go from last to
		/// first, so the last entry is painted first and the first entry on top; composites recurse
		/// into children, each of which draws only if it leads its own group.
		/// </summary>
		public void OnGUI()
		{
			if ( snapped[snapped.Count-1] != this ) return;
			
			for ( int i = snapped.Count-1 ; i >= 0 ; i-- )
			{
				PuzzNode node = snapped[i];
				if ( node.childs == null )
				{
					// show single node
					int id = 0;
					// Hover takes precedence over drag when a group is both.
					if ( overNode != null && overNode.GetSnappedGroup().Contains ( node ) )
					{
						id = 1;
					}
					else
					if ( dragNode != null && dragNode.GetSnappedGroup().Contains ( node ) )
					{
						id = 2;
					}
					GUI.DrawTexture( new Rect(
						node.pos.x + node.off.x,
						node.pos.y + node.off.y,
						node.tex[id].width,
						node.tex[id].height
						), node.tex[id] );
				}
				else
				{
					// show children
					for ( int j = node.childs.Length-1 ; j >= 0 ; j-- )
					{
						node.childs[j].OnGUI();
					}
				}
			}
		}
		
		/// <summary>
		/// Hit-tests the group in list order, skipping any node that is locked or has a locked
		/// ancestor; a completed root is locked, so nothing under it can be picked. A leaf hit
		/// returns this group leader rather than the leaf, so a drag moves the whole group;
		/// composites ask their children, which answer only if they lead their own group.
		/// </summary>
		public PuzzNode GetNode ( Vector2 p )
		{
			if ( snapped[snapped.Count-1] != this ) return null;
			
			for ( int i = 0 ; i < snapped.Count ; ++i )
			{
				PuzzNode node = snapped[i];
				
				bool bLock = node.isLock;
				for ( PuzzNode parent = node.parent; parent != null && !bLock ; parent = parent.parent )
				{
					if ( parent.isLock )
					{
						bLock = true;
						break;
					}
				}
				if ( bLock ) continue;
				
				if ( node.childs == null ) // single node
				{
					float x0 = node.pos.x + node.off.x;
					float y0 = node.pos.y + node.off.y;
					float x1 = node.tex[0].width + x0;
					float y1 = node.tex[0].height + y0;
					// Half-open bounds: with x0 = 100 and width 50, x from 100 up to but not
					// including 150 hits.
					if ( x0 <= p.x && p.x < x1 && y0 <= p.y && p.y < y1 )
					{
						return this;
					}
				}
				else // childs has composit node
				{
					for ( int j = 0 ; j < node.childs.Length ; ++j )
					{
						PuzzNode complete = node.childs[j].GetNode ( p );
						if ( complete != null ) return complete;
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Numbers this subtree in pre-order, visiting children last to first, and returns the next
		/// free number. Example: a root with childs [A, B] gets 0, then B gets 1, A gets 2, and 3
		/// is returned.
		/// </summary>
		public int SetPriority ( int p )
		{
			priority = p++;
			if ( childs != null )
			{
				for ( int i = childs.Length-1 ; i >= 0 ; i-- )
				{
					p = childs[i].SetPriority ( p );
				}
			}
			return p;
		}
		
		/// <summary>
		/// Puts the node back in a group of its own; Puzzle.Reset calls it after placing the piece.
		/// </summary>
		public void Reset ()
		{
			snapped = new List<PuzzNode>();
			snapped.Add ( this );
			complete = false;
			isLock = ( bLck != null );
		}
		
		public List<PuzzNode> GetSnappedGroup ()
		{
			return snapped;
		}

		/// <summary>
		/// Merges this node's group into other's. It goes ahead only if some node listed in
		/// snappable by a member of other's group lies in this group within 24 pixels of other
		/// (squared distance under 576). The whole group then jumps to other.pos, which is where
		/// the pieces fit.
		/// </summary>
		public void snapWith ( PuzzNode other )
		{
			if ( snapped == other.snapped ) return;
			
			// check distance
			bool check = false;
			foreach ( PuzzNode s1 in other.snapped )
			{
				foreach ( PuzzNode s2 in s1.snappable )
				{
					if(snapped.Contains(s2)){
						if((other.pos - s2.pos).sqrMagnitude < (24 * 24)){
							check = true;
							break;
						}
					}
				}
				if ( check ) break;
			}
			if ( !check ) return;
			
			// snap sound
			if ( pos != other.pos )
			Sound.StartSFX ( "puzzle_interlocking", false );
			
			// snap position
			foreach ( PuzzNode s in snapped )
			{
				// Every member moves, since group members share one pos.
				s.pos = other.pos;
			}
			
			// merge list
			for ( int i = snapped.Count-1 ; i >= 0 ; i-- )
			{
				// Each node goes just after the last entry in other's list with a higher priority,
				// or at the front if there is none, so the list stays in descending order.
				// Example: other's priorities [5, 2], inserting 3 gives [5, 3, 2].
				int pri = snapped[i].priority;
				for ( int j = other.snapped.Count-1 ; j >= 0 ; j-- )
				{
					if ( pri < other.snapped[j].priority )
					{
						pri = -1;
						other.snapped.Insert ( j+1, snapped[i] );
						break;
					}
				}
				if ( pri != -1 )
				{
					other.snapped.Insert ( 0, snapped[i] );
				}
			}
			// This loop runs over the old list while each member, this one included, is pointed at
			// the merged list.
			foreach ( PuzzNode s in snapped )
			{
				s.snapped = other.snapped;
			}
			
			// check parent
			if ( parent != null )
			{
				// When the merged group holds every sibling, the parent is appended as the last
				// entry and so leads the group; it is marked complete and takes the shared pos.
				bool merge = true;
				foreach ( PuzzNode s in parent.childs )
				{
					if ( !snapped.Contains ( s ) )
					{
						merge = false;
						break;
					}
				}
				if ( merge )
				{
					snapped.Add ( parent );
					parent.complete = true;
					parent.pos = pos;
					parent.snapped = snapped;
				}
			}
		}
		
		public bool isLeaf
		{
			get{ return childs == null; }
		}
		
		/// <summary>
		/// Leaves count as complete from the start, so on release a group can snap against any leaf
		/// sibling.
		/// </summary>
		public bool isComplete
		{
			get{ return childs == null || complete; }
		}
	}
	
	/// <summary>
	/// Non-zero while a puzzle is launched directly for testing; fading out or pressing Back then
	/// loads MenuScene.
	/// </summary>
	public static int debugPuzzleID = 0;
	
	protected PuzzNode[] nodes;
	protected PuzzNode[] roots;
	/// <summary>
	/// Index into roots of the assembly being played; roots are solved in file order.
	/// </summary>
	protected int currRoot;
	/// <summary>
	/// Seconds left before play moves on to the next root after one completes.
	/// </summary>
	private float waitRoot;

	public GUISkin puzzleSkin;
	public GUISkin subSkin;

	public Texture timeBorder;
	public Texture timeLife;
	public Texture timeBG;
	public Texture bg;
	public Texture dark;
	public Texture bigBoard;
	
	/// <summary>
	/// Margins kept clear when scattering and dragging pieces. They are static, so a change made by
	/// a subclass affects every instance.
	/// </summary>
	protected static int MIN_GAP_LEFT = 8;
	protected static int MIN_GAP_TOP = 48;
	protected static int MIN_GAP_RIGHT = 8;
	protected static int MIN_GAP_BOTTOM = 8;
	
	/// <summary>
	/// Static and rewritten by Show for each chapter; the timer bar is drawn as remainTime over
	/// this value.
	/// </summary>
	private static float MAX_TIME = 120;
	private float remainTime = MAX_TIME;

	public int puzzleID;
	private Vector2 lastPos;
	public bool isActive;
	/// <summary>
	/// Fade of the whole minigame, from 0 hidden to 1 shown; isVisible is true while any of it
	/// shows.
	/// </summary>
	private float alpha;
	/// <summary>
	/// Fade of the end board, from 0 to 1.
	/// </summary>
	private float popup;
	private bool playAgain;
	/// <summary>
	/// Runs from 1 (try-again prompt fully shown) to -1 (quit prompt fully shown); its sign picks
	/// the prompt and its size sets the opacity.
	/// </summary>
	private float confirmAlpha;
	private bool confirmQuit;
	public bool success;
	private float successShow;
	public bool firstTime;
	public bool isVisible{ get{ return (alpha != 0); } }
	
	void Awake ()
	{
		// The text table is static and reloaded only when the language changes.
		if ( reader == null || Globals.language != lang )
		{
			reader = new TextReader( "Text/mini_"+Globals.language, "\t", true );
			lang = Globals.language;
		}

		bool debug = false;
		// An ID of 0 means a test launch: take debugPuzzleID and show at once. A real ID clears
		// the test ID.
		if( puzzleID == 0 )
		{
			puzzleID = debugPuzzleID;
			debug = true;
		}
		else
		{
			debugPuzzleID = 0;		// clear
		}
		
		TextAsset textRes = Resources.Load ( "Play/Game/Puzzle/Data/"+ Globals.chapter +"-"+puzzleID ) as TextAsset;
		// Lines are split on CRLF only. Layout: fragment count, a skipped line, one tab-separated
		// offset per fragment, a skipped line, then node lines up to the first empty line.
		string[] lines = textRes.text.Split ( new string[]{ "\r\n" }, System.StringSplitOptions.None );
		
		int line = 0;
		int puzzChild = int.Parse ( lines[line++] );	// total sub fragments
		line++;
		
		Vector2[] childOff = new Vector2 [puzzChild];
		Texture[] childTex = new Texture[puzzChild];
		Texture[] childOver = new Texture[puzzChild];
		Texture[] childClick = new Texture[puzzChild];
		for ( int i = 0 ; i < puzzChild ; i++ )
		{
			string[] str = lines[line++].Split('\t');
			// Fragment textures are numbered from 1 with at least two digits: i = 0 gives "/01"
			// and i = 9 gives "/10". The "_over" and "_click" variants sit beside each one.
			string path = "Play/Game/Puzzle/Data/"+ Globals.chapter +"-"+ puzzleID + (i+1<10?"/0"+(i+1):"/"+(i+1));
			childOff[i] = new Vector2 ( int.Parse ( str[0] ), int.Parse ( str[1] ) );
			childTex[i] = Resources.Load ( path ) as Texture;
			childOver[i] = Resources.Load ( path+"_over" ) as Texture;
			childClick[i] = Resources.Load ( path+"_click" ) as Texture;
		}
		line++;
		
		puzzChild = 0;	// total nodes
		// The first pass only counts node lines, skipping those that start with '/', so the array
		// can be sized.
		for ( int i = line ; i < lines.Length ; ++i )
		{
			if ( lines[i].Length == 0 ) break;
			if ( lines[i][0] == '/' ) continue;
			
			puzzChild++;
		}
		nodes = new PuzzNode[puzzChild];
		
		puzzChild = 0;	// total nodes
		for ( int i = line ; i < lines.Length ; ++i )
		{
			if ( lines[i].Length == 0 ) break;
			if ( lines[i][0] == '/' ) continue;
			
			// Empty entries are dropped, so repeated tabs act as one separator. The fields are
			// name, comp and snap, then optional refP and bLck.
			string[] str = lines[i].Split ( new string[]{"\t"}, System.StringSplitOptions.RemoveEmptyEntries );
			nodes[puzzChild] = new PuzzNode();
			nodes[puzzChild].name = str[0];
			nodes[puzzChild].comp = str[1];
			nodes[puzzChild].snap = str[2];
			if ( str.Length > 3 ) nodes[puzzChild].refP = str[3];
			if ( str.Length > 4 ) nodes[puzzChild].bLck = str[4];
			puzzChild++;
		}
		
		for ( int i = 0 ; i < puzzChild ; i++ )
		{
			// A comp of "3" takes the textures and offset of fragment index 2.
			if ( nodes[i].comp.IndexOf('+') == -1 )	// single fragment
			{
				int s = int.Parse ( nodes[i].comp ) - 1;
				nodes[i].tex = new Texture[] { childTex[s], childOver[s], childClick[s] };
				nodes[i].off = childOff[s];
			}
			else	// composit fragment
			{
				// Child names are matched against all node names; the first match becomes the
				// child and gets this node as parent.
				string[] str = nodes[i].comp.Split('+');
				nodes[i].childs = new PuzzNode[str.Length];
				for ( int j = 0 ; j < str.Length ; j++ )
				{
					for ( int k = 0 ; k < puzzChild ; k++ )
					{
						if ( nodes[k].name == str[j] )
						{
							nodes[k].parent = nodes[i];
							nodes[i].childs[j] = nodes[k];
							break;
						}
					}
				}
			}
		}
		
		for ( int i = 0 ; i < puzzChild ; i++ )
		{
			string[] str = nodes[i].snap.Split(',');
			nodes[i].snappable = new PuzzNode[str.Length];
			for ( int j = 0 ; j < str.Length ; j++ )
			{
				for ( int k = 0 ; k < puzzChild ; k++ )
				{
					if ( nodes[k].name == str[j] )
					{
						nodes[i].snappable[j] = nodes[k];
						break;
					}
				}
			}
		}
		
		// Nodes without a parent are the roots, kept in file order; each root is numbered from 0
		// on its own.
		int roots = 0;	// root node of puzzle
		for ( int i = 0 ; i < puzzChild ; i++ )
		{
			if ( nodes[i].parent == null )
			{
				roots++;
			}
		}

		this.roots = new PuzzNode[roots];
		roots = 0;
		for ( int i = 0 ; i < puzzChild ; i++ )
		{
			if ( nodes[i].parent == null )
			{
				this.roots[roots++] = nodes[i];
			}
		}
		for ( int i = 0 ; i < roots ; i++ )
		{
			this.roots[i].SetPriority ( 0 );
		}

		// Init runs after the node tree exists, so overrides may read nodes and roots.
		Init ( );

		if(debug){
			Show ();
		}
	}
	
	void Start ()
	{
		TouchManager.SetCanvasSize ( Globals.GAME_WIDTH, Globals.GAME_HEIGHT );
		TouchManager.SetViewport ( 0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT );
	}
	
	/// <summary>
	/// Starts a round: it scatters the pieces, sets the time limit by chapter and clears popup and
	/// prompt state; alpha starts at 0, so Update fades the scene in.
	/// </summary>
	public void Show ()
	{
		Reset ();
		// Chapters not listed keep the limit already held in MAX_TIME.
		switch(Globals.chapter) {
			case 1:
				MAX_TIME = 120;
				break;
			case 2:
				MAX_TIME = 210;
				break;
			case 4:
				MAX_TIME = 300;
				break;
			case 5:
				MAX_TIME = 120;
				break;
			case 6:
				MAX_TIME = 60;
				break;
			default:
				break;
		}
		remainTime = MAX_TIME;
		isActive = true;
		alpha = 0;
		popup = 0;
		playAgain = false;
		confirmAlpha = 1;
		confirmQuit = false;

		if ( firstTime ) DialogTuto.Show(DialogTuto.Text.ID_TUTO_PUZZLE);
	}
	
	protected virtual void Init ()
	{
	}
	
	/// <summary>
	/// Clears win state, returns to the first root with a 1-second advance delay, positions every
	/// leaf and regroups every node. It then swaps the current music for the minigame track, saving
	/// the old track names for the end of the game.
	/// </summary>
	protected virtual void Reset ()
	{
		success = false;
		successShow = 0;
		
		currRoot = 0;
		waitRoot = 1;
		
		// nodes is null until Awake has loaded the data.
		if ( nodes == null )
		return;
		
		for ( int i = 0 ; i < nodes.Length ; i++ )
		{
			if ( nodes[i].isLeaf )
			{
				PuzzNode node = nodes[i];
				if ( nodes[i].refP != null )
				{
					string[] pair = nodes[i].refP.Split(',');
					nodes[i].pos.x = int.Parse ( pair[0] );
					nodes[i].pos.y = int.Parse ( pair[1] );
				}
				else
				{
					// Up to 1024 random tries per piece: the drawn box at pos+off must lie inside
					// the margins and overlap no leaf placed earlier; if every try overlaps, the
					// last one stays. Example: off.x 100 and margin 8 give a lowest pos.x of -92,
					// so the drawn left edge is at least 8.
					for ( int k = 0 ; k++ < 1024 ; )
					{
						int left = (int)(-node.off.x + MIN_GAP_LEFT);
						int top = (int)(-node.off.y + MIN_GAP_TOP);
						int right = (int)(-node.off.x + Globals.GAME_WIDTH - node.tex[0].width - MIN_GAP_RIGHT);
						int bottom = (int)(-node.off.y + Globals.GAME_HEIGHT - node.tex[0].height - MIN_GAP_BOTTOM);
						
						// The int overload of Random.Range excludes its upper bound.
						node.pos.x = UnityEngine.Random.Range ( left, right );
						node.pos.y = UnityEngine.Random.Range ( top, bottom );

						left = (int) (node.pos.x + node.off.x);
						top = (int) (node.pos.y + node.off.y);
						right = node.tex[0].width + left;
						bottom = node.tex[0].height + top;
						bool safe = true;
						for ( int j = 0 ; j < i ; j++ )
						{
							if ( nodes[j].isLeaf )
							{
								PuzzNode other = nodes[j];
								
								float otherL = other.pos.x + other.off.x;
								float otherT = other.pos.y + other.off.y;
								float otherR = other.tex[0].width + otherL;
								float otherB = other.tex[0].height + otherT;
								
								// Strict comparisons, so boxes that only touch at an edge do not
								// count as overlapping.
								if ( left < otherR && 
									top < otherB && 
									right > otherL && 
									bottom > otherT )
								{
									safe = false;
									break;
								}
							}
						}
						if(safe){
							break;
						}
					}
				}
			}
			// Runs for composites too, giving every node its own group again and relocking those
			// with bLck.
			nodes[i].Reset ();
		}
		
		lastBGM = Sound.GetCurrentBGM ();
		foreach ( var name in lastBGM )
			Sound.StopBGM ( name, true );
		Sound.StartBGM ( "B&M_crisis_event" );
	}
	
	private string[] lastBGM;
	void Update ()
	{
		if ( isActive )
		{
			if ( alpha < 1 )
			{
				// Fades in over half a second.
				alpha += Time.deltaTime * 2;
				if ( alpha > 1 ) alpha = 1;
			}
			
			TouchPhase phase = TouchManager.GetPhase (0);
			Vector2 pos = TouchManager.GetPosition (0);
			
			// check over
			PuzzNode.overNode = null;
			// Touch input is ignored while the end board shows or after a win.
			if ( popup == 0 && !success )
			{
				// A pause or tutorial drops any drag without trying to snap.
				if ( PauseGame.isVisible || DialogTuto.isVisible )
				{
					// cancel dragging
					PuzzNode.dragNode = null;
				}
				else if ( phase == TouchPhase.Began )
				{
					// Picking returns the group leader, so the drag moves the whole group.
					PuzzNode.dragNode = roots[currRoot].GetNode ( pos );
					if ( PuzzNode.dragNode != null )
					{
						lastPos = pos;
					}
				}
				else if ( phase == TouchPhase.Moved )
				{
					if ( PuzzNode.dragNode != null )
					{
						List<PuzzNode> list = PuzzNode.dragNode.GetSnappedGroup ();
						Vector2 deltaPos = pos - lastPos;
						
						// The leaves' bounding box is shifted by the move, then pulled back inside
						// the margins. Left is tested before right and top before bottom, so a
						// group larger than the area keeps to the left and top. Example: box left
						// at 10, delta -5, margin 8 gives minL 5, and the delta becomes -2.
						float minL, minT, maxR, maxB;
						minL = Globals.GAME_WIDTH;
						minT = Globals.GAME_HEIGHT;
						maxR = 0;
						maxB = 0;
						
						foreach ( PuzzNode node in list )
						{
							if ( node.isLeaf )
							{
								float nodeL = node.pos.x + node.off.x;
								float nodeT = node.pos.y + node.off.y;
								float nodeR = node.tex[0].width + nodeL;
								float nodeB = node.tex[0].height + nodeT;
								
								if ( minL > nodeL )
									minL = nodeL;
								if ( minT > nodeT )
									minT = nodeT;
								if ( maxR < nodeR )
									maxR = nodeR;
								if ( maxB < nodeB )
									maxB = nodeB;
							}
						}
						
						minL += deltaPos.x;
						minT += deltaPos.y;
						maxR += deltaPos.x;
						maxB += deltaPos.y;
						
						if ( minL < MIN_GAP_LEFT )
						{
							deltaPos.x +=  MIN_GAP_LEFT - minL;
						}
						else if ( maxR > Globals.GAME_WIDTH - MIN_GAP_RIGHT )
						{
							deltaPos.x += Globals.GAME_WIDTH - MIN_GAP_RIGHT - maxR;
						}
						
						if ( minT < MIN_GAP_TOP )
						{
							deltaPos.y += MIN_GAP_TOP - minT;
						}
						else if ( maxB > Globals.GAME_HEIGHT - MIN_GAP_BOTTOM )
						{
							deltaPos.y += Globals.GAME_HEIGHT - MIN_GAP_BOTTOM - maxB;
						}
						
						// Composites in the group move too, so every member stays on the shared
						// pos.
						foreach ( PuzzNode node in list )
						{
							node.pos.x += deltaPos.x;
							node.pos.y += deltaPos.y;
						}
						lastPos = pos;
					}
				}
				else
				{
					// release
					if ( PuzzNode.dragNode != null )
					{
						// On release or with no touch, this climbs to the highest completed
						// ancestor of the dragged group. It then tries to snap it to each complete
						// sibling; snapWith does nothing for a sibling already in the group.
						PuzzNode node = PuzzNode.dragNode;
						for ( ; node.parent != null && node.parent.isComplete ; node = node.parent )
						{
							// move to highest node in complete set 
						}
						if ( node.parent != null )	// dragging node has parent
						{
							PuzzNode[] siblings = node.parent.childs;
							foreach ( PuzzNode sibling in siblings )
							{
								// try to snap with sibling
								if ( sibling.isComplete )
								{
									node.snapWith ( sibling );
								}
							}
						}
						
						// drop
						PuzzNode.dragNode = null;
					}
					
					// Hover is recomputed every frame without a touch, including the frame of
					// release.
					PuzzNode.overNode = roots[currRoot].GetNode ( pos );
					// A completed root is locked. After waitRoot (1 second), play moves to the
					// next root; on the last root the game is won and the saved music resumes.
					if ( roots[currRoot].isComplete )
					{
						// lock complete root node
						roots[currRoot].isLock = true;
						
						// next root node or WIN!
						if ( currRoot == roots.Length-1 )
						{
							Debug.Log ( "WIN!!!" );
							success = true;
							
							// disable pause
							PauseGame.SetEnable ( false );

							// victory
							Sound.StartSFX ( "victory", false );
							
							// end minigame music
							Sound.StopBGM ( "B&M_crisis_event", false );
							
							// restart bgm
							foreach ( var name in lastBGM )
								Sound.StartBGM ( name );
							lastBGM = null;
						}
						else
						{
							if ( waitRoot > 0 )
							{
								waitRoot -= Time.deltaTime;
							}
							else
							{
								currRoot++;
								waitRoot = 1;
							}
						}
					}
				}
			}
			
			// Win sequence: the solved board shows for 2.5 seconds, the board popup fades in over
			// 0.25 seconds, then it stays until successShow reaches 5 and the minigame closes.
			if ( success )
			{
				if ( successShow < 2.5f )
				{
					successShow += Time.deltaTime;
				}
				else if ( popup < 1 )
				{
					popup += Time.deltaTime * 4;
					if ( popup > 1 ) popup = 1;
				}
				else if ( successShow < 5f )
				{
					successShow += Time.deltaTime;
					if ( successShow >= 5f )
					{
						isActive = false;
						PauseGame.SetEnable ( true );
					}
				}
			}
			else if ( playAgain )
			{
				// Try again: the popup fades out while the timer refills in step, remainTime = (1
				// - popup) * MAX_TIME; at popup 0 it equals MAX_TIME exactly and normal play
				// resumes.
				if ( popup > 0 )
				{
					// first claw off
					popup -= Time.deltaTime * 4;
					if ( popup < 0 )
					{
						popup = 0;
					}
					remainTime = (1-popup) * MAX_TIME;
					
					if ( remainTime == MAX_TIME )
					{
						playAgain = false;
						PauseGame.SetEnable ( true );
					}
				}
			}
			else
			{
				// Once time is out, remainTime stays at 0, so this branch only raises the popup.
				// The countdown pauses while a pause or tutorial is shown.
				if ( remainTime == 0 )
				{
					if ( popup < 1 )
					{
						popup += Time.deltaTime * 4;
						if ( popup > 1 ) popup = 1;
					}
				}
				else if ( !PauseGame.isVisible && !DialogTuto.isVisible )
				{
					// count down time
					remainTime -= Time.deltaTime;
					
					if ( remainTime <= 0 )
					{
						remainTime = 0;
						Debug.Log ( "TIME OUT!!!" );
						
						// disable pause
						PauseGame.SetEnable ( false );
						
						// gameover sound
						Sound.StartSFX ( "game_over", false );
						
						// end minigame music
						Sound.StopBGM ( "B&M_crisis_event", false );
						
						// restart bgm
						foreach ( var name in lastBGM )
							Sound.StartBGM ( name );
						lastBGM = null;
					}
				}
			}
			
			// confirmAlpha moves at 4 per second, so switching prompts takes half a second and
			// passes through 0.
			if ( confirmQuit )
			{
				if ( confirmAlpha > -1 )
				{
					confirmAlpha -= Time.deltaTime * 4;
					if ( confirmAlpha < -1 ) confirmAlpha = -1;
				}
			}
			else if ( confirmAlpha < 1 )
			{
				confirmAlpha += Time.deltaTime * 4;
				if ( confirmAlpha > 1 ) confirmAlpha = 1;
			}
		}
		else if ( alpha > 0 )
		{
			// Fades out over half a second; in a test launch it then loads MenuScene.
			alpha -= Time.deltaTime * 2;
			if ( alpha < 0 ) alpha = 0;
			
			if ( debugPuzzleID != 0 && alpha == 0 )
			{
				Application.LoadLevel ( "MenuScene" );
			}
		}
	}
	
	private static Globals.Language lang;
	private static TextReader reader;
	
	private string lastTooltip = "";
	
	void OnGUI ()
	{
		if ( alpha == 0 )
			return;
		
		GUI.depth = Globals.LAYER_MINIGAME;
		
		// check events
		bool enabled = !PauseGame.isVisible && !DialogTuto.isVisible;
		
		// background
		GUI.DrawTexture ( new Rect ( 0, 0, bg.width, bg.height ), bg );
		DrawDecorate ();

		// game
		roots[currRoot].OnGUI ();
		
		// topBorder
		GUI.DrawTexture ( new Rect ( 11, 10, 1002, 17 ), timeBG );
		// The bar width follows the remaining time: 60 of 120 seconds gives 501 pixels.
		GUI.DrawTexture ( new Rect ( 11, 10, 1002 * remainTime / MAX_TIME, 17 ), timeLife );
		GUI.DrawTexture ( new Rect ( 0, 0, Globals.GAME_WIDTH, 46 ), timeBorder );
		
		// popup board
		if ( popup > 0 )
		{
			// fade dark
			GUI.color = new Color ( 1, 1, 1, popup/2 );
			GUI.DrawTexture ( new Rect (0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT ), dark );
			
			// show board
			GUI.color = new Color ( 1, 1, 1, popup );
			GUI.DrawTexture ( new Rect ( 204, 238, 616, 293 ), bigBoard );
			
			if ( success )
			{
				string text = reader.Get ( "SUCCESS" );
				GUI.Box ( new Rect ( 230, 264, 564, 238 ), text, subSkin.window );
			}
			else
			{
				string TRY = reader.Get ( "TRY_AGAIN" );
				string ASK = reader.Get ( "QUIT_ASK" );
				string YES = reader.Get ( "YES" );
				string NO = reader.Get ( "NO" );

				// Buttons act only when their prompt is fully shown (confirmAlpha exactly 1 or
				// -1), the game is active and no pause or tutorial is up, so clicks during the
				// crossfade do nothing.
				if ( confirmAlpha > 0 )
				{
					GUI.color = new Color ( 1, 1, 1, confirmAlpha * popup );
					
					// asking text
					GUI.Box ( new Rect ( 230, 264, 564, 132 ), TRY, subSkin.window );
					
					// answer buttons
					if ( GUI.Button ( new Rect ( 303, 422, 159, 77 ),
						new GUIContent ( YES, "Yes" ), subSkin.GetStyle ( "Stone3" ) ) && isActive && enabled && confirmAlpha == 1 )
					{
						// Reset rescatters the pieces and restarts the music; playAgain then fades
						// the board out while the timer refills.
						Reset ();
						playAgain = true;
						
						// select sound
						Sound.StartSFX ( "interface_validation", false );
					}
					if ( GUI.Button ( new Rect ( 562, 422, 159, 77 ),
						new GUIContent ( NO, "No" ), subSkin.GetStyle ( "Stone3" ) ) && isActive && enabled && confirmAlpha == 1 )
					{
						// Switches to the quit question.
						confirmQuit = true;
						
						// select sound
						Sound.StartSFX ( "interface_validation", false );
					}
				}
				else
				{
					GUI.color = new Color ( 1, 1, 1, -confirmAlpha * popup );
					
					// asking text
					GUI.Box ( new Rect ( 230, 264, 564, 132 ), ASK, subSkin.window );
					
					// answer buttons
					if ( GUI.Button ( new Rect ( 303, 422, 159, 77 ),
						new GUIContent ( YES, "Yes" ), subSkin.GetStyle ( "Stone3" ) ) && isActive && enabled && confirmAlpha == -1 )
					{
						// Update then fades the minigame out.
						isActive = false;
						
						// select sound
						Sound.StartSFX ( "interface_validation", false );
					}
					if ( GUI.Button ( new Rect ( 562, 422, 159, 77 ),
						new GUIContent ( NO, "No" ), subSkin.GetStyle ( "Stone3" ) ) && isActive && enabled && confirmAlpha == -1 )
					{
						confirmQuit = false;
						
						// select sound
						Sound.StartSFX ( "interface_validation", false );
					}
				}
			}
			// Restores full opacity for the drawing that follows.
			GUI.color = new Color ( 1, 1, 1, 1 );
		}
		
		if ( alpha < 1 )
		{
			// A dark cover over the whole screen during fade-in and fade-out.
			GUI.color = new Color ( 1, 1, 1, 1-alpha );
			GUI.DrawTexture ( new Rect (0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT ), dark );
			GUI.color = new Color ( 1, 1, 1, 1 );
		}
		
		if ( debugPuzzleID != 0 )
		{
			if ( GUI.Button ( new Rect ( 912, 56, 96, 56 ), "Back" ) )
			{
				Application.LoadLevel ( "MenuScene" );
			}
		}
		
		// touch background
		GUI.Button ( new Rect ( 0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT ), "", subSkin.button );
		
		// The "Yes" and "No" tooltips serve as hover detection: when a repaint sees the tooltip
		// change to a non-empty value, the hover sound plays once.
		if ( Event.current.type == EventType.Repaint && lastTooltip != GUI.tooltip )
		{
			lastTooltip = GUI.tooltip;
			if ( lastTooltip != "" )
			{
				// mouse over sound
				Sound.StartSFX ( "interface_mouseover", false );
			}
		}
	}

	/// <summary>
	/// Hook drawn above the background and below the pieces; empty here.
	/// </summary>
	protected virtual void DrawDecorate ()
	{
	}
}
