using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// The engine stand-in and the game's state are static: the cases run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program afresh for each case, as a new start of the game would.</summary>
static class Support
{
	public static string Prefs;
	static StringWriter output;

	static Support()
	{
		Environment.SetEnvironmentVariable("CONNECTION_CHECK_URL", ConnectionCheck.Start());
	}

	/// <summary>What the game and the stand-ins printed since the start.</summary>
	public static string Output { get { return output.ToString(); } }

	/// <summary>A fresh start of the program (with the saved settings of prefs, or none), on "logo".</summary>
	public static void Start(string prefs = null)
	{
		Engine.Reset();
		output = new StringWriter();
		Console.SetOut(output);
		Prefs = prefs ?? Path.GetTempFileName();
		PlayerPrefs.UseFile(Prefs);
		GameState.money = PlayerPrefs.GetInt("money");
		GameState.sound = GameState.music = true;
		GameState.conected_gsm = false;
		GameState.id_job = -1;
		GameState.adv = 0;
		Localization.default_language = SystemLanguage.English;
		Program.Start();
		// The overlay's state is read once per start of the program.
		Overlay("P", GameObject.Find("ValraTia"));
		Overlay("show", true);
		Overlay("first", true);
		Overlay("param", 0);
		Overlay("scene_return", "");
	}

	static void Overlay(string field, object value)
	{
		typeof(ValraTiaOverlay).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>Starts, closes the overlay, and loads the scene.</summary>
	public static void Open(string scene, string prefs = null)
	{
		Start(prefs);
		Play("wait 0.5", "tap 0 0", "wait 0.2");
		if (scene != "main_menu")
			Load(scene);
	}

	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.RunFrames(1);
	}

	/// <summary>Loads loc_1 for a mission, with other jobs or waves XML when given, and starts its round.</summary>
	public static game_control Round(int job, string jobs = null, string waves = null, bool start = true)
	{
		Open("main_menu");
		GameState.reset();
		GameState.id_job = job;
		Load("loc_1");
		game_control gc = Object.FindObjectOfType<game_control>();
		if (jobs != null)
			gc.file_jobs = new TextAsset(jobs);
		if (waves != null)
			gc.file_xml = new TextAsset(waves);
		Engine.RunFrames(2);
		if (start)
		{
			Play("tap 0 -1.5");
			RunUntil(() => !GameState.gamepause, 5);
			Engine.RunFrames(1);
		}
		return gc;
	}

	/// <summary>The player's commands, as the host reads them.</summary>
	public static void Play(params string[] commands)
	{
		Program.Run(new StringReader(string.Join("\n", commands)));
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static Vehicle[] Cars()
	{
		return Engine.Live().Select(go => go.GetComponent<Vehicle>()).Where(v => v != null).ToArray();
	}

	/// <summary>Runs frames until the condition holds, at most the given seconds; says whether it held.</summary>
	public static bool RunUntil(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Engine.step; i++)
		{
			if (condition())
				return true;
			Engine.RunFrames(1);
		}
		return condition();
	}
}
