using UnityEngine;

/// <summary>
/// Marks the level's main target, so that NPCDamage counts its death as a main kill.
/// </summary>
public class mainTargetIdentifier : MonoBehaviour {
}
