// Stand-in for the first-person shooter kit (not its code): the player's hit points, the weapon
// stats that SelectWeapon sets, and sound at a position (no sound). The kit's walking, aiming and
// shooting are not here: the host's commands do their part.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100;
	public void ApplyDamage(float damage) {
		hitPoints -= damage;
		Debug.Log("Player hit: " + hitPoints + " hit points left");
	}
}

public class WeaponBehavior : MonoBehaviour {
	public bool haveWeapon;
	public float range;
	public float damage;
	public int bulletsPerClip;
	public int bulletsToReload;
	public float zoomFOV;
	public float reloadTime;
	public float reloadAnimSpeed;
}

public class PlayAudioAtPos : MonoBehaviour {
	public static PlayAudioAtPos instance = new PlayAudioAtPos();
	public void PlayClipAt(AudioClip clip, Vector3 position, float volume, float minDistance, float maxDistance) { }
}
