/*
 * Pins the object horizontally to the left or right edge of the main camera view, shifted by
 * offset. It does this every frame, or only once when noupdate is set, and it also runs in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class position_UI : MonoBehaviour {

	public bool left;
	public bool right;
	public float offset;
	public bool noupdate;
	private bool one_update;

	void Start () {

	}
	
	void Update () {
		if(noupdate == false)
		{
			if(left == true)
			{
				// The screen's top-right corner in world space gives the right edge x, and
				// negating it mirrors that edge about x 0. With an edge of 5 and an offset of 1,
				// left gives -4 and right gives 6.
				transform.position = new Vector3(-(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)).x) + offset,transform.position.y,transform.position.z);
			}

			if(right == true)
			{
				transform.position = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)).x) + offset,transform.position.y,transform.position.z);
			}
		}
		
		// With noupdate set, placement happens on the first frame only. If left and right are both
		// set, right wins because it is applied last.
		if((noupdate == true) && (one_update == false))
		{
			one_update = true;
			
			if(left == true)
			{
				transform.position = new Vector3(-(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)).x) + offset,transform.position.y,transform.position.z);
			}
			
			if(right == true)
			{
				transform.position = new Vector3((Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)).x) + offset,transform.position.y,transform.position.z);
			}
		}
	}
}
