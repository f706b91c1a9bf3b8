/*
 * Keeps game-wide settings and progress in static fields, so scripts in any scene read and write
 * the same values without holding an instance. The weapon shop fills in the primary and secondary
 * weapon stats and the balance, and LoadGameLevel turns a level number into a scene load.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

	public static bool activateMiniMap;
	public static bool CarMode;
	/// <summary>
	/// These are set by the shop's Select button: the Primary values always come from gun 0, and
	/// the Secondary values come from the gun on screen.
	/// </summary>
	public static float PrimaryWeaponRange;
	public static float PrimaryWeaponDamage;
	public static float PrimaryWeaponClipSize;
	public static float PrimaryWeaponZoom;
	public static float PrimaryWeaponReloadTime;
	public static float SecondaryWeaponRange;
	public static float SecondaryWeaponDamage;
	public static float SecondaryWeaponClipSize;
	public static float SecondaryWeaponZoom;
	public static float SecondaryWeaponReloadTime;
	public static Vector3 PlayerSpawnPosition;
	
	public static bool headShotFired;
	
	public static int killsInLevl;
	public static int mainKillsInLevl;
	public static int KillsTarget;
	public static int MainKillsTarget;
	public static int headShots;
	public static float MaxLevelTime;

	public static bool headShotAnimPlaying;
	
	public static bool ratedUS;
	public static bool zoomed;
	
	public static bool playerFiring;
	public static bool NPCFiring;
	
	 
	public static int objectsDestroyed;
	/// <summary>
	/// Starting cash, used only when PlayerPrefs has no CurrentBalance key; otherwise the shop
	/// replaces it with the saved value in Start.
	/// </summary>
	public static float CurrentBalance = 1000;
	
	public static int targetDeathReward=1000;
	public static int deathReward=350;
	public static int headShotReward=200;
	public static int levelCompletionReward=500;
	
	public static int currentWeapon;
	public static int selectedWeapon;
	
	/// <summary>
	/// Each one divides a stat's min-to-max span, so one upgrade adds a tenth of it: damage from 10
	/// to 30 gives steps of 2.
	/// </summary>
	public static float PossibleDamageUpgrades = 10;
	public static float PossibleRangeUpgrades = 10;
	public static float PossibleClipSizeUpgrades = 10;
	public static float PossibleZoomUpgrades = 10;
	public static float PossibleReloadTimeUpgrades = 10;
	
	public static int totalWeapons = 10;
	
	public static bool PathClearToMove;
	
	public static bool targetCompleted;
	
	public static bool levelStarted;
	public static bool AlllevelsCompleted;
	public static  bool levelFailed;
	public static bool levelCompleted;
	public static bool levelRestarting;
	public static bool Paused;
	public static int vehicleinFront = -1;
	public static float touchSensitivity = 0.7f;
	public static bool showEffect = true;
	public static bool GameOver;
	
	public static int currentLevel = 1;
	
	public static int HighestLevelTobeUnlocked;
	
	public static void LoadGameLevel(int i) {
		Application.LoadLevel("Scene"+i);
	}
}
