/*
 * Tests the sprite layer on a 1920x1080 screen. Manager builds a SpriteManager inside
 * Runner.Build, with a camera and a template child as a scene would hold them, and sets its
 * preferred canvas size and alignment. The tests read back the camera place, the canvas and
 * viewport sizes, the mesh UVs and the animation frames. Each test calls Restore in finally, so
 * the screen goes back to 1024x768 for the others.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SpriteTests {
	/// <summary>A SpriteManager with its camera and template child, as a scene holds them.</summary>
	static SpriteManager Manager(int width, int height, SpriteManager.HorizontalAlignment h, SpriteManager.VerticalAlignment v) {
		Runner.Reset();
		Screen.SetResolution(1920, 1080, false);
		SpriteManager manager = null;
		Runner.Build(() => {
			manager = new GameObject("Sprites").AddComponent<SpriteManager>();
			manager.mainCamera = new GameObject("Camera").AddComponent<Camera>();
			manager.preferredWidth = width;
			manager.preferredHeight = height;
			manager.hAlign = h;
			manager.vAlign = v;
			GameObject template = new GameObject("Template");
			template.AddComponent<MeshFilter>();
			template.AddComponent<Renderer>();
			template.AddComponent<Sprite>();
			template.transform.parent = manager.transform;
		});
		return manager;
	}

	static void Restore() {
		Runner.Reset();
		Screen.SetResolution(1024, 768, false);
	}

	[Fact]
	public void TheExamplePlacesTheCameraQuadsUVsAndFrames() {
		StringWriter output = new StringWriter();
		try {
			SpriteExample.Run(output);
		} finally {
			Restore();
		}
		// Negative zeros print as -0, so they are turned into 0 before matching.
		string text = output.ToString().Replace("-0,", "0,").Replace("(-0", "(0");
		Assert.Contains("camera position (480, 320, 1000) rotation (0, 180, 180) size 320", text);
		Assert.Contains("viewport (x:150", text);
		Assert.Contains("piece at (480, 320, 1) rotation 270 scale (2, 1) visible True", text);
		Assert.Contains("corners (-32, -16, 0) (32, -16, 0) (32, 16, 0) (-32, 16, 0)", text);
		Assert.Contains("uv (0.25, 1) (0.5, 1) (0.5, 0.75) (0.25, 0.75)", text);
		Assert.Contains("whole at (0, 0, 0) rotation 0 scale (1, 1) visible False", text);
		Assert.Contains("animation frame 2", text);
		Assert.Contains("uv (0.5, 1) (0.75, 1) (0.75, 0.5) (0.5, 0.5)", text);
	}

	[Fact]
	public void TheCanvasKeepsItsSizeAndTheAlignmentPlacesIt() {
		try {
			SpriteManager left = Manager(960, 640, SpriteManager.HorizontalAlignment.Left, SpriteManager.VerticalAlignment.Middle);
			Assert.Equal(0f, left.GetCanvasSize().x);
			// A 960x640 canvas on a 16:9 screen widens to 640*16/9 = 1137.78. Left alignment keeps
			// the canvas at x 0 and moves the camera half the extra 177.78 to the right of 480.
			Assert.Equal(480f + (1137.7778f - 960) / 2, left.mainCamera.transform.position.x, 3);
			SpriteManager right = Manager(960, 640, SpriteManager.HorizontalAlignment.Right, SpriteManager.VerticalAlignment.Middle);
			// Right alignment moves the canvas to x 177.78 and the camera the same half to the
			// left.
			Assert.Equal(1137.7778f - 960, right.GetCanvasSize().x, 3);
			Assert.Equal(480f - (1137.7778f - 960) / 2, right.mainCamera.transform.position.x, 3);
			SpriteManager tall = Manager(640, 960, SpriteManager.HorizontalAlignment.Center, SpriteManager.VerticalAlignment.Bottom);
			// A 640x960 canvas keeps its height of 960 and widens to 960*16/9 = 1706.67. Bottom
			// alignment puts it at y 0.
			Assert.Equal(new Rect(0, 0, 1706.6666f, 960).width, tall.GetRatioedSize().width, 3);
			Assert.Equal(0f, tall.GetCanvasSize().y);
			SpriteManager widthOnly = Manager(960, 0, SpriteManager.HorizontalAlignment.Center, SpriteManager.VerticalAlignment.Top);
			// A height of 0 goes by width alone: 960 wide at 16:9 gives 540 high, and the viewport
			// spans the full 1920 px.
			Assert.Equal(540f, widthOnly.GetCanvasSize().height);
			Assert.Equal(1920f, widthOnly.GetViewport().width, 3);
		} finally {
			Restore();
		}
	}

	[Fact]
	public void UVsCountVFromTheTopOfTheTexture() {
		try {
			SpriteManager manager = Manager(0, 0, SpriteManager.HorizontalAlignment.Center, SpriteManager.VerticalAlignment.Middle);
			// A 32x64 cell at x 32 of a 128x256 texture. u runs from 32/128 = 0.25 to 0.5, and v
			// runs from 1 at the top down by 64/256 to 0.75.
			Sprite sprite = manager.Create(new Texture2D(128, 256));
			sprite.SetSize(32, 64);
			sprite.SetUV(32, 0);
			Vector2[] uv = sprite.GetComponent<MeshFilter>().mesh.uv;
			Assert.Equal(new Vector2(0.25f, 1f), uv[0]);
			Assert.Equal(new Vector2(0.5f, 0.75f), uv[2]);
		} finally {
			Restore();
		}
	}

	[Fact]
	public void AnAnimationFollowsItsKeyframesAndStopsOrLoopsAtTheEnd() {
		try {
			SpriteManager manager = Manager(0, 0, SpriteManager.HorizontalAlignment.Center, SpriteManager.VerticalAlignment.Middle);
			Animate anim = new Animate(new Texture2D(512, 64));
			anim.Init(manager, new[] { 7, 0 }, new[] { 0.5f, 0.25f });
			// Width comes out at 64, one eighth of the 512 px strip, so frame 7 starts at u 7/8.
			Assert.Equal(64, anim.width);
			Assert.Equal(0.75f, anim.duration);
			anim.Start();
			Time.deltaTime = 0.6f;
			// At 0.6 s, past the first keyframe's 0.5 s, the second keyframe (index 1, showing
			// frame 0 at u 0) is current.
			anim.Update();
			Assert.Equal(1, anim.currentFrame);
			Assert.Equal(0f, anim.sprite.GetComponent<MeshFilter>().mesh.uv[0].x);
			// Another 0.6 s reaches 1.2 s, past the 0.75 s end, and the animation ends while loop
			// is off.
			anim.Update();
			Assert.True(anim.isEnd);
			anim.loop = true;
			anim.Update();
			Assert.Equal(0.6f, anim.currentTime, 3);
			// Seeking to 0.1 s lands in the first keyframe, which shows frame 7 at u 7/8.
			anim.SeekTo(0.1f);
			Assert.Equal(0, anim.currentFrame);
			Assert.Equal(7 / 8f, anim.sprite.GetComponent<MeshFilter>().mesh.uv[0].x);
		} finally {
			Time.deltaTime = 0f;
			Restore();
		}
	}
}
