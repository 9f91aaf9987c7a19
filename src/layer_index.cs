using UnityEngine;

[ExecuteInEditMode]
public class layer_index : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Lower positions on screen get a higher order, so they draw in front; for example, screen
		// y 100 on an 800-pixel screen gives 700.
		if(GetComponent<SpriteRenderer>()!=null)
			GetComponent<SpriteRenderer>().sortingOrder = (int)(Screen.height-Camera.main.WorldToScreenPoint(transform.position).y);
	}
}
