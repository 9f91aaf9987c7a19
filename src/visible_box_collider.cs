/*
 * Outside play mode, draws the attached BoxCollider2D outline each frame. The corners are built
 * from size and center offset in local space, then transformed to world space so rotation and
 * scale show.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class visible_box_collider : MonoBehaviour {
	private BoxCollider2D box;
	public Color32 c = new Color32(255,0,0,255);

	void Start ()
	{

	}

	void Update ()
	{
		if (!Application.isPlaying)
		{
			box = GetComponent<BoxCollider2D>();
			Vector3 lt = transform.TransformPoint(new Vector3(- box.size.x/2 + box.center.x, box.size.y/2 + box.center.y));
			Vector3 rt = transform.TransformPoint(new Vector3(box.size.x/2 + box.center.x, box.size.y/2 + box.center.y));
			Vector3 ld = transform.TransformPoint(new Vector3(- box.size.x/2 + box.center.x, - box.size.y/2 + box.center.y));
			Vector3 rd = transform.TransformPoint(new Vector3(box.size.x/2 + box.center.x, - box.size.y/2 + box.center.y));

			Debug.DrawLine(lt, rt, c);
			Debug.DrawLine(lt, ld, c);
			Debug.DrawLine(rt, rd, c);
			Debug.DrawLine(ld, rd, c);
		}
	}
}
