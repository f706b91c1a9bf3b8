/*
 * Sets which guns the player holds at level start, using stats from shared constants. Every gun up
 * to Constants.totalWeapons is cleared first. The selected gun then gets the secondary stats, and
 * gun 0 gets the primary stats. Because gun 0 is written last, selecting index 0 leaves it with
 * the primary values.
 */
using UnityEngine;
using UnityEngine.UI;


public class SelectWeapon : MonoBehaviour 
{
	public GameObject[] Guns = new GameObject[10];

	// Use this for initialization
	void Start () 
	{
		// Loops to Constants.totalWeapons, so that count must not exceed the ten slots in Guns.
		for(int i = 0 ;i < Constants.totalWeapons ; i++)
		{
			Guns[i].GetComponent<WeaponBehavior>().haveWeapon = false;
		}
		Debug.Log(Constants.selectedWeapon.ToString());
		Guns[Constants.selectedWeapon].GetComponent<WeaponBehavior>().haveWeapon = true;
		Guns[Constants.selectedWeapon].GetComponent<WeaponBehavior>().range = Constants.SecondaryWeaponRange;
		// Stats are rounded up to whole numbers; for example, a damage of 7.2 becomes 8.
		Guns[Constants.selectedWeapon].GetComponent<WeaponBehavior>().damage = Mathf.CeilToInt(Constants.SecondaryWeaponDamage);
		Guns[Constants.selectedWeapon].GetComponent<WeaponBehavior>().bulletsPerClip = Mathf.CeilToInt(Constants.SecondaryWeaponClipSize);
		Guns[Constants.selectedWeapon].GetComponent<WeaponBehavior>().bulletsToReload = Mathf.CeilToInt(Constants.SecondaryWeaponClipSize);
		Guns[Constants.selectedWeapon].GetComponent<WeaponBehavior>().zoomFOV = Constants.SecondaryWeaponZoom;
		Guns[Constants.selectedWeapon].GetComponent<WeaponBehavior>().reloadTime = Constants.SecondaryWeaponReloadTime;
		
		// Animation speed comes from the reload time; a reload time of 3 gives 3/2 - 0.3 = 1.2.
		Guns[Constants.selectedWeapon].GetComponent<WeaponBehavior>().reloadAnimSpeed = Constants.SecondaryWeaponReloadTime/2 -0.3f;
		
		Guns[0].GetComponent<WeaponBehavior>().haveWeapon = true;
		Guns[0].GetComponent<WeaponBehavior>().range = Constants.PrimaryWeaponRange;
		Guns[0].GetComponent<WeaponBehavior>().damage = Mathf.CeilToInt(Constants.PrimaryWeaponDamage);
		Guns[0].GetComponent<WeaponBehavior>().bulletsPerClip = Mathf.CeilToInt(Constants.PrimaryWeaponClipSize);
		Guns[0].GetComponent<WeaponBehavior>().bulletsToReload = Mathf.CeilToInt(Constants.PrimaryWeaponClipSize);
		Guns[0].GetComponent<WeaponBehavior>().zoomFOV = Constants.PrimaryWeaponZoom;
		Guns[0].GetComponent<WeaponBehavior>().reloadTime = Constants.PrimaryWeaponReloadTime;
		
		Guns[0].GetComponent<WeaponBehavior>().reloadAnimSpeed = 0.9f;
	}
}
