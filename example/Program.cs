// The start: does the engine's part (Scenes builds each level), runs frames at real pace, reads one command a line
// from standard input and after each prints the level, the texts that the GUI drew in the last frame and what
// happened meanwhile. Ends on Application.Quit or at the end of input.
// Options: --prefs FILE (default playerprefs.txt), --device ID.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.prefsPath = "playerprefs.txt";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") Engine.prefsPath = args[i + 1];
			else if (args[i] == "--device") SystemInfo.deviceUniqueIdentifier = args[i + 1];
		}
		Scenes.Register();
		Application.LoadLevel("MainMenue");

		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			Console.WriteLine("> " + line);
			float Number(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
			switch (w[0])
			{
				case "click":
					Engine.mouse = new Vector2(Number(1), Number(2));
					Engine.press = true;
					Run(0.02f);
					Engine.release = true;
					break;
				case "swipe":
					Engine.mouse = new Vector2(Number(1), Number(2));
					Engine.press = true;
					Run(Number(5));
					Engine.mouse = new Vector2(Number(3), Number(4));
					Engine.release = true;
					break;
				case "type": Engine.typed = line.Substring(line.IndexOf("type") + 5); break;
				case "key": Engine.key = Enum.Parse<KeyCode>(w[1]); break;
				case "wait": Run(Number(1)); break;
				case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
				case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
				default: Console.WriteLine("unknown command"); continue;
			}
			Run(0.2f);
			Print();
		}
	}

	/// <summary>Runs frames of 0.02 s at real pace.</summary>
	static void Run(float seconds)
	{
		var clock = Stopwatch.StartNew();
		for (int n = 1; n <= Math.Max(1, Math.Round(seconds / Time.deltaTime)) && !Engine.quit; n++)
		{
			Engine.Frame();
			int ahead = (int)(n * Time.deltaTime * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
	}

	static void Print()
	{
		Console.WriteLine("[" + Engine.levelName + "]");
		foreach (var (text, r) in Engine.Drawn)
			if (text != string.Empty)
				Console.WriteLine("  \"" + text.Replace("\n", "\\n") + "\" at " + r.x + ", " + r.y + " (" + r.width + " x " + r.height + ")");
		foreach (var e in Engine.Events) Console.WriteLine("  * " + e);
		Engine.Events.Clear();
		if (Engine.quit) Console.WriteLine("Application.Quit");
	}
}
