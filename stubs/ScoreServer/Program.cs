// Stand-in for the game's web server: the three PHP scripts that Database.cs posts to, kept in memory.
// Start: dotnet run --project stubs/ScoreServer -- --urls http://127.0.0.1:5080
using System.Globalization;

ScoreServer.Create(args).Run();

public static class ScoreServer
{
	record User(string Name, string Email, string GetEmail);
	record Score(string Id, string Name, int Points, int Month, int Year);
	record Aktion(string Name, string Start, string End, string Beschreibung);

	public static WebApplication Create(string[] args)
	{
		var app = WebApplication.CreateBuilder(args).Build();
		var users = new Dictionary<string, User>();
		var scores = new List<Score>();
		var aktionen = new List<Aktion>();
		var gate = new object();

		// flag 0 legt den Benutzer an, 1 setzt den Namen, -1 zählt die Benutzer, 2 setzt Email und Email-Flag, 3 das Email-Flag
		app.MapPost("/RecyclingCrusher/BrecherRegisterUser.php", (HttpRequest request) => Answer(request, gate, f =>
		{
			string id = f["id"];
			users.TryGetValue(id, out var user);
			switch ((string)f["flag"])
			{
				case "-1": return users.Count.ToString();
				case "0": users.TryAdd(id, new User(f["benutzer"], f["email"], f["getEmail"])); break;
				case "1": users[id] = (user ?? new User(f["benutzer"], string.Empty, f["getEmail"])) with { Name = f["benutzer"] }; break;
				case "2": users[id] = (user ?? new User(f["benutzer"], f["email"], f["getEmail"])) with { Email = f["email"], GetEmail = f["getEmail"] }; break;
				case "3": users[id] = (user ?? new User(f["benutzer"], f["email"], f["getEmail"])) with { GetEmail = f["getEmail"] }; break;
			}
			return "OK";
		}));

		// flag 2 speichert den höheren Score des Monats, -1 benennt die Einträge um, 0 gibt die besten Scores aller, 1 die des Monats
		app.MapPost("/RecyclingCrusher/BrecherHighscore.php", (HttpRequest request) => Answer(request, gate, f =>
		{
			string id = f["id"];
			switch ((string)f["flag"])
			{
				case "2":
					var (month, year) = Month(f["datum"]);
					var old = scores.Find(s => s.Id == id && s.Month == month && s.Year == year);
					int points = int.Parse(f["score"]);
					scores.Remove(old);
					scores.Add(new Score(id, f["name"], Math.Max(points, old?.Points ?? points), month, year));
					return "OK";
				case "-1":
					scores = scores.Select(s => s.Id == id ? s with { Name = f["name"] } : s).ToList();
					return "OK";
				case "0":
					return List(scores.GroupBy(s => s.Id).Select(g => g.MaxBy(s => s.Points)));
				case "1":
					var (m, y) = Month(f["datum"]);
					return List(scores.Where(s => s.Month == m && s.Year == y));
			}
			return string.Empty;
		}));

		// ohne datum wird die Aktion gespeichert, mit datum (MM/YYYY) die Aktion des Monats zurückgegeben
		app.MapPost("/RecyclingCrusher/BrecherAktion.php", (HttpRequest request) => Answer(request, gate, f =>
		{
			if (!f.ContainsKey("datum"))
			{
				aktionen.Add(new Aktion(f["name"], f["startdatum"], f["enddatum"], f["beschreibung"]));
				return "OK";
			}
			var (month, year) = Month(f["datum"]);
			var first = new DateTime(year, month, 1);
			var aktion = aktionen.LastOrDefault(a => Date(a.Start) < first.AddMonths(1) && Date(a.End) >= first);
			return aktion == null ? string.Empty : string.Join("_", aktion.Name, aktion.Start, aktion.End, aktion.Beschreibung);
		}));
		return app;
	}

	static async Task<string> Answer(HttpRequest request, object gate, Func<IFormCollection, string> answer)
	{
		var form = await request.ReadFormAsync();
		lock (gate) return answer(form);
	}

	static (int month, int year) Month(string datum)
	{
		var parts = datum.Split('/');
		return (int.Parse(parts[0]), int.Parse(parts[1]));
	}

	static DateTime Date(string date) => DateTime.ParseExact(date, "dd.MM.yyyy", CultureInfo.InvariantCulture);

	static string List(IEnumerable<Score> list) => string.Join("_", list.OrderByDescending(s => s.Points).Select(s => s.Name + "_" + s.Points));
}
