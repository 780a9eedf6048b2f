/*
 * Turns a four-vertex quad mesh into a sprite measured in pixels. The corners come from width,
 * height and anchor, and the UVs from a pixel rectangle of the bound texture. SetUV and Validate
 * read the bound mesh and texture, so Bind must run first; SpriteManager.Create calls Bind, SetUV,
 * SetSize and then SetAnchorPoint. Position, layer, rotation, scale and visibility map straight
 * onto the transform and the active flag.
 */
using UnityEngine;

public class Sprite : MonoBehaviour
{
  private Mesh mesh;
  private Texture texture;
  private float ax, ay;
  private int w, h;
	
	/// <summary>
	/// Builds a fresh quad only when the filter's mesh has no vertices, with every corner at the
	/// origin until Validate places them. Otherwise the mesh field stays unset until Bind.
	/// </summary>
	void Awake()
	{
    var filter = GetComponent<MeshFilter>();
    if (filter.mesh.vertices.Length > 0) { return; }

    mesh = new Mesh();
    mesh.vertices = new Vector3[]
    {
      new Vector3(0, 0, 0), new Vector3(0, 0, 0),
      new Vector3(0, 0, 0), new Vector3(0, 0, 0)
    };
    mesh.uv = new Vector2[]
    {
      new Vector2(0, 1), new Vector2(1, 1),
      new Vector2(1, 0), new Vector2(0, 0)
    };
    mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
    filter.mesh = mesh;
	}
	
  public void Bind(Mesh mesh, Texture texture)
  {
    this.mesh = mesh;
    this.texture = texture;
  }

  public Vector2 GetAnchorPoint()
  {
    return new Vector2(ax, ay);
  }

  public void SetAnchorPoint(float anchorX, float anchorY)
  {
    ax = anchorX;
    ay = anchorY;
    Validate();
  }

  public int width { get { return w; } }

  public int height { get { return h; } }

  public int GetWidth()
  {
    return w;
  }

  public int GetHeight()
  {
    return h;
  }

  public Vector2 GetSize()
  {
    return new Vector2(w, h);
  }

  public void SetSize(int width, int height)
  {
    w = width;
    h = height;
    Validate();
  }

  /// <summary>
  /// Corners are placed relative to the anchor. With w=32, h=16 and anchor (8,4), corner 0 is
  /// (-8,-4) and corner 2 is (24,12), so the anchor lands on the local origin.
  /// </summary>
  private void Validate()
  {
    var vertices = mesh.vertices;

    vertices[0].x = -ax;
    vertices[0].y = -ay;
    vertices[0].z = 0;

    vertices[1].x = w - ax;
    vertices[1].y = -ay;
    vertices[1].z = 0;

    vertices[2].x = w - ax;
    vertices[2].y = h - ay;
    vertices[2].z = 0;

    vertices[3].x = -ax;
    vertices[3].y = h - ay;
    vertices[3].z = 0;

    // mesh.vertices returns a copy, so the edited array must be assigned back; bounds are then
    // recomputed to follow the new corners.
    mesh.vertices = vertices;
    mesh.RecalculateBounds();
  }

  public Vector3 GetPosition()
  {
    return transform.localPosition;
  }

  public void SetPosition(float x, float y) 
  {
    SetPosition(x, y, transform.localPosition.z);
  }

  public void SetPosition(float x, float y, float z)
  {
    transform.localPosition = new Vector3(x, y, z);
  }


  public float layer
  {
    get { return transform.localPosition.z; }
    set
    {
      var position = transform.localPosition;
      transform.localPosition = new Vector3(position.x, position.y, value);
    }
  }

  public float GetLayer()
  {
    return transform.localPosition.z;
  }

  public void SetLayer(float layer)
  {
    var position = transform.localPosition;
    transform.localPosition = new Vector3(position.x, position.y, layer);
  }

  public float GetRotation()
  {
    return transform.localRotation.eulerAngles.z;
  }

  public void SetRotation(float ang)
  {
    transform.localRotation = Quaternion.Euler(0, 0, ang);
  }

  public Vector2 GetScale()
  {
    var scale = transform.localScale;
    return new Vector2(scale.x, scale.y);
  }

  public void SetScale(float scale)
  {
    transform.localScale = new Vector3(scale, scale, 1.0f);
  }

  public void SetScale(float scaleX, float scaleY)
  {
    transform.localScale = new Vector3(scaleX, scaleY, 1.0f);
  }

  /// <summary>
  /// The region's size comes from the current w and h, so SetSize must run first.
  /// </summary>
  public void SetUV(int u1, int v1)
  {
    SetUV(u1, v1, u1 + w, v1 + h);
  }

  /// <summary>
  /// Pixel v counts down from the texture's top while UV v counts up, so v is flipped. On a
  /// 256-pixel-high texture, v1=0 gives 1.0 and v2=64 gives 0.75.
  /// </summary>
  public void SetUV(int u1, int v1, int u2, int v2)
  {
    var uv = mesh.uv;
    float framew = texture.width, frameh = texture.height;
    uv[0].x = u1 / framew;
    uv[0].y = (frameh - v1) / frameh;
    uv[1].x = u2 / framew;
    uv[1].y = (frameh - v1) / frameh;
    uv[2].x = u2 / framew;
    uv[2].y = (frameh - v2) / frameh;
    uv[3].x = u1 / framew;
    uv[3].y = (frameh - v2) / frameh;
    mesh.uv = uv;
  }

  public bool visible
  {
    get { return gameObject.active; }
    set { gameObject.active = value; }
  }

  public bool IsVisible()
  {
    return gameObject.active;
  }

  public void SetVisible(bool visible)
  {
    gameObject.active = visible;
  }
}
