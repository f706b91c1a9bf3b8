/*
 * Runs the level countdown and checks each frame whether the shared counters in Constants meet
 * this level's targets, setting levelCompleted, or levelFailed when the countdown ends. Start
 * resets those counters, so it must run before any kills are counted.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LevelObjective : MonoBehaviour {		
	public bool anotherTarget;
	public bool majorTargetOnly;
	public int objectToDestroy;
	public int TotalKills;
	public int TotalMajorKills;
	public float TotalTime;
	public Text timeText;
	/// <summary>
	/// Example with TotalTime 2: the text steps from 1:60 down to 1:0, then 0:60 down to 0:0, one
	/// step per second, then the camera fades and the level fails.
	/// </summary>
	IEnumerator updateTime(){
		float mins = this.TotalTime - 1.0f;
		int Seconds = 60;
		for (float i = 1.0f; i<=this.TotalTime;i++) {
		
			for (int j = Seconds; j>=0; j--) {
				this.timeText.text = mins.ToString() + ":" + j.ToString();
				yield return new WaitForSeconds(1.0f);
			}
			mins--;
		}
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(1.0f,5.0f);
		yield return new WaitForSeconds(1.0f);
		Constants.levelFailed = true;
	}
	void Start () {
		Constants.objectsDestroyed = 0;
		Constants.targetCompleted = false;
		Constants.killsInLevl = 0;
		Constants.mainKillsInLevl = 0;
		Constants.headShots =0;
		this.StartCoroutine (this.updateTime ());

	}	
	void Update () {

		// A zero objectToDestroy never completes the destroy target.
		if (this.objectToDestroy == Constants.objectsDestroyed && this.objectToDestroy != 0) {
			Constants.targetCompleted = true;
		}
		if (!this.anotherTarget) {
			if (this.majorTargetOnly) {
				if (Constants.mainKillsInLevl >= this.TotalMajorKills) {
					Constants.levelCompleted = true;
					// Disabling this component and stopping the countdown keeps the timer from
					// failing a level that is already complete.
					this.enabled = false;
					StopAllCoroutines ();
				}
			} else {
				if (Constants.killsInLevl >= this.TotalKills && Constants.mainKillsInLevl >= this.TotalMajorKills) {
					Constants.levelCompleted = true;
					this.enabled = false;
					StopAllCoroutines ();
				}
			}
		} else if (Constants.killsInLevl >= this.TotalKills && Constants.targetCompleted) {
			Debug.Log ("Mission Complete");
			Constants.levelCompleted = true;
			this.enabled = false;
			StopAllCoroutines ();
		}
	}
}
