/*
 * Plays rounds of the Game level and the scenes after it, with all timing counted in engine frames
 * through Play.Seconds and Play.Click. StartRound taps the tutorial away and waits out the
 * countdown. It returns the score component found on the object tagged ScoreManager. Tests then
 * throw by swiping or call the scoring methods directly. They check points, clones found by name,
 * and the level loads in the event log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>The Game level with the tutorial tapped away and its countdown run out: the round is on.</summary>
	static GUIPunkte StartRound()
	{
		Play.Start("Game");
		Play.Click(600, 400);
		// The countdown ends between 2.5 s and 3.1 s after the tap, as the next test shows, so 3.1
		// s is just past it.
		Play.Seconds(3.1f);
		return GameObject.FindGameObjectWithTag("ScoreManager").GetComponent<GUIPunkte>();
	}

	[Fact]
	public void TutorialCountdownStartsPlay()
	{
		Play.Start("Game");
		Play.Click(600, 400);
		var input = Play.Find("Input").GetComponent<InputControl>();
		Assert.False(Play.Find("Text").renderer.enabled);
		Assert.False(Play.Find("Hinweis").renderer.enabled);
		Play.Seconds(2.5f);
		Assert.Null(GameObject.FindGameObjectWithTag("ScoreManager"));
		Assert.False(input.enabled);
		Play.Seconds(0.6f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("ScoreManager"));
		Assert.True(input.enabled);
	}

	[Fact]
	public void RoundTimerCountsDownFrom45AndEndsTheRound()
	{
		StartRound();
		Play.Seconds(0.5f);
		Assert.True(Play.Shows("Zeit: 44") && Play.Shows("Punkte: 0"));
		// After 0.5 s the clock reads 44, so the round started at 45. At 44.9 s Loading2 is not
		// loaded yet, and by 45.1 s it is.
		Play.Seconds(44.4f);
		Assert.False(Play.Loaded("Loading2"));
		Play.Seconds(0.2f);
		Assert.True(Play.Loaded("Loading2"));
		Assert.DoesNotContain(Engine.Drawn, d => d.text.StartsWith("Zeit") || d.text.StartsWith("Punkte"));
		Play.Seconds(1.2f);
		Assert.True(Play.Loaded("Abspann"));
	}

	[Fact]
	public void EscapeDuringPlayReturnsToTheMenuWithoutThePromotion()
	{
		StartRound();
		Play.Key(KeyCode.Escape);
		// AktionShown is already written in the Escape frame itself, while the switch to the menu
		// only shows after one more frame.
		Assert.Equal(1, PlayerPrefs.GetInt("AktionShown"));
		Engine.Frame();
		Assert.Equal("MainMenue", Engine.levelName);
	}

	[Fact]
	public void AbspannWaitsTwoAndAHalfSecondsForTheDeponie()
	{
		Play.Start("Abspann");
		Play.Seconds(2.4f);
		Assert.False(Play.Loaded("Deponie"));
		Play.Seconds(0.2f);
		Assert.True(Play.Loaded("Deponie"));
		var lkw = Play.Find("LKW").GetComponent<AnimBrecher>();
		Assert.Same(lkw.idleAnimation[0], ((SpriteRenderer)lkw.renderer).sprite);
	}

	[Fact]
	public void ThrowIntoTheCrusherScoresAndSpawnsGravel()
	{
		var punkte = StartRound();
		// This swipe goes 400 px right and 300 px up in 0.05 s, and its single hit is worth 100
		// points.
		Play.Swipe(200, 600, 600, 300, 0.05f);
		Play.Seconds(0.3f);
		Assert.Equal(100, punkte.getPunkte());
		Assert.True(Play.Shows("Punkte: 100"));
		Assert.NotNull(Play.Find("Schotter(Clone)"));
		Assert.NotNull(Play.Find("Dollar(Clone)"));
		Play.Seconds(3);
		Assert.Null(Play.Find("Dollar(Clone)"));
		Assert.Equal(0, punkte.getNegativPunkte());
	}

	[Fact]
	public void WeakThrowThatLeavesTheViewCountsOneMiss()
	{
		var punkte = StartRound();
		// The swipe moves only 10 px in 0.3 s. The throw is counted as one miss worth 50, and one
		// more second shows it is not counted again.
		Play.Swipe(200, 600, 210, 600, 0.3f);
		Play.Seconds(3);
		Assert.Equal(50, punkte.getNegativPunkte());
		Assert.Equal(0, punkte.getPunkte());
		Play.Seconds(1);
		Assert.Equal(50, punkte.getNegativPunkte());
	}

	[Fact]
	public void GravelAtTheBeltEndFeedsBothBeltsUpToTheSandHeaps()
	{
		StartRound();
		var brecher = Play.Find("Brecher").GetComponent<CollideBrecher>();
		// Gravel is placed at InstSchotter's position directly, and within a second it has turned
		// into a left piece and a right piece.
		Object.Instantiate(brecher.Schotter, brecher.InstSchotter.transform.position, Quaternion.identity);
		Play.Seconds(1);
		Assert.Null(Play.Find("Schotter(Clone)"));
		Assert.NotNull(Play.Find("SchotterL(Clone)"));
		Assert.NotNull(Play.Find("SchotterR(Clone)"));
		Play.Seconds(1.5f);
		Assert.Null(Play.Find("SchotterL(Clone)"));
		Assert.Null(Play.Find("SchotterR(Clone)"));
	}

	[Theory]
	[InlineData(3, 1, "+250", 250)]
	[InlineData(1, 5, "-150", 100)]
	public void DeponieShowsTheRoundAndKeepsOnlyABetterPositiveTotal(int hits, int misses, string total, int highscore)
	{
		using var server = new Server();
		var punkte = StartRound();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// A first start resets Highscore to 0, so marking it done keeps the 100 set here when the
		// menu loads at the end.
		PlayerPrefs.SetInt("FirstStart", 1);
		PlayerPrefs.SetString("PlayerName", "Tester");
		PlayerPrefs.SetInt("Highscore", 100);
		for (int i = 0; i < hits; i++) punkte.setPunkte();
		for (int i = 0; i < misses; i++) punkte.setNegativPunkte();
		Application.LoadLevel("Deponie");
		Play.Seconds(0.1f);
		Assert.True(Play.Shows("-" + misses * 50) && Play.Shows("+" + hits * 100) && Play.Shows(total));
		Play.Click(900, 690);
		Assert.Equal(highscore, PlayerPrefs.GetInt("Highscore"));
		Assert.Equal("MainMenue", Engine.levelName);
		Assert.Null(GameObject.FindGameObjectWithTag("ScoreManager"));

		var db = new Database();
		// The menu uploads the score asynchronously, so the server's list is fetched again each
		// frame until the player's entry appears.
		Play.Until(() => { Play.Run(db.execute(db.GetScores())); return db.GetNameList().Contains("Tester"); });
		Assert.Equal(highscore.ToString(), db.GetScoreList().Single());
	}

	[Fact]
	public void LayoutKeepsItsPlaceAtAnotherScreenSize()
	{
		Play.Start("Game");
		Screen.width = 1920;
		Screen.height = 1080;
		Engine.Frame();
		// The ratio of the new aspect 1920/1080 to 1280/800 is about 1.111, so 3.5 becomes about
		// 3.889.
		float factor = 800f / 1280 * 1920 / 1080;
		Assert.Equal(3.5f * factor, Play.Find("SandHaufen").transform.localPosition.x, 4);
		Assert.Equal(factor, Play.Find("Band").transform.localScale.x, 4);
	}
}
