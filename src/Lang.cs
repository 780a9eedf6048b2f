/*
 * Language selection screen. It loads the two button labels from tab-separated text tables and
 * fades in from black over two scrolling fog layers. When a language is picked, it stores the
 * choice, fades to black, and loads MenuScene once fully black.
 */
using UnityEngine;

public class Lang : MonoBehaviour {
    public Texture bgBlack;
    public Texture bgBoard;
    public Texture fog;
    public GUISkin langSkin;
	private string langEN;
    private string langFR;
	/// <summary>
	/// +1 fades toward black, -1 fades away from black, and 0 means idle. fadeAlpha stays in [0,1]
	/// because of the clamps in Update.
	/// </summary>
	private int fadeSign;
	private float fadeAlpha;
    private float[] fogPos;
	
	void Awake () {
        TextReader reader;

        reader = new TextReader("Text/menu_EN", "\t", true);
        langEN = reader.Get("LANG_EN");

        reader = new TextReader("Text/menu_FR", "\t", true);
        langFR = reader.Get("LANG_FR");

        fogPos = new float[2];
    }

    void Start() {
        fadeAlpha = 1;
        // Starts fully black and fading in, so the screen clears over one second.
        fadeSign = -1;
        TouchManager.SetCanvasSize(Globals.GAME_WIDTH, Globals.GAME_HEIGHT);
        TouchManager.SetViewport(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT);
    }

    void Update () {
        if(fadeSign > 0) {
            fadeAlpha += Time.deltaTime;
            if(fadeAlpha >= 1) {
                fadeAlpha = 1;
                fadeSign = 0;
            }
        } else if(fadeSign < 0) {
            fadeAlpha -= Time.deltaTime;
            if(fadeAlpha <= 0) {
                fadeAlpha = 0;
                fadeSign = 0;
            }
        }

        // Layer 0 scrolls one texture width every 12 seconds and layer 1 every 6. Subtracting 1
        // keeps each offset in [0,1).
        fogPos[0] += Time.deltaTime / 12;
        fogPos[1] += Time.deltaTime / 6;
        if(fogPos[0] >= 1) fogPos[0]--;
        if(fogPos[1] >= 1) fogPos[1]--;

        // This is reached only after a fade-out clamps alpha to 1. On the first frame the fade-in
        // has already subtracted deltaTime, so the initial value of 1 does not trigger a load.
        if(fadeAlpha == 1) {
            Application.LoadLevel("MenuScene");
        }

	}

    void OnGUI () {
        // fog
        GUI.color = new Color(1, 1, 1, 0.5f);
        // The UV size is screen size divided by texture size, which tiles the fog at its native
        // pixel size. The second layer is shifted half a texture vertically.
        GUI.DrawTextureWithTexCoords(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), fog, new Rect(fogPos[0], 0, (float)Globals.GAME_WIDTH / fog.width, (float)Globals.GAME_HEIGHT / fog.height));
        GUI.DrawTextureWithTexCoords(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), fog, new Rect(fogPos[1], 0.5f, (float)Globals.GAME_WIDTH / fog.width, (float)Globals.GAME_HEIGHT / fog.height));
        GUI.color = new Color(1, 1, 1, 1);

        // The selected language's button uses the "lang.XX" style; the other uses its own style.
        GUIStyle en = Globals.language == Globals.Language.EN ? langSkin.GetStyle("lang.XX") : langSkin.GetStyle("lang.EN");
		GUIStyle fr = Globals.language == Globals.Language.FR ? langSkin.GetStyle("lang.XX") : langSkin.GetStyle("lang.FR");
        GUI.DrawTexture(new Rect(204, 237, 616, 293), bgBoard);
        // The fadeAlpha == 0 check ignores clicks during the fade-in and once a fade-out has
        // started.
        if(GUI.Button(new Rect(294, 282, 436, 80), langEN, en) && fadeAlpha == 0) {
			Globals.language = Globals.Language.EN;
            Globals.SaveOption();
            fadeSign = 1;
        }
		if(Globals.language == Globals.Language.EN) {
			// Overlays the left 126 pixels of the selected button with the language style's active
			// background.
			GUI.DrawTexture(new Rect(294, 282, 126, 80), langSkin.GetStyle("lang.EN").active.background);
		}
		if(GUI.Button(new Rect(294, 405, 436, 80), langFR, fr) && fadeAlpha == 0) {
			Globals.language = Globals.Language.FR;
            Globals.SaveOption();
            fadeSign = 1;
        }
		if(Globals.language == Globals.Language.FR) {
			GUI.DrawTexture(new Rect(294, 405, 126, 80), langSkin.GetStyle("lang.FR").active.background);
		}

        // Drawn last so the black overlay covers the fog, board and buttons.
        if(fadeAlpha > 0) {
            GUI.color = new Color(1, 1, 1, fadeAlpha);
            GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), bgBlack);
            GUI.color = new Color(1, 1, 1, 1);
        }
    }
}
