/*
 * When ApplyDamage is called, the camera fades out over five seconds; after two seconds this
 * object is destroyed and the level is marked failed.
 */
using UnityEngine;
using System.Collections;

public class FriendlyDamage : MonoBehaviour {

	void Start () {
	
	}
	IEnumerator die(){
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(1.0f,5.0f);
		yield return new WaitForSeconds(2.0f);
		Destroy(this.gameObject);
		Constants.levelFailed = true;
	}
	public void ApplyDamage(){
		this.StartCoroutine (die ());
	}
}
