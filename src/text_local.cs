/*
 * Fills the attached text mesh with the localized string for local_id and refreshes it whenever
 * the default language changes.
 */
using UnityEngine;

public class text_local : MonoBehaviour {

	public string local_id;
	private SystemLanguage lang;
	
	void Start () {
		GetComponent<TextMesh>().text = Localization.get(local_id);
		lang = Localization.default_language;
	}
	
	void Update () {

		// lang caches the language last used, so a lookup repeats only after a change.
		if(Localization.default_language != lang)
		{
			lang = Localization.default_language;
			GetComponent<TextMesh>().text = Localization.get(local_id);
		}
	}
}
