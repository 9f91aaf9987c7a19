/*
 * Moves one car along its current lane and lets the player steer it by pressing on it and dragging
 * toward another lane. While the press is held, a guide line from line_render is drawn toward the
 * chosen lane, and it is committed to i_line on release. A longer hold on the car brakes it, and a
 * bus can stop in a bus zone to board waiting humans. On reaching the end of the road, the car
 * updates the shared counters and score in GameState; hitting another car ends the game through
 * GameState.gam_control.
 */
using System;
using UnityEngine;

public class Vehicle : MonoBehaviour
{

	public int id;
	public float speed;
	public float c_speed;
	public float[] lines;
	public int i_line;
	public float pos_y;

	public Sprite centerSprite;
	public Sprite[] rightSprites;
	public Sprite[] leftSprites;
	public GameObject shadow;
	public SpriteRenderer sshadow;
	public Sprite shadowCenterSprite;
	public Sprite[] shadowRightSprites;
	public Sprite[] shadowLeftSprites;
	
	/// <summary>
	/// Turning state that picks the sprite set: Up uses rightSprites, down uses leftSprites, and
	/// normal uses the center sprite with the ghosts cleared.
	/// </summary>
	public enum edirection 
		{
		Up,
		down,
		normal
		}
	
	public edirection direct;
	
	private SpriteRenderer spr;
	public GameObject pivot;
	public GameObject p_go;
	public int num;
	private bool select;
	public GameObject r_line;
	private GameObject rt_line;
	private line_render rrt_line;
	/// <summary>
	/// Seconds a brake lasts; each frame the hold is still detected, the end is pushed to Time.time
	/// + time_break.
	/// </summary>
	public float time_break = 2;
	private Vector2 end_line;
	private float time_tap;

	/// <summary>
	/// Y of the lane left at the last committed change; its distance to the new lane scales the
	/// turn animation frames.
	/// </summary>
	public float old_line_y;

	//----тормоза
	public bool car_break;
	private float time_break_new;
	private GameObject ghost;
	private SpriteRenderer sghost;
	private GameObject ghost1;
	private SpriteRenderer sghost1;

	//---автобус
	public bool bus;
	public float bus_time;
	private float bus_time_finish;
	private bus_zone bz;
	private float load_human;
	private bool bus_is_load;
	public int max_count_human;
	private int loaded_human;
	public GameObject smile;
	public GameObject[] bus_smile;
	private GameObject[] bus_smile_obj;

	public GameObject expl;

	public bool isLock;
	public GameObject score_fx;
	public int score = 50;
	public GameObject i_cash;
	public GameObject i_collect;
	public GameObject i_flash;


	public GameObject icon_cash;
	public AudioClip icon_clip;
	public AudioClip error_clip;
	public AudioClip crash_clip;
	private bool bbeep;
	public AudioClip[] beep_clips;

