/*
 * Opens the configured url when a press starts on this object's own collider.
 */
using UnityEngine;

public class open_url : MonoBehaviour {

	public string url;


	void Start () {
	
	}
	
	void Update () {
		Vector2 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
				RaycastHit2D ray = Physics2D.Raycast(mp, Vector3.forward);
				if (ray.collider != null)
					if (ray.collider.gameObject == gameObject)
				{
					Application.OpenURL(url);
				}
		}
	}
}
