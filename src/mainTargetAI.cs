using UnityEngine;

/// <summary>
/// The main target's AI state; NPCDamage marks it dead and sets state 4 when the target dies.
/// </summary>
public class mainTargetAI : MonoBehaviour {
	[HideInInspector]
	public bool isDead;
	public int state;
}
