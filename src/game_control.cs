/*
 * Runs one mission of a level. It loads a mission list and a wave list from XML, taken either from
 * bundled text assets or from URLs, then tracks the chosen mission's goal every frame and ends the
 * level on success. Start picks the mission id, registers this component in GameState.gam_control
 * and starts both loads. LoadJobsxml fills jobs and sets loadjob, after which Update copies that
 * mission's fields into the j_ fields and GameState once, guarded by jload. LoadLevelxml adds one
 * WaveSpawner per wave element to this object. Update measures progress against j_count, scales
 * the progress bar and, once the goal is met, pauses the game, pays money and submits a score.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System;
using System.Globalization;

public class game_control : MonoBehaviour {
	public TextAsset file_xml;
	private string file_xml_text; 
	private WaveSpawner new_wave;
	public TextAsset file_jobs;
	private string file_xml_jobs_text; 
	
	public int id_jobs;
	
	public bool loadjob;
	
	public spawner[] spawners;
	public GameObject cars;

	public bool loadWWW;
	public string wwwUrl;
	
	public bool loadJobWWW;
	public string wwwJobUrl;
	
	public GameObject fade;
	/// <summary>
	/// Missions keyed by the id attribute of each job element; Update reads the entries id_jobs and
	/// id_jobs+1.
	/// </summary>
	public Dictionary <int,sjobs> jobs;
	
	public string j_type;
	public int j_count;
	public bool j_bus;
	public string j_title;
	public string j_text;
	public int j_wave;
	public int[] j_nocar;
	public bool j_p;
	public int j_up;
	public int j_down;
	public float j_mult;
	public int j_car_c;
	public int cwaves;
	public GameObject progress;
	public Animator wave_info;
	public TextMesh wave_info_text;
	public Animator complt;
	/// <summary>
	/// Together with create_gameover, this makes the animation and the payout happen once per
	/// level, even though the code that triggers them runs every frame.
	/// </summary>
	private bool create_complt;
	public Animator gameover;
	private bool create_gameover;
	
	public TextMesh tscore;
	public TextMesh job_info;
	public SpriteRenderer job_icon;
	public Sprite icon_smile;
	public Sprite icon_waves;
	public Sprite icon_star;
	public Sprite icon_clock;
	public Sprite icon_cash;
	public Sprite icon_flash;
	/// <summary>
	/// Counts seconds since start on every frame, paused or not; time_in_pause holds the paused
	/// share, so active time is their difference.
	/// </summary>
	private float time_start;
	private float time_in_pause;
	private bool pause;
	private float start_in_pause;
	public open_level openLevel;
	public bool jload;

	void Start () {
		// A mission id of -1 or below in GameState leaves the id set in the inspector.
		if(GameState.id_job>-1){
			id_jobs = GameState.id_job;
		}		
		// Other components, such as the level info panel, read the current mission's title, text
		// and count through this reference.
		GameState.gam_control = GetComponent<game_control>();
		GameObject  obj =  GameObject.Instantiate(fade,Vector3.zero, new Quaternion()) as GameObject;
		obj.GetComponent<fade_cam>().fade_out = true;
		jobs = new Dictionary <int,sjobs>();
		
		// With URLs, each load runs as a coroutine and finishes on a later frame, so jobs can
		// still be empty during the first Updates; Update waits for loadjob for this reason.
		if(loadJobWWW){
			StartCoroutine( loadJobTextUrl( wwwJobUrl ) ) ;
		}else{
			LoadJobsxml(false);
		}
		
		if(loadWWW){
			StartCoroutine( loadTextUrl( wwwUrl ) ) ;
		}else{
			LoadLevelxml(false);
		}
	}
	
	IEnumerator Delay(float seconds) {
		yield return new WaitForSeconds(seconds);		
	}
	
	/// <summary>
	/// GameState.adv counts game overs across levels. show_smart runs on every game over and
	/// show_int on every third: adv goes from 2 to 3, is reset to 0, and show_int runs. gamepause
	/// is set on every call.
	/// </summary>
	public void game_over(){
		if (!create_gameover) {
			GameState.adv++;
			GameState.control.show_smart();
			if(GameState.adv > 2){
				GameState.adv = 0;
				GameState.control.show_int();
			}
			gameover.SetTrigger("on");
			create_gameover = true;	
			int score = GameState.score;
			// Payout is the score plus GameState.bonus plus a truncated tenth of the score. A
			// score of 200 with a bonus of 30 gives 30+20=50, so money is 250. Nothing is added
			// when the score is zero or negative, but the money is saved either way.
			int bonus = GameState.bonus + (int)(score*10f/100f);
			int money = score + bonus;
			if(GameState.score>0){
				GameState.money += money;
			}
			GameState.SaveMoney();
			GameState.gameover = true;
		}
		GameState.gamepause = true;
	}
	
	/// <summary>
	/// Spawns the fade object in fade-in mode, the reverse of the fade-out that Start spawns.
	/// </summary>
	public void fade_out_game_over(){
		GameObject  obj =  GameObject.Instantiate(fade,Vector3.zero, new Quaternion()) as GameObject;
		obj.GetComponent<fade_cam>().fade_in = true;
	}
	
	private void reloadloadlevel(){
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void Update () {

		// Runs on the first frame after the jobs are loaded; jload keeps it from running again.
		if(loadjob && !jload){
			
			j_type 		= jobs[id_jobs].type;	
			j_text 		= jobs[id_jobs].text;			
			j_title 	= jobs[id_jobs].title;			
			j_count 	= jobs[id_jobs].count;
			j_bus 		= jobs[id_jobs].bus;
			j_nocar		= jobs[id_jobs].no_car;
			j_wave 		= jobs[id_jobs].wave;
			j_up 		= jobs[id_jobs].up;
			j_down		= jobs[id_jobs].down;
			j_p			= jobs[id_jobs].p;
			j_mult		= jobs[id_jobs].mult;
			
			j_car_c		= jobs[id_jobs].car_c;
			
			
			// The mission's wave, excluded car ids, up and down values and speed multiplier go
			// into GameState, where other components can read them.
			GameState.currentWave = j_wave;
			
			GameState.no_cars = j_nocar;
			GameState.up 		= j_up;
			GameState.down 	= j_down;
			GameState.job_mult_speed 	= j_mult;
			
			// Picks the goal icon from the mission type. count_score and collect share the star
			// icon, and an unknown type keeps the current sprite.
			if(j_type=="count_waves"){
				job_icon.sprite = icon_waves;
			}
			if(j_type=="count_human"){
				job_icon.sprite = icon_smile;
			}
			if(j_type=="count_time"){
				job_icon.sprite = icon_clock;
			}
			if(j_type=="count_score"){
				job_icon.sprite = icon_star;
			}			
			if(j_type=="count_cash"){
				job_icon.sprite = icon_cash;
			}
			if(j_type=="collect"){
				job_icon.sprite = icon_star;
			}
			if(j_type=="count_flash"){
				job_icon.sprite = icon_flash;
			}
			
			// The next mission is id_jobs+1; after the last mission the button keeps what it had.
			if(jobs.ContainsKey(id_jobs+1)){
				openLevel.job = id_jobs+1;
				openLevel.scene = jobs[openLevel.job].location;
			}
			
			jload = true;
			
		}
		
		cwaves = GameState.finish_count_waves;
		tscore.text = GameState.score.ToString();
		// On the first paused frame, start_in_pause is set so that time_in_pause keeps growing
		// from its old value. For example, a pause at time_start 20 after 3 paused seconds gives
		// start_in_pause 17. Two seconds later, time_in_pause is 5 and active time stays at 17.
		time_start += Time.deltaTime;
		if(GameState.gamepause || !Application.isPlaying){
			if(!pause){
				start_in_pause = time_start-time_in_pause;
				pause = true;
			}
			time_in_pause = time_start - start_in_pause;
		}else{
			pause = false;
		}
		
		// Each mission type below sets job_complit_count to its own measure. Only the block
		// matching j_type runs, and its print call only logs.
		float job_complit_count = 0;
		
		
		if(j_type == "count_waves"){
			if(GameState.finish_count_waves>=j_count){
				print("задание пройдено - " + j_type + " : " + j_count);
			}
			job_complit_count = GameState.finish_count_waves;
		}
		
		if(j_type == "count_human"){
			if(GameState.humans>=j_count){
				print("задание пройдено - " + j_type + " : " + j_count); 
			}
			job_complit_count = GameState.humans;
		}
		
		if(j_type == "count_time"){
			// Remaining whole seconds, shown as mm:ss: j_count 90 with 25 active seconds leaves
			// 65, shown as "01:05". Progress for this type is the active time.
			int totalSeconds = j_count -((int)time_start-(int)time_in_pause);
			if(((int)time_start-(int)time_in_pause)>=j_count){
				print("задание пройдено - " + j_type + " : " + j_count); 
			}
			int minutes = totalSeconds / 60;
			int seconds = totalSeconds - minutes * 60;
			job_info.text= minutes.ToString("00") + ":"+seconds.ToString("00");
			job_complit_count  = ((int)time_start - (int)time_in_pause);
		}
		
		if(j_type == "count_score"){
			if(GameState.score>=j_count){
				print("задание пройдено - " + j_type + " : " + j_count);
			}
			job_complit_count = GameState.score;
			// A negative score shows as an empty bar rather than a negative scale.
			if( job_complit_count < 0){
				job_complit_count = 0;
			}
		}
		
		if(j_type == "count_cash"){
			if(GameState.car_cash>=j_count){
				print("задание пройдено - " + j_type + " : " + j_count); 
			}
			job_complit_count = GameState.car_cash;
		}
		if(j_type == "collect"){
			if(GameState.collect>=j_count){
				print("задание пройдено - " + j_type + " : " + j_count); 
			}
			job_complit_count = GameState.collect;
		}
		
		if(j_type == "count_flash"){
			if(GameState.count_flash>=j_count){
				print("задание пройдено - " + j_type + " : " + j_count); 
			}
			job_complit_count = GameState.count_flash;
		}
		
		// Blanks the timer while paused, after the count_time block has written it.
		if(GameState.gamepause){
			job_info.text = string.Empty;
		}
		
		// Fraction of the goal, used as the bar's x scale: 3 of 10 waves gives 0.3.
		float delta_progress = job_complit_count/j_count;
		
		if(jload)
			progress.transform.localScale = new Vector3(delta_progress , 1 , 1);
		
		// Requiring jload keeps the inspector's default j_type and j_count from being judged
		// before a mission is loaded. gamepause is set every frame here. The animation, the payout
		// and the "job_<id>" preference set to 1 happen once.
		if(job_complit_count >= j_count && jload){
			GameState.gamepause = true;
			if (!create_complt) {
				GameState.control.show_smart();
				create_complt = true;	
				complt.SetTrigger("on");		
				PlayerPrefs.SetInt("job_" + id_jobs,1);
				int score = GameState.score;
				int bonus = GameState.bonus + (int)(score*10f/100f);
				int money = score + bonus;
				if(GameState.score>0){
					GameState.money += money;
				}
				GameState.SaveMoney();
				// The submitted value is the money earned in this level, not GameState.score.
				SA_Singleton<GooglePlayManager>.instance.SubmitScoreById ("YOUR_LEADERBOARD_ID", money);
			}
		}
		
		
	}
	
	
	
	
	
	
	
	/// <summary>
	/// One mission read from the jobs XML; no_car holds car ids and location holds the scene
	/// name for that mission.
	/// </summary>
	public struct sjobs{
		public string type;
		public int count;
		public bool bus;
		public string title;
		public string text;
		public int[] no_car;
		public int wave;
		public bool p;
		public int up;
		public int down;
		public float mult;
		public string location;
		
		public int car_c;
	}
	
	/// <summary>
	/// Downloads the wave XML and passes its text to LoadLevelxml. file_xml becomes an empty
	/// TextAsset, since LoadLevelxml(true) reads only file_xml_text.
	/// </summary>
	IEnumerator loadTextUrl (string url) {
	     WWW www = new WWW(url);
	     yield return www;
	     file_xml = new TextAsset();
	     file_xml_text = www.text;
	     LoadLevelxml(true);
		yield return 5;
	 }
	 
	/// <summary>
	/// Does the same for the jobs XML; loadjob is set only when LoadJobsxml finishes.
	/// </summary>
	IEnumerator loadJobTextUrl (string url) {	
		WWW www = new WWW(url);
		yield return www;
		file_jobs = new TextAsset();
		file_xml_jobs_text = www.text; 
		LoadJobsxml(true);
	}
	
	/// <summary>
	/// The XmlDocument pass only counts wave elements. The streaming reader then visits every node,
	/// and each node named wave adds a WaveSpawner with its id, count, speed range and dmin/dmax.
	/// GameState.countWaves is reset and ends as the number of waves read.
	/// </summary>
	private void LoadLevelxml(bool wwwload)
	{
		if(!wwwload)
			file_xml_text = file_xml.text;		
		int lengths;		
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, no external entities or DTDs are fetched during parsing.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(file_xml_text);		
		XmlNodeList result = xmlDoc.GetElementsByTagName("wave");		
		lengths = result.Count;		
		XmlTextReader reader = new XmlTextReader(new StringReader(file_xml_text));	
		reader.XmlResolver = null;
		GameState.countWaves = 0;		
		if (lengths > 0){
			while (reader.Read()) {
				if(reader.Name == "wave"){

					int Id= int.Parse(reader.GetAttribute("id"));
					int count = int.Parse(reader.GetAttribute("count"));
					// Invariant culture makes "1.5" parse the same on devices whose locale uses a
					// decimal comma.
					float ms = float.Parse(reader.GetAttribute("ms"), CultureInfo.InvariantCulture);
					float min_ss 		= float.Parse(reader.GetAttribute("min_s"), CultureInfo.InvariantCulture);
					float max_ss 		= float.Parse(reader.GetAttribute("max_s"), CultureInfo.InvariantCulture);
					float deltaminss 	= float.Parse(reader.GetAttribute("dmin"), CultureInfo.InvariantCulture);
					float deltamaxss 	= float.Parse(reader.GetAttribute("dmax"), CultureInfo.InvariantCulture);
					
					string stmpcars 	= reader.GetAttribute("cars");
					
					WaveSpawner new_wave 			= gameObject.AddComponent<WaveSpawner>();
					new_wave.id 			= Id;
					new_wave.count 			= count;
					new_wave.min_speed 		= min_ss;
					new_wave.max_speed 		= max_ss;					
					new_wave.mult_speed 	= ms; //скорость машинок					
					new_wave.dmin 			= deltaminss;
					new_wave.dmax 			= deltamaxss;
					
					string[] tmpcars 	= stmpcars.Split(',');
					
					// A cars list of two or more ids is used as given. A single value or an empty
					// attribute falls back to ids 1 to 10, so "3,7" gives [3,7] but "4" gives 1 to
					// 10.
					if(tmpcars.Length>1){						
						new_wave.cars	= new int[tmpcars.Length];
						for(int ind=0;ind<tmpcars.Length;ind++){
							new_wave.cars[ind] = int.Parse(tmpcars[ind]);
						}
						
					}else{
						new_wave.cars	= new int[10];
						for(int ind=0;ind<10;ind++){
							new_wave.cars[ind] = ind+1;
						}
					}
					GameState.countWaves++;
				}
			}
		}		
	}
	
	/// <summary>
	/// Builds one sjobs per job element and stores it under its id; a repeated id makes
	/// Dictionary.Add throw. Missing optional attributes get defaults: wave 0, p false, no_car {0},
	/// up and down 2, mult 1, car_c 1.
	/// </summary>
	private void LoadJobsxml(bool wwwload)
	{	
		if(!wwwload){
			file_xml_jobs_text = file_jobs.text;		
		}
		
		int lengths;		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(file_xml_jobs_text);		
		XmlNodeList result = xmlDoc.GetElementsByTagName("job");		
		lengths = result.Count;		
		XmlTextReader reader = new XmlTextReader(new StringReader(file_xml_jobs_text));
		reader.XmlResolver = null;
		if (lengths > 0)
		{
			while (reader.Read()) 
			{
				if(reader.Name == "job"){
					
					sjobs new_job;
					
					new_job 				= new sjobs();
					int[] tmpcar 	= {0};
					string location = reader.GetAttribute("location");
					
					int id 				= int.Parse( 	reader.GetAttribute("id") );
					int count			= int.Parse( 	reader.GetAttribute("count") );
					int bus				= int.Parse( 	reader.GetAttribute("bus") );
					string text			= reader.GetAttribute("text");
					string title				= reader.GetAttribute("title");
					string type				= reader.GetAttribute("type");
					int w = 0;
					if(reader.GetAttribute("wave")!=null){
						w 				= int.Parse( 	reader.GetAttribute("wave") );
					}
					bool p = false;
					// p becomes true whenever the attribute exists, whatever its value, even "0".
					if(reader.GetAttribute("p")!=null){
						p 				= true;
					}
					if(reader.GetAttribute("no_car")!=null){
						string temp			= reader.GetAttribute("no_car");
						string[] carid 		= temp.Split(',');
						tmpcar	 			= new int[carid.Length];
						if(carid.Length>0){
							int ind = 0;
							foreach(string s in carid){
								tmpcar[ind] = int.Parse(s);
								ind++;
							}
						}else{
							tmpcar				= new int[1];
							tmpcar[0]  			= int.Parse(temp);
						}
					}
					int up =2;
					int down=2;
					if(reader.GetAttribute("up")!=null){
						up 				= int.Parse( 	reader.GetAttribute("up") );
					}
					if(reader.GetAttribute("down")!=null){
						down			= int.Parse( 	reader.GetAttribute("down") );
					}
					float mult =1;
					if(reader.GetAttribute("mult")!=null){
						mult 				= float.Parse( 	reader.GetAttribute("mult"), CultureInfo.InvariantCulture );
					}
					
					// car_c is read only for collect missions; other types keep 1 even when the
					// attribute is present.
					int car_c =1;
					if(type=="collect")
						if(reader.GetAttribute("car_c")!=null){
							car_c 				= int.Parse( 	reader.GetAttribute("car_c") );
					}
						
					
					new_job.type 			= type;
					new_job.count 			= count;
					new_job.text 			= text;
					new_job.title 			= title;
					// bus is true only for the value 1; any other number gives false.
					new_job.bus 			= false;
					if(bus == 1)
						new_job.bus 		= true;
					
					new_job.no_car		= tmpcar;
					new_job.wave		= w;
					new_job.p			= p;
					new_job.up			= up;
					new_job.down		= down;
					new_job.mult		= mult;
					new_job.location	= location;
					new_job.car_c 		= car_c;
						
					jobs.Add(id,new_job);			
				}
			}
		}
		// Set after parsing, even when there are no job elements, so Update then looks up id_jobs.
		loadjob = true;
	}	
}
