/*
 * Emulates touches with mouse buttons 0 to 2 and maps the mouse into canvas coordinates. The
 * mapping uses a viewport and a canvas size that callers store; until they are set, both equal the
 * screen size read at first use.
 */
using UnityEngine;

public class TouchManager
{
  private static float viewportX = 0, viewportY = 0,
                       viewportWidth = Screen.width, viewportHeight = Screen.height;
  private static float canvasWidth = Screen.width, canvasHeight = Screen.height;

  public static Rect GetViewport()
  {
    return new Rect(viewportX, viewportY, viewportWidth, viewportHeight);
  }

  public static void SetViewport(float x, float y, float w, float h)
  {
    viewportX = x;
    viewportY = y;
    viewportWidth = w;
    viewportHeight = h;
  }

  public static Rect GetCanvasSize()
  {
    return new Rect(0, 0, canvasWidth, canvasHeight);
  }

  public static void SetCanvasSize(float w, float h)
  {
    canvasWidth = w;
    canvasHeight = h;
  }

  public static int Count()
  {
    return 3;
  }

  /// <summary>
  /// Down and up are checked before held, so those frames report Began or Ended. Canceled simply
  /// means the button is not pressed.
  /// </summary>
  public static TouchPhase GetPhase(int touchID)
  {
    if (Input.GetMouseButtonDown(touchID))
    {
      return TouchPhase.Began;
    }
    if (Input.GetMouseButtonUp(touchID))
    {
      return TouchPhase.Ended;
    }
    if (Input.GetMouseButton(touchID))
    {
      return TouchPhase.Moved;
    }
    return TouchPhase.Canceled;
  }

  public static Vector2 GetPosition(int touchID)
  {
    var pos = (Vector2)Input.mousePosition;
    // Subtracts the viewport origin and rescales to canvas units, flipping y first so it grows
    // downward like the sprite camera.
    pos.x = (pos.x - viewportX) * canvasWidth / viewportWidth;
    pos.y = (Screen.height - pos.y - viewportY) * canvasHeight / viewportHeight;
    return pos;
  }
}
