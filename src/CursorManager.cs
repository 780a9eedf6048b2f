/*
 * Persists across scenes, hides the system cursor and draws the current Cursor's animated texture
 * at the first touch position minus its offset, with any attached texture drawn beneath it;
 * outside the canvas the system cursor shows instead. lastDeltaTime only updates at normal time
 * scale, so during a pause cursors keep animating at the last rate, which is never below 1/60 s.
 */
using UnityEngine;
public class CursorManager : MonoBehaviour {
	public Cursor[] cursors;
	static Texture attachTex;
	static Rect attachRect;
	static int currCursor;
	public static float lastDeltaTime;
	void Awake() {
		DontDestroyOnLoad(this);
		Screen.showCursor = false;
	}
	void Update() {
		if (Time.timeScale==1f) lastDeltaTime = Mathf.Max(Time.smoothDeltaTime,1f/60f);
	}
	void OnGUI() {
		Vector2 mpos = TouchManager.GetPosition(0);
		Rect size = TouchManager.GetCanvasSize();
		if (mpos.x<0f || mpos.x>=size.width || mpos.y<0f || mpos.y>=size.height) Screen.showCursor = true;
		else {
			Screen.showCursor = false;
			Texture t = cursors[currCursor].tex;
			GUI.depth = Globals.LAYER_CURSOR;
			if (attachTex!=null) GUI.DrawTexture(new Rect(mpos.x-attachRect.x,mpos.y-attachRect.y,attachRect.width,attachRect.height),attachTex);
			GUI.DrawTexture(new Rect(mpos.x-cursors[currCursor].offset.x,mpos.y-cursors[currCursor].offset.y,t.width,t.height),t);
		}
	}
	public static void SetCursor(int index) { currCursor = index; }
	public static void Attach(Texture tex, Rect rect=new Rect()) {
		attachTex = tex;
		attachRect = rect;
	}
}
