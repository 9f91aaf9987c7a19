/*
 * A persistent music and ads controller: it applies saved sound settings, starts ads, crossfades
 * between menu and level music, and sends the player to main_menu once the overlay is hidden.
 */
using UnityEngine;


public class controler : MonoBehaviour {
	
	
	
	public bool hide;
	public string adv_ban;
	public string adv_inter;
	
	GoogleMobileAdBanner banner;
	
	
	
	public AudioClip menu;
	public AudioClip game;
	
	
	bool sw;
	float volume;
	
	AudioSource aus;
	
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
		
		aus = GetComponent<AudioSource>();
		
		// Saved flags are read only when first equals 1, and can only switch sound or music off.
		if(PlayerPrefs.GetInt("first") == 1) {
			if(PlayerPrefs.GetInt("sound") == 0) {
				GameState.sound = false;
			}
		
			if(PlayerPrefs.GetInt("music") == 0) {
				GameState.music = false;
			}
		}
		
		if(GameState.music == false) {
			aus.Stop();
		} else {
			if(!GetComponent<AudioSource>().isPlaying) {
				aus.Play();
			}
		}
	}
	
	
	void Start () {
		GameState.control = GetComponent<controler>();
		
		initads();
		
		
		
	}
	
	void LateUpdate() {
		if(GameState.music == false) {
			GetComponent<AudioSource>().Stop();
		} else {
			if(!GetComponent<AudioSource>().isPlaying) {
				GetComponent<AudioSource>().Play();
			}
		}
	}
	
	
	public void initads() {
		
		AndroidAdMobController.instance.Init(adv_ban);
		AndroidAdMobController.instance.SetInterstisialsUnitID(adv_inter);
		AndroidAdMobController.instance.SetBannersUnitID(adv_ban);
	}
	
	public void show_smart() {
		AndroidAdMobController.instance.SetBannersUnitID(adv_ban);
		
		// A new banner is created on every call; the one before is hidden first, so only the most
		// recent shows and hide_smart_baner hides it.
		hide_smart_baner();
		banner = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
		banner.Show();
	}
	
	public void hide_smart_baner() {
		if(banner != null) {
			banner.Hide();
		}
	}
	
	public void show_int() {
		print(adv_inter);
		
		AndroidAdMobController.instance.SetInterstisialsUnitID(adv_inter);
		AndroidAdMobController.instance.LoadInterstitialAd();
		AndroidAdMobController.instance.ShowInterstitialAd();
		
	}
	
	void Update () {
		// The hide flag makes this scene load happen a single time.
		if(!ValraTiaOverlay.isShow() && !hide) {
			hide = true;
			Application.LoadLevel("main_menu");
		}
		
		
		
		// Changing scene fades the volume down 0.1 each frame until it reaches zero, swaps the
		// clip, then raises it 0.01 each frame.
		if(Application.loadedLevelName == "loc_1" || Application.loadedLevelName == "loc_2" || Application.loadedLevelName == "loc_3") {
			if(aus.clip != game) {
				sw = false;
			}
			
			
			if(sw == false) {
				volume = volume - 0.1f;
			}
			
			if(volume <= 0) {
				 sw = true;
			}
			
			if(sw == true && aus.clip != game) {
				aus.clip = game;
			}
			
			if(sw == true) {
				volume = volume + 0.01f;
			}
						
			// The fade-in stops at 0.2, so reaching full volume takes about twenty frames.
			if(volume > 0.2f) {	volume = 0.2f; }
			
		} else {
			if(aus.clip != menu) {
				sw = false;
			}
			
			
			if(sw == false) {
				volume = volume - 0.1f;
			}
			
			if(volume <= 0) {
				 sw = true;
			}
			
			if(sw == true && aus.clip != menu) {
				aus.clip = menu;
			}
			
			if(sw == true) {
				volume = volume + 0.01f;
			}
						
			if(volume > 0.2f) {	volume = 0.2f; }
		}
		
		aus.volume = volume;
	}
}
