/*
 * A pedestrian that walks along x from its spawn and claims a free stop point when it enters a bus
 * zone. It then walks to that point and triggers a boarding animation. It releases its claimed
 * point when it walks farther than dist from spawn or when Dest is called, then destroys itself.
 */
using UnityEngine;

public class human : MonoBehaviour {
	public float speed;
	public bool d_left;
	public bool d_right;
	public GameObject spawn;
	public float dist;
	public GameObject bus_point;
	public bus_zone busZone;
	public GameObject anim;
	public bool isLock;
	public int score;
	public AudioClip load_clip;
	
	void Start () {
		// Left walkers are mirrored and get a negative speed, so speed*Time.deltaTime moves them
		// toward smaller x.
		if(d_left){
			transform.localScale = new Vector3(-1,1,1);
			speed *= -1;
		}
		anim.GetComponent<Animator>().speed = 0.2f;
	}
	
	void Update () {
		if(!GameState.gamepause){
			if(bus_point==null){
				transform.position = new Vector3(transform.position.x + speed * Time.deltaTime,transform.position.y,transform.position.z);
			}else{
				// Both branches step toward the point along x only; for a left walker speed is
				// negative, so subtracting it moves right. Within 0.2 units, right walkers fire
				// "down" and left walkers fire "up", on every frame while in range.
				if(d_right){
					if(bus_point.transform.position.x>transform.position.x){
						transform.position = new Vector3(transform.position.x + speed * Time.deltaTime,transform.position.y,transform.position.z);
					}
					if(bus_point.transform.position.x<transform.position.x){
						transform.position = new Vector3(transform.position.x - speed * Time.deltaTime,transform.position.y,transform.position.z);
					}
					if(Vector2.Distance(bus_point.transform.position,transform.position)<0.2f){
						anim.GetComponent<Animator>().SetTrigger("down");
					}
				}
				if(d_left){
					if(bus_point.transform.position.x>transform.position.x){
						transform.position = new Vector3(transform.position.x - speed * Time.deltaTime,transform.position.y,transform.position.z);
					}
					if(bus_point.transform.position.x<transform.position.x){
						transform.position = new Vector3(transform.position.x + speed * Time.deltaTime,transform.position.y,transform.position.z);
					}
					if(Vector2.Distance(bus_point.transform.position,transform.position)<0.2f){
						anim.GetComponent<Animator>().SetTrigger("up");
					}
				}
			}
			// Freeing the point here lets another pedestrian claim it.
			if(Vector2.Distance(transform.position,spawn.transform.position)>dist){
				if(busZone!=null){
					for(int i = 0;i<busZone.bus_point.Length;i++){
						if(busZone.bus_point[i].point == bus_point){
							busZone.bus_point[i].buzzy = false;
						}
					}
				}
				Destroy(gameObject);
			}		
		}
	}
	
	public void Dest(){
		if(busZone!=null){
			for(int i = 0;i<busZone.bus_point.Length;i++){
				if(busZone.bus_point[i].point == bus_point){
					busZone.bus_point[i].buzzy = false;
				}
			}
		}
		if(GameState.sound)
			AudioSource.PlayClipAtPoint(load_clip,Vector3.zero);
		Destroy(gameObject);
	}
							
	void OnTriggerEnter2D(Collider2D obj){
		// Only the first bus zone counts. The pedestrian claims the first point whose buzzy flag
		// is false and records itself there. If every point is taken, busZone is cleared so a
		// later zone entry can try again.
		if(obj.tag == "bus_zone" && busZone == null){
			busZone = obj.GetComponent<bus_zone>();
			bool b = false;
			for(int i = 0;i<busZone.bus_point.Length;i++){
				if(!busZone.bus_point[i].buzzy){
					busZone.bus_point[i].buzzy = true;
					bus_point = busZone.bus_point[i].point;
					busZone.bus_point[i].human = gameObject;
					b = true;
					break;
				}
			}
			if(!b)
				busZone = null;
		}
	}
}
