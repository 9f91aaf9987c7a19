/*
 * Loads the named scene when the press starts on this object's own collider. The click sound plays
 * first, and the load is delayed 0.2 s through Invoke. The pushed flag blocks any second press
 * from scheduling another load.
 */
using UnityEngine;

public class open_scene : MonoBehaviour {

    public string scene;
    public AudioClip click;
    private bool pushed;
	void Start () {
	
	}
	
	void Update () {
        Vector2 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            if (!pushed)
            {
                RaycastHit2D ray = Physics2D.Raycast(mp, Vector3.forward);
                if (ray.collider != null)
                    if (ray.collider.gameObject == gameObject)
                    {
                        pushed = true;
                        if (GameState.sound)
                            AudioSource.PlayClipAtPoint(click, Vector2.zero);
                        Invoke("load", 0.2f);
                    }
            }
        }
	}

    void load()
    {
        Application.LoadLevel(scene);
    }
}
