/*
 * Drives one wave, selected when GameState.currentWave equals id. On the first match it copies its
 * speed, distance and car settings into GameState. For count_waves games it also shows a wave
 * banner and delays activation by two seconds. Once active, the wave ends when GameState.count
 * reaches count and no object tagged car remains; it then advances currentWave.
 */
using UnityEngine;

public class WaveSpawner : MonoBehaviour {
	public int id;
	
	public int [] cars;
	
	public float min_speed;
	public float max_speed;
	public float mult_speed;
	
	public float dmin;
	public float dmax;
	
	public int count;
	
	public int i_count;
	
	public bool isActive ;
	private bool start;
	public float new_time;
		
	// Use this for initialization
	void Start () {
	
	}
	

	// Update is called once per frame
	void Update () {

		if (!GameState.gamepause)
		{
			if (GameState.currentWave == id && isActive == false && start == false)
			{
				GameState.max_speed = max_speed;
				GameState.min_speed = min_speed;
				GameState.mult_speed = mult_speed;
				
				GameState.dmin = dmin;
				GameState.dmax = dmax;
		
				GameState.count = 0;
				
				new_time = Time.time + 2;

				
				
				// Cars listed in GameState.no_cars are overwritten with -1 in this instance's own
				// array, so the change persists after this frame.
				for (int i = 0; i < GameState.no_cars.Length; i++)
				{
					for (int j = 0; j < cars.Length; j++)
					{
						if (GameState.no_cars[i] == cars[j])
						{
							cars[j] = -1;			
						}
					}
				}
				
				int c = 0;
				for (int j = 0; j < cars.Length; j++)
				{
					if (cars[j] == -1)
					{
						c++;
					}
				}
				// If every entry was banned, at least one car is kept: for example, cars {2,3}
				// with no_cars {2,3} becomes {1,-1}.
				if (c == cars.Length)
				{
					cars[0] = 1;
				}
				
				
				
				GameState.cars = cars;
				if (start ==false)
				{
					start = true;
					if (GameState.gam_control.j_type == "count_waves")
					{
						if (GameState.sound)
						{
							GetComponent<game_control>().wave_info.GetComponent<AudioSource>().Play();
						}
						GetComponent<game_control>().wave_info.SetTrigger("on");
						GetComponent<game_control>().wave_info_text.text = Localization.get("wave") + " " + (id+1-GetComponent<game_control>().j_wave);
					} else {
						// Without the banner, activation waits for a later frame, because the
						// check below needs Time.time to be strictly greater.
						new_time = Time.time;
					}
				}
				
				
			}
			
			if ((new_time < Time.time) && (isActive == false)  && (GameState.currentWave == id) )
			{
				isActive = true;
				GameState.isActiveWave = true;
			}
			
			if (isActive == true)
			{
				i_count = GameState.count;
				if (GameState.count >= count)
				{
					GameState.isActiveWave = false;
					if (GameObject.FindGameObjectsWithTag("car").Length==0)
					{
					GameState.currentWave++;
					GameState.finish_count_waves++;
					isActive = false;
					}
				}
				
			}
		}
		
	}
}
