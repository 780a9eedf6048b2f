/*
 * Boots the game with the Play driver and follows the start-up path: two logos, then the language
 * screen on a first run, or the menu at once when a language is already chosen. Each check reads
 * the scene name or the labels that Play.Shown returns. The third test also reads options.bin in
 * the data folder returned by Play.Boot, to see the chosen language saved before the menu opens.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void FirstRunShowsEachLogoThenTheLanguageScreen() {
		Play.Boot();
		Play.Wait(1.5f);
		Assert.Equal("LogoScene", Runner.sceneName);
		Assert.Contains("texture:logo_studio", Play.Shown());
		// A click during the hold skips to the fade-out, so the next logo follows a second later.
		Play.Click(500, 400);
		Play.Wait(1.1f);
		Assert.Contains("texture:logo_publisher", Play.Shown());
		Play.Wait(3f);
		Assert.Equal("LangScene", Runner.sceneName);
		Assert.Contains("button:English", Play.Shown());
		Assert.Contains("button:Français", Play.Shown());
	}

	[Fact]
	public void AChosenLanguageGoesFromTheLogosStraightToTheMenu() {
		// With language "1" already set, 6.1 s with no click passes both logos and reaches the
		// menu, while a first run ends at the language screen after the same time.
		Play.Boot(language: "1");
		Play.Wait(6.1f);
		Assert.Equal("MenuScene", Runner.sceneName);
		Play.Wait(1f);
		Assert.Contains("button:New Game-FR", Play.Shown());
	}

	[Fact]
	public void ChoosingALanguageSavesItAndOpensTheMenuInIt() {
		string data = Play.Boot();
		Play.Wait(6.2f);
		Assert.Equal("LangScene", Runner.sceneName);
		// Clicks count only once the fade-in from black is over.
		Play.Click(500, 440);
		Play.Wait(0.1f);
		Assert.False(File.Exists(Path.Combine(data, "options.bin")));
		Play.Wait(1f);
		Play.Click(500, 440);
		// The saved choice is read right after the click, before the wait that reaches the menu.
		Assert.Equal("1", File.ReadAllLines(Path.Combine(data, "options.bin"))[0]);
		Play.Wait(2f);
		Assert.Equal("MenuScene", Runner.sceneName);
		string[] shown = Play.Shown();
		Assert.Contains("button:New Game-FR", shown);
		Assert.Contains("button:Options-FR", shown);
		Assert.Contains("texture:logo_FR", shown);
		Assert.Equal(new[] { "B&M_maintitle" }, Sound.GetCurrentBGM());
	}
}
