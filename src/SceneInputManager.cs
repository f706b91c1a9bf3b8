/*
 * Handles the level's end states, pause menu and rating prompt. Other scripts raise the static
 * levelFailed or levelCompleted flags. Update sees each flag, runs its handler once and clears it.
 * After either end state, Escape no longer opens the pause menu. Start resets the shared flags so
 * that a reloaded scene begins clean.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class SceneInputManager : MonoBehaviour 
{
	private bool levelFCheck = false;
	private bool levelCompCheck = false;
	
	public GameObject PauseMenu;
	public GameObject LevelFailedBG;
	public GameObject LevelCompletedBG;
	public GameObject LetUSKnowBG;
	public Slider SensitivitySlider;


	/// <summary>
	/// Both interstitials are loaded here so that Pause and the end handlers can show them.
	/// </summary>
	void Awake()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnPause);
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
	}
	// Use this for initialization
	void Start () 
	{
		Constants.CarMode = false;
		Constants.GameOver = false;
		Constants.Paused = false;
		Constants.levelFailed = false;
		Constants.levelCompleted = false;
		Constants.playerFiring = false;
		
		MoPubAds.hideBanner();
    	LetUSKnowBG.gameObject.SetActive(false);
		LevelCompletedBG.gameObject.SetActive(false);
		LevelFailedBG.gameObject.SetActive(false);
		SensitivitySlider.value = Constants.touchSensitivity;
		PauseMenu.gameObject.SetActive(false);
	}
	IEnumerator LetUSKnow()
	{
		yield return new WaitForSeconds(1);
		// Runs one second after the end screen and freezes time while the rating prompt is up.
		Time.timeScale = 0;
		LetUSKnowBG.gameObject.SetActive(true);
	}
	IEnumerator SetLevelComp()
	{
		// The time scale is set to 1 first, so the 5-second fade and the 2-second wait both
		// advance.
		Time.timeScale = 1;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(1, 5);
		yield return new WaitForSeconds(2);
		LevelCompletedBG.gameObject.SetActive(true);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		
		MoPubAds.hideBanner();

		if(!Constants.ratedUS&&Constants.currentLevel >2)
		{
			StartCoroutine(LetUSKnow());
		}
	}
	public void levelCompleted()
	{
		Constants.GameOver = true;
		StartCoroutine(SetLevelComp());
		
		// Unlocks only when the player finished the highest unlocked level. For example, with the
		// highest level at 4 and level 4 done, it becomes 5 and is saved as MaxLevel. Once it
		// reaches 10, the all-levels flag is set instead.
		if(Constants.HighestLevelTobeUnlocked < 10)
		{
			if(Constants.currentLevel == Constants.HighestLevelTobeUnlocked)
			{
				Constants.HighestLevelTobeUnlocked++;
				PlayerPrefs.SetInt("MaxLevel", Constants.HighestLevelTobeUnlocked);
			}
		}
		else
		{
			Constants.AlllevelsCompleted = true;
		}

		
	}
	public void levelFailed()
	{
		Constants.GameOver = true;
		LevelFailedBG.gameObject.SetActive(true);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		
		MoPubAds.hideBanner();

		if(!Constants.ratedUS && Constants.currentLevel >2)
		{
			StartCoroutine(LetUSKnow());
		}
	}
	/// <summary>
	/// RateUS and NoThanks both store RatedUs as 1, so the prompt no longer appears. RemindMeLater
	/// only hides it, so it returns at the next level end above level 2.
	/// </summary>
	public void RateUS()
	{
		GetComponent<AudioSource>().Play();
		Constants.ratedUS = true;
		PlayerPrefs.SetInt("RatedUs",1);
		LetUSKnowBG.gameObject.SetActive(false);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game&hl=en");
	}
	public void NoThanks()
	{
		GetComponent<AudioSource>().Play();
		Constants.ratedUS = true;
		PlayerPrefs.SetInt("RatedUs",1);
		LetUSKnowBG.gameObject.SetActive(false);
	}
	public void RemindMeLater()
	{
		GetComponent<AudioSource>().Play();
		LetUSKnowBG.gameObject.SetActive(false);
	}
	public void Resume()
	{
		Constants.Paused = false;
		GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		PauseMenu.gameObject.SetActive(false);
	}
	public void Next()
	{
		GetComponent<AudioSource>().Play();
		// Does nothing unless a higher level is already unlocked; otherwise it moves on to that
		// level's briefing scene.
		if(Constants.currentLevel < Constants.HighestLevelTobeUnlocked)
		{
			Time.timeScale = 1;
			Constants.currentLevel++;
			Application.LoadLevel("Objective");
		}
	}

	public void Restart()
	{
		GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		Constants.LoadGameLevel(Constants.currentLevel);
		Constants.levelCompleted = false;
		Constants.levelFailed = false;
	}
	public void MainMenu()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel("Weapon_Selection");
	}
	public void setSensitivity()
	{
		Constants.touchSensitivity = SensitivitySlider.value;
	}
	public void Pause()
	{
		Constants.Paused = true;
		GetComponent<AudioSource>().Play();
		Time.timeScale = 0;
		PauseMenu.gameObject.SetActive(true);
		MoPubAds.showAd(MoPubAds._interstitialOnPause);
	}
	void Update () 
	{
		// Each flag is cleared after its handler runs, so the handler fires once per raise.
		if(Constants.levelFailed) 
		{
			levelFailed();
			levelFCheck = true;
			Constants.levelFailed = false;
		}
		if(Constants.levelCompleted)
		{
			levelCompleted();
			levelCompCheck = true;
			Constants.levelCompleted = false;
		}
		// levelFCheck and levelCompCheck stay set until the scene reloads, so Escape stops pausing
		// once the level has ended.
		if(Input.GetKeyDown(KeyCode.Escape) && !levelFCheck && !levelCompCheck)
		{
			Pause();
		}
	}

}
