/*
 * Weapon-class tabs on the weapon selection screen. Each of the S, M and L arrays holds three
 * button objects; every press hides all nine and then shows one from each array, and the
 * combination acts as the highlighted state. The chosen class sets the weapon index range of
 * GunSelectionEconomy on mainCanvas and the first weapon in Constants.currentWeapon, then redraws
 * the weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButtons: MonoBehaviour {
	public Canvas mainCanvas;
	/// <summary>
	/// Each array must hold three buttons, since every index 0 to 2 is used.
	/// </summary>
	public Button[] SButtons = new Button[3];
	public Button[] MButtons = new Button[3];
	public Button[] LButtons = new Button[3];
	void Start () {
		for (int i = 0; i < 3; i++) {
			SButtons[i].gameObject.SetActive(false);
			MButtons[i].gameObject.SetActive(false);
			LButtons[i].gameObject.SetActive(false);
		}
		// Start shows the same layout as class 1 but does not call setWeaponClass, so
		// GunSelectionEconomy keeps its own starting range.
		SButtons [2].gameObject.SetActive (true);
		MButtons [0].gameObject.SetActive (true);
		LButtons [1].gameObject.SetActive (true);
	}
	/// <summary>
	/// Class 1 is the single weapon 0, class 0 covers weapons 1 to 4 and class 2 covers 5 to 9; any
	/// other value changes nothing. Only classes 0 and 2 call setButtonsActive.
	/// </summary>
	void setWeaponClass(int WClass){
		if (WClass == 1) {
			mainCanvas.GetComponent<GunSelectionEconomy>().startWeapon = 0;
			mainCanvas.GetComponent<GunSelectionEconomy>().EndWeapon = 0;
			Constants.currentWeapon = 0;
			mainCanvas.GetComponent<GunSelectionEconomy>().DisplayCurrentWeapon();
		}
		else if(WClass == 0){
			mainCanvas.GetComponent<GunSelectionEconomy>().setButtonsActive();
			mainCanvas.GetComponent<GunSelectionEconomy>().startWeapon = 1;
			mainCanvas.GetComponent<GunSelectionEconomy>().EndWeapon = 4;
			Constants.currentWeapon = 1;
			mainCanvas.GetComponent<GunSelectionEconomy>().DisplayCurrentWeapon();
		}
		else if(WClass == 2){
			mainCanvas.GetComponent<GunSelectionEconomy>().setButtonsActive();
			mainCanvas.GetComponent<GunSelectionEconomy>().startWeapon = 5;
			mainCanvas.GetComponent<GunSelectionEconomy>().EndWeapon = 9;
			Constants.currentWeapon = 5;
			mainCanvas.GetComponent<GunSelectionEconomy>().DisplayCurrentWeapon();
		}
	}
	public void ToggleOnSButtonPress(int v){
		GetComponent<AudioSource> ().Play ();
		for (int i = 0; i < 3; i++) {
			SButtons[i].gameObject.SetActive(false);
			MButtons[i].gameObject.SetActive(false);
			LButtons[i].gameObject.SetActive(false);
		}
		// Any v other than 0 or 1 selects class 2.
		if (v == 0) {			
			SButtons [2].gameObject.SetActive (true);
			MButtons [1].gameObject.SetActive (true);
			LButtons [0].gameObject.SetActive (true);
			setWeaponClass(0);
		} else if (v == 1) {
			SButtons [2].gameObject.SetActive (true);
			MButtons [0].gameObject.SetActive (true);
			LButtons [1].gameObject.SetActive (true);
			setWeaponClass(1);
		} else {
			SButtons[0].gameObject.SetActive(true);
			MButtons[1].gameObject.SetActive(true);
			LButtons[2].gameObject.SetActive(true);
			setWeaponClass(2);
		}
	}
	
	/// <summary>
	/// Same behaviour as ToggleOnSButtonPress: v is the class index, not which button group was
	/// pressed.
	/// </summary>
	public void ToggleOnMButtonPress(int v){
		GetComponent<AudioSource>().Play ();
		for (int i = 0; i < 3; i++) {
			SButtons [i].gameObject.SetActive (false);
			MButtons [i].gameObject.SetActive (false);
			LButtons [i].gameObject.SetActive (false);
		}
		if (v == 0) {
			SButtons [2].gameObject.SetActive (true);
			MButtons [1].gameObject.SetActive (true);
			LButtons [0].gameObject.SetActive (true);
			setWeaponClass (0);
		} else if (v == 1) {
			SButtons [2].gameObject.SetActive (true);
			MButtons [0].gameObject.SetActive (true);
			LButtons [1].gameObject.SetActive (true);
			setWeaponClass(1);
		} else {
			SButtons[0].gameObject.SetActive(true);
			MButtons[1].gameObject.SetActive(true);
			LButtons[2].gameObject.SetActive(true);
			setWeaponClass(2);
		}
	}

	void Update () {
	
	}
}
