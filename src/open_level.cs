using UnityEngine;

/// <summary>
/// A mission button: a level select card, or the next-mission button that game_control sets.
/// </summary>
public class open_level : MonoBehaviour {

	public int job;
	public string scene;
	public AudioClip click;
	private bool pushed;

	void Update () {
		Vector2 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0) && !pushed)
		{
			RaycastHit2D ray = Physics2D.Raycast(mp, Vector3.forward);
			if (ray.collider != null && ray.collider.gameObject == gameObject)
			{
				// The first mission is always open; any other once the one before it is done.
				if (job == 0 || PlayerPrefs.GetInt("job_" + (job - 1)) == 1)
				{
					pushed = true;
					if (GameState.sound)
						AudioSource.PlayClipAtPoint(click, Vector2.zero);
					Invoke("load", 0.2f);
				}
			}
		}
	}

	// The round is reset as the scene changes, so that the old one does not go on unpaused.
	void load()
	{
		GameState.reset();
		GameState.id_job = job;
		Application.LoadLevel(scene);
	}
}
