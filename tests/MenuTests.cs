/*
 * Checks the main menu end to end through Play. Each test resets the engine and loads a level,
 * then feeds in clicks, keys and typed text frame by frame. It then reads the saved PlayerPrefs,
 * the drawn texts that Play.Shows finds, and the engine's event log. Tests that need the score
 * server open a Server first, and StartOffline marks the network unreachable instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>A first start offline: straight to the main menu.</summary>
	static void StartOffline()
	{
		Play.Start("MainMenue");
		// Play.Start only loads the level and the first frame builds it, so without this frame the
		// clicks that follow would meet an empty scene.
		Engine.Frame();
	}

	[Fact]
	public void FirstStartOfflineWipesOldPrefsAndSetsTheDefaults()
	{
		Play.Start("MainMenue");
		// This is written after loading but before the first frame builds the menu. The 0 expected
		// below therefore shows that first-start setup overwrites prefs that already exist.
		PlayerPrefs.SetInt("Highscore", 99);
		Engine.Frame();
		Assert.Equal("Player", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal(new[] { 0, 1, 0, 0, 0 }, new[] { "Highscore", "GameSounds", "GameVibration", "ReceiveEmail", "AktionShown" }.Select(PlayerPrefs.GetInt));
		// GetString also gives an empty string for a missing key, so HasKey is what proves the
		// email key was actually written.
		Assert.True(PlayerPrefs.HasKey("PlayerEmail"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("PlayerEmail"));
		Assert.True(Play.Shows("Start"));
	}

	[Fact]
	public void PromotionSkippedThenHighscoreOpenedAndLeftThenStart()
	{
		using var server = new Server();
		Play.Start("MainMenue", online: true);
		// The text depends on the server's answer, which arrives asynchronously, so this runs
		// frames until it shows and fails after 500 tries.
		Play.Until(() => Play.Shows("Zur Zeit liegt keine Aktion vor!\nWeiter mit 'Überspringen'."));
		Play.Click(100, 760);
		Assert.True(Play.Shows("Start"));
		Play.Click(590, 170);
		Play.Until(() => Play.Shows("Month") && Play.Shows("Refreshing..."));
		Play.Key(KeyCode.Escape);
		Assert.True(Play.Shows("Highscore"));
		Play.Click(200, 350);
		Assert.True(Play.Shows("Tap to start..."));
		Play.Click(600, 400);
		Assert.Equal("Game", Engine.levelName);
	}

	[Fact]
	public void SettingsKeepANameOfThreeOrMoreTheTogglesAndTheConfirmedOptIn()
	{
		StartOffline();
		Play.Click(1200, 80);
		Play.Click(600, 215);
		// Six backspaces remove the six letters of Player, and the two-letter name then left with
		// Escape is not saved, as the next assert shows.
		for (int i = 0; i < 6; i++) Play.Key(KeyCode.Backspace);
		Play.Type("Al");
		Play.Key(KeyCode.Escape);
		Assert.Equal("Player", PlayerPrefs.GetString("PlayerName"));

		Play.Click(1200, 80);
		Play.Click(600, 215);
		// The field still holds the rejected Al, so two more letters give the Alex checked below.
		Play.Type("ex");
		Play.Click(540, 295);
		Play.Click(590, 375);
		Play.Click(910, 455);
		Play.Click(910, 455);
		Assert.True(Play.Shows("Keine Email-Benachrichtigung bei Aktionen?"));
		// This answer keeps the opt-in (ReceiveEmail 1 below), while the click at (460, 505) in
		// the next block turns it off (0).
		Play.Click(860, 505);
		Assert.False(Play.Shows("Keine Email-Benachrichtigung bei Aktionen?"));
		Play.Click(100, 780);
		Assert.Equal("Alex", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal(new[] { 0, 1, 1 }, new[] { "GameSounds", "GameVibration", "ReceiveEmail" }.Select(PlayerPrefs.GetInt));
		Assert.Contains("vibrate", Engine.Events);

		Play.Click(1200, 80);
		Play.Click(910, 455);
		Play.Click(460, 505);
		Assert.False(Play.Shows("Keine Email-Benachrichtigung bei Aktionen?"));
		Play.Click(100, 780);
		Assert.Equal(0, PlayerPrefs.GetInt("ReceiveEmail"));
		Assert.True(Play.Shows("Start"));
	}

	[Fact]
	public void InfoShowsTheFirmAndOpensTheTruckLink()
	{
		StartOffline();
		Play.Click(160, 120);
		Assert.True(Play.Shows("Sieb- und Brecheranlagen") && Play.Shows("Designed von Anna Beispiel\nProgrammiert von Paul Muster"));
		Play.Click(90, 100);
		Assert.Contains("URL opened: http://www.baufahrzeuge.example", Engine.Events);
		Play.Click(100, 780);
		Assert.True(Play.Shows("Start"));
	}

	[Fact]
	public void TapOnALinkedObjectOpensItsLink()
	{
		StartOffline();
		Play.Click(700, 700);
		Assert.DoesNotContain(Engine.Events, e => e.StartsWith("URL"));
		Play.Click(1000, 500);
		Assert.Contains("URL opened: http://www.vertrieb.example", Engine.Events);
	}
}
