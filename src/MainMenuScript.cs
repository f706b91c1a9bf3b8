/*
 * Main menu: loads and shows ads, starts analytics, reads the rated flag from PlayerPrefs and
 * handles the menu buttons. Escape opens the exit panel and shows an interstitial; on that panel,
 * Yes quits and No hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

	public Image MenuBG;

	public GameObject ExitBG;
	// Use this for initialization
		void Awake(){
		// Both interstitials are loaded in Awake so they have a head start before Start and Escape
		// try to show them.
		MoPubAds.loadAd (MoPubAds._interstitialOnStartId);
		MoPubAds.loadAd (MoPubAds._interstitialOnExit);

	}
	public void Play(){
		GetComponent<AudioSource>().Play ();
		Application.LoadLevel("Weapon_Selection");
	
	}
	public void MoreApps(){
		GetComponent<AudioSource>().Play ();
		Application.OpenURL("market://search?q=pub:Sample+Studio");
	}
	public void FeedBack(){
		GetComponent<AudioSource>().Play ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.samplestudio.sniper.assassin47&hl=en");

	}
	public void Yes(){
		GetComponent<AudioSource>().Play ();
		Application.Quit ();
	}
	public void No(){
		GetComponent<AudioSource> ().Play ();
		this.ExitBG.gameObject.SetActive (false);
	}

	void Start () {
		// The key "RatedUs" holds 1 once rated; a missing key is created as 0, and
		// Constants.ratedUS then keeps its current value.
		if(PlayerPrefs.HasKey("RatedUs")){
			if(PlayerPrefs.GetInt("RatedUs")==1){
				Constants.ratedUS = true;
			}else{
				Constants.ratedUS = false; 
			}
		}else{
			PlayerPrefs.SetInt("RatedUs",0);
		}
		this.ExitBG.gameObject.SetActive (false);    
		MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);		
		MoPubAds.showBanner();

		MoPubAds.showAd(MoPubAds._interstitialOnStartId);

		AGameUtils.initAnalytics();
		AGameUtils.LogAnalyticEvent("Message");
	}	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			this.ExitBG.gameObject.SetActive (true);
			MoPubAds.showAd(MoPubAds._interstitialOnExit);
		}	
	}
}
