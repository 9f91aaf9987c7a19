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
			Vector3 lt = new Vector3(transform.position.x - box.size.x/2 + box.center.x, transform.position.y + box.size.y/2 + box.center.y);
			Vector3 rt = new Vector3(transform.position.x + box.size.x/2 + box.center.x, transform.position.y + box.size.y/2 + box.center.y);
			Vector3 ld = new Vector3(transform.position.x - box.size.x/2 + box.center.x, transform.position.y - box.size.y/2 + box.center.y);
			Vector3 rd = new Vector3(transform.position.x + box.size.x/2 + box.center.x, transform.position.y - box.size.y/2 + box.center.y);

			Debug.DrawLine(lt, rt, c);
			Debug.DrawLine(lt, ld, c);
			Debug.DrawLine(rt, rd, c);
			Debug.DrawLine(ld, rd, c);
		}
	}
}
