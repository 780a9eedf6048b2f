/*
 * Builds a room from a text asset listing textures and positions, and draws it as stacked layers.
 * Visible layers flagged as area or hotSpot become clickable, and their clicks go to the
 * WalkThrough scene logic through Active. Show and Hide switch a layer at once or queue a fade
 * that Update advances. FadeIn and FadeOut run a full-screen dark mask. Each frame OnGUI decides
 * whether clicks are allowed by consulting the scene, its inventory and several overlays. Layer
 * flags and the mask state round-trip through a pipe-separated save string.
 */
using System.Collections.Generic;

using UnityEngine;

public class RoomLoader : MonoBehaviour
{
    /// <summary>
    /// This is the scene logic that receives clicks through Active; this component also updates and
    /// draws its inventory and travelogue each frame.
    /// </summary>
    public WalkThrough game;
    public TextAsset xyData;
    public Texture darkTex;
    public GUISkin roomSkin;

    private List<Layer> layers;
    private string roomName;

    private string lastTooltip = string.Empty;
    private List<FadingLayer> fadeLayers;

    /// <summary>
    /// When set, this layer is drawn with DrawTextureWithTexCoords into cropRect using texture
    /// coordinates cropCoord, instead of at its own rect, and it never becomes a button.
    /// </summary>
    private Layer cropLayer;
    private Rect cropRect;
    private Rect cropCoord;
    
	/// <summary>
	/// Either area or hotSpot makes a visible layer clickable; in this class the two differ only in
	/// the debug log text, so the implementation of Active decides what each means.
	/// </summary>
	public class Layer
	{
		public bool visible;
		public bool area;
		public bool hotSpot;
        public string name;
        public Texture tex;
        public Rect rect;
	}

    /// <summary>
    /// Describes a fade in progress. While the entry is in fadeLayers, its layer is drawn at this
    /// alpha whatever its visible flag says, and it is never a button.
    /// </summary>
    private class FadingLayer
    {
        public Layer layer;
        public bool fadingIn;
        public float alpha;
    };

    public bool isBusy
    {
        get
        {
            // Also true while the dark mask is moving; WalkThrough reads this to hold back queued
            // music, saves and step updates.
            return fadeLayers.Count > 0 || darkSign != 0;
        }
    }

    /// <summary>
    /// Calling it with no arguments clears the crop, since a null cropLayer never equals any layer
    /// in OnGUI.
    /// </summary>
    public void SetCropLayer(Layer layer = null, Rect rect = new Rect(), Rect coord = new Rect())
    {
        cropLayer = layer;
        cropRect = rect;
        cropCoord = coord;
    }

    /// <summary>
    /// Does a linear search by exact name and returns the first match, or null when no layer
    /// matches.
    /// </summary>
    public Layer Get(string name)
    {
        foreach (Layer layer in layers)
        {
            if (name.Equals(layer.name))
            {
                return layer;
            }
        }
        return null;
    }
	
	/// <summary>
	/// With fading, the layer stays hidden while a fade entry rises from alpha 0, and Update sets
	/// visible once alpha reaches 1, about a third of a second later. Only the first layer with the
	/// name is affected, and an unknown name does nothing.
	/// </summary>
	public void Show(string name, bool fading = false)
    {
        foreach (Layer layer in layers)
        {
            if (name.Equals(layer.name))
            {
                if (fading)
                {
                    FadingLayer fLayer = new FadingLayer();
                    fLayer.layer = layer;
                    fLayer.fadingIn = true;
                    fLayer.alpha = 0.0f;
                    fadeLayers.Add(fLayer);
                }
                else
                {
                    layer.visible = true;
                }
                break;
            }
        }
    }

