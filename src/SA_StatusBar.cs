/*
 * Shows one string on a title TextMesh and its shadow; the static text property finds the scene's
 * status bar, returning empty or ignoring writes when none exists.
 */
using UnityEngine;

public class SA_StatusBar : MonoBehaviour {

	public TextMesh title;
	public TextMesh shadow;
	
	
	public static string text {
		get {
			SA_StatusBar obj = GameObject.FindObjectOfType<SA_StatusBar>();
			if(obj == null) {
				return string.Empty;
			} else {
				return obj.title.text;
			}
		}

		set {
			SA_StatusBar obj = GameObject.FindObjectOfType<SA_StatusBar>();
			if(obj == null) {
				return;
			} else {
				obj.SetText(value);
			}
		}
	}


	public void SetText(string text) {
		title.text = text;
		shadow.text = text;
	}
}
