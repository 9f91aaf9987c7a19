/*
 * An icon that follows pivot until MarkFree is called, then flies to the object tagged "ico_bar"
 * and destroys itself on arrival.
 */
using UnityEngine;

public class icon_in_game : MonoBehaviour {
	public GameObject target;
	public GameObject pivot;
	public bool isfree;
	void Start () {
		target = GameObject.FindGameObjectWithTag("ico_bar");
		
	}
	
	public void MarkFree(){
		isfree = true;
	}
	
	public void DestroySelf(){
		Destroy(gameObject);
	}
	
	void Update () {
		if(!isfree)
			transform.position = pivot.transform.position;
		if(isfree){
			// angle2 gives the bearing from target to icon in [0,360); subtracting 270, with y
			// applied negated below, turns it into a step toward the target. The speed is 1.2
			// times the remaining distance per second, so the icon slows as it nears.
			float angle = angle2(transform.position , target.transform.position)-270;			
			
			float dist = Vector2.Distance(transform.position , target.transform.position)*1.2f;
			
			float MoveX = Mathf.Cos(angle * Mathf.PI / 180) * Time.deltaTime*dist;
			float MoveY = Mathf.Sin(angle * Mathf.PI / 180) * Time.deltaTime*dist;
			
			transform.position = new Vector2(transform.position.x + MoveX,transform.position.y - MoveY);
		
			if(Vector2.Distance(transform.position , target.transform.position)<0.4f){			
				Destroy(gameObject);
			}
		}
	}
	
	private float angle2(Vector3 obj1, Vector3 obj2){        
		float ang =0;         
        float xd = obj1.x - obj2.x;         
        float yd = obj1.y - obj2.y;         
        ang = (Mathf.Atan2(xd, yd)) * 180 / Mathf.PI;         
        if (ang > 0) ang -= 360;         
        if (ang < 0) ang = 360 + ang;        
		return ang; 
	} 
}
