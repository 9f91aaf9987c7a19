/*
 * Handles taps on the in-game pause panel. Toggling it opens or closes the panel and pauses the
 * game, while the menu and replay buttons spawn a fade effect and load a scene 1.5 seconds later.
 * Each button sets scene before load runs, and load resets GameState first.
 */
using UnityEngine;

public class ingame_ui : MonoBehaviour {

	public GameObject open_close;
	public GameObject main_menu;
	public GameObject replay;

	public GameObject main_menu2;
	public GameObject replay2;
	public GameObject replay3;
	
	public bool open;

	public GameObject fx_cam;
    
    void Start () {
		
	}

    void LateUpdate()
    {
        // Whenever no object named level_info exists, the banner is hidden again on every frame.
        if (GameObject.Find("level_info") == null)
            GameState.control.hide_smart_baner();
    }

	void Update () {
        if(Input.GetMouseButtonDown(0))
        {
            // A ray cast along z from the tapped world point finds the 2D collider under the
            // pointer.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
			
			if(hit.collider != null)
			{
				// Toggling is blocked after game over, and open and gamepause always flip
				// together.
				if(hit.collider.gameObject == open_close && GameState.gameover == false)
				{
					if(open)
					{
						open = false;
						GameState.gamepause = false;
					}
					else
					{
						open=true;
						GameState.gamepause = true;
					}
					
					if(open)
					{
						GetComponent<Animator>().SetTrigger("open");
					}
					else
					{
						GetComponent<Animator>().SetTrigger("close");
					}
					if(GameState.sound)
					{
						AudioSource.PlayClipAtPoint(click,Vector2.zero);	
					}
				}


				if(hit.collider.gameObject == main_menu || hit.collider.gameObject == main_menu2)
				{	
					// Scheduling before scene is set still works, because load reads scene only
					// when it fires.
					Invoke("load",1.5f);
					scene = "main_menu";
					GameObject cam_done = Instantiate(fx_cam,Vector3.zero,new Quaternion()) as GameObject;
					// This is set right after Instantiate, before the instance's Start runs, so
					// its sprites also get the idle_in trigger.
					cam_done.GetComponent<fade_cam>().fade_in = true;
					if(GameState.sound)
					{
						AudioSource.PlayClipAtPoint(click,Vector2.zero);	
					}
				}


				if(hit.collider.gameObject == replay || hit.collider.gameObject == replay2)
				{
					Invoke("load",1.5f);
					// Replay reloads the level that is currently loaded, by its name.
					scene = Application.loadedLevelName;
					GameObject cam_done = Instantiate(fx_cam,Vector3.zero,new Quaternion()) as GameObject;
					cam_done.GetComponent<fade_cam>().fade_in = true;
					
					if(GameState.sound)
					{
						AudioSource.PlayClipAtPoint(click,Vector2.zero);	
					}
				}
			}
		}
	}
	
	private string scene;
	public AudioClip click;
	
	private void load ()
	{
		// State is reset before the load so the next scene starts from cleared values.
		GameState.reset();
		Application.LoadLevel(scene);
	}
}
