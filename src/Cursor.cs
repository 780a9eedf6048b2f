/*
 * Cycles through texs, advancing one frame every speed seconds; when the game's time scale is not
 * 1, it uses CursorManager's last recorded frame time instead.
 */
using UnityEngine;
public class Cursor : MonoBehaviour {
	public Texture[] texs;
	public Vector2 offset;
	public float speed;
	int currF;
	float time;
	public Texture tex { get { return texs[currF]; } }
	void Start() {
		currF = 0;
		time = 0f;
	}
	void Update() {
		if (Time.timeScale==1f) time += Time.deltaTime;
		else time += CursorManager.lastDeltaTime;
		while (time>=speed) {
			time -= speed;
			++currF;
			if (currF>=texs.Length) currF = 0;
		}
	}
}