	void Start ()
	{
		// Sized by max_count_human, so loaded_human can index it while boarding stays below that
		// count.
		bus_smile_obj = new GameObject[max_count_human];
		pos_y = lines[i_line];
		spr = GetComponent<SpriteRenderer> ();

		c_speed = speed;

		// Two child sprites at alpha 50 and 25 show the next two turn frames as fading trails;
		// Update clears them once the car is straight.
		ghost = new GameObject("ghost");
		ghost.transform.parent = transform;
		ghost.AddComponent<SpriteRenderer>();
		ghost.transform.localPosition = Vector2.zero;
		ghost.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 50);
		ghost.transform.localScale = new Vector3(1, 1, 1);
		sghost = ghost.GetComponent<SpriteRenderer>();
		ghost1 = new GameObject("ghost");
		ghost1.transform.parent = transform;
		ghost1.AddComponent<SpriteRenderer>();
		ghost1.transform.localPosition = Vector2.zero;
		ghost1.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 25);
		ghost1.transform.localScale = new Vector3(1, 1, 1);
		sghost1 = ghost1.GetComponent<SpriteRenderer>();

		// Shadow sits slightly higher, is squashed to 0.34 height, and is drawn behind the car at
		// sorting order -2.
		shadow = new GameObject("shadow");
		shadow.transform.parent = transform;
		shadow.AddComponent<SpriteRenderer>();
		shadow.transform.localPosition = new Vector3 (0, 0.08f, 0);
		shadow.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 130);
		shadow.transform.localScale = new Vector3(1, 0.34f, 1);
		shadow.GetComponent<SpriteRenderer>().sortingOrder = -2;
		sshadow = shadow.GetComponent<SpriteRenderer>();
	}

	void Update ()
	{
		if (!GameState.gamepause)
		{
			// c_speed eases toward speed by 0.1 per frame; the sign of speed is the travel
			// direction, so each branch clamps on its own side.
			if (speed > 0)
			{
				c_speed += 0.1f;
				if (c_speed > speed)
					c_speed = speed;
			}
			if (speed < 0)
			{
				c_speed -= 0.1f;
				if (c_speed < speed)
					c_speed = speed;
			}

			//переход на новую линию
			if (bus && bus_time_finish > Time.time)
			{
				// While boarding, the car stands still, and every 0.4 s at most one human is taken
				// from the first busy bus point.
				c_speed = 0;
				if (load_human < Time.time)
				{
					load_human = Time.time + 0.4f;
					// The break limits each tick to one passenger; the score is added both to this
					// car's payout and to the global bonus.
					for (int i = 0; i < bz.bus_point.Length; i ++)
					{
						if (bz.bus_point[i].buzzy && loaded_human < max_count_human)
						{
							bz.bus_point[i].buzzy = false;
							score += bz.bus_point[i].human.GetComponent<human>().score;
							GameState.bonus += bz.bus_point[i].human.GetComponent<human>().score;
							bz.bus_point[i].human.GetComponent<human>().Dest();
							bus_smile_obj[loaded_human] = Instantiate(smile, transform.position, new Quaternion()) as GameObject;
							bus_smile_obj[loaded_human].GetComponent<icon_in_game>().pivot = bus_smile[loaded_human];

							loaded_human ++;
							if (loaded_human > max_count_human)
								loaded_human = max_count_human;
							break;
						}
					}
				}
			}

			else 
			if (!car_break)
			{
				// Drift toward the target lane at 3 units per second; turning also slows the car
				// by 0.12 per frame. Braking (car_break) freezes this drift.
				if (pos_y < lines[i_line])
				{
					pos_y += 3 * Time.deltaTime;
					direct = edirection.Up;
					if (speed > 0)
						c_speed -= 0.12f;
					if (speed < 0)
					c_speed += 0.12f;
				}

				if (pos_y > lines[i_line])
				{
					pos_y -= 3 * Time.deltaTime;
					direct = edirection.down;
					if (speed > 0)
						c_speed -= 0.12f;
					if (speed < 0)
						c_speed += 0.12f;
				}

				// Keeps a turning car creeping forward at 0.1 instead of stopping or reversing.
				if (speed > 0 && c_speed < 0)
					c_speed = 0.1f;
				if (speed < 0 && c_speed > 0)
					c_speed = -0.1f;
			}
			//перемнная - растояни миже реальной линией и линиией, которую занимает машина
			float delta = lines [i_line] - pos_y;
			if (delta < 0)
				delta *= -1;
			//растояние миже текущей линией и предыдущей
			if (delta < 0.1f)
			{
				// Within 0.1 of the lane the car snaps onto it, so the drift above cannot
				// overshoot back and forth.
				pos_y = lines [i_line];
				//---разрыв линии
				if (direct != edirection.normal && rt_line != null)
				{
					Destroy (rt_line);
					rt_line = null;
				}
				direct = edirection.normal;
			}
			if (direct == edirection.normal)
			{
				if (spr.sprite != centerSprite)
					spr.sprite = centerSprite;
				sghost.sprite = null;
				sghost1.sprite = null;
				if (sshadow.sprite != shadowCenterSprite)
					sshadow.sprite = shadowCenterSprite;
			}
			// Full height of the current turn, taken as a positive value.
			float delta2 = lines[i_line] - old_line_y;
			if (delta2 < 0) 
				delta2 *= -1;

			//перевод имения растояния в спрайти для вернего поворота
			if (direct == edirection.Up) {
				// Frame index is the remaining distance relative to the turn height; for example,
				// delta 1, delta2 2 and 4 sprites give frame 2, so the ghosts get frames 3 and
				// then 3 again after clamping.
				int frame = (int)(delta * rightSprites.Length / delta2);
				if (frame > rightSprites.Length - 1)
					frame = rightSprites.Length - 1;
				if (spr.sprite != rightSprites [frame])
					spr.sprite = rightSprites [frame];
				if (sshadow.sprite != shadowRightSprites[frame])
					shadow.GetComponent<SpriteRenderer>().sprite = shadowRightSprites[frame];
				frame++;
				if (frame > rightSprites.Length - 1)
					frame = rightSprites.Length - 1;
				if (sghost.sprite != rightSprites [frame])
					ghost.GetComponent<SpriteRenderer> ().sprite = rightSprites [frame];

				frame ++;
				if (frame > rightSprites.Length - 1)
					frame = rightSprites.Length - 1;
				if (sghost1.sprite != rightSprites [frame])
					ghost1.GetComponent<SpriteRenderer> ().sprite = rightSprites [frame];
			}
			//перевод имения растояния в спрайти для ергрнего поворота

			if (direct == edirection.down) {
				int frame = (int)(delta * leftSprites.Length / delta2);

				if (frame > leftSprites.Length - 1)
					frame = leftSprites.Length - 1;
				if (spr.sprite != leftSprites [frame])
					spr.sprite = leftSprites [frame];
				if (sshadow.sprite != shadowLeftSprites [frame])
					sshadow.sprite = shadowLeftSprites [frame];
				frame += 1;
				if (frame > leftSprites.Length - 1)
					frame = leftSprites.Length - 1;
				if (sghost.sprite != leftSprites[frame])
					sghost.sprite = leftSprites[frame];
				frame += 1;
				if (frame > leftSprites.Length - 1)
					frame = leftSprites.Length - 1;
				if (sghost1.sprite != leftSprites[frame])
					sghost1.sprite = leftSprites[frame];
			}


			Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			//начат рисоватильне линии
			if (Input.GetMouseButtonDown(0))
				{
					// Only a press that starts on this car's own collider selects it for steering.
					RaycastHit2D ray = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
					if ((ray.collider != null)&&((ray.collider.gameObject == gameObject))) {
						select = true;
						time_tap = Time.time;
					}
				}		

			//----„-поставиттьн на паузу: время задается в time_break
			if (Input.GetMouseButton(0))
				{
				// Rays to the right and left of the press point catch a finger still on the car
				// after 0.3 s, which counts as a brake hold rather than a steer.
				RaycastHit2D ray = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.right);
					if ((ray.collider != null)&&(Time.time - time_tap > 0.3f)&&(select)&&((ray.collider.gameObject == gameObject))) {
						time_break_new = Time.time + time_break;
						}

				ray = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.mousePosition), -Vector3.right);
					if ((ray.collider != null)&&(Time.time - time_tap > 0.3f)&&(select)&&((ray.collider.gameObject == gameObject))) {
							time_break_new = Time.time + time_break;
						}
				}

			// Braking pulls c_speed toward zero by 0.4 per frame without crossing it, and marks
			// car_break so lane drift pauses.
			if (Time.time < time_break_new) {
				if (speed > 0) {
					c_speed -= 0.4f;
					if (c_speed < 0)
						c_speed = 0;
				}
				if (speed < 0) {
					c_speed += 0.4f;
					if (c_speed > 0)
						c_speed = 0;
				}
				car_break = true;

				// bbeep lets the horn play once per braking period; it is reset when the brake
				// ends.
				if (!bbeep)
				{
					if (GameState.sound)
						AudioSource.PlayClipAtPoint(beep_clips [UnityEngine.Random.Range (0, beep_clips.Length)], Vector3.zero);
					bbeep = true;
				}
			}
			else {
				car_break = false;
				bbeep = false;
			}


			//сама анимацияия машины
			transform.position = new Vector3(transform.position.x + c_speed * Time.deltaTime, pos_y - (pivot.transform.localPosition.y / 2), 0);

			//сконал обзор куда водитель поведет линию в случии нажатия
			int num = -1;
				// While selected, the guide line runs from the pivot to the lane nearest the
				// pointer.
				if (select)
				{
						if (rt_line == null)
							{
							rt_line = Instantiate(r_line) as GameObject;
							rrt_line = rt_line.GetComponent<line_render>();
							}
					rrt_line.start = pivot.transform.position;

					//определиться в какую линия следующий полет
						for (int i = 0; i < lines.Length; i++)
						{
						// A lane counts as a match when the pointer is within 1 unit of it; later
						// lanes overwrite earlier ones.
						float delta3 = lines[i] - mp.y;
						if (delta3 < 0)
							delta3 *= -1;
						if (delta3 < 1)
							num = i;
						}
						//----if max line from lines arr
						if (num == -1)
						{
						// Above the first lane selects lane 0, and below the last lane selects the
						// last one, so lines is expected to run top to bottom.
						if (mp.y > lines[0])
							num = 0;
						if (mp.y < lines[lines.Length - 1])
							num = lines.Length - 1;
						}

					float delta4=2;
					if (num > -1)
				{
					// The guide reaches ahead by the lane gap plus 1; for example, lanes 2 apart
					// give an end 3 units ahead in the travel direction.
					delta4 = lines[num] - lines[i_line];
					if (delta4 < 0)
						delta4 *= -1;
					delta4 += 1;
					if (delta4 < 0)
						delta4 *= -1;
					delta4 *= 1f;
				}

						if (num > -1) {
						if (rt_line != null)
							{
							if (speed < 0)
								rrt_line.end.Set (transform.position.x - delta4, lines [num], 0);
							else
				            	rrt_line.end.Set (transform.position.x + delta4, lines [num], 0);
							}
						}
					//----если рисоваьтьи не нужно
					else
						if (speed < 0)
							rrt_line.end.Set (transform.position.x - delta4, lines[i_line], 0);
						else
							rrt_line.end.Set (transform.position.x + delta4, lines[i_line], 0);
				}

				//если ne kolewat - вернуться то конечной точки
				if (!select)
				{
					// With no turn in progress, the guide line is dropped; during a turn it stays
					// pinned to the end_line saved at release.
					if (direct == edirection.normal)
						Destroy (rt_line);
					if (rt_line != null)
					{
						rrt_line.start = pivot.transform.position;
						if (speed < 0)
						rrt_line.end = new Vector3 (end_line.x, end_line.y);
					else
						rrt_line.end = new Vector3 (end_line.x, end_line.y);
					}
				}
			//---нажатие закончено - сохранить состоиние линии
			if ((Input.GetMouseButtonUp(0)) && (select))
				{
					// On release the chosen lane becomes i_line; with no lane found, the end point
					// defaults to 3 units ahead on the current lane.
					select = false;
					//----растяжени
					float length_line = 2 ; 
					if (length_line < 0)
						length_line *= -1;

					float delta5 = length_line;
					if (delta5 < 0)
						delta5 *= -1;
					delta5 ++;

					
					if (num > -1)
						{
						length_line = lines[num] - lines[i_line];
						if (length_line < 0)
							length_line *= -1;

						delta5 = length_line;
						if (delta5 < 0)
							delta5 *= -1;
						delta5 ++;

						// Recording the old lane's y before switching is what lets the frame
						// calculation above measure the turn height.
						old_line_y = lines[i_line];
						i_line = num;
						}

					if (speed < 0)
						end_line.Set (transform.position.x - delta5, lines [i_line]);
					else
						end_line.Set (transform.position.x + delta5, lines [i_line]);
				}
		}
	}

	/// <summary>
	/// Returns the direction from obj2 to obj1 in degrees within [0, 360): for example, 90 stays
	/// 90, while -90 becomes 270.
	/// </summary>
	float angle2(Vector3 obj1, Vector3 obj2) {
		float val = 0;
		float tmpX = obj1.x - obj2.x;
		float tmpY = obj1.y - obj2.y;
		val = Mathf.Atan2(tmpY, tmpX) * Mathf.Rad2Deg;

		if (val > 0)
			val -= 360;

		if (val < 0)
			val = 360 + val;
		
		return val;
	}

	void OnTriggerEnter2D (Collider2D obj)
	{
		// A bus boards only when it enters the zone already aligned to a lane, and only once,
		// because bus_is_load stays set.
		float delta = lines[i_line] - pos_y;
		if (delta < 0)
			delta *= -1;
		if (delta < 0.1f)
		if (obj.tag == "bus_zone")
		{
			if (bus && !bus_is_load)
			{
				// The first passenger is boarded after bus_time divided by the number of bus
				// points; later ones follow every 0.4 s.
				bus_time_finish = bus_time + Time.time;
				bz = obj.gameObject.GetComponent<bus_zone>();
				load_human = Time.time + (bus_time / bz.bus_point.Length);
				bus_is_load = true;
			}
		}
	}

	void OnCollisionEnter2D (Collision2D col)
	{
		if (col.collider != null) { 
			if ((col.collider.tag == "end_road")) {

				// The run counts as correct when the final lane index equals the num field; ids 3
				// and 4 both add to count_ambfire.
				if (num == i_line)
				{
					print ("норм");
					GameState.true_car ++;


					if (id == 2)
						GameState.count_sportcar ++;
					if (id == 3)
					{
						GameState.count_ambfire ++;
					}
					if (id == 4)
					{
						GameState.count_ambfire ++;
					}
					GameState.humans += loaded_human;

					// Passenger icons are released, and they are also destroyed unless the job
					// type is count_human.
					if (loaded_human > 0)
					{
						for (int i = 0; i < loaded_human; i ++)
						{
							bus_smile_obj[i].GetComponent<icon_in_game>().MarkFree();
							if (GameState.gam_control.j_type != "count_human")
								bus_smile_obj[i].GetComponent<icon_in_game>().DestroySelf();
						}
							if (GameState.sound)
								AudioSource.PlayClipAtPoint(icon_clip, Vector3.zero);
					}

					GameObject data  = Instantiate(score_fx, transform.position, new Quaternion()) as GameObject;
					data.GetComponent<text_fx_score>().text.text  = "+ " + score.ToString();
					data.GetComponent<text_fx_score>().text.color = new Color32(25, 255, 25, 255);
					GameState.score += score;
					// The carried icon counts toward whichever job type is active: count_cash,
					// collect or count_flash.
					if ((icon_cash != null)&&(GameState.gam_control.j_type == "count_cash"))
					{
						icon_cash.GetComponent<icon_in_game>().MarkFree();
						GameState.car_cash ++;
						if (GameState.sound)
							AudioSource.PlayClipAtPoint(icon_clip, Vector3.zero);
					}
					if ((icon_cash != null)&&(GameState.gam_control.j_type == "collect"))
					{
						icon_cash.GetComponent<icon_in_game>().MarkFree();
						GameState.collect ++;
						if (GameState.sound)
						AudioSource.PlayClipAtPoint(icon_clip, Vector3.zero);
					}
					if ((icon_cash != null)&&(GameState.gam_control.j_type == "count_flash"))
					{
						icon_cash.GetComponent<icon_in_game>().MarkFree();
						GameState.count_flash ++;
						if (GameState.sound)
						AudioSource.PlayClipAtPoint(icon_clip, Vector3.zero);
					}
					Destroy(data, 0.7f);
				}
				else
				{
					// A wrong lane subtracts the same score, counts a failure and destroys any
					// carried icons.
					print ("не норм");
					if (GameState.sound)
					AudioSource.PlayClipAtPoint(error_clip, Vector3.zero);
					GameObject data  = Instantiate(score_fx, transform.position, new Quaternion()) as GameObject;
					data.GetComponent<text_fx_score>().text.text  = "- " + score.ToString();
					data.GetComponent<text_fx_score>().text.color = new Color32(255, 0, 0, 255);
					Destroy(data, 0.7f);
					GameState.score -= score;
					GameState.fail_car ++;

					if (loaded_human > 0)
					{
						for (int i = 0; i < loaded_human; i ++)
						{
							bus_smile_obj[i].GetComponent<icon_in_game>().DestroySelf();
						}
					}
					if (icon_cash != null)
					icon_cash.GetComponent<icon_in_game>().DestroySelf();
				}
					// Removing the colliders stops repeat hits while the car stays visible for 2
					// more seconds.
					Destroy(gameObject.collider2D);
					if (p_go != null)
						Destroy(p_go.gameObject.collider2D);
					Destroy(gameObject, 2);
					Destroy (rt_line);
					// A press held on from here draws no new guide line while the car lingers.
					select = false;
				}

				// Any car other than p_go causes a crash: an explosion plays, the car stops and
				// the game ends.
				if (col.collider.tag == "car")
					if (p_go != col.collider.gameObject) { 
						
						if (GameState.sound)
						AudioSource.PlayClipAtPoint(crash_clip, Vector3.zero);
						Destroy(Instantiate(expl, col.contacts[0].point, new Quaternion()) as GameObject 
							, 2);
						speed = 0;
						c_speed = 0;
						GameState.gam_control.game_over();
						print ("авария");
					}
			}
	}
}
