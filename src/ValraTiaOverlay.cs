using UnityEngine;

public static class ValraTiaOverlay 
{
	
	static int param = 0;
	static string scene_return;
	
	/// <summary>
	/// Looked up once when the class is first used, so a ValraTia object must exist at that moment.
	/// </summary>
	static GameObject P = GameObject.Find("ValraTia");
	
	static bool show = true;
	public static bool isConnection = true;
	
	
	static bool first = true;
	
	
	public static void Show(int _param = 0, string _scene_return = "") {
		P.SetActive(true);
		show = true;
		scene_return = _scene_return;
		
		// isConnection is public. Once it is set false, the next Show reloads config and sets it
		// back to true.
		if(isConnection == false) {
			isConnection = true;
			P.GetComponent<valratia>().LoadConfig();
		}
		
		param = _param;
		
		P.GetComponent<valratia>().setSpriteExit();
	}
	
	
	/// <summary>
	/// Param 1 quits the application, and a non-empty scene_return is loaded after hiding.
	/// </summary>
	public static void Hide() {
		P.SetActive(false);
		show = false;
		
		
		first = false;
		
		if(param == 1) {
			//выход из игры
			
			Application.Quit();
		}
		
		if(scene_return != "" && scene_return != null) {
			Application.LoadLevel(scene_return);
		}
	}
	
	public static bool isFirst() {
		return first;
	}
	
	
	public static bool isShow() {
		return show;
	}
}
