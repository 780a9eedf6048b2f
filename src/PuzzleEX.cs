/*
 * Adds decoration and layout for chapter 4 and a grouping pass for chapter 6 to the puzzle; other
 * chapters get the base behaviour. Init sets the rectangles that DrawDecorate draws into.
 * DrawDecorate places the next root's first piece whenever currRoot changes, and Reset widens the
 * scatter margins for chapter 4.
 */
using UnityEngine;

public class PuzzleEX : Puzzle
{
	public Texture texCore;
	public Texture[] texObjs;
	public Texture texBoxs;
	public Texture[] texItem;
	public GUISkin xNum;

	Rect[] objRect;
	
	protected override void Init()
	{
		if(Globals.chapter != 4) return;
		// Fixed screen positions for the eight object textures, sized from each texture.
		objRect = new Rect[8];
		objRect[0] = new Rect(300, 73, texObjs[0].width, texObjs[0].height);
		objRect[1] = new Rect(405, 148, texObjs[1].width, texObjs[1].height);
		objRect[2] = new Rect(461, 346, texObjs[2].width, texObjs[2].height);
		objRect[3] = new Rect(416, 451, texObjs[3].width, texObjs[3].height);
		objRect[4] = new Rect(298, 507, texObjs[4].width, texObjs[4].height);
		objRect[5] = new Rect(99, 462, texObjs[5].width, texObjs[5].height);
		objRect[6] = new Rect(27, 344, texObjs[6].width, texObjs[6].height);
		objRect[7] = new Rect(102, 145, texObjs[7].width, texObjs[7].height);
	}
	
	protected override void DrawDecorate()
	{
		if(Globals.chapter != 4) return;

		// Runs once per change of currRoot; Reset sets lastRoot to -1 so that the first draw after
		// it passes. For an odd root, its first child is moved so its centre sits on the centre of
		// the previous root's first child.
		if(lastRoot != currRoot){
			lastRoot = currRoot;
			
			// linked node chain
			if(lastRoot %2 == 1)
			{
				PuzzNode prev = roots[lastRoot-1].childs[0];
				Vector2 p = prev.pos;
				p.x += prev.off.x + prev.tex[0].width/2;
				p.y += prev.off.y + prev.tex[0].height/2;
				
				PuzzNode node = roots[lastRoot].childs[0];
				p.x -= node.off.x + node.tex[0].width/2;
				p.y -= node.off.y + node.tex[0].height/2;
				node.pos = p;
			}
		}

		GUI.DrawTexture ( new Rect(221,267,texCore.width,texCore.height), texCore );
		
		// Draws the object textures with index below currRoot/2, even indexes first, then odd
		// ones.
		for(int i=0; i<currRoot/2; i+=2){
			GUI.DrawTexture ( objRect[i], texObjs[i] );
		}
		for(int i=1; i<currRoot/2; i+=2){
			GUI.DrawTexture ( objRect[i], texObjs[i] );
		}
		
		for(int i=0;i<4;i++){
			GUI.DrawTexture ( new Rect(763,93+i*160,texBoxs.width,texBoxs.height), texBoxs );
			// The counter shows 7 - currRoot/2: 7 at root 0 and 5 at root 4.
			GUI.Box ( new Rect(917,136+i*160,57,57), ""+(7-currRoot/2), xNum.box );
		}
		
		for(int i=0;i<4;i++){
			// One item per remaining count, stepped 16 pixels across, with every other item
			// dropped 13 pixels.
			for(int j=0; j<(7-currRoot/2);j++){
				GUI.DrawTexture ( new Rect(783+j*16, 100+i*160+(j%2)*13,
					texItem[i].width,texItem[i].height), texItem[i] );
			}
		}
	}
	
	private int lastRoot;
	protected override void Reset()
	{
		// The margins are static, so they are saved, widened for the scatter in base.Reset and
		// restored before dragging uses them.
		if ( Globals.chapter == 4 )
		{
			// extends to spacious
			int left = MIN_GAP_LEFT;
			int top = MIN_GAP_TOP;
			int right = MIN_GAP_RIGHT;
			int bottom = MIN_GAP_BOTTOM;
			
			MIN_GAP_LEFT = 512;
			MIN_GAP_TOP = 96;
			MIN_GAP_RIGHT = 256;
			MIN_GAP_BOTTOM = 96;
			
			base.Reset ();
			
			MIN_GAP_LEFT = left;
			MIN_GAP_TOP = top;
			MIN_GAP_RIGHT = right;
			MIN_GAP_BOTTOM = bottom;
			lastRoot = -1;
		}
		else if ( Globals.chapter == 6 )
		{
			base.Reset ();
			
			#region FIX - 8-4 MINIGAME - SOMETIMES "POP" SOUND IS NOT PLAYED
			if ( nodes == null )
			return;
			
			// Each node snaps to the next node whose name starts with the same character. Copying
			// the position first means the distance test passes whenever the other group lists
			// this node as snappable, and with equal positions no interlocking sound plays.
			for ( int i = 0 ; i < nodes.Length ; i++ )
			{
				for ( int j = i+1 ; j < nodes.Length ; j++ )
				{
					if ( nodes[i].name[0] == nodes[j].name[0] )
					{
						// same group - snapping without sound
						nodes[i].pos = nodes[j].pos;
						nodes[i].snapWith ( nodes[j] );
						break;
					}
				}
			}
			#endregion
		}
		else
		{
			base.Reset ();
		}
	}
}
