using UnityEngine;

/// <summary>
/// Picks an NPC's AI mode; NPCDamage disables it when the NPC is hit.
/// </summary>
public class SelectAIMode : MonoBehaviour {
}
