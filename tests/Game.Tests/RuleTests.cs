/*
 * Tests rules that need no room: options saved and reloaded, the touch mapping from viewport to
 * canvas and its phases, the text file reader's format, and music set aside for an overlay and
 * then resumed. These tests change shared settings. The viewport, canvas size, resources path and
 * full screen are put back in finally blocks or at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests {
	[Fact]
	public void OptionsReadBackAsSaved() {
		Play.Boot();
		Globals.language = Globals.Language.FR;
		Globals.bgmVol = 0.25f;
		Globals.sfxVol = 0.5f;
		Globals.SetFullScreen(false);
		Globals.SaveOption();
		Globals.language = Globals.Language.EN;
		Globals.bgmVol = Globals.sfxVol = 1f;
		Globals.SetFullScreen(true);
		Globals.LoadOption();
		Assert.Equal(Globals.Language.FR, Globals.language);
		Assert.Equal(0.25f, Globals.bgmVol);
		Assert.Equal(0.5f, Globals.sfxVol);
		Assert.False(Globals.IsFullScreen());
		Globals.SetFullScreen(true);
	}

	[Fact]
	public void TouchMapsTheViewportOntoTheCanvasAndTellsThePhase() {
		Play.Boot();
		try {
			// A 1620x1080 viewport 150 px in, over a 960x640 canvas. The mouse at 960,540 is at
			// 810,540 inside the viewport, and scaling by 960/1620 and 640/1080 gives 480,320.
			TouchManager.SetViewport(150, 0, 1620, 1080);
			TouchManager.SetCanvasSize(960, 640);
			Runner.SetMouse(960, 540);
			Assert.Equal(new Vector2(480, 320), TouchManager.GetPosition(0));
		} finally {
			TouchManager.SetViewport(0, 0, 1024, 768);
			TouchManager.SetCanvasSize(1024, 768);
		}
		List<TouchPhase> phases = new List<TouchPhase>();
		// A press gives Began, holding gives Moved even without motion, release gives Ended, and
		// one frame later the phase is Canceled.
		Runner.Queue(EventType.MouseDown);
		Runner.Frame();
		phases.Add(TouchManager.GetPhase(0));
		Runner.Frame();
		phases.Add(TouchManager.GetPhase(0));
		Runner.Queue(EventType.MouseUp);
		Runner.Frame();
		phases.Add(TouchManager.GetPhase(0));
		Runner.Frame();
		phases.Add(TouchManager.GetPhase(0));
		Assert.Equal(new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended, TouchPhase.Canceled }, phases);
	}

	[Fact]
	public void TextKeepsOnlyTwoFieldLinesAndTurnsBackslashNIntoNewLines() {
		string before = Runner.resourcesPath;
		Runner.resourcesPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		try {
			Directory.CreateDirectory(Path.Combine(Runner.resourcesPath, "Text"));
			File.WriteAllText(Path.Combine(Runner.resourcesPath, "Text", "rules.txt"),
				"A\tfirst\\nsecond\r\n\r\nB\tone\ttwo\nC\t\t\tkept\t\nD\n");
			TextReader reader = new TextReader("Text/rules");
			Assert.Equal("first\nsecond", reader.Get("A"));
			Assert.Equal("B", reader.Get("B"));
			Assert.Equal("kept", reader.Get("C"));
			Assert.Equal("D", reader.Get("D"));

			File.WriteAllText(Path.Combine(Runner.resourcesPath, "Text", "twice.txt"), "A\tone\nA\ttwo\n");
			// A duplicate key makes the reader throw ArgumentException.
			Assert.Throws<ArgumentException>(() => new TextReader("Text/twice"));
		} finally {
			Runner.resourcesPath = before;
		}
	}

	[Fact]
	public void MusicSavedBeforeAnOverlayPlaysAgainAfterIt() {
		Play.Boot();
		Sound.StopBGM();
		Sound.StartBGM("crowd");
		Sound.StartBGM("rainsuit");
		Play.Wait(0.5f);
		string[] saved = Sound.GetCurrentBGM();
		Assert.Equal(new[] { "crowd", "rainsuit" }, saved.OrderBy(name => name));
		// Each saved track is stopped with true and the overlay with false. Starting the saved
		// names again brings both tracks back at volume 1.
		foreach (string name in saved) Sound.StopBGM(name, true);
		Sound.StartBGM("B&M_interfaces");
		Assert.Equal(new[] { "B&M_interfaces" }, Sound.GetCurrentBGM());
		Sound.StopBGM("B&M_interfaces", false);
		foreach (string name in saved) Sound.StartBGM(name);
		Assert.Equal(saved.OrderBy(name => name), Sound.GetCurrentBGM().OrderBy(name => name));
		Assert.Contains("BGM crowd (loop) volume 1.00", Runner.Playing());
		// StopBGM with null stops every track.
		Sound.StopBGM(null, false);
		Assert.Empty(Sound.GetCurrentBGM());
	}
}