    /// <summary>
    /// With fading, visible stays true until Update has taken alpha from 1 down to 0, and only then
    /// is it cleared.
    /// </summary>
    public void Hide(string name, bool fading = false)
    {
        foreach (Layer layer in layers)
        {
            if (name.Equals(layer.name))
            {
                if (fading)
                {
                    FadingLayer fLayer = new FadingLayer();
                    fLayer.layer = layer;
                    fLayer.fadingIn = false;
                    fLayer.alpha = 1.0f;
                    fadeLayers.Add(fLayer);
                }
                else
                {
                    layer.visible = false;
                }
                break;
            }
        }
    }
	
	/// <summary>
	/// Only the first matching layer changes; the same holds for the other enable and disable
	/// methods below.
	/// </summary>
	public void EnableArea(string name)
    {
        foreach (Layer layer in layers)
        {
            if (name.Equals(layer.name))
            {				
                layer.area = true;
				break;
            }
        }
    }
	
	public void DisableArea(string name)
    {
        foreach (Layer layer in layers)
        {
            if (name.Equals(layer.name))
            {				
                layer.area = false;
				break;
            }
        }
    }
	
	public void EnableHotSpot(string name)
    {
        foreach (Layer layer in layers)
        {
            if (name.Equals(layer.name))
            {				
                layer.hotSpot = true;
				break;
            }
        }
    }
	
	public void DisableHotSpot(string name)
    {
        foreach (Layer layer in layers)
        {
            if (name.Equals(layer.name))
            {				
                layer.hotSpot = false;
				break;
            }
        }
    }
	
	/// <summary>
	/// Finds the clickable layer under pointer 0, scanning in the same order that OnGUI creates the
	/// buttons; a layer qualifies only if it is visible and flagged area or hotSpot. Returns null
	/// over the seven-slot inventory bar or when nothing matches.
	/// </summary>
	public Layer MouseOver()
    {
        Vector2 mouse = TouchManager.GetPosition(0);

        // This is the same seven-slot bar rectangle as in OnGUI: centred horizontally and raised
        // from the bottom by the inventory's bar level.
        Rect rInventory = new Rect((Globals.GAME_WIDTH - GameInventory.ITEM_BUTTON_SIZE * 7) / 2, Globals.GAME_HEIGHT - game.inventory.GetBarLevel(), GameInventory.ITEM_BUTTON_SIZE * 7, GameInventory.ITEM_BUTTON_SIZE);
        if (rInventory.Contains(mouse)) { return null; }

        for (int n = layers.Count-1; n>=0; n--)
        {
            Layer layer = layers[n];
            if (layer.visible)
            { 
                if (layer.area || layer.hotSpot)
                {
                    if (layer.rect.Contains(mouse))
                    {
                        return layer;
                    }
                }
            }
        }
        return null;
    }

    void Awake()
    {
        // The screen starts fully dark until FadeIn runs.
        darkAlpha = 1;
        layers = new List<Layer>();
        fadeLayers = new List<FadingLayer>();

        // Load data
        if (xyData == null) { return; }
        // Lines are split on CRLF only, and blank lines are dropped. The first line names the room
        // folder. Each later line is x, tab, y, tab, layer name, and lines with fewer fields are
        // skipped. For example, 120, tab, 40, tab, door places Play/Room/<room>/door at (120, 40).
        string[] lines = xyData.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        roomName = lines[0];
        for (int n = 1; n < lines.Length; n++)
        {
            string[] parts = lines[n].Split('\t');
            if (parts.Length < 3) { continue; }
            Layer layer = new Layer();
            layer.name = parts[2];
            layer.tex = Resources.Load("Play/Room/" + roomName + "/" + layer.name) as Texture;
            // The rect takes its size from the texture, so each listed texture must exist. New
            // layers start hidden with both click flags off.
            layer.rect = new Rect(int.Parse(parts[0]), int.Parse(parts[1]), layer.tex.width, layer.tex.height);
            layers.Add(layer);
        }
    }

    private bool delay;
    void Start()
    {
        // Defers the opening FadeIn to the first Update in which no narration is on screen.
        delay = true;
    }

