/*
 * Debug buttons: the first calls Show(1), so a later Hide quits the game.
 */
using UnityEngine;

public class test : MonoBehaviour 
{
	
	
	
	void Start () {
	
	}
	
	void OnGUI() {
		if(GUI.Button(new Rect(0, 0, 100, 30), "Показать")) {
			ValraTiaOverlay.Show(1);
		}
		
		if(GUI.Button(new Rect(110, 0, 100, 30), "Спрятать")) {
			ValraTiaOverlay.Hide();
		}		
	}
	
	void Update () {
	
	}
}
