/*
 * Keeps a shared Google Play Games connection flag in step with connection events and opens the
 * leaderboards when this object is clicked. Start subscribes to the static events and connects
 * automatically unless the last recorded state was a disconnect. The handlers keep
 * GameState.conected_gsm and the "gsm_disconect" preference current.
 */
using UnityEngine;

public class GamesServicesButton : MonoBehaviour {
	public bool button;
	public AudioClip aclick;
	void Start () {
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayConnection.ActionPlayerDisconnected += ActionPlayerDisconnected;
		
		if(!GameState.conected_gsm){
			if(PlayerPrefs.GetInt("gsm_disconect")==0)
				SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}
	
	/// <summary>
	/// Unsubscribes from the static events, which would otherwise keep calling the handlers of this
	/// destroyed component.
	/// </summary>
	void OnDestroy () {
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		GooglePlayConnection.ActionPlayerDisconnected -= ActionPlayerDisconnected;
	}
	
	void ActionPlayerDisconnected () {
		GameState.conected_gsm = false;
		// The value 1 stops Start from connecting automatically in later sessions until a
		// successful connection resets it.
		PlayerPrefs.SetInt("gsm_disconect",1);
	}
	
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			GameState.conected_gsm = true;
			PlayerPrefs.SetInt("gsm_disconect",0);
		} else {
			GameState.conected_gsm = false;
		}
	}
	
	void Update () {
		if(button){
			Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(Input.GetMouseButtonDown(0)){
				RaycastHit2D wF = Physics2D.Raycast(mouse, Vector3.forward);
				if(wF.collider!=null){
					if(wF.collider.gameObject==gameObject){
						if(GameState.sound)
							AudioSource.PlayClipAtPoint(aclick,Vector3.zero);
						
						if(!GameState.conected_gsm){
							SA_Singleton<GooglePlayConnection>.instance.connect();
						}
						
						SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI ();
					}
				}
			}
		}
	}
}
