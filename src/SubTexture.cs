/*
 * Holds a texture, a pixel rectangle inside it and an anchor, which defaults to (0,0), for
 * SpriteManager.Create to build a sprite.
 */
using UnityEngine;

public class SubTexture
{
  public Texture texture;
	public Rect area;
	public Vector2 anchor;
	
  public SubTexture(Texture tex, int x, int y, int w, int h)
	{
    texture = tex;
		area = new Rect(x, y, w, h);
		anchor = new Vector2(0, 0);
	}

  public SubTexture(Texture tex, int x, int y, int w, int h, int ax, int ay)
	{
    texture = tex;
		area = new Rect(x, y, w, h);
		anchor = new Vector2(ax, ay);
	}
}
