/*
 * Loads and draws dialog portraits. Init fills static texture tables once. Each main actor gets a
 * body, four eye frames and five mouth frames, and each secondary actor gets one image, with
 * resource paths built from the enum value names. Init also fixes where the eye and mouth frames
 * sit inside each body. DrawMainChar layers the body, an eye frame and a mouth frame, choosing the
 * frames from the fractional part of Time.time, and DrawSecondaryChar draws a single still image.
 * Init must run before either draw method, since the tables stay null until then.
 */
using UnityEngine;

public class Actor
{
    /*
     * Base actor class
     */
    
    /*
     * Main actor
     */
    
    public enum Main
    {
        FrancisBlake,
        PhilipMortimer,
        MorganaMorgani,
        FormalBlake,
        PrivateMortimer,
        MorganaOutdoor,
        /// <summary>
        /// Max is the count sentinel that sizes every per-actor table, so it must stay last. A
        /// value added before it also needs a folder of textures and its own mainAddrTex entry,
        /// because Init fills mainAddrTex only for the listed actors.
        /// </summary>
        Max,
    }

    // Static
    private static Texture[] mainBodyTex;
    private static Texture[][] mainEyesTex;
    private static Texture[][] mainOralTex;
    /// <summary>
    /// For each main actor, index 0 is the pixel offset of the eye frames and index 1 the offset of
    /// the mouth frames, both relative to the top-left of the 400x400 body drawn by DrawMainChar.
    /// </summary>
    private static Vector2[][] mainAddrTex;
    
    // Static init
    public static void Init()
    {
        // The null check makes later calls no-ops, so the secondary table below is also loaded
        // only on the first call.
        if (mainBodyTex == null)
        {
            mainBodyTex = new Texture[(int)Main.Max];
            mainEyesTex = new Texture[(int)Main.Max][];
            mainOralTex = new Texture[(int)Main.Max][];

            for (int n = 0; n < (int)Main.Max; n++)
            {
                mainEyesTex[n] = new Texture[4];
                mainOralTex[n] = new Texture[5];

                mainBodyTex[n] = Resources.Load("Play/Hud/Dialog/" + (Main)n + "/body") as Texture;
                for (int i = 0; i < 4; i++)
                {
                    // Frame files are numbered from 01, so loop index i maps to eye_0(i+1); frame
                    // 0 is the one shown between blinks.
                    mainEyesTex[n][i] = Resources.Load("Play/Hud/Dialog/" + (Main)n + "/eye_0" + (i + 1)) as Texture;
                }
                for (int i = 0; i < 5; i++)
                {
                    mainOralTex[n][i] = Resources.Load("Play/Hud/Dialog/" + (Main)n + "/mouth_0" + (i + 1)) as Texture;
                }
            }

            mainAddrTex = new Vector2[(int)Main.Max][];

            mainAddrTex[(int)Main.FrancisBlake] = new Vector2[2];
            mainAddrTex[(int)Main.FrancisBlake][0] = new Vector2(107, 87);
            mainAddrTex[(int)Main.FrancisBlake][1] = new Vector2(118, 130);

            mainAddrTex[(int)Main.PhilipMortimer] = new Vector2[2];
            mainAddrTex[(int)Main.PhilipMortimer][0] = new Vector2(182, 107);
            mainAddrTex[(int)Main.PhilipMortimer][1] = new Vector2(199, 149);

            mainAddrTex[(int)Main.MorganaMorgani] = new Vector2[2];
            mainAddrTex[(int)Main.MorganaMorgani][0] = new Vector2(213, 102);
            mainAddrTex[(int)Main.MorganaMorgani][1] = new Vector2(229, 141);

            mainAddrTex[(int)Main.FormalBlake] = new Vector2[2];
            mainAddrTex[(int)Main.FormalBlake][0] = new Vector2(149, 113);
            mainAddrTex[(int)Main.FormalBlake][1] = new Vector2(156, 160);

            mainAddrTex[(int)Main.PrivateMortimer] = new Vector2[2];
            mainAddrTex[(int)Main.PrivateMortimer][0] = new Vector2(196, 107);
            mainAddrTex[(int)Main.PrivateMortimer][1] = new Vector2(212, 152);

            mainAddrTex[(int)Main.MorganaOutdoor] = new Vector2[2];
            mainAddrTex[(int)Main.MorganaOutdoor][0] = new Vector2(163, 103);
            mainAddrTex[(int)Main.MorganaOutdoor][1] = new Vector2(178, 143);

            secondaryTex = new Texture[(int)Secondary.Max];
            for (int n = 0; n < (int)Secondary.Max; n++)
            {
                secondaryTex[n] = Resources.Load("Play/Hud/Dialog/Secondary/" + (Secondary)n) as Texture;
            }
        }
    }
    /*
     * Secondary actor
     */

