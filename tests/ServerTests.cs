/*
 * Checks the game's traffic with the local score server. A Database instance, new for each test
 * because xUnit builds a class object per test, sends its own requests. Play.Run drives each
 * request to its end, and Play.Until polls because the game's own uploads finish asynchronously.
 * Setting SystemInfo.deviceUniqueIdentifier switches the device id, which lets one process act as
 * several users.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class ServerTests
{
	readonly Database db = new Database();

	[Fact]
	public void FirstStartOnlineNamesThePlayerAfterTheUserCount()
	{
		using var server = new Server();
		Play.Start("MainMenue", online: true);
		string me = SystemInfo.deviceUniqueIdentifier;
		foreach (var other in new[] { "a", "b" })
		{
			SystemInfo.deviceUniqueIdentifier = other;
			Play.Run(db.execute(db.CreateUser()));
		}
		SystemInfo.deviceUniqueIdentifier = me;
		Play.Run(db.execute(db.SetScore(me, "Player", 10)));

		Play.Until(() => PlayerPrefs.GetString("PlayerName").Length > "Player".Length);
		string name = PlayerPrefs.GetString("PlayerName");
		// The suffix follows the server's user count at the moment the game asks. That count
		// depends on timing against the users created above, hence a range.
		Assert.InRange(int.Parse(name.Substring("Player".Length)), 2, 3);
		Play.Until(() => { Play.Run(db.execute(db.GetScores())); return db.GetNameList().Contains(name); });
	}

	[Fact]
	public void LaterStartResendsAChangedName()
	{
		using var server = new Server();
		Play.Start("MainMenue", online: true);
		// These are set after loading but before the first frame, so the menu starts with a stored
		// name that differs from the one the server holds.
		PlayerPrefs.SetInt("FirstStart", 1);
		PlayerPrefs.SetString("PlayerName", "Anna");
		Play.Run(db.execute(db.SetScore(SystemInfo.deviceUniqueIdentifier, "Player7", 10)));
		Play.Until(() => { Play.Run(db.execute(db.GetScores())); return db.GetNameList().Contains("Anna"); });
	}

	[Fact]
	public void NameChangedInSettingsOnlineRenamesTheHighscoreEntry()
	{
		using var server = new Server();
		Play.Start("MainMenue", online: true);
		PlayerPrefs.SetInt("FirstStart", 1);
		PlayerPrefs.SetInt("AktionShown", 1);
		PlayerPrefs.SetString("PlayerName", "Player7");
		Play.Run(db.execute(db.SetScore(SystemInfo.deviceUniqueIdentifier, "Player7", 10)));
		Play.Seconds(0.1f);
		Play.Click(1200, 80);
		Play.Click(600, 215);
		// Appended to Player7, this gives the Player7ab the server must end up with.
		Play.Type("ab");
		Play.Click(100, 780);
		Play.Until(() => { Play.Run(db.execute(db.GetScores())); return db.GetNameList().Contains("Player7ab"); });
	}

	[Fact]
	public void HighscoreListsComeHighestFirstForTheMonthOrOverall()
	{
		using var server = new Server();
		Play.Run(db.execute(db.SetScore("a", "Anna", 300)));
		Play.Run(db.execute(db.SetScore("b", "Bob", 500)));
		// This is a lower score for the same id, and the month list below still shows 300, so the
		// higher score is kept.
		Play.Run(db.execute(db.SetScore("a", "Anna", 200)));
		var form = new WWWForm();
		form.AddField("id", "c");
		form.AddField("name", "Carl");
		form.AddField("score", 900);
		// The date is one month back, in month/year form, so this entry appears in the overall
		// list but not in the month list.
		form.AddField("datum", DateTime.Now.AddMonths(-1).ToString("M/yyyy"));
		form.AddField("flag", 2);
		Play.Run(db.execute(new WWW("http://crusher-company.example/RecyclingCrusher/BrecherHighscore.php", form)));

		Play.Start("MainMenue", online: true);
		PlayerPrefs.SetInt("FirstStart", 1);
		PlayerPrefs.SetInt("AktionShown", 1);
		Play.Seconds(0.1f);
		Play.Click(590, 170);
		Play.Until(() => Play.Shows("Bob"));
		Assert.Equal(new[] { "Bob", "500", "Anna", "300", "Month" }, Engine.Drawn.Select(d => d.text).SkipWhile(t => t != "Bob").Take(5));
		Play.Click(400, 140);
		Assert.True(Play.Shows("Bob"));
		Play.Click(850, 140);
		Play.Until(() => Play.Shows("Carl"));
		Assert.Equal(new[] { "Carl", "900", "Bob", "500", "Anna", "300", "Month" }, Engine.Drawn.Select(d => d.text).SkipWhile(t => t != "Carl").Take(7));
		// Going offline makes the next frame show the no-connection text in place of the list.
		Application.internetReachability = NetworkReachability.NotReachable;
		Engine.Frame();
		Assert.True(Play.Shows("Keine Internetverbindung!"));
		Assert.False(Play.Shows("Carl"));
	}

	[Fact]
	public void PromotionOfThisMonthIsShownAndAValidEmailSubscribed()
	{
		using var server = new Server();
		Play.Start("MainMenue", online: true);
		Play.Until(() => Play.Shows("Zur Zeit liegt keine Aktion vor!\nWeiter mit 'Überspringen'."));
		// The promotion runs from the first of this month to one month ahead, so it is current.
		string start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("dd.MM.yyyy"), end = DateTime.Now.AddMonths(1).ToString("dd.MM.yyyy");
		Play.Run(db.execute(db.SetAktion("Sommer", start, end, "Zehn Prozent")));
		Application.LoadLevel("MainMenue");
		Play.Until(() => Play.Shows("Sommer"));
		Assert.True(Play.Shows("Start: " + start + "\nEnde: " + end) && Play.Shows("Zehn Prozent"));

		Play.Click(600, 615);
		Assert.False(Play.Shows("Email"));
		Play.Type("abc");
		Play.Click(640, 670);
		Assert.True(Play.Shows("Keine gültige Email Adresse!"));
		Play.Click(600, 615);
		// Three backspaces clear the rejected abc before the valid address is typed.
		for (int i = 0; i < 3; i++) Play.Key(KeyCode.Backspace);
		Play.Type("a@b.de");
		Play.Click(640, 670);
		Play.Until(() => Play.Shows("Start"));
		Assert.Equal("a@b.de", PlayerPrefs.GetString("PlayerEmail"));
		Assert.Equal(1, PlayerPrefs.GetInt("ReceiveEmail"));
	}

	[Fact]
	public void UnreachableServerLogsTheErrorAndParsesNothing()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// The port was free a moment ago and the listener is stopped at once, so nothing listens
		// there and requests through this proxy cannot connect.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		listener.Stop();
		// This clears the event log, so the failed request's log line is the only event left.
		Engine.Reset();
		Play.Run(db.execute(db.GetScores()));
		Assert.StartsWith("Debug.Log: ERROR: ", Engine.Events.Single());
		Assert.Empty(db.GetNameList());
	}
}
