/*
 * Holds one weapon's record: unlock flag, price, and for each of five stats a min, a max, a
 * current value and a factor counting the upgrades bought. A stat equals min + factor × (max −
 * min) / 10, with the divisors taken from Constants. Only the ID, name, unlock flag and factors go
 * to PlayerPrefs, under keys ending in gunID such as GunRange3; SavePrefs writes them, and
 * loadPrefs and refreshAttributeValues read them back and recompute the stats.
 */
using UnityEngine;

public class Guns : MonoBehaviour {
	
	public int 		gunID;
	public string 	gunName;
	public bool 	unlocked;
	public float 	gunPrice;
	
	public float 	range;
	public float 	rangeMax;
	public float 	rangeMin;
	
	public float 	damage;
	public float 	damageMax;
	public float 	damageMin;
	
	public float 	clipSize;
	public float 	clipSizeMax;
	public float 	clipSizeMin;
	
	public float 	Zoom;
	public float 	ZoomMax;
	public float 	ZoomMin;
	
	public float 	reloadTime;
	public float 	reloadTimeMax;
	public float 	reloadTimeMin;
	
	
	/// <summary>
	/// Counts of upgrades bought per stat, whole numbers stored as floats; 0 means the stat sits at
	/// its min.
	/// </summary>
	public float 	rangeFactor;
	public float 	damageFactor;
	public float 	clipSizeFactor;
	public float 	ZoomFactor;
	public float 	reloadTimeFactor;
	
	void Start () {
	}
	
	void OnDestroy(){
		SavePrefs();
	}
	
	/// <summary>
	/// Unlock status is stored as 1 or 0. The factors are saved rather than the stat values, so the
	/// stats follow any later change to min or max.
	/// </summary>
	public void SavePrefs(){
		PlayerPrefs.SetInt("gunID"+gunID.ToString(),gunID);
		PlayerPrefs.SetString("gunName"+gunID.ToString(),gunName);
		if(unlocked){
			PlayerPrefs.SetInt("gunStatus"+gunID.ToString(),1);
		}else{
			PlayerPrefs.SetInt("gunStatus"+gunID.ToString(),0);
		}
		
		PlayerPrefs.SetFloat("GunRange"+gunID.ToString(),rangeFactor);
		PlayerPrefs.SetFloat("GunDamage"+gunID.ToString(),damageFactor);
		
		PlayerPrefs.SetFloat("GunClipSize"+gunID.ToString(),clipSizeFactor);
		PlayerPrefs.SetFloat("GunZoom"+gunID.ToString(),ZoomFactor);
		PlayerPrefs.SetFloat("GunReloadTime"+gunID.ToString(),reloadTimeFactor);
	}
	
	public float DamageUpdateValue(){
		 return (damageMax - damageMin)/Constants.PossibleDamageUpgrades;
	}
	
	public float RangeUpdateValue(){
		 return (rangeMax - rangeMin)/ Constants.PossibleRangeUpgrades;
	}
	
	public float ClipSizeUpdateValue(){
		return (clipSizeMax - clipSizeMin)/ Constants.PossibleClipSizeUpgrades;
	}
	
	public float ZoomUpdateValue(){
		return (ZoomMax - ZoomMin)/ Constants.PossibleZoomUpgrades;
	}
	
	public float ReloadTimeUpdateValue(){
		return(reloadTimeMax - reloadTimeMin)/Constants.PossibleReloadTimeUpgrades;
	}
	
	/// <summary>
	/// gunID must already be set, since it forms every key read here; a missing gunStatus key reads
	/// as 0, which leaves the gun locked.
	/// </summary>
	public void loadPrefs(){
		gunID = PlayerPrefs.GetInt("gunID"+gunID.ToString(),gunID);
		gunName = PlayerPrefs.GetString("gunName"+gunID.ToString(),gunName);
		int temp = PlayerPrefs.GetInt("gunStatus"+gunID.ToString());
		if(temp == 1){
			unlocked = true;
		}else{
			unlocked = false;
		}
		refreshAttributeValues();	
	}
	
