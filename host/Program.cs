// The host: it does the engine's part for the game's scripts. It registers one builder per scene
// with the engine stand-in, builds each scene's objects with the fields that a scene would set
// (blank placeholders where art is missing), loads "logo" and runs frames while it reads the
// player's commands, one per line, from standard input. It holds no game rule.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// One placeholder sprite serves every picture, frame and icon, since there is no art.
	/// </summary>
	static readonly Sprite blank = new Sprite("blank");
	/// <summary>
	/// The one sound used wherever the game asks for a clip; only the menu and game music in Logo
	/// get clips of their own.
	/// </summary>
	static readonly AudioClip clip = new AudioClip("placeholder");
	/// <summary>
	/// Lane heights in world units, from top to bottom; the right spawner and lane objects 0 to 2
	/// use them.
	/// </summary>
	static readonly float[] top_lanes = { 3f, 1.8f, 0.6f };
	/// <summary>
	/// Also from top to bottom, mirrored below the road's middle; they feed the left spawner and
	/// lane objects 3 to 5.
	/// </summary>
	static readonly float[] bottom_lanes = { -0.6f, -1.8f, -3f };
	/// <summary>
	/// Filled by Prefabs and read by Location, so Prefabs must run before any scene builder does.
	/// </summary>
	static GameObject[] cars;
	static GameObject pedestrian;
	static GameObject fade;

	public static void Main()
	{
		// UTF-8 output, so the Russian texts print as they are.
		Console.OutputEncoding = Encoding.UTF8;
		Start();
		Run(Console.In);
	}

	/// <summary>Sets the screen, registers the scenes, builds the prefabs and loads "logo".</summary>
	public static void Start()
	{
		// An address already set in the environment is kept; otherwise the loopback server that
		// answers every request with 200 is started and its address used.
		if (Environment.GetEnvironmentVariable("CONNECTION_CHECK_URL") == null)
			Environment.SetEnvironmentVariable("CONNECTION_CHECK_URL", ConnectionCheck.Start());
		// With orthographicSize 4.8 the view is 9.6 units high, so 480 pixels give 0.02 units a
		// pixel and 800 pixels give 16 units across, x from -8 to 8.
		Screen.width = 800;
		Screen.height = 480;
		Engine.AddScene("logo", Logo);
		Engine.AddScene("main_menu", MainMenu);
		Engine.AddScene("levels", Levels);
		Engine.AddScene("store", Store);
		Engine.AddScene("loc_1", Location);
		// The prefabs must exist before "logo" loads, because the scene builders read the cars,
		// pedestrian and fade fields.
		Prefabs();
		Application.LoadLevel("logo");
		// One frame runs before the first command is read.
		Engine.RunFrames(1);
	}

	public static void Run(TextReader input)
	{
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
		{
			// Spaces and tabs both separate words; a blank line is skipped without an echo.
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			// The echo shows in the transcript which command each following output belongs to.
			Console.WriteLine("> " + line.Trim());
			float[] a = new float[w.Length - 1];
			for (int i = 1; i < w.Length; i++)
				float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out a[i - 1]);
			switch (w[0])
			{
				// tap takes world coordinates: tap 1 0 becomes screen (450, 240), that is 1 / 0.02
				// + 400 across and 240 up.
				case "tap": Press(World(a[0], a[1]), 1); break;
				// gui takes pixels counted from the top-left corner and flips them to the screen's
				// bottom-up y: gui 10 20 presses (10, 460).
				case "gui": Press(new Vector3(a[0], Screen.height - a[1]), 1); break;
				// Seconds become frames: S divided by the engine's step, rounded to the nearest
				// whole frame.
				case "hold": Press(World(a[0], a[1]), (int)Math.Round(a[2] / Engine.step)); break;
				case "drag": Drag(World(a[0], a[1]), World(a[2], a[3])); break;
				case "wait": Engine.RunSeconds(a[0]); break;
				// Only a +1 button that is shown answers the press; a hidden one prints that none
				// is shown.
				case "plus": Object.FindObjectOfType<gplus>().PlusButton.Press(); break;
				// Signs the player out as if in the service's own screens, which raises
				// ActionPlayerDisconnected.
				case "signout": SA_Singleton<GooglePlayConnection>.instance.disconnect(); break;
				case "look": Look(); break;
				case "quit": return;
				// Any other first word prints the list of commands and runs no frame.
				default: Console.WriteLine("commands: tap X Y, drag X1 Y1 X2 Y2, hold X Y S, gui X Y, plus, signout, wait S, look, quit"); break;
			}
		}
	}

	/// <summary>
	/// With the camera at (0, 0, -10), a point on z 0 gets screen depth 10, and x and y scale by 50
	/// pixels a unit about the screen centre (400, 240).
	/// </summary>
	static Vector3 World(float x, float y) { return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)); }

	/// <summary>Button 0 down at the screen point for the given frames, then up.</summary>
	static void Press(Vector3 screen, int frames)
	{
		// Zero or fewer frames still hold the button for one frame, so a hold shorter than one
		// step acts as a tap; the frame after the release lets the scripts see it.
		Input.Mouse(screen, true);
		Engine.RunFrames(Math.Max(1, frames));
		Input.Mouse(screen, false);
		Engine.RunFrames(1);
	}

	static void Drag(Vector3 from, Vector3 to)
	{
		// Down at the start for one frame, then ten frames that each move a tenth of the way, then
		// the release at the end: twelve frames in all, and at i = 5 the pointer is halfway.
		Input.Mouse(from, true);
		Engine.RunFrames(1);
		for (int i = 1; i <= 10; i++)
		{
			Input.Mouse(from + (to - from) * (i / 10f), true);
			Engine.RunFrames(1);
		}
		Input.Mouse(to, false);
		Engine.RunFrames(1);
	}

	/// <summary>The scene, money and score, and each active object that shows something.</summary>
	static void Look()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", money " + GameState.money + ", score " + GameState.score);
		controler music = Object.FindObjectOfType<controler>();
		// The music line appears only while a controler exists, and it names the clip only while
		// that source is playing.
		if (music != null)
		{
			AudioSource aus = music.GetComponent<AudioSource>();
			Console.WriteLine("  music " + (aus.isPlaying ? aus.clip.name : "off"));
		}
		foreach (GameObject go in Engine.Live())
		{
			Vector3 p = go.transform.position;
			string at = string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", p.x, p.y);
			// Each object prints at most once: as a car first, else as a text with content (line
			// breaks shown as " / "), else when it has a 2D collider or a set trigger; an object
			// with none of these is left out.
			Vehicle car = go.GetComponent<Vehicle>();
			TextMesh text = go.GetComponent<TextMesh>();
			Animator anim = go.GetComponent<Animator>();
			// The last trigger set on the object's Animator, in brackets, shows which state a
			// panel went to.
			string state = anim != null && anim.trigger != null ? " [" + anim.trigger + "]" : "";
			// Lane is the index the car started in and target is the lane it should leave by, both
			// counted from the top of its spawner's list.
			if (car != null)
				Console.WriteLine("  car " + car.id + (car.bus ? " (bus)" : "") + " at " + at + " lane " + car.i_line + " target " + car.num);
			else if (text != null && text.text != "")
				Console.WriteLine("  " + go.name + " " + at + " \"" + text.text.Replace("\n", " / ") + "\"" + state);
			else if (go.GetComponent<Collider2D>() != null || state != "")
				Console.WriteLine("  " + go.name + " " + at + state);
		}
	}

	// ---- building blocks

	static GameObject Make(string name, float x, float y, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		// The given x and y are world coordinates, and z is always 0.
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Picture(string name, float x, float y, GameObject parent = null)
	{
		GameObject go = Make(name, x, y, parent);
		go.AddComponent<SpriteRenderer>().sprite = blank;
		return go;
	}

	static GameObject Button(string name, float x, float y, float w, float h, GameObject parent = null)
	{
		GameObject go = Picture(name, x, y, parent);
		// The box, w by h world units around the object, is what the scripts' raycasts hit, so a
		// Picture without one cannot be pressed.
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		return go;
	}

	static TextMesh Text(string name, float x, float y, string text, GameObject parent = null)
	{
		TextMesh t = Make(name, x, y, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static void Label(GameObject go, string id)
	{
		// The TextMesh starts empty; text_local holds the localization id of the words it should
		// show.
		go.AddComponent<TextMesh>();
		go.AddComponent<text_local>().local_id = id;
	}

	static Sprite[] Frames()
	{
		// Three blank frames for each of a car's animated sprite lists.
		return new[] { blank, blank, blank };
	}

	static void MakeCamera()
	{
		GameObject go = Make("Main Camera", 0, 0);
		// Moved back to z -10 after Make put it at 0, so that everything on z 0 lies ahead of a
		// camera looking along +z.
		go.transform.position = new Vector3(0, 0, -10);
		// Camera.main finds the camera by this tag, and every World conversion and every
		// screen-to-world step in the scripts goes through it.
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = 4.8f;
		go.AddComponent<camera_helper>().targetWidth = 1600;
	}

	static GameObject Back()
	{
		// The bottom-left corner of the 16 by 9.6 view; pressing it goes back to main_menu.
		GameObject back = Button("back", -7, -4, 1.6f, 0.8f);
		Label(back, "back");
		back.AddComponent<open_scene>().scene = "main_menu";
		return back;
	}

	static card_sort Cards(int count, string[] names)
	{
		// Every card starts at (-6, 0) as a child of this object, in the order of names.
		card_sort sort = Make("cards", -6, 0).AddComponent<card_sort>();
		sort.width = 3;
		sort.money = Text("money", 6, 4.2f, "");
		// names needs at least count entries; each card shows its own name as its text.
		for (int i = 0; i < count; i++)
			Button(names[i], -6, 0, 2.4f, 3, sort.gameObject).AddComponent<TextMesh>().text = names[i];
		return sort;
	}

	// ---- prefabs, built once and cloned by the game's own code

	static GameObject Icon(string name)
	{
		// Built once and cloned by the game's code, as spawner does with the cars and the
		// pedestrian.
		GameObject icon = Engine.Prefab(name);
		icon.AddComponent<SpriteRenderer>().sprite = blank;
		icon.AddComponent<icon_in_game>();
		return icon;
	}

	static void Prefabs()
	{
		GameObject r_line = Engine.Prefab("guide_line");
		line_render line = r_line.AddComponent<line_render>();
		line.sp_point = blank;
		line.sp_end = blank;
		GameObject score_fx = Engine.Prefab("score_text");
		score_fx.AddComponent<text_fx_score>().text = score_fx.AddComponent<TextMesh>();
		GameObject expl = Engine.Prefab("explosion");
		expl.AddComponent<SpriteRenderer>().sprite = blank;
		expl.AddComponent<time_destr>().time = 1;
		GameObject smile = Icon("smile");
		// These three icon prefabs are shared by all ten cars.
		GameObject i_cash = Icon("cash"), i_collect = Icon("star"), i_flash = Icon("flash");

		// Car id N goes at index N - 1, the layout that spawner reads with cars[id-1].
		cars = new GameObject[10];
		for (int id = 1; id <= 10; id++)
		{
			// Car 5 is the bus: a 1.8-unit collider against 1.2 for the others, three seats and
			// its bus fields.
			bool bus = id == 5;
			GameObject car = Engine.Prefab(bus ? "bus" : "car");
			car.tag = "car";
			car.AddComponent<SpriteRenderer>().sprite = blank;
			car.AddComponent<BoxCollider2D>().size = new Vector2(bus ? 1.8f : 1.2f, 0.6f);
			Vehicle v = car.AddComponent<Vehicle>();
			v.id = id;
			v.pivot = Make("pivot", 0, 0, car);
			// Every sprite and clip field gets a placeholder, so no field is left null.
			v.centerSprite = v.shadowCenterSprite = blank;
			v.rightSprites = Frames();
			v.leftSprites = Frames();
			v.shadowRightSprites = Frames();
			v.shadowLeftSprites = Frames();
			v.r_line = r_line;
			v.score_fx = score_fx;
			v.expl = expl;
			v.smile = smile;
			v.i_cash = i_cash;
			v.i_collect = i_collect;
			v.i_flash = i_flash;
			v.icon_clip = v.error_clip = v.crash_clip = clip;
			v.beep_clips = new[] { clip };
			if (bus)
			{
				v.bus = true;
				v.bus_time = 3;
				v.max_count_human = 3;
				v.bus_smile = new GameObject[3];
				for (int k = 0; k < 3; k++)
					v.bus_smile[k] = Make("seat", -0.5f + 0.5f * k, 0.4f, car);
			}
			cars[id - 1] = car;
		}

		// Only the right spawner gets this prefab, so pedestrians start from the right end alone.
		pedestrian = Engine.Prefab("pedestrian");
		pedestrian.AddComponent<SpriteRenderer>().sprite = blank;
		pedestrian.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.6f);
		human h = pedestrian.AddComponent<human>();
		// The Animator sits on a child "anim" object, not on the pedestrian itself.
		h.anim = Make("anim", 0, 0, pedestrian);
		h.anim.AddComponent<Animator>();
		h.speed = 1.2f;
		h.dist = 18;
		h.score = 10;
		h.load_clip = clip;

		GameObject strip = Engine.Prefab("fade_strip");
		strip.AddComponent<SpriteRenderer>().sprite = blank;
		strip.AddComponent<Animator>();
		// The single fade prefab is shared by game_control and ingame_ui in Location.
		fade = Engine.Prefab("fade");
		fade_cam f = fade.AddComponent<fade_cam>();
		f.fade_sp = strip;
		f.count = 8;
		f.x_pos = -7;
		f.scale_x = 2;
	}

	// ---- scenes

	static void Logo()
	{
		MakeCamera();
		GameObject control = Make("controler", 0, 0);
		// The menu clip goes on the source first, so c.menu reads back that same clip.
		control.AddComponent<AudioSource>().clip = new AudioClip("menu");
		controler c = control.AddComponent<controler>();
		c.menu = control.GetComponent<AudioSource>().clip;
		c.game = new AudioClip("game");
		c.adv_ban = "banner-unit";
		c.adv_inter = "interstitial-unit";
		// At 16 by 9.6 the button covers the whole view, so a tap anywhere lands on it.
		Button("ValraTia", 0, 0, 16, 9.6f).AddComponent<valratia>();
		Picture("logoback", 0, 0).AddComponent<logoback>();
		GameObject analytics = Make("analytics", 0, 0);
		// Sample and the analytics tracker it uses share one object.
		analytics.AddComponent<Sample>().ga = analytics.AddComponent<CGoogleAnalytics>();
	}

	static void MainMenu()
	{
		MakeCamera();
		GameObject panel = Button("settings", 0, 3.5f, 1, 1);
		panel.AddComponent<Animator>();
		position_UI edge = panel.AddComponent<position_UI>();
		edge.left = true;
		edge.offset = 1.2f;
		main_menu_settings s = panel.AddComponent<main_menu_settings>();
		s.audio = Button("sound", -6.8f, 2.4f, 1, 1);
		s.music = Button("music", -6.8f, 1.3f, 1, 1);
		s.lang = Button("language", -6.8f, 0.2f, 1, 1);
		// Each disabled mark is a child of its button, at the same spot.
		s.disable_audio = Picture("sound disabled", -6.8f, 2.4f, s.audio);
		s.disable_music = Picture("music disabled", -6.8f, 1.3f, s.music);
		s.ru = new Sprite("ru");
		s.en = new Sprite("en");
		s.money = Text("money", 6, 4.2f, "");
		// The money text gets a Renderer of its own, which Text does not add.
		s.money.gameObject.AddComponent<Renderer>();
		s.money.gameObject.AddComponent<text3d>().layer = "UI";
		s.click = clip;

		GameObject play = Button("play", 0, 1, 2.4f, 1);
		Label(play, "play");
		play.AddComponent<open_scene>().scene = "levels";
		play.AddComponent<layer_index>();
		GameObject store = Button("store", 0, -0.5f, 2.4f, 1);
		Label(store, "store");
		store.AddComponent<open_scene>().scene = "store";
		store.AddComponent<layer_index_f>().add_order = 5;
		GameObject rate = Button("rate", 0, -2, 2.4f, 1);
		Label(rate, "rate");
		rate.AddComponent<open_url>().url = "https://example.com/rate";
		GameObject board = Button("leaderboard", 6.5f, -3.5f, 2.4f, 1);
		Label(board, "leaderboard");
		GamesServicesButton gs = board.AddComponent<GamesServicesButton>();
		gs.button = true;
		gs.aclick = clip;

		// At most one gplus is made: loading main_menu again while one exists adds none.
		if (Object.FindObjectOfType<gplus>() == null)
			Make("gplus", 6.5f, -2).AddComponent<gplus>().pos_store = new Vector3(0.3f, -1, 0);
		Make("overlay buttons", 0, 0).AddComponent<test>();

		GameObject banner = Picture("banner", 0, 2.6f);
		banner.AddComponent<SA_Texture>();
		banner.AddComponent<XScaleModifayer>().XMaxSize = 50;
		GameObject bar = Make("status bar", 0, 0);
		SA_StatusBar status = bar.AddComponent<SA_StatusBar>();
		status.title = Text("status", 0, 0, "", bar);
		status.shadow = Text("status shadow", 0, 0, "", bar);
		bar.ScreenPlacement(ScreenPosition.LowerMiddle, new Vector2(0, 20));
		SA_StatusBar.text = "v1.0";
	}

	static void Levels()
	{
		MakeCamera();
		card_sort sort = Cards(7, new[] { "mission 1", "mission 2", "mission 3", "mission 4", "mission 5", "mission 6", "mission 7" });
		int job = 0;
		// The children come in build order, so the cards get jobs 0 to 6; job 0 is always open and
		// any other only once the one before it is saved as done.
		foreach (Transform card in sort.transform)
		{
			open_level level = card.gameObject.AddComponent<open_level>();
			level.job = job++;
			level.scene = "loc_1";
			level.click = clip;
		}
		Back();
	}

	static void Store()
	{
		MakeCamera();
		card_sort sort = Cards(3, new[] { "pack 1", "pack 2", "gift" });
		// Found by name: the third card that Cards built.
		sort.gift = GameObject.Find("gift");
		Label(sort.gift, "gift");
		Back();
	}

	static void Location()
	{
		MakeCamera();
		Camera.main.gameObject.AddComponent<camera_size_viewport>();
		GameObject control = Make("game_control", 0, 0);
		game_control gc = control.AddComponent<game_control>();
		// A scene stores a component's public strings, and gives them back as "", never null.
		gc.j_type = gc.j_title = gc.j_text = "";
		// Resources.Load gives null when neither a .xml nor a .txt file of that name exists.
		gc.file_jobs = (TextAsset)Resources.Load("jobs");
		gc.file_xml = (TextAsset)Resources.Load("loc_1");
		// Each download is turned on only when its variable is set; otherwise its URL stays null
		// and its flag false.
		gc.wwwJobUrl = Environment.GetEnvironmentVariable("JOBS_URL");
		gc.loadJobWWW = gc.wwwJobUrl != null;
		gc.wwwUrl = Environment.GetEnvironmentVariable("LEVELS_URL");
		gc.loadWWW = gc.wwwUrl != null;
		gc.fade = fade;
		gc.tscore = Text("score", -7, 4.3f, "0");
		gc.job_icon = Picture("mission icon", -5.8f, 4.3f).GetComponent<SpriteRenderer>();
		gc.job_info = Text("mission info", -4.8f, 4.3f, "");
		gc.progress = Picture("progress", -3, 4.3f);
		gc.icon_smile = new Sprite("smile");
		gc.icon_waves = new Sprite("waves");
		gc.icon_star = new Sprite("star");
		gc.icon_clock = new Sprite("clock");
		gc.icon_cash = new Sprite("cash");
		gc.icon_flash = new Sprite("flash");
		Picture("icon bar", 3.5f, 4.3f).tag = "ico_bar";
		GameObject wave = Picture("wave banner", 0, 3.9f);
		gc.wave_info = wave.AddComponent<Animator>();
		wave.AddComponent<AudioSource>().clip = clip;
		gc.wave_info_text = Text("wave text", 0, 3.9f, "", wave);
		GameObject complete = Picture("complete panel", 0, -3.9f);
		gc.complt = complete.AddComponent<Animator>();
		// The next button is a child of the complete panel and loads "levels".
		GameObject next = Button("next", 0, -3.9f, 1.6f, 0.8f, complete);
		Label(next, "next");
		gc.openLevel = next.AddComponent<open_level>();
		gc.openLevel.scene = "levels";
		gc.openLevel.click = clip;
		GameObject over = Picture("game over panel", 0, -3.9f);
		gc.gameover = over.AddComponent<Animator>();

		// At x 9, the right edge past the view, on the top lanes; its cars drive toward -x.
		spawner right = Make("spawner right", 9, 3.7f).AddComponent<spawner>();
		right.right = true;
		right.lines = top_lanes;
		right.cars = cars;
		right.human = pedestrian;
		right.human_time = 3;
		// At x -9 on the bottom lanes, with no pedestrian, so its human_time plays no part.
		spawner left = Make("spawner left", -9, -3.7f).AddComponent<spawner>();
		left.lines = bottom_lanes;
		left.cars = cars;
		gc.spawners = new[] { left, right };
		// Each end sits where the other side's cars leave: the right spawner's cars reach x -8.2,
		// and a 3.2-high collider at y 1.8 spans 0.2 to 3.4, all three top lanes; the second end
		// mirrors this for the bottom lanes.
		EndRoad("end_road left", -8.2f, 1.8f);
		EndRoad("end_road right", 8.2f, -1.8f);
		GameObject zone = Make("bus_zone", 0, 3.4f);
		zone.tag = "bus_zone";
		BoxCollider2D area = zone.AddComponent<BoxCollider2D>();
		// At y 3.4 the 4 by 1.2 trigger spans x -2 to 2 and y 2.8 to 4.0, taking in the top lane
		// at 3 and the three stops at 3.7.
		area.size = new Vector2(4, 1.2f);
		area.isTrigger = true;
		bus_zone stops = zone.AddComponent<bus_zone>();
		stops.points = new[] { Make("stop", -1, 3.7f, zone), Make("stop", 0, 3.7f, zone), Make("stop", 1, 3.7f, zone) };
		line_spawner lanes = Make("lanes", 0, 0).AddComponent<line_spawner>();
		// A length of 16 matches the view's width, and each lane starts at its left edge, x -8.
		lanes.len = 16;
		lanes.lines = new GameObject[6];
		for (int i = 0; i < 3; i++)
		{
			// Indices 0 to 2 are the top lanes and 3 to 5 the bottom ones, each group from top to
			// bottom.
			lanes.lines[i] = Make("lane", -8, top_lanes[i]);
			lanes.lines[i + 3] = Make("lane", -8, bottom_lanes[i]);
		}

		GameObject info = Make("level_info", 0, 0);
		level_info li = info.AddComponent<level_info>();
		li.button = Button("start", 0, -1.5f, 2.4f, 1, info);
		li.z1 = Text("mission title", 0, 1.2f, "", info);
		li.z2 = Text("mission text", 0, 0.3f, "", info);

		GameObject menu = Make("ingame_ui", 0, 0);
		menu.AddComponent<Animator>();
		ingame_ui ui = menu.AddComponent<ingame_ui>();
		ui.open_close = Button("pause", 7.4f, 4.3f, 1, 0.8f);
		ui.main_menu = Button("menu", 6.2f, 4.3f, 1, 0.8f);
		ui.replay = Button("replay", 5, 4.3f, 1, 0.8f);
		// These two buttons are children of the game over panel, not of the pause menu.
		ui.replay2 = Button("replay again", -2.5f, -3.9f, 1.6f, 0.8f, over);
		ui.main_menu2 = Button("to menu", 2.5f, -3.9f, 1.6f, 0.8f, over);
		ui.fx_cam = fade;
		ui.click = clip;
	}

	static void EndRoad(string name, float x, float y)
	{
		GameObject end = Make(name, x, y);
		end.tag = "end_road";
		// At 3.2 units high the box covers three lanes set 1.2 apart.
		end.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 3.2f);
		end.AddComponent<visible_box_collider>();
	}
}
