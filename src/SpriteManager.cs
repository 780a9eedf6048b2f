/*
 * Sets up an orthographic camera so that one world unit is one canvas pixel, with y growing
 * downward. It then creates sprites as copies of the first child object and destroys them. Awake
 * must run before Create, since it builds the material cache and picks the template. The ratioed
 * size stretches the preferred canvas to the screen's aspect ratio, and the alignment settings
 * place the canvas inside it. Sprites that share a texture share one cached material.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public enum HorizontalAlignment
	{
		Center, Left, Right
	}
	
	public enum VerticalAlignment
	{
		Middle, Top, Bottom
	}
	
	public HorizontalAlignment hAlign;
	public VerticalAlignment vAlign;
	
	public Camera mainCamera;
	
	public int preferredWidth;
	public int preferredHeight;
	
	private float ratioedWidth;
	private float ratioedHeight;
	private int canvasWidth;
  private int canvasHeight;
  public int maxLayer;
	
	private Dictionary<Texture, Material> dict;
	private GameObject spriteNode;
	
	// Use this for initialization
	void Awake ()
  {
    if (preferredWidth > 0 || preferredHeight > 0)
    {
      // The ratioed area keeps the screen's aspect ratio while containing the preferred canvas.
      // For a 480x320 canvas on a 1024x768 screen, width is max(480, 426.7)=480 and height is
      // max(320, 360)=360.
      ratioedWidth = Mathf.Max(preferredWidth, preferredHeight * Screen.width / (float)Screen.height);
      ratioedHeight = Mathf.Max(preferredHeight, preferredWidth * Screen.height / (float)Screen.width);
    }
    else
    {
      ratioedWidth = Screen.width;
      ratioedHeight = Screen.height;
    }

    if (preferredWidth > 0)
    {
      if (preferredHeight > 0)
      {
        canvasWidth = preferredWidth;
        canvasHeight = preferredHeight;
      }
      else
      {
        canvasWidth = preferredWidth;
        canvasHeight = Mathf.CeilToInt(ratioedHeight);
      }
    }
    else if (preferredHeight > 0)
    {
      canvasWidth = Mathf.CeilToInt(ratioedWidth);
      canvasHeight = preferredHeight;
    }
    else
    {
      canvasWidth = Screen.width;
      canvasHeight = Screen.height;
    }

    // When maxLayer is unset, the camera's far plane sets the depth range. The camera sits at
    // z=maxLayer facing back, so layers from 0 to maxLayer lie between the clip planes, and the
    // extra 180 degree turn about z makes y grow downward.
    if (maxLayer <= 0)
    {
      maxLayer = Mathf.RoundToInt(mainCamera.farClipPlane);
    }
    mainCamera.nearClipPlane = 0.0001f;
    mainCamera.farClipPlane = 0.0001f + maxLayer;
    mainCamera.orthographic = true;
    mainCamera.orthographicSize = ratioedHeight / 2.0f;

    // The camera starts centred on the canvas, using integer halves. In the 480x360 example with
    // Top alignment, y moves from 160 to 180, so the view spans 0 to 360 and the canvas fills the
    // upper 320.
    float cameraPosX = canvasWidth / 2;
    float cameraPosY = canvasHeight / 2;
    if (hAlign == HorizontalAlignment.Left)
    {
      cameraPosX += (ratioedWidth - canvasWidth) / 2;
    }
    else if (hAlign == HorizontalAlignment.Right)
    {
      cameraPosX -= (ratioedWidth - canvasWidth) / 2;
    }

    if (vAlign == VerticalAlignment.Top)
    {
      cameraPosY += (ratioedHeight - canvasHeight) / 2;
    }
    else if (vAlign == VerticalAlignment.Bottom)
    {
      cameraPosY -= (ratioedHeight - canvasHeight) / 2;
    }

    mainCamera.transform.position = new Vector3(cameraPosX, cameraPosY, maxLayer);
    mainCamera.transform.rotation = Quaternion.Euler(0, 180, 180);
    dict = new Dictionary<Texture,Material>();
    spriteNode = transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update ()
  {
	}
	
	public Rect GetRatioedSize()
	{
		return new Rect(0, 0, ratioedWidth, ratioedHeight);
	}
	
	/// <summary>
	/// Matches the camera offsets chosen in Awake; in the 480x360 example with Bottom alignment, y
	/// is 40.
	/// </summary>
	public Rect GetCanvasSize()
	{
		float x, y;
		switch (hAlign)
		{
		case HorizontalAlignment.Left:
			x = 0;
			break;
		case HorizontalAlignment.Right:
			x = ratioedWidth - canvasWidth;
			break;
		default:
			x = (ratioedWidth - canvasWidth) / 2;
			break;
		}
		switch (vAlign)
		{
		case VerticalAlignment.Top:
			y = 0;
			break;
		case VerticalAlignment.Bottom:
			y = ratioedHeight - canvasHeight;
			break;
		default:
			y = (ratioedHeight - canvasHeight) / 2;
			break;
		}
		
		return new Rect(x, y, canvasWidth, canvasHeight);
	}
	
	/// <summary>
	/// Scales canvas units to screen pixels; at 768/360, about 2.13, y=40 becomes about 85.
	/// </summary>
	public Rect GetViewport()
	{
		var rect = GetCanvasSize();
		var ratioX = Screen.width / ratioedWidth;
		var ratioY = Screen.height / ratioedHeight;
		
		rect.x *= ratioX;
		rect.y *= ratioY;
		rect.width *= ratioX;
		rect.height *= ratioY;
		
		return rect;
	}
	
	public Sprite Create(Texture texture)
	{
		return Create(texture, 0, 0, texture.width, texture.height, 0, 0);
	}

  public Sprite Create(SubTexture sub)
  {
    return Create(sub.texture,
      (int)sub.area.x, (int)sub.area.y,
      (int)sub.area.x + (int)sub.area.width, (int)sub.area.y + (int)sub.area.height,
      (int)sub.anchor.x, (int)sub.anchor.y);
  }

	/// <summary>
	/// Size is u2-u1 by v2-v1, so u2 and v2 are exclusive ends. SetSize and SetAnchorPoint each
	/// rebuild the corners.
	/// </summary>
	public Sprite Create(Texture texture, int u1, int v1, int u2, int v2, int ax, int ay)
	{
		var o = Instantiate(spriteNode) as GameObject;
		var sprite = o.GetComponent<Sprite>();
		sprite.Bind(o.GetComponent<MeshFilter>().mesh, texture);
    sprite.SetUV(u1, v1, u2, v2);
    sprite.SetSize(u2 - u1, v2 - v1);
		sprite.SetAnchorPoint(ax, ay);
		
		o.transform.parent = spriteNode.transform.parent;
		// The first sprite for a texture sets up its material with a half-texel offset and caches
		// it for later sprites.
		if (dict.ContainsKey(texture))
		{
			o.renderer.material = dict[texture];
		}
		else
		{
			o.renderer.material.mainTexture = texture;
			o.renderer.material.mainTextureOffset = new Vector2(0.5f / texture.width, -0.5f / texture.height);
			dict.Add(texture, o.renderer.material);
		}
		return sprite;
	}
	
	/// <summary>
	/// The per-instance mesh from MeshFilter.mesh is not freed with its GameObject, so it is
	/// destroyed separately.
	/// </summary>
	public void Destroy(Sprite sprite)
	{
		Destroy(sprite.GetComponent<MeshFilter>().mesh);
		Destroy(sprite.gameObject);
	}
}
