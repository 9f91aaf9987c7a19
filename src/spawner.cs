using UnityEngine;

/// <summary>
/// Stands at one road end and sends out the cars of the active wave within its limits, and during
/// a bus mission its pedestrians.
/// </summary>
public class spawner : MonoBehaviour {

	public GameObject[] cars;	// car id N is cars[N-1]
	public float[] lines;		// y of each lane, from top to bottom
	public bool right;			// on the right the cars drive toward -x
	public GameObject human;	// pedestrian, optional
	public float human_time;	// seconds between two pedestrians

	private GameObject last_car;
	private float dist;
	private float next_human;
	// One car a frame over all spawners, so the wave's count is checked before the next one.
	private static float last_spawn = -1;

	void Start () {
		next_human = Time.time + human_time;
	}

	void Update () {
		if(GameState.gamepause)
			return;
		if(GameState.isActiveWave && last_spawn != Time.time){
			if(last_car == null || Mathf.Abs(last_car.transform.position.x - transform.position.x) > dist){
				spawn_car();
			}
		}
		if(human != null && GameState.gam_control.j_bus && next_human < Time.time){
			next_human = Time.time + human_time;
			GameObject h = Instantiate(human, transform.position, new Quaternion()) as GameObject;
			human hm = h.GetComponent<human>();
			hm.spawn = gameObject;
			hm.d_left = right;
			hm.d_right = !right;
		}
	}

	void spawn_car () {
		int id = -1;
		while(id == -1)
			id = GameState.cars[Random.Range(0, GameState.cars.Length)];
		int i_line = Random.Range(0, lines.Length);
		GameObject car = Instantiate(cars[id-1], new Vector3(transform.position.x, lines[i_line], 0), new Quaternion()) as GameObject;
		Vehicle v = car.GetComponent<Vehicle>();
		v.id = id;
		v.lines = lines;
		v.i_line = i_line;
		// The lane to leave by: at most up lanes above and down lanes below the start lane.
		v.num = Random.Range(Mathf.Max(0, i_line - GameState.up), Mathf.Min(lines.Length - 1, i_line + GameState.down) + 1);
		v.speed = Random.Range(GameState.min_speed, GameState.max_speed) * GameState.mult_speed * GameState.job_mult_speed;
		if(right)
			v.speed *= -1;

		GameState.count++;
		GameState.count_car++;
		GameObject icon = null;
		if(GameState.gam_control.j_type == "count_cash")
			icon = v.i_cash;
		if(GameState.gam_control.j_type == "collect")
			icon = v.i_collect;
		if(GameState.gam_control.j_type == "count_flash")
			icon = v.i_flash;
		if(icon != null && GameState.count_car % GameState.gam_control.j_car_c == 0){
			v.icon_cash = Instantiate(icon, car.transform.position, new Quaternion()) as GameObject;
			v.icon_cash.GetComponent<icon_in_game>().pivot = v.pivot;
		}

		last_car = car;
		last_spawn = Time.time;
		dist = Random.Range(GameState.dmin, GameState.dmax);
	}
}
