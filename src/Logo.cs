/*
 * Shows the logos for the current language one after another. Each fades in, holds and fades out,
 * and a touch skips ahead. After the last logo it loads LangScene if no language has been chosen,
 * otherwise MenuScene.
 */
using UnityEngine;

public class Logo : MonoBehaviour {
    public Texture[] logoEN;
    public Texture[] logoFR;

    private Texture[] logo;
    private float dur;
    private int index;

    private static float MAX_FADE = 1;
    private static float MAX_IDLE = 1;

	void Start () {
        // Any language other than EN, including the unset Max, uses the FR logos.
        logo = (Globals.language == Globals.Language.EN) ? logoEN : logoFR;
        index = 0;
        dur = 0;
        TouchManager.SetCanvasSize(Globals.GAME_WIDTH, Globals.GAME_HEIGHT);
        TouchManager.SetViewport(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT);
    }

    void Update () {
        if(index == logo.Length) {
            return;
        }

        dur += Time.deltaTime;
        // With both constants at 1, each logo lasts 3 seconds: 1 fading in, 1 holding, 1 fading
        // out.
        if(dur >= MAX_FADE + MAX_IDLE + MAX_FADE) {
            dur = 0;
            index++;
            if(index == logo.Length) {
                if(Globals.language == Globals.Language.Max) {
                    Application.LoadLevel("LangScene");
                } else {
                    Application.LoadLevel("MenuScene");
                }
            }
        } else if(dur < MAX_FADE) {
            if(TouchManager.GetPhase(0) == TouchPhase.Began) {
                // Jumps to the mirror point in the fade-out, so the alpha does not change. For
                // example, dur 0.4 becomes 2.6, and both give alpha 0.4.
                dur = MAX_FADE + MAX_IDLE + MAX_FADE - dur;
            }
        } else if(dur < MAX_FADE + MAX_IDLE) {
            if(TouchManager.GetPhase(0) == TouchPhase.Began) {
                // A touch while holding skips straight to the start of the fade-out.
                dur = MAX_FADE + MAX_IDLE;
            }
        }
    }
 
    void OnGUI () {
        if(index == logo.Length) {
            return;
        }

        // No color is set during the hold.
        if(dur < MAX_FADE) {
            GUI.color = new Color(1f, 1f, 1f, dur / MAX_FADE);
        } else if(dur > MAX_FADE + MAX_IDLE) {
            GUI.color = new Color(1f, 1f, 1f, 1 - (dur - MAX_FADE - MAX_IDLE) / MAX_FADE);
        }
        GUI.DrawTexture(new Rect((Globals.GAME_WIDTH - logo[index].width) / 2, (Globals.GAME_HEIGHT - logo[index].height) / 2, logo[index].width, logo[index].height), logo[index]);
    }
}