    public enum Secondary
    {
        Ch1_Legist,
        Ch1_DeliveryMan,
        Ch1_Policeman,

        Ch2_Worker,
        Ch2_ClosedDoor,
        Ch2_PazuzuBrother1,
        Ch2_PazuzuBrother2,
        Ch2_PazuzuBrother3,

        Ch3_GateKeeper,
        Ch3_Policeman,
        Ch3_RepublicGuard,
        Ch3_ElyseePoliceman,
        Ch3_Mulino,
        Ch3_Mitterrand,
        Ch3_Reporter,
        Ch3_Cameraman,

        Ch4_Priest,
        Ch4_Policeman,
        Ch4_PazuzuBrother,
        Ch4_FatherHenri,

        Ch5_Worker,
        Ch5_Mechanic,
        Ch5_Mulino,
        Ch5_Mulino02,
        Ch5_Olrik,
        Ch5_Olrik02,
        Ch5_Archeologist,
        Ch5_Archeologist02,
        Ch5_Archeologist03,
        Ch5_PolicemanRadio,

        Ch6_Shopkeeper,
        Ch6_Mulino,
        Ch6_Moreno,
        Ch6_BlakeMoreno,

        /// <summary>
        /// Max counts the secondary actors and must stay last; each other value's name is also the
        /// texture file name Init loads from the Secondary folder.
        /// </summary>
        Max,
    }
    // Static
    private static Texture[] secondaryTex;  

    // Draw
    public static void DrawMainChar(Main main, int x, int y, bool speak = false)
    {
        int n = (int)main;
        // The fraction of the current second, from 0 up to but not including 1, drives both the
        // blink and the mouth animation.
        float curTime = Time.time - (int)Time.time;

        GUI.DrawTexture(new Rect(x, y, 400, 400), mainBodyTex[n]);

        // Blinks happen only in the first half of every other whole second: at a fraction of 0.3
        // the frame is (int)(0.3 * 8) = 2, and at 0.45 it is 3. The n * 0.5 term moves the parity
        // with the actor index, so actors 0 and 1 blink on even seconds and actors 2 and 3 on odd
        // seconds.
        int flip = ((int)(Time.time + n * 0.5f) % 2 == 0) ? (int)(curTime > 0.5f ? 0 : curTime * 2 * 4) : 0;
        if (flip > 3) { flip = 3; }
        // Every eye frame is drawn at the size of frame 0.
        GUI.DrawTexture(new Rect(x + mainAddrTex[n][0].x, y + mainAddrTex[n][0].y, mainEyesTex[n][0].width, mainEyesTex[n][0].height), mainEyesTex[n][flip]);

        // While speaking, the mouth runs through frames 0 to 4 twice a second: a fraction of 0.73
        // gives (0.73 - 0.5) * 10 = 2.3, so frame 2, and 0.49 gives 4.9, clamped to 4.
        int mouth = speak ? (int)(curTime > 0.5f ? (curTime - 0.5f) * 2 * 5 : (curTime * 2 * 5)) : 0;
        if (mouth > 4) { mouth = 4; }
        GUI.DrawTexture(new Rect(x + mainAddrTex[n][1].x, y + mainAddrTex[n][1].y, mainOralTex[n][0].width, mainOralTex[n][0].height), mainOralTex[n][mouth]);
    }
    
    // Draw
    public static void DrawSecondaryChar(Secondary nd, int x, int y)
    {
        // Drawn in a fixed 116x120 box, whatever the texture's own size.
        GUI.DrawTexture(new Rect(x, y, 116, 120), secondaryTex[(int)nd]);
    }
}