    private int darkSign;
    private float darkAlpha;

    void Update()
    {
        if (delay)
        {
            if (Narration.isVisible) { return; }
            delay = false;
            FadeIn();
        }

        if (darkSign > 0)
        {
            // The mask moves at 2 per second, so a full dark-to-clear change takes half a second.
            // darkSign returns to 0 at the end, which clears isBusy.
            darkAlpha += Time.deltaTime * 2;
            if (darkAlpha >= 1)
            {
                darkAlpha = 1;
                darkSign = 0;
            }
        }
        else if (darkSign < 0)
        {
            darkAlpha -= Time.deltaTime * 2;
            if (darkAlpha <= 0)
            {
                darkAlpha = 0;
                darkSign = 0;
            }
        }

        // The loop runs backwards so that RemoveAt does not skip entries. Alpha moves at 3 per
        // second, and the visible flag is set only when a fade completes.
        for (int n=fadeLayers.Count-1; n>=0; n--)
        {
            FadingLayer fLayer = fadeLayers[n];
            if (fLayer.fadingIn)
            {
                fLayer.alpha += Time.deltaTime * 3;
                if (fLayer.alpha >= 1)
                {
                    fLayer.layer.visible = true;
                    fadeLayers.RemoveAt(n);
                }
            }
            else
            {
                fLayer.alpha -= Time.deltaTime * 3;
                if (fLayer.alpha <= 0)
                {
                    fLayer.layer.visible = false;
                    fadeLayers.RemoveAt(n);
                }
            }
        }

        // The inventory and travelogue are updated from here every frame.
        game.inventory.Update();
        game.travelogue.Update();
    }

    void OnGUI()
    {
        GUI.depth = Globals.LAYER_CONTENT;
        
        // Clicks reach room layers and the background only when no fade, overlay, inventory action
        // or pause screen is active and the scene logic is idle.
        bool rayCastFlag = !(isBusy || game.isBusy || game.inventory.isBusy || game.travelogue.isVisible || DialogTuto.isVisible || Narration.isVisible || NegociateDeduct.isVisible || PauseGame.isVisible);

        // This invisible button covers the empty slots of the seven-slot bar: with 3 items it
        // starts three slot widths in and spans four. It is created before the layer buttons, so
        // it takes a click there and turns off layer and background clicks for this pass.
        if (GUI.Button(new Rect((Globals.GAME_WIDTH - GameInventory.ITEM_BUTTON_SIZE * 7) / 2 + game.inventory.CountItem() * GameInventory.ITEM_BUTTON_SIZE, Globals.GAME_HEIGHT - game.inventory.GetBarLevel(), GameInventory.ITEM_BUTTON_SIZE * (7 - game.inventory.CountItem()), GameInventory.ITEM_BUTTON_SIZE), string.Empty, roomSkin.button))
        {
            rayCastFlag = false;
        }

        // Layers are drawn from last to first, so layers that appear earlier in the data file end
        // up on top.
        for (int n = layers.Count - 1; n >= 0; n--)
        {
            Layer layer = layers[n];
            FadingLayer fLayer = null;
            foreach (FadingLayer fl in fadeLayers)
            {
                if (fl.layer == layer)
                {
                    fLayer = fl;
                    break;
                }
            }
            // A fading layer is drawn at its fade alpha even while hidden, then the colour is
            // reset so later draws are opaque.
            if (fLayer != null)
            {
                GUI.color = new Color(1, 1, 1, fLayer.alpha);

                if (layer == cropLayer)
                {
                    GUI.DrawTextureWithTexCoords(cropRect, layer.tex, cropCoord);
                }
                else
                {
                    GUI.DrawTexture(layer.rect, layer.tex);
                }

                GUI.color = new Color(1, 1, 1, 1);
            }
            else if (layer.visible)
            {
                if (layer == cropLayer)
                {
                    GUI.DrawTextureWithTexCoords(cropRect, layer.tex, cropCoord);
                }
                else
                {
                    if (layer.area || layer.hotSpot)
                    {
                        // When clicks are allowed, a clickable layer becomes a button that draws
                        // its own texture, and continue skips the plain draw below. Otherwise it
                        // falls through and is drawn as a plain texture.
                        if (rayCastFlag)
                        {
                            if (GUI.Button(layer.rect, layer.tex, roomSkin.button))
                            {
                                Debug.Log("click on " + (layer.hotSpot ? "(hotSpot) " : string.Empty) + (layer.area ? "(area) " : string.Empty) + layer.name + " " + layer.rect);
                                game.Active(layer);
                            }
                            continue;
                        }
                    }
                    GUI.DrawTexture(layer.rect, layer.tex);
                }
            }
        }

        // The inventory and travelogue are drawn above the layers and before the background
        // button.
        game.inventory.OnGUI();
        game.travelogue.OnGUI();

        if (rayCastFlag)
        {
            // This full-screen button is created after the layer and inventory buttons, so it gets
            // the clicks none of them took; Active(null) reports a click on empty space.
            if (GUI.Button(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), string.Empty, roomSkin.button))
            {
                Debug.Log("click on Glass Pane");
                game.Active(null);
            }
        }

