/*
 * Computes the level's cash reward from the kill, main-target and headshot counters, shows each
 * part and the total, and adds the total to the balance saved in PlayerPrefs. It runs once in
 * Start, so each load of this scene adds the reward again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPrizeCalculation : MonoBehaviour {
	public Text KillReward;
	public Text headShotReward;
	public Text targetKillReward;
	public Text totalReward;
	public Image dollarSign;
	// Use this for initialization
	void Start () {
		// Example: if deathReward were 100, targetDeathReward 500 and headShotReward 50, then 3
		// kills, 1 main kill and 2 headshots give 300 + 500 + 100 = 900.
		int tempTotalReward = Constants.killsInLevl*Constants.deathReward + Constants.targetDeathReward*Constants.mainKillsInLevl + Constants.headShotReward*Constants.headShots;
		string	killRewardString = (Constants.killsInLevl*Constants.deathReward).ToString() + " $";
		string targetKillRewardString =(Constants.targetDeathReward*Constants.mainKillsInLevl).ToString () + " $";
		string headShotRewardString = (Constants.headShotReward*Constants.headShots).ToString () + " $";
		string totalRewardString = tempTotalReward.ToString() + "$";
		KillReward.text = killRewardString;
		targetKillReward.text = targetKillRewardString;
		headShotReward.text = headShotRewardString;
		totalReward.text = totalRewardString;
		float TempReward= tempTotalReward;
		Debug.Log ("Total Reward In float:" + TempReward.ToString ());
		Constants.CurrentBalance += TempReward;
		PlayerPrefs.SetFloat ("CurrentBalance", Constants.CurrentBalance);
		Debug.Log ("Current Balance in Prefs : " + PlayerPrefs.GetFloat ("CurrentBalance"));
	}	
	void Update () {
	
	}
}
