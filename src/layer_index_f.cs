using UnityEngine;

[ExecuteInEditMode]
public class layer_index_f : MonoBehaviour {
	public int add_order;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Same screen-height ordering as layer_index, moved by add_order for objects that must sit
		// above or below their neighbours.
		if(GetComponent<SpriteRenderer>()!=null)
			GetComponent<SpriteRenderer>().sortingOrder = (int)(Screen.height-Camera.main.WorldToScreenPoint(transform.position).y)+add_order;
	}
}
