/*
 * Shows a Google +1 button on the main menu, and in the store while a one-time gift is unclaimed.
 * The first click in the store grants in-game money. The object survives scene loads, so one
 * button and one connectivity check serve every scene. Update shows, moves or hides the button for
 * the current scene every frame.
 */
using UnityEngine;
using System.Net;

public class gplus : MonoBehaviour {

	public AN_PlusButton PlusButton;

	public Vector3 pos_store;
	private bool inet;


	/// <summary>
	/// Sends a HEAD request so only headers are fetched. Any exception, such as a timeout or a
	/// failed lookup, gives false. The call blocks until the request ends.
	/// </summary>
	public static bool IsConnectionToServerOk()
	{
	    // start a request to a url: the setting CONNECTION_CHECK_URL where it is given
	    WebRequest request = WebRequest.Create(System.Environment.GetEnvironmentVariable("CONNECTION_CHECK_URL") ?? "http://google.com");
	    // do not download content, just the header.
	    request.Method = "HEAD";

		WebResponse response = null;
	    // receive answer 
	    try {
	        response = request.GetResponse();
	        response.Close();
	    } catch {
	        response = null;
	    }
	 
	    return (response != null);
	}
	
	void Awake(){
		GameObject.DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
		
		string app_url 					= "https://play.google.com/store/apps/details?id=com.sylazo.trafficconductor";
		PlusButton 						= new AN_PlusButton(app_url, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
		
		float main_plus_pos_x = Camera.main.WorldToScreenPoint(transform.position).x;
		float main_plus_pos_y = Camera.main.WorldToScreenPoint(transform.position).y;
		
		// Unity's screen y grows upward while the button is placed from the top, hence the flip:
		// on a 720-pixel screen, y 100 becomes 620.
		PlusButton.SetPosition((int)main_plus_pos_x, Screen.height - (int)main_plus_pos_y);
		
		if(Application.loadedLevelName!="main_menu")
			PlusButton.Hide();
			
		PlusButton.ButtonClicked += ButtonClicked;
		// inet is set only here, once for the object's life, so connectivity gained or lost later
		// is not seen.
		inet = IsConnectionToServerOk();
	}
	
	void ButtonClicked() {
		switch(Application.loadedLevelName){
		case "main_menu":
			break;
		case "store":
			if(PlayerPrefs.GetInt("gift")==0){
				GameState.money += 5000;
				GameState.SaveMoney();
			}
			break;
		}
		// A click in any scene sets gift, so after a click on the main menu the store neither pays
		// out nor shows the button.
		PlayerPrefs.SetInt("gift",1);
	}
	
	public void hide(){
		PlusButton.Hide();
	}
	
	void Update()
	{
		float plus_pos_x = 0;
		float plus_pos_y = 0;
		if(inet){
			switch(Application.loadedLevelName){
			
			case "store":	
				if(PlayerPrefs.GetInt("gift")==0){
					if(!PlusButton.IsShowed)
						PlusButton.Show();
					
					plus_pos_x = Camera.main.WorldToScreenPoint(pos_store).x;
					plus_pos_y = Camera.main.WorldToScreenPoint(pos_store).y;
					PlusButton.SetPosition((int)plus_pos_x, Screen.height - (int)plus_pos_y);
				}
				if(PlayerPrefs.GetInt("gift")!=0){
					if( PlusButton.IsShowed){
						PlusButton.Hide();
					}
				}
				break;
			// On the main menu the button stays shown at its own place, as Start leaves it.
			case "main_menu":
				if(!PlusButton.IsShowed)
					PlusButton.Show();
				
				plus_pos_x = Camera.main.WorldToScreenPoint(transform.position).x;
				plus_pos_y = Camera.main.WorldToScreenPoint(transform.position).y;
				PlusButton.SetPosition((int)plus_pos_x, Screen.height - (int)plus_pos_y);
				break;
			default:
				PlusButton.Hide();
				break;
			}
		}
		if(!inet){
			if(PlusButton.IsShowed){
				PlusButton.Hide();
			}
		}
		
    }
	
}
