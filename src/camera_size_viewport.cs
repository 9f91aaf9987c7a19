/*
 * Draws the main camera's visible world rectangle with debug lines every frame, including in the
 * editor, by projecting the four screen corners.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class camera_size_viewport : MonoBehaviour {
	public Color32 c = new Color32(255, 0, 0, 255);
	void Start ()
	{
	
	}

	void Update ()
	{
		Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
		Vector3 topLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height));
		Vector3 downLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0));
		Vector3 downRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0));

		Debug.DrawLine (topRight, topLeft, c);
		Debug.DrawLine (topRight, downRight, c);
		Debug.DrawLine (downLeft, downRight, c);
		Debug.DrawLine (downLeft, topLeft, c);
	}
}
