/*
 * Runs the main menu settings panel. On start it restores the sound, music and language choices
 * from PlayerPrefs and shows them, and taps then open or close the panel or flip one setting. Each
 * flip updates GameState or Localization, the matching cross-out or flag sprite, and the saved
 * preference together, so the live value, what is shown and what is stored stay in step. Click
 * sounds play only while sound is on.
 */
using UnityEngine;

public class main_menu_settings : MonoBehaviour {

	public Animator anim;
	public bool open;
	
	public GameObject audio;
	public GameObject music;
	public GameObject disable_audio;
	public GameObject disable_music;
	
	public GameObject lang;
	public Sprite ru;
	public Sprite en;

    public TextMesh money;

	public AudioClip click;

    void Start () {
		anim = GetComponent<Animator>();

		// The first key marks that preferences have been saved before; on a first run both
		// settings are stored as on and the GameState values are left as they are.
		if(PlayerPrefs.GetInt("first") == 1)
		{
			// Only a stored 0 turns a setting off; any other value leaves GameState as it is.
			if(PlayerPrefs.GetInt("sound") == 0)
				GameState.sound = false;

			if(PlayerPrefs.GetInt("music") == 0)
				GameState.music = false;

		}
		else
		{

			PlayerPrefs.SetInt("sound",1);
			PlayerPrefs.SetInt("music",1);
		}

		PlayerPrefs.SetInt("first",1);

		// Any saved value other than rus or eng leaves the default language untouched.
		if(PlayerPrefs.GetString("def_lang") == "rus")
			Localization.default_language = SystemLanguage.Russian;

		if(PlayerPrefs.GetString("def_lang") == "eng")
			Localization.default_language = SystemLanguage.English;

		if(GameState.sound)
			disable_audio.SetActive(false);
		else
			disable_audio.SetActive(true);

		if(GameState.music)
			disable_music.SetActive(false);
		else
			disable_music.SetActive(true);
		
		if(Localization.default_language == SystemLanguage.Russian)
			lang.GetComponent<SpriteRenderer>().sprite = ru;
		else
			lang.GetComponent<SpriteRenderer>().sprite = en;

        // The space in the custom format is a literal between digit groups, so 12345 shows as 12
        // 345.
        money.text = GameState.money.ToString("# ##0");
	}
	
	
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
			
			if(hit.collider != null)
			{
				// Tapping the panel object itself switches between the on and off animations and
				// tracks the state in open.
				if(hit.collider.gameObject == this.gameObject)
				{
					if(open == true)
					{
						anim.SetTrigger("off");
						open = false;
						if(GameState.sound)
						{
							AudioSource.PlayClipAtPoint(click,Vector2.zero);	
						}
					}
					else
					{
						anim.SetTrigger("on");
						open = true;
						if(GameState.sound)
						{
							AudioSource.PlayClipAtPoint(click,Vector2.zero);	
						}
					}
				}


				if(hit.collider.gameObject == audio)
				{
					// Sound is flipped first, so the click below plays only when sound has just
					// been turned on.
					if(GameState.sound == true)
						GameState.sound = false;
					else
						GameState.sound = true;

					if(GameState.sound)
						disable_audio.SetActive(false);
					else
						disable_audio.SetActive(true);
					
					if(GameState.sound)
						PlayerPrefs.SetInt("sound",1);
					else
						PlayerPrefs.SetInt("sound",0);

					if(GameState.sound)
					{
						AudioSource.PlayClipAtPoint(click,Vector2.zero);	
					}
					
				}


				if(hit.collider.gameObject == music)
				{

					if(GameState.music == true)
						GameState.music = false;
					else
						GameState.music = true;

					if(GameState.music)
						disable_music.SetActive(false);
					else
						disable_music.SetActive(true);
				
					if(GameState.music)
						PlayerPrefs.SetInt("music",1);
					else
						PlayerPrefs.SetInt("music",0);


					// The music toggle's click depends on the sound flag, not on music.
					if(GameState.sound)
					{
						AudioSource.PlayClipAtPoint(click,Vector2.zero);	
					}
				}


				if(hit.collider.gameObject == lang)
				{
					// This click plays before the language flips, using the current sound setting.
					if(GameState.sound)
					{
						AudioSource.PlayClipAtPoint(click,Vector2.zero);	
					}

					// Any language other than Russian counts as English here, so a tap from it
					// always switches to Russian.
					if(Localization.default_language == SystemLanguage.Russian)
						Localization.default_language = SystemLanguage.English;
					else
						Localization.default_language = SystemLanguage.Russian;
					
					if(Localization.default_language == SystemLanguage.Russian)
						lang.GetComponent<SpriteRenderer>().sprite = ru;
					else
						lang.GetComponent<SpriteRenderer>().sprite = en;

					// Saved as rus or eng, the two values Start reads back.
					if(Localization.default_language == SystemLanguage.Russian)
						PlayerPrefs.SetString("def_lang","rus");
					else
						PlayerPrefs.SetString("def_lang","eng");
				}
			}
		}
	}
}
