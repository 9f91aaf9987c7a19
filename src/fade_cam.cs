using UnityEngine;

/// <summary>
/// Spawns count copies of fade_sp side by side and fires their animation triggers one by one,
/// time2create seconds apart.
/// </summary>
public class fade_cam : MonoBehaviour {

	public GameObject fade_sp;
	public int count;
	private int ccount;
	public float x_pos;
	public float new_time;
	public float scale_x = 1f;
	public float time2create = 0.1f;
	public float time_destr = 1f;

	private GameObject[] fade;

	public bool fade_in;
	public bool fade_out;

	private bool create;

	void Start () {
		fade = new GameObject[count];
		for(int a =0;a<count;a++)
		{
			// Sprite a sits at x_pos + a * scale_x; with x_pos -5 and scale_x 1 that gives -5, -4,
			// -3. The next line doubles the width, so neighbours overlap.
			fade[a] = Instantiate(fade_sp,new Vector3(x_pos + a * scale_x,0),new Quaternion()) as GameObject;
			fade[a].transform.localScale = new Vector2(scale_x * 2,fade[a].transform.localScale.y);
			if(fade_in==true){
				fade[a].GetComponent<Animator>().SetTrigger("idle_in");
			}
		}
	}
	
	void Update () {
		if((Time.time > new_time) && (ccount < count))
		{
			if(fade_in == true){
				fade[ccount].GetComponent<Animator>().SetTrigger("in");
			}

			if(fade_out == true){
				fade[ccount].GetComponent<Animator>().SetTrigger("out");
			}

			if(fade_out == true){
				Destroy(fade[ccount],time_destr);
			}

			ccount++;
			new_time = Time.time + time2create;
		}
		else if((ccount >= count) && !create)
		{
			// Once the last sprite is triggered, dest is queued a single time.
			create = true;
			Invoke("dest",1.5f);
		}
		// Set every frame, so the game stays paused until dest clears it.
		GameState.gamepause = true;
	}

	private void dest()
	{
		GameState.gamepause = false;
		DestroyObject(gameObject);
	}
}