        // Dark mask
        if (darkAlpha > 0)
        {            
            // The mask is drawn after everything else here, so it covers the layers, inventory and
            // travelogue.
            GUI.color = new Color(1, 1, 1, darkAlpha);
            GUI.DrawTexture(new Rect(0, 0, Globals.GAME_WIDTH, Globals.GAME_HEIGHT), darkTex);
            GUI.color = new Color(1, 1, 1, 1);
        }

        // Tooltip
        if (Event.current.type == EventType.Repaint && lastTooltip != GUI.tooltip)
        {
            // This runs only on Repaint, comparing against GUI.tooltip; the sound plays once each
            // time the tooltip changes to non-empty text.
            lastTooltip = GUI.tooltip;
            if (lastTooltip != string.Empty)
            {
                Sound.StartSFX("interface_mouseover");
            }
        }
    }

    // Common method
    public void FadeIn()
    {
        // Starts fully dark and clears over half a second; FadeOut below does the reverse.
        darkSign = -1;
        darkAlpha = 1;
    }
    
    public void FadeOut()
    {
        darkSign = +1;
        darkAlpha = 0;
    }

    public bool isVisible
    {
        get
        {
            // True unless the mask is fully dark.
            return darkAlpha < 1;
        }
    }
	
    // Save
    public string GetSaveString()
    {
        // The first field is the mask rounded to 0 or 1, followed by one field per layer: three
        // flag digits for visible, area and hotSpot, then the name. For example,
        // "0|100door|011box".
        string save = string.Empty + Mathf.RoundToInt(darkAlpha);
        foreach (Layer layer in layers)
        {
            save += "|" + (layer.visible ? "1" : "0") + (layer.area ? "1" : "0") + (layer.hotSpot ? "1" : "0") + layer.name;
        }
        return save;
    }

    public void SetSaveString(string save)
    {
        string[] parts = save.Split('|');
        foreach (string part in parts)
        {
            if (part.Length > 3)
            {
                // Parts longer than three characters are layers, so 101door means visible, no
                // area, hotSpot on. The short first part is the mask value that GetSaveString
                // wrote.
                Layer layer = Get(part.Substring(3));
                layer.visible = (part[0] == '1');
                layer.area = (part[1] == '1');
                layer.hotSpot = (part[2] == '1');
            }
            else
            {
                darkAlpha = int.Parse(part);
            }
        }
        // If the saved mask was not fully dark and the opening fade is still pending, the pending
        // FadeIn is cancelled; either way, the mask is then set fully dark.
        if (delay && !isVisible) { delay = false; }
        darkAlpha = 1;
    }
}
