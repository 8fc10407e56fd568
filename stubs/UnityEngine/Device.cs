// Stand-in for the Unity engine: screen, time, application, device, prefs and the web, only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Set by the host before any script is created.</summary>
	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float time { get; internal set; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Switches at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.Load(name);

		/// <summary>Progress rises over about a second of frames to 0.9, then the level switches.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.loading = new AsyncOperation { level = Engine.LevelIndex(name) };
			return Engine.loading;
		}

		public static void Quit() => Engine.quit = true;
		public static void OpenURL(string url) => Engine.Events.Add("URL opened: " + url);
	}

	public static class SystemInfo
	{
		/// <summary>The machine's name unless the host sets it.</summary>
		public static string deviceUniqueIdentifier = Environment.MachineName;
	}

	public static class Handheld
	{
		public static void Vibrate() => Engine.Events.Add("vibrate");
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Events.Add("Debug.Log: " + message);
	}

	/// <summary>Ints and strings, kept in the file at Engine.prefsPath; Save writes it.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> data;

		static Dictionary<string, object> Data => data ??= Engine.prefsPath == null || !File.Exists(Engine.prefsPath)
			? new Dictionary<string, object>()
			: File.ReadAllLines(Engine.prefsPath).Select(l => l.Split('\t', 3))
				.ToDictionary(p => p[0], p => p[1] == "int" ? int.Parse(p[2]) : (object)p[2]);

		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static int GetInt(string key) => Data.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static string GetString(string key) => Data.TryGetValue(key, out var v) && v is string s ? s : string.Empty;
		public static void SetInt(string key, int value) => Data[key] = value;
		public static void SetString(string key, string value) => Data[key] = value;
		public static void DeleteAll() => Data.Clear();

		public static void Save()
		{
			if (Engine.prefsPath != null)
				File.WriteAllLines(Engine.prefsPath, Data.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	/// <summary>Posts the form with HttpClient, which follows the standard proxy setting; done when the answer is in.</summary>
	public sealed class WWW
	{
		readonly Task<(string text, string error)> answer;

		public WWW(string url, WWWForm form) { answer = Post(url, form); }

		public bool isDone => answer.IsCompleted;
		public string text => isDone ? answer.Result.text : string.Empty;
		/// <summary>Null on success.</summary>
		public string error => isDone ? answer.Result.error : null;

		static async Task<(string, string)> Post(string url, WWWForm form)
		{
			try
			{
				using var client = new HttpClient();
				using var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				string text = await response.Content.ReadAsStringAsync();
				return (text, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
			}
			catch (Exception e)
			{
				return (string.Empty, e.Message);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Holds the namespace that GUIDeponie names in a using; nothing of it is called.</summary>
	internal static class Namespace { }
}
