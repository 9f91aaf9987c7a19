/*
 * Draws a horizontal debug line len units long from each lane object, including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class line_spawner : MonoBehaviour {
	public GameObject[] lines;
	public float len;
	void Start () {
	
	}

	void Update () {
		foreach(GameObject o in lines)
		Debug.DrawLine(o.transform.position, o.transform.position + new Vector3(len, 0, 0));
	}
}
