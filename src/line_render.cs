/*
 * Draws a dotted line from start to end out of child sprite objects and rebuilds them whenever the
 * needed dot count changes.
 */
using UnityEngine;

public class line_render : MonoBehaviour {

	public Sprite sp_point;
	public Sprite sp_end;
	public int count_point;
	GameObject[] points;
	public Vector3 start;
	public Vector3 end;
	
	void Start () {
		if(count_point>=1){
			points = new GameObject[count_point];
			for(int i=0;i<count_point;i++){
				points[i] = new GameObject("point");
				points[i].transform.parent = transform;
				points[i].transform.localPosition = Vector2.zero;
				points[i].AddComponent<SpriteRenderer>().sprite=sp_point;
			}
			points[points.Length-1].name = "end";
			points[points.Length-1].GetComponent<SpriteRenderer>().sprite=sp_end;			
		}
	}
	
	void Update () {
		
		// Three dots per unit of length, truncated, with at least one: a length of 2.5 gives 7.
		count_point = (int)(Vector2.Distance(start,end)*3);
		if(count_point<=0)
			count_point = 1;
		if(points==null || count_point!=points.Length){
			// Destroy takes effect at the end of the frame, so the old dots disappear once the new
			// set is in place.
			foreach(Transform child in transform){
				Destroy(child.gameObject);
			}
			points = new GameObject[0];
			if(count_point>=0){
				points = new GameObject[count_point];
				
				for(int i=0;i<count_point;i++){
					points[i] = new GameObject("point");
					points[i].transform.parent = transform;
					points[i].transform.localPosition = Vector2.zero;
					points[i].AddComponent<SpriteRenderer>().sprite=sp_point;
				}
				points[points.Length-1].name = "end";
				points[points.Length-1].GetComponent<SpriteRenderer>().sprite=sp_end;
			}
		}
		
		if(points.Length>0){
			// Dots sit at fractions i/(count-1) along the line, so 7 dots sit at 0, 1/6 and
			// onward; with one dot the loop is skipped. The end sprite sits on end and is mirrored
			// when start.x is at or to the right of end.x.
			for(int i=0;i<points.Length-1;i++){
				points[i].transform.position = Vector2.Lerp(start,end,(float)i/(count_point-1));
			}		
			points[points.Length-1].transform.position = Vector2.Lerp(start,end,1);
			if(start.x-end.x>=0)
				points[points.Length-1].transform.localScale = new Vector2(-1,1);
			if(start.x-end.x<0)
				points[points.Length-1].transform.localScale = new Vector2(1,1);
		}
	}
}
