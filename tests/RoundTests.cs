/*
 * End-to-end tests that drive a whole round through Support and Engine and then read the results
 * back from GameState, PlayerPrefs, live objects and logged output. Jobs and Wave build small
 * mission and wave XML tables that most tests pass to Support.Round in place of the shipped files.
 * Text reads labels, and Tap turns a car's position into a drag command for Support.Play. Many
 * rounds are built with start false and begin only after "tap 0 -1.5" dismisses the mission panel.
 * The download test runs a local HttpListener on a background thread and points JOBS_URL and
 * LEVELS_URL at it, then clears them again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RoundTests
{
	/// <summary>
	/// Builds a one-mission table: id 0, bus 0, title and text keys and location loc_1. The
	/// caller's attributes, such as type and count, are inserted just before the tag closes.
	/// </summary>
	static string Jobs(string attributes)
	{
		return "<jobs><job id=\"0\" bus=\"0\" title=\"job_0_title\" text=\"job_0_text\" location=\"loc_1\" " + attributes + "/></jobs>";
	}

	/// <summary>
	/// Invariant culture keeps the decimals as dots, so 2.5f is written "2.5" on any device. For
	/// example, Wave(40, 1, 2.5f, "2,3", 1.05f) gives min_s 1, max_s 1.05 and dmin = dmax = 2.5.
	/// max_s never falls below min_s, and ms is always 1 unless the caller replaces it.
	/// </summary>
	static string Wave(int count, float speed, float dist, string cars, float max_speed = 0)
	{
		return string.Format(System.Globalization.CultureInfo.InvariantCulture,
			"<waves><wave id=\"0\" count=\"{0}\" ms=\"1\" min_s=\"{1}\" max_s=\"{2}\" dmin=\"{3}\" dmax=\"{3}\" cars=\"{4}\"/></waves>",
			count, speed, Math.Max(speed, max_speed), dist, cars);
	}

	static string Text(string name) { return Support.Find<TextMesh>(name).text; }

	/// <summary>
	/// Drags straight up or down from a point dx to the right of the car's current position to
	/// height to_y. For example, a car at (-5, -2) with dx 0.1 and to_y -1 gives "drag -4.9 -2 -4.9
	/// -1".
	/// </summary>
	static string Tap(Vehicle car, float dx, float to_y)
	{
		Vector3 p = car.transform.position;
		return FormattableString.Invariant($"drag {p.x + dx} {p.y} {p.x + dx} {to_y}");
	}

	[Fact]
	public void TheShippedMissionsAndWavesLoadThroughGameControl()
	{
		game_control gc = Support.Round(0, start: false);
		Assert.Equal(0, Engine.errors);
		Assert.Equal(10, GameState.countWaves);
		// The seven shipped missions must cover each type exactly once and use ids 0 to 6; later
		// tests index missions by those ids.
		string[] types = { "collect", "count_cash", "count_flash", "count_human", "count_score", "count_time", "count_waves" };
		Assert.Equal(types, gc.jobs.Values.Select(j => j.type).OrderBy(t => t));
		Assert.Equal(Enumerable.Range(0, 7), gc.jobs.Keys.OrderBy(k => k));
		foreach (game_control.sjobs job in gc.jobs.Values)
		{
			// Title and text are localization keys, so a lookup has to return something other than
			// the key itself.
			Assert.NotEqual(job.title, Localization.get(job.title));
			Assert.NotEqual(job.text, Localization.get(job.text));
			Assert.Equal("loc_1", job.location);
			// A count_waves mission needs room for its whole run of waves. With 10 waves and count
			// 2, its start wave can be at most 8.
			Assert.InRange(job.wave, 0, GameState.countWaves - (job.type == "count_waves" ? job.count : 1));
			Assert.Equal(job.type == "count_human", job.bus);
		}
	}

	[Fact]
	public void TheWavesOfTheLevelsXmlBecomeWaveSpawnersWithItsValues()
	{
		string waves = "<waves><wave id=\"0\" count=\"3\" ms=\"1.5\" min_s=\"1\" max_s=\"2\" dmin=\"3\" dmax=\"4\" cars=\"2,4\"/>" +
			"<wave id=\"1\" count=\"5\" ms=\"1\" min_s=\"1\" max_s=\"1\" dmin=\"2\" dmax=\"2\" cars=\"7\"/></waves>";
		// A device whose locale writes decimals with a comma reads the XML's dot decimals all the same.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes 1.5 as 1,5, so a culture-dependent parse of "1.5" would go wrong. The
		// finally block restores the culture even if Round throws, so later tests don't run under
		// de-DE.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		game_control gc;
		try { gc = Support.Round(0, Jobs("type=\"count_waves\" count=\"2\" mult=\"1.5\""), waves, start: false); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal(1.5f, GameState.job_mult_speed);
		WaveSpawner[] spawners = gc.gameObject.components.OfType<WaveSpawner>().ToArray();
		Assert.Equal(2, spawners.Length);
		Assert.Equal(2, GameState.countWaves);
		WaveSpawner w = spawners[0];
		// Assert.Equal compares boxed values with Equals, so the types count as well as the
		// numbers. id and count must be ints and the rest floats, since an int 3 never equals a
		// float 3f.
		Assert.Equal(new object[] { 0, 3, 1.5f, 1f, 2f, 3f, 4f }, new object[] { w.id, w.count, w.mult_speed, w.min_speed, w.max_speed, w.dmin, w.dmax });
		Assert.Equal(new[] { 2, 4 }, w.cars);
		Assert.Equal(1, spawners[1].id);
		// A wave whose cars list holds the single value 7 is expected to spawn every car id from 1
		// to 10.
		Assert.Equal(Enumerable.Range(1, 10), spawners[1].cars);
	}

	[Fact]
	public void TheLastMissionOfTheTableSetsItsFieldsAndStarts()
	{
		string jobs = "<jobs><job id=\"0\" type=\"count_waves\" count=\"2\" bus=\"0\" title=\"a\" text=\"b\" location=\"loc_1\"/>" +
			"<job id=\"1\" type=\"count_score\" count=\"500\" bus=\"0\" title=\"c\" text=\"d\" location=\"loc_1\"/></jobs>";
		// Job index 1 picks the second row of the table, so its type and count, not the first
		// row's, must reach game_control.
		game_control gc = Support.Round(1, jobs: jobs);
		Assert.Equal(0, Engine.errors);
		Assert.True(gc.jload);
		Assert.Equal("count_score", gc.j_type);
		Assert.Equal(500, gc.j_count);
		Assert.Equal("levels", gc.openLevel.scene);
		Assert.True(Support.RunUntil(() => Support.Cars().Length > 0, 5));
	}

	[Fact]
	public void TheRoundStartsWithIconFadeAndATranslatedMissionPanelThatHoldsItUntilTapped()
	{
		game_control gc = Support.Round(0, start: false);
		Assert.Equal("waves", gc.job_icon.sprite.name);
		Assert.Contains(Engine.Live(), go => go.name == "fade_strip(Clone)");
		Assert.Equal("First day", Text("mission title"));
		Assert.Equal("Let 2 waves of cars\npass through.", Text("mission text"));
		Localization.default_language = SystemLanguage.Russian;
		// One frame is enough for the panel to re-read its texts in the newly chosen language.
		Engine.RunFrames(1);
		Assert.Equal("Первый день", Text("mission title"));
		Assert.Equal("Пропустите 2 волны\nмашин.", Text("mission text"));
		Assert.Contains("[ads] banner shown", Support.Output);
		Support.Play("wait 4");
		Assert.DoesNotContain(Engine.Live(), go => go.name.StartsWith("fade"));
		Assert.True(GameState.gamepause);
		Assert.Empty(Support.Cars());
		// Tapping the panel lifts the pause, removes level_info and hides the banner.
		Support.Play("tap 0 -1.5");
		Assert.False(GameState.gamepause);
		Assert.Null(GameObject.Find("level_info"));
		Assert.Contains("[ads] banner hidden", Support.Output);
	}

	[Fact]
	public void MissionsAndWavesDownloadedFromTheirAddressesAreRead()
	{
		// Binding port 0 lets the system choose a free port. The listener is stopped straight away
		// so HttpListener can take that port.
		TcpListenerPort(out int port);
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		new Thread(() =>
		{
			while (server.IsListening)
			{
				HttpListenerContext c;
				// Stopping the server makes GetContext throw HttpListenerException, which ends
				// this thread.
				try { c = server.GetContext(); } catch (HttpListenerException) { return; }
				// Any path containing "jobs" gets a mission table with count 77; every other path
				// gets a single wave. The test then checks for those two values.
				string file = c.Request.Url.AbsolutePath.Contains("jobs") ? Jobs("type=\"count_score\" count=\"77\"") : Wave(1, 1, 1, "3");
				byte[] body = System.Text.Encoding.UTF8.GetBytes(file);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}
		}) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("JOBS_URL", "http://127.0.0.1:" + port + "/jobs");
		Environment.SetEnvironmentVariable("LEVELS_URL", "http://127.0.0.1:" + port + "/levels");
		try
		{
			game_control gc = Support.Round(0, start: false);
			// Waits up to about 5 s (500 passes of 10 ms) for both downloads, running one frame
			// per pass so the game can take in the responses.
			for (int i = 0; i < 500 && !(gc.jload && GameState.countWaves == 1); i++)
			{
				Thread.Sleep(10);
				Engine.RunFrames(1);
			}
			Assert.Equal(0, Engine.errors);
			Assert.Equal(77, gc.j_count);
			Assert.Equal(1, GameState.countWaves);
			Support.Play("tap 0 -1.5");
			Assert.True(Support.RunUntil(() => !GameState.gamepause, 5));
		}
		finally
		{
			// Clearing the variables and stopping the server keeps later tests on the shipped
			// files.
			Environment.SetEnvironmentVariable("JOBS_URL", null);
			Environment.SetEnvironmentVariable("LEVELS_URL", null);
			server.Stop();
		}
	}

	static void TcpListenerPort(out int port)
	{
		System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		l.Start();
		port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
	}

	[Fact]
	public void AWavesMissionShowsTheWaveBannerAndTheNextWaveComesOnceTheCarsAreGone()
	{
		string waves = "<waves><wave id=\"0\" count=\"1\" ms=\"1\" min_s=\"4\" max_s=\"4\" dmin=\"1\" dmax=\"1\" cars=\"1,2\"/>" +
			"<wave id=\"1\" count=\"1\" ms=\"1\" min_s=\"4\" max_s=\"4\" dmin=\"1\" dmax=\"1\" cars=\"1,2\"/></waves>";
		game_control gc = Support.Round(0, Jobs("type=\"count_waves\" count=\"5\" up=\"0\" down=\"0\""), waves);
		Assert.True(Support.RunUntil(() => Text("wave text") == "Wave 1", 3));
		Assert.Equal("on", gc.wave_info.trigger);
		// Each wave has one car, so a count of 1 means wave 1's car came out. The next wave must
		// follow within 0.1 s of the road clearing.
		Assert.True(Support.RunUntil(() => GameState.count == 1, 5));
		Assert.True(Support.RunUntil(() => Support.Cars().Length == 0, 10));
		Assert.True(Support.RunUntil(() => GameState.currentWave == 1, 0.1f));
		Assert.Equal(1, GameState.finish_count_waves);
		Assert.True(Support.RunUntil(() => Text("wave text") == "Wave 2", 0.1f));
	}

	[Fact]
	public void AWavesCarsComeOutWithinItsLimitsAndStopAtItsCount()
	{
		// ms 1.5 and mult 2 scale the speed range 1 to 1.05 into 3 to 3.15, which the loop checks
		// below.
		Support.Round(0, Jobs("type=\"count_waves\" count=\"5\" up=\"1\" down=\"0\" mult=\"2\""), Wave(40, 1, 2.5f, "2,3", 1.05f).Replace("ms=\"1\"", "ms=\"1.5\""));
		HashSet<Vehicle> seen = new HashSet<Vehicle>();
		Assert.True(Support.RunUntil(() =>
		{
			seen.UnionWith(Support.Cars());
			return GameState.count == 40 && Support.Cars().Length == 0;
		}, 60));
		// The extra wait proves no 41st car comes out once the count is reached.
		Support.Play("wait 3");
		Assert.Equal(40, seen.Count);
		Assert.Equal(40, GameState.count);
		Assert.Equal(40, GameState.count_car);
		foreach (Vehicle v in seen)
		{
			Assert.Contains(v.id, new[] { 2, 3 });
			Assert.InRange(Math.Abs(v.speed), 3 - 1e-4, 3.15 + 1e-4);
			// A car whose first lane is above 0 must drive with negative speed.
			Assert.Equal(v.lines[0] > 0, v.speed < 0);
			Assert.InRange(v.num, Math.Max(0, v.i_line - 1), v.i_line);
		}
	}

	[Fact]
	public void AnExcludedCarNeverComesOut()
	{
		// no_car 1 is expected to remove id 1 from the wave's "1,2", leaving only id 2.
		Support.Round(0, Jobs("type=\"count_waves\" count=\"5\" no_car=\"1\""), Wave(6, 3, 2, "1,2"));
		HashSet<int> ids = new HashSet<int>();
		Assert.True(Support.RunUntil(() =>
		{
			ids.UnionWith(Support.Cars().Select(v => v.id));
			return GameState.count == 6;
		}, 30));
		Assert.Equal(new[] { 2 }, ids);
	}

	[Fact]
	public void ABusMissionSendsPedestriansAndAnotherHasNoneAndNoBusZone()
	{
		// Mission 6 of the shipped table is its count_human mission, the only one with the bus
		// flag, according to the first test.
		Support.Round(6);
		Support.Play("wait 4");
		Assert.Contains(Engine.Live(), go => go.GetComponent<human>() != null);
		Assert.NotNull(Support.Find<BoxCollider2D>("bus_zone"));

		Support.Round(0);
		Support.Play("wait 4");
		Assert.DoesNotContain(Engine.Live(), go => go.GetComponent<human>() != null);
		Assert.Null(Support.Find<BoxCollider2D>("bus_zone"));
	}

	[Fact]
	public void TheBusBoardsWaitingPedestriansAndDeliversThemToCompleteTheMission()
	{
		// The Replace removes the bus="0" that Jobs writes, so bus="1" is the only bus attribute;
		// XML rejects a repeated attribute.
		game_control gc = Support.Round(0, Jobs("type=\"count_human\" count=\"1\" bus=\"1\" up=\"0\" down=\"0\"").Replace("bus=\"0\" ", ""),
			Wave(1, 0.5f, 1, "5,5"), start: false);
		Support.Find<spawner>("spawner right").lines = new[] { 3f };
		Support.Play("tap 0 -1.5");
		Assert.True(Support.RunUntil(() => GameState.humans >= 1, 60));
		// Score and bonus are read before the frame that completes the mission. The payout adds a
		// tenth of the score, truncated: score 50 and bonus 10 give 50 + 10 + 5 = 65.
		int score = GameState.score, bonus = GameState.bonus;
		Assert.True(bonus >= 10);
		Engine.RunFrames(1);
		Assert.Equal("on", gc.complt.trigger);
		Assert.Equal(1, PlayerPrefs.GetInt("job_0"));
		Assert.Equal(score + bonus + (int)(score * 0.1f), GameState.money);
		Assert.Contains("[games services] score " + GameState.money + " submitted", Support.Output);
	}

	[Fact]
	public void EachMissionTypeShowsItsProgressAndCompletes()
	{
		foreach (int job in Enumerable.Range(0, 7))
		{
			game_control gc = Support.Round(job);
			// Spawners are switched off so no car changes the counters that set drives by hand.
			foreach (spawner s in gc.spawners)
				s.enabled = false;
			Action<int> set = null;
			float elapsed = 0;
			switch (gc.j_type)
			{
				case "count_waves": set = n => GameState.finish_count_waves = n; break;
				case "count_human": set = n => GameState.humans = n; break;
				case "count_score": set = n => GameState.score = n; break;
				case "count_cash": set = n => GameState.car_cash = n; break;
				case "collect": set = n => GameState.collect = n; break;
				case "count_flash": set = n => GameState.count_flash = n; break;
				// Time missions advance the clock instead of setting a counter, subtracting what
				// earlier calls already ran. With j_count 40, the first call runs 20.5 s and the
				// second runs 40 - 20.5 + 0.5 = 20 s.
				case "count_time": set = n => { Engine.RunSeconds(n - elapsed + 0.5f); elapsed = n + 0.5f; }; break;
			}
			Assert.NotNull(set);
			if (gc.j_type == "count_time")
				Assert.Matches("^00:(39|40)$", gc.job_info.text);
			set(gc.j_count / 2);
			Engine.RunFrames(1);
			// Integer division halves the count, so for j_count 5 the expected scale is 2/5 = 0.4.
			// The check is to one decimal place.
			Assert.Equal((float)(gc.j_count / 2) / gc.j_count, gc.progress.transform.localScale.x, 1);
			Assert.Null(gc.complt.trigger);
			if (gc.j_type == "count_time")
				Assert.Matches("^00:(19|20|21)$", gc.job_info.text);
			set(gc.j_count);
			Engine.RunFrames(2);
			Assert.Equal("on", gc.complt.trigger);
			Assert.Equal(1, PlayerPrefs.GetInt("job_" + job));
		}
	}

	[Fact]
	public void ACarDraggedToItsTargetLaneScoresOneLeftInAnotherLosesAndAHeldCarBrakes()
	{
		Support.Round(0, Jobs("type=\"count_waves\" count=\"5\" up=\"0\" down=\"0\""), Wave(2, 2, 5, "2,2"), start: false);
		// With the right spawner off, every car comes from the left. Waiting until x > -6 gives a
		// car to drag.
		Support.Find<spawner>("spawner right").enabled = false;
		Support.Play("tap 0 -1.5");
		Assert.True(Support.RunUntil(() => Support.Cars().Length == 1 && Support.Cars()[0].transform.position.x > -6, 10));
		// Each drag ends on the centre of a lane of the lower road, as README gives them.
		Vehicle first = Support.Cars()[0];
		// next is always a lane other than target: lane 1 when target is 0, otherwise the lane
		// below.
		int target = first.i_line, next = target == 0 ? 1 : target - 1;
		Support.Play(Tap(first, 0.1f, first.lines[next]));
		Assert.Equal(next, first.i_line);
		Support.Play(Tap(first, 0.1f, first.lines[target]));
		Assert.Equal(target, first.i_line);
		Assert.True(Support.RunUntil(() => Support.Cars().Length == 2 && Support.Cars()[1].transform.position.x > -6, 10));
		Vehicle second = Support.Cars()[1];
		int wrong = second.i_line == 0 ? 1 : second.i_line - 1;
		Support.Play(Tap(second, 0.1f, second.lines[wrong]));
		Assert.Equal(wrong, second.i_line);
		Assert.NotNull(GameObject.Find("guide_line(Clone)"));

		Assert.True(Support.RunUntil(() => second.transform.position.y == second.lines[wrong], 2));
		float x = second.transform.position.x;
		// Holding 0.3 ahead of the car for 1 s should brake it, so it moves only 0.3 to 1.2 in
		// that second.
		Support.Play(FormattableString.Invariant($"hold {x + 0.3f} {second.transform.position.y} 1"));
		Assert.InRange(second.transform.position.x - x, 0.3f, 1.2f);
		Assert.True(second.car_break);

		Assert.True(Support.RunUntil(() => GameState.true_car + GameState.fail_car == 2, 30));
		Assert.Equal(1, GameState.true_car);
		Assert.Equal(1, GameState.fail_car);
		// One car in its lane and one in the wrong lane are expected to leave the score at 0.
		Assert.Equal(0, GameState.score);
		Assert.Equal(1, GameState.count_sportcar);
	}

	[Fact]
	public void CarsThatMeetEndTheGameWhichPaysAndEveryThirdGameOverShowsAnInterstitial()
	{
		for (int game = 1; game <= 3; game++)
		{
			// Only the first game builds the round; later games reuse the game_control that is
			// still live after the restart tap.
			game_control gc = game == 1
				? Support.Round(0, Jobs("type=\"count_waves\" count=\"5\" up=\"0\" down=\"0\""), Wave(2, 2, 1, "1,1"), start: false)
				: Object.FindObjectOfType<game_control>();
			gc.file_jobs = new TextAsset(Jobs("type=\"count_waves\" count=\"5\" up=\"0\" down=\"0\""));
			gc.file_xml = new TextAsset(Wave(2, 2, 1, "1,1"));
			// A lane above the road, clear of both road ends: the cars from the two ends meet head-on.
			foreach (spawner s in gc.spawners)
				s.lines = new[] { 3.8f };
			Support.Play("wait 0.1", "tap 0 -1.5");
			GameState.score = 100;
			Assert.True(Support.RunUntil(() => GameState.gameover, 10));
			Assert.Equal("on", gc.gameover.trigger);
			Assert.Contains(Engine.Live(), go => go.name == "explosion(Clone)");
			// Each game over pays the score of 100 plus a tenth of it, so money builds up as 110,
			// 220, 330.
			Assert.Equal(110 * game, GameState.money);
			Assert.Equal(110 * game, PlayerPrefs.GetInt("money"));
			Assert.Equal(game == 3, Support.Output.Contains("[ads] interstitial shown"));
			if (game < 3)
			{
				// The restart tap and 1.6 s wait must clear the game-over state before the next
				// game.
				Support.Play("tap -2.5 -3.9", "wait 1.6");
				Assert.False(GameState.gameover);
			}
		}
	}

	[Fact]
	public void TheInGameMenuPausesResumesAndGoesToTheMainMenu()
	{
		Support.Round(0);
		Assert.True(Support.RunUntil(() => Support.Cars().Length > 0, 5));
		Vehicle car = Support.Cars()[0];
		// This tap pauses the round, so the car must not move during the next second; tapping
		// again resumes it.
		Support.Play("tap 7.4 4.3");
		float x = car.transform.position.x;
		Support.Play("wait 1");
		Assert.Equal(x, car.transform.position.x);
		Support.Play("tap 7.4 4.3", "wait 0.5");
		Assert.NotEqual(x, car.transform.position.x);
		Assert.True(Support.RunUntil(() => GameState.currentWave == 1, 60));
		// The tap at 5, 4.3 restarts the round: the cars are gone and the mission panel is back
		// until tapped.
		Support.Play("tap 5 4.3", "wait 4");
		Assert.Equal(0, Engine.errors);
		Assert.Empty(Support.Cars());
		Assert.NotNull(GameObject.Find("level_info"));
		Support.Play("tap 0 -1.5");
		Assert.True(Support.RunUntil(() => Support.Cars().Length > 0, 3));
		Support.Play("tap 6.2 4.3", "wait 2");
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void ACompletedMissionsNextButtonStartsTheNextMission()
	{
		game_control gc = Support.Round(0);
		// Two finished waves complete mission 0, and after two frames openLevel points at mission
		// 1.
		GameState.finish_count_waves = 2;
		Engine.RunFrames(2);
		Assert.Equal(1, gc.openLevel.job);
		Support.Play("tap 0 -3.9", "wait 0.5");
		Assert.Equal("loc_1", Application.loadedLevelName);
		Assert.Equal(1, GameState.id_job);
		Assert.Equal("count_score", Object.FindObjectOfType<game_control>().j_type);
	}

	[Fact]
	public void ALockedMissionCardStaysAndTheFirstStartsItsMission()
	{
		Support.Open("levels");
		// The card at -2.7 is locked, so the levels scene stays; the card at -5.7 starts mission 0
		// in loc_1.
		Support.Play("wait 0.1", "tap -2.7 0", "wait 0.5");
		Assert.Equal("levels", Application.loadedLevelName);
		Support.Play("tap -5.7 0", "wait 0.5");
		Assert.Equal("loc_1", Application.loadedLevelName);
		Assert.Equal(0, GameState.id_job);
	}
}
