/*
 * Sets orthographic size so targetWidth design pixels span the screen, also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class camera_helper : MonoBehaviour 
{
	
	
	public int targetWidth = 640; // это у меня разрешение дизайна
	public float pixelsToUnits = 100f;
	
	
	void Start () {
	
	}
	
	void Update () {
		
		// For 640 on 1280x720: height 360, size 1.8.
		int height = Mathf.RoundToInt((float)targetWidth / Screen.width * Screen.height); 
	                    
		camera.orthographicSize = (height / pixelsToUnits) / 2;
	}
}