	public void refreshAttributeValues(){
		// A missing key reads as 0, so an unsaved gun starts at every min. For example, range 20
		// to 80 with factor 3 gives 20 + 3 × 6 = 38.
		rangeFactor = PlayerPrefs.GetFloat("GunRange"+gunID.ToString());
		damageFactor = PlayerPrefs.GetFloat("GunDamage"+gunID.ToString());
		clipSizeFactor = PlayerPrefs.GetFloat("GunClipSize"+gunID.ToString());
		ZoomFactor = PlayerPrefs.GetFloat("GunZoom"+gunID.ToString());
		reloadTimeFactor = PlayerPrefs.GetFloat("GunReloadTime"+gunID.ToString());
		range = rangeMin + (rangeFactor*((rangeMax-rangeMin)/Constants.PossibleRangeUpgrades));
		damage = damageMin + (damageFactor*((damageMax-damageMin)/Constants.PossibleDamageUpgrades));
		clipSize = clipSizeMin + (clipSizeFactor*((clipSizeMax-clipSizeMin)/Constants.PossibleClipSizeUpgrades));
		Zoom = ZoomMin + (ZoomFactor * ((ZoomMax-ZoomMin)/Constants.PossibleZoomUpgrades));
		reloadTime = reloadTimeMin + (reloadTimeFactor*((reloadTimeMax-reloadTimeMin)/Constants.PossibleReloadTimeUpgrades));
	}
	
	
	/// <summary>
	/// Adds one step and saves only this factor. No upper bound is checked here; the shop disables
	/// the button once damage equals its max.
	/// </summary>
	public void SetDamageUpgradeVal(){
		damageFactor++;
		damage = damageMin + (damageFactor*((damageMax-damageMin)/Constants.PossibleDamageUpgrades));
		PlayerPrefs.SetFloat("GunDamage"+gunID.ToString(),damageFactor);
	}
	
	public void SetRangeUpgradeVal(){
		rangeFactor++;
		range = rangeMin+(rangeFactor*((rangeMax-rangeMin)/Constants.PossibleRangeUpgrades));
		PlayerPrefs.SetFloat("GunRange"+gunID.ToString(),rangeFactor);
	}
	public void SetClipSizeUpgradeVal(){	
		clipSizeFactor++;
		clipSize = clipSizeMin + (clipSizeFactor*((clipSizeMax-clipSizeMin)/Constants.PossibleClipSizeUpgrades));
		PlayerPrefs.SetFloat("GunClipSize"+gunID.ToString(),clipSizeFactor);
	}
	public void SetZoomUpgradeVal(){
		ZoomFactor++;
		Zoom = ZoomMin + (ZoomFactor * ((ZoomMax-ZoomMin)/Constants.PossibleZoomUpgrades));
		PlayerPrefs.SetFloat("GunZoom"+gunID.ToString(),ZoomFactor);
	}
	public void SetReloadUpgradeVal(){
		reloadTimeFactor++;
		reloadTime = reloadTimeMin + (reloadTimeFactor*((reloadTimeMax-reloadTimeMin)/Constants.PossibleReloadTimeUpgrades));
		PlayerPrefs.SetFloat("GunReloadTime"+gunID.ToString(),reloadTimeFactor);
	}
	
	/// <summary>
	/// Sets the current values directly, leaving min, max, factors and PlayerPrefs untouched, so a
	/// later refreshAttributeValues replaces them.
	/// </summary>
	public void setGunValues(int id , string name , bool l , float r , float d ,float c , float s , float rt){
		gunID = id;
		gunName = name;
		unlocked = l ;
		range = r;
		damage = d;
		clipSize = c;
		Zoom = s;
		reloadTime = rt;
		
	}
}
