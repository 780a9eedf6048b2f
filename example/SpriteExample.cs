/*
 * Builds a SpriteManager scene inside Runner.Build, then drives its sprites and an Animate
 * directly and writes what they computed to the given writer. Main only passes standard output to
 * Run and returns 0. Run reads manager.mainCamera only after Build has added the camera, manager
 * and template child. It steps the animation by assigning Time.deltaTime before each Update call.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The sprite toolkit used as a caller would: a SpriteManager with its camera and template child,
/// sprites from a texture and from a SubTexture, moved, scaled, rotated and hidden, and an Animate
/// over a sprite sheet. Prints what the classes computed.
/// </summary>
public static class SpriteExample {
	public static int Main() {
		Run(Console.Out);
		return 0;
	}

	public static void Run(TextWriter output) {
		// Set before the manager is built, so anything it reads from Screen during Build sees
		// 1920x1080 rather than the stub's 1024x768 default.
		Screen.SetResolution(1920, 1080, false);
		SpriteManager manager = null;
		Runner.Build(() => {
			Camera camera = new GameObject("Camera").AddComponent<Camera>();
			manager = new GameObject("Sprites").AddComponent<SpriteManager>();
			manager.mainCamera = camera;
			manager.preferredWidth = 960;
			manager.preferredHeight = 640;
			// The template child carries a MeshFilter, a Renderer and a Sprite and is parented
			// under the manager's transform.
			GameObject template = new GameObject("Template");
			template.AddComponent<MeshFilter>();
			template.AddComponent<Renderer>();
			template.AddComponent<Sprite>();
			template.transform.parent = manager.transform;
		});
		Camera cam = manager.mainCamera;
		output.WriteLine("camera position {0} rotation {1} size {2} clip {3}..{4}", cam.transform.position,
			cam.transform.rotation.eulerAngles, cam.orthographicSize, cam.nearClipPlane, cam.farClipPlane);
		output.WriteLine("ratioed {0} canvas {1} viewport {2}", manager.GetRatioedSize(), manager.GetCanvasSize(), manager.GetViewport());

		Texture sheet = new Texture2D(256, 128) { name = "sheet" };
		Sprite whole = manager.Create(sheet);
		// Cut from the 256x128 sheet; Print shows the mesh corners and UVs that the manager
		// derived from this SubTexture.
		Sprite piece = manager.Create(new SubTexture(sheet, 64, 0, 64, 32, 32, 16));
		piece.SetPosition(480, 320, 1);
		piece.SetScale(2, 1);
		piece.SetRotation(-90);
		whole.SetVisible(false);
		Print(output, "whole", whole);
		Print(output, "piece", piece);

		Animate walk = new Animate(sheet, 4, 2);
		walk.Init(manager, 0.25f);
		walk.loop = true;
		walk.Start();
		// Forty steps of 1/60 s feed about 0.667 s into the animation; the current frame and time
		// printed afterwards are the result of those forty steps.
		for (int i = 0; i < 40; i++) {
			Time.deltaTime = 1f / 60f;
			walk.Update();
		}
		output.WriteLine("animation frame {0} time {1:0.000} of {2} keyframes over {3}s", walk.currentFrame, walk.currentTime, walk.keyframe, walk.duration);
		Print(output, "frame", walk.sprite);
	}

	/// <summary>
	/// Indexes vertices and uv from 0 to 3, so each sprite's mesh must hold at least four of each.
	/// </summary>
	static void Print(TextWriter output, string label, Sprite sprite) {
		Mesh mesh = sprite.GetComponent<MeshFilter>().mesh;
		output.WriteLine("{0} at {1} rotation {2} scale {3} visible {4}", label, sprite.GetPosition(), sprite.GetRotation(), sprite.GetScale(), sprite.IsVisible());
		output.WriteLine("  corners {0} {1} {2} {3}", mesh.vertices[0], mesh.vertices[1], mesh.vertices[2], mesh.vertices[3]);
		output.WriteLine("  uv {0} {1} {2} {3}", mesh.uv[0], mesh.uv[1], mesh.uv[2], mesh.uv[3]);
	}
}
