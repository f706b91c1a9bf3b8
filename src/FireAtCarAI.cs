using UnityEngine;

/// <summary>
/// The AI state of an enemy that fires at the car; NPCDamage marks it dead and sets state 4 when
/// it dies.
/// </summary>
public class FireAtCarAI : MonoBehaviour {
	[HideInInspector]
	public bool isDead;
	public int state;
}
