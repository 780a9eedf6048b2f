/*
 * Cuts a texture, or a rectangle of one, into a grid of equal cells and plays those cells as a
 * sprite animation. A constructor fixes the grid and the cell size. One of the public Init
 * overloads then builds the frame order and the per-frame durations and creates the sprite at the
 * first frame, after which Start and a per-frame Update advance the clock. Update, Reset and
 * SeekTo all end in Validate, which maps the clock to a frame and moves the sprite's UV rectangle
 * only when the frame changes. Init must run before any of these, since they read key, dur and
 * spr.
 */
using UnityEngine;
public class Animate {
	Texture texture;
	int nx,ny,n,ox,oy,w,h;
	int[] key;
	float[] dur;
	int curKey;
	float curDur;
	int maxKey;
	float maxDur;
	bool animate;
	Sprite spr;
	public bool loop;
	public Animate(Texture texture) {
		this.texture = texture;
		// The grid is inferred from the aspect ratio on the assumption that cells are square: a
		// 256x64 texture gives nx=4 and ny=1, so four 64x64 frames.
		this.nx = texture.width>texture.height? texture.width/texture.height:1;
		this.ny = texture.height>texture.width? texture.height/texture.width:1;
		n = nx*ny;
		ox = 0;
		oy = 0;
		w = texture.width/nx;
		h = texture.height/ny;
	}
	public Animate(Texture texture, int nx, int ny) {
		this.texture = texture;
		this.nx = nx;
		this.ny = ny;
		n = nx*ny;
		ox = 0;
		oy = 0;
		w = texture.width/nx;
		h = texture.height/ny;
	}
	public Animate(Texture texture, int nx, int ny, int n) {
		this.texture = texture;
		this.nx = nx;
		this.ny = ny;
		this.n = n;
		ox = 0;
		oy = 0;
		w = texture.width/nx;
		h = texture.height/ny;
	}
	public Animate(Texture texture, int nx, int ny, int n, int w, int h) {
		this.texture = texture;
		this.nx = nx;
		this.ny = ny;
		this.n = n;
		ox = 0;
		oy = 0;
		this.w = w;
		this.h = h;
	}
	public Animate(SubTexture subTex) {
		this.texture = subTex.texture;
		this.nx = subTex.area.width>subTex.area.height? (int)(subTex.area.width/subTex.area.height):1;
		this.ny = subTex.area.height>subTex.area.width? (int)(subTex.area.height/subTex.area.width):1;
		n = nx*ny;
		ox = (int)subTex.area.x;
		oy = (int)subTex.area.y;
		w = (int)subTex.area.width/nx;
		h = (int)subTex.area.height/ny;
	}
	public Animate(SubTexture subTex, int nx, int ny) {
		this.texture = subTex.texture;
		this.nx = nx;
		this.ny = ny;
		n = nx*ny;
		ox = (int)subTex.area.x;
		oy = (int)subTex.area.y;
		w = (int)subTex.area.width/nx;
		h = (int)subTex.area.height/ny;
	}
	public Animate(SubTexture subTex, int nx, int ny, int n) {
		this.texture = subTex.texture;
		this.nx = nx;
		this.ny = ny;
		this.n = n;
		ox = (int)subTex.area.x;
		oy = (int)subTex.area.y;
		w = (int)subTex.area.width/nx;
		h = (int)subTex.area.height/ny;
	}
	public Animate(SubTexture subTex, int nx, int ny, int n, int w, int h) {
		this.texture = subTex.texture;
		this.nx = nx;
		this.ny = ny;
		this.n = n;
		ox = (int)subTex.area.x;
		oy = (int)subTex.area.y;
		this.w = w;
		this.h = h;
	}
	public int width { get { return w; } }
	public int height { get { return h; } }
	public int currentFrame { get { return curKey; } }
	public float currentTime { get { return curDur; } }
	public int keyframe { get { return maxKey; } }
	public float duration { get { return maxDur; } }
	/// <summary>
	/// Exact float equality holds here because a non-looping Update and SeekTo both clamp the clock
	/// to exactly maxDur.
	/// </summary>
	public bool isEnd { get { return curDur==maxDur; } }
	public bool isAnimate { get { return animate; } }
	public Sprite sprite { get { return spr; } }
	public bool isLoop { get { return loop; } }
	public void Init(SpriteManager sprMng, float sec) {
		key = new int[n];
		dur = new float[n];
		for (int i=0; i<n; ++i) {
			key[i] = i;
			dur[i] = sec;
		}
		curKey = 0;
		curDur = 0f;
		maxKey = n;
		maxDur = n*sec;
		Init(sprMng);
	}
	public void Init(SpriteManager sprMng, int[] keyframe, float sec) {
		key = keyframe;
		dur = new float[keyframe.Length];
		for (int i=0; i<dur.Length; ++i) dur[i] = sec;
		curKey = 0;
		curDur = 0f;
		maxKey = keyframe.Length;
		maxDur = keyframe.Length*sec;
		Init(sprMng);
	}
	public void Init(SpriteManager sprMng, int[] keyframe, float[] duration) {
		key = keyframe;
		dur = duration;
		curKey = 0;
		curDur = 0f;
		maxKey = keyframe.Length;
		maxDur = 0f;
		for (int i=0; i<maxKey; ++i) maxDur += duration[i];
		Init(sprMng);
	}
	void Init(SpriteManager sprMng) {
		// Frame indices run row by row: with nx=4 and 32x32 cells, frame 5 sits at column 1, row
		// 1, so x=32+ox and y=32+oy.
		int x = key[curKey]%nx*w+ox;
		int y = key[curKey]/nx*h+oy;
		spr = sprMng.Create(texture,x,y,x+w,y+h,0,0);
	}
	public void Start() { animate = true; }
	public void Stop() { animate = false; }
	public void Update() {
		if (animate) {
			// A finished non-looping animation stops here. Looping time wraps by subtracting
			// maxDur; otherwise it clamps to maxDur.
			if (!loop && curDur==maxDur) return;
			curDur += Time.deltaTime;
			if (loop) {
				if (curDur>=maxDur) curDur -= maxDur;
			} else if (curDur>maxDur) curDur = maxDur;
			Validate();
		}
	}
	public void Reset() {
		curDur = 0f;
		Validate();
	}
	public void SeekTo(float sec) {
		curDur = Mathf.Clamp(sec,0f,maxDur);
		Validate();
	}
	void Validate() {
		int prev = curKey;
		// Walks the cumulative durations to find the frame that contains curDur: with dur
		// {0.1,0.2,0.1} and curDur 0.25, the sums 0.1 and then 0.3 pick frame 1. At or past the
		// end, the last frame is kept.
		if (curDur<maxDur) {
			float d = 0f;
			for (int i=0; i<maxKey; ++i) {
				d += dur[i];
				if (curDur<d) {
					curKey = i;
					break;
				}
			}
		} else curKey = maxKey-1;
		if (prev!=curKey) {
			int x = key[curKey]%nx*w+ox;
			int y = key[curKey]/nx*h+oy;
			spr.SetUV(x,y,x+w,y+h);
		}
	}
}
