/*
 * A mission briefing panel that keeps the game paused while it exists, shows the mission title and
 * text, and closes when button is clicked.
 */
using UnityEngine;

public class level_info : MonoBehaviour {
	public GameObject button;
	public TextMesh z1;
	public TextMesh z2;
	
	void Start () {
		GameState.control.show_smart();
	}
	
	void Update () {
		GameState.gamepause = true;
		// Both texts are localized, "%c%" becomes the goal count and a literal "/n" becomes a line
		// break; with j_count 5, "%c% waves" reads "5 waves".
		if(GameState.gam_control.j_text != string.Empty){
			string t1 = GameState.gam_control.j_title;
			string t2 = GameState.gam_control.j_text;
			t1 = Localization.get(t1);
			t2	= Localization.get(t2);
			t1 = t1.Replace("%c%",GameState.gam_control.j_count.ToString());
			t2 = t2.Replace("%c%",GameState.gam_control.j_count.ToString());
			
			t1 = t1.Replace("/n","\n");
			t2 = t2.Replace("/n","\n");
			
			z1.text = t1;
			z2.text = t2;
		}
		Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(Input.GetMouseButtonDown(0)){
			RaycastHit2D wF = Physics2D.Raycast(mouse, Vector3.forward);
			if(wF.collider!=null){
				if(wF.collider.gameObject==button){
					GameState.gamepause = false;
					GameState.control.hide_smart_baner();
					Destroy(gameObject);
				}
			}
		}
	}
}
