/*
 * Shows the headshot badge image for 2 seconds of scaled time each time ShowBadge is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShowHeadShotBadge : MonoBehaviour 
{
	public Image headShot;

	IEnumerator show()
	{
		headShot.gameObject.SetActive(true);

		yield return new WaitForSeconds(2);

		headShot.gameObject.SetActive(false);
	}

	public void ShowBadge()
	{
		StartCoroutine(show());
	}


	void Start () 
	{
		headShot.gameObject.SetActive(false);
	}
}
