// Stand-in for the Unity engine (UnityEngine): saved settings, text assets and downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Kept in a file, one "key=value" a line, so that the next start reads what this one saved. Its
	/// path is the setting PLAYERPREFS_FILE, by default playerprefs.txt in the working folder.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		/// <summary>Points the settings at another file (the tests use a fresh one each).</summary>
		public static void UseFile(string path)
		{
			file = path;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
		}

		static Dictionary<string, string> Values()
		{
			if (values == null)
				UseFile(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
			return values;
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string s;
			int v;
			return Values().TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return Values().TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public class TextAsset : Object
	{
		string content = "";

		public TextAsset() { }
		public TextAsset(string text) { content = text; }

		public string text { get { return content; } }
	}

	public static class Resources
	{
		/// <summary>A text asset from the Resources folder beside the program, by name without extension.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(dir, path + ext);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllText(file)) { name = path };
			}
			return null;
		}
	}

	/// <summary>Downloads the address for real; a coroutine that yields it waits until it is done.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> download;

		public WWW(string url) { download = client.GetStringAsync(url); }

		public bool isDone { get { return download.IsCompleted; } }
		public string text { get { return download.IsCompletedSuccessfully ? download.Result : ""; } }
	}
}
