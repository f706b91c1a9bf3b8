/*
 * Shows the briefing for the current level, typing it one character at a time, with a skip button
 * that shows the full text at once. The OK button starts the level. An interstitial ad is loaded
 * in Awake and shown in Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ObjectiveScript : MonoBehaviour 
{

	public Image loadingBG;
	public Text ObjectiveText;
	public Button okButton;
	public Button skipButton;

	public AudioClip okSound;

	[Space(10)] 
	private bool skiped = false;

	/// <summary>
	/// Ten objectives, indexed by Constants.currentLevel minus one, so level 1 reads objectives[0].
	/// </summary>
	private string[] objectives = new string[10];
	

	// Use this for initialization
	void Awake () 
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
	}
	void Start()
	{
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);

		okButton.gameObject.SetActive(false);

		// Resets the time scale to 1 so that WaitForSeconds in showText advances; other scenes set
		// it to 0 when paused.
		Time.timeScale = 1;
		
		loadingBG.gameObject.SetActive(false);
		
		objectives[0] = "YOUR FIRST MISSION IS TO KILL A LOCAL DRUG DEALER 'ROCKY'. " +
			"HE WILL BE UNGUARDED. DON'T LET HIM GET AWAY.";
		
		objectives[1] = "A SMALL TOWN GANGSTER 'TUCO' IS HERE AND HE WILL BE GOING TO MEET OUR COMPATITORS FOR A DEAL. " +
			"DON'T LET HIM GET AWAY. ";
		
		objectives[2] = "'RON' THE BANK ROBBER IS GOING TO ROB A BANK. DON'T LET ANY OF THEM OUT OF YOUR SIGHT.";
		
		objectives[3] = "A BIG TIME SMUGGLER 'JESSY' HAVE VERY LOW PROTECTION .BUT HE IS WEARING A CAVALAR. " +
			"TAKE A HEADSHOT IN ALMOST 45 SECONDS.";
		
		objectives[4] = "YOU HAVE TO KILL A HIGH PROFILE TARGET 'RUSSEL' WHO IS ALSO HIGHLY PROTECTED AND ONLY " +
			"CAN BE KILLED BY A HEADSHOT.";
		
		objectives[5] = "KILL STEVE X, ALONG WITH ATLEAST 2 OF HIS GUARDS.";
		
		objectives[6] = "KILL 'VICTOR' FROM A VERY FAR RANGE. MAKE THE FIRST SHOT COUNT OR YOU MIGHT FAIL."; 
		
		objectives[7] = "KILL 'DECO' FROM A VERY FAR RANGE.ALONG WITH HIS GUARDS";
		
		objectives[8] = "KILL 'CREED' AND ALL HIS GUARDS BEFORE THEY KILL YOU";
		
		objectives[9] = "KILL 'AXE & MAX' AND ALL OF THERE GUARDS.";

		StartCoroutine(showText());


	}
	IEnumerator showText()
	{

		// Adds one character every 0.1 seconds, so an 80-character objective takes about 8 seconds
		// to type out.
		for (int i =0; i<objectives[Constants.currentLevel-1].Length; i++) 
		{
			// After skip, the loop keeps waiting but no longer appends, since skip has already
			// written the whole text.
			if(!skiped)
			{
				ObjectiveText.text = ObjectiveText.text + objectives[Constants.currentLevel-1][i];
				this.GetComponent<AudioSource>().Play();
			}
			yield return new WaitForSeconds(0.1f);
		}
		
		okButton.gameObject.SetActive(true);
	}

	public void ok()
	{
		GetComponent<AudioSource>().PlayOneShot(okSound);
		loadingBG.gameObject.SetActive(true);
		// The loading background is shown before the level loads, so it covers the switch.
		Constants.LoadGameLevel(Constants.currentLevel);
	}
	public void skip()
	{
		GetComponent<AudioSource>().PlayOneShot(okSound);
		skiped = true;
		StopCoroutine(showText());
		ObjectiveText.text = string.Empty;
		ObjectiveText.text = objectives[Constants.currentLevel-1];
		okButton.gameObject.SetActive(true);
		skipButton.gameObject.SetActive(false);
	}
	void Update()
	{
		// Escape returns to the level selection scene at any point in the briefing.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("Level_Selection");
	}
	void onDestroy()
	{
		StopCoroutine(showText());
	}
}
