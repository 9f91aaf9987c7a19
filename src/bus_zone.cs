/*
 * Holds a set of spot objects and, once a job is loaded while j_bus is off, removes its own 2D box
 * collider.
 */
using UnityEngine;

public class bus_zone : MonoBehaviour {
	
	public GameObject[] points;
	
	public struct bus_points{public GameObject point;public GameObject human;public bool buzzy;};
	public bus_points[] bus_point;

	private bool disab;
	
	void Start () {
		// Each entry wraps the points element at the same index; human and buzzy keep their
		// defaults of null and false.
		bus_point = new bus_points[points.Length];
		for(int a=0;a<points.Length;a++)
		{
			bus_point[a].point = points[a];
		}
	}
	
	void Update () {
		if((GameState.gam_control.j_bus == false) && (disab == false))
		{
			if((GameState.gam_control.loadjob == true) && (GameState.gam_control.jload == true))
			{
				// Destroy is deferred, so the first later frame that finds no collider sets disab,
				// which ends these checks.
				if(GetComponent<BoxCollider2D>() != null)
					Destroy(GetComponent<BoxCollider2D>());
				else
					disab = true;
			}
		}
	}
}
