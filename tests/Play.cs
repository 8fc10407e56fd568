using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example does: its levels, frames and input.</summary>
static class Play
{
	/// <summary>A fresh first start of the given level; it is built in the first frame.</summary>
	public static void Start(string level, bool online = false)
	{
		Engine.Reset();
		SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
		if (!online) Application.internetReachability = NetworkReachability.NotReachable;
		Scenes.Register();
		Application.LoadLevel(level);
	}

	public static void Seconds(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
	}

	public static void Click(float x, float y) => Swipe(x, y, x, y, 0.02f);

	public static void Swipe(float x1, float y1, float x2, float y2, float seconds)
	{
		Engine.mouse = new Vector2(x1, y1);
		Engine.press = true;
		Seconds(seconds);
		Engine.mouse = new Vector2(x2, y2);
		Engine.release = true;
		Engine.Frame();
	}

	public static void Key(KeyCode key)
	{
		Engine.key = key;
		Engine.Frame();
	}

	public static void Type(string text)
	{
		Engine.typed = text;
		Engine.Frame();
	}

	public static bool Shows(string text) => Engine.Drawn.Any(d => d.text == text);
	public static bool Loaded(string level) => Engine.Events.Contains("level loaded: " + level);
	public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);

	/// <summary>Runs frames at about real pace until the condition holds, as server answers take their time.</summary>
	public static void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	/// <summary>Runs one of Database's requests to its end.</summary>
	public static void Run(IEnumerator request)
	{
		while (request.MoveNext())
			while (request.Current is WWW w && !w.isDone) Thread.Sleep(5);
	}
}

/// <summary>The server stand-in on a free loopback port; the proxy setting sends Database's fixed host names to it.</summary>
sealed class Server : IDisposable
{
	readonly WebApplication app = ScoreServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });

	public Server()
	{
		app.Start();
		HttpClient.DefaultProxy = new WebProxy(app.Urls.First());
	}

	public void Dispose() => app.StopAsync().Wait();
}
