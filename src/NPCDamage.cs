/*
 * Holds an NPC's hit points and handles its death. Each ApplyDamage variant ignores hits on a dead
 * NPC, clamps hit points at zero, and at zero sends the Die message. Die counts the kill as main
 * or ordinary in Constants, plays the death sound and animation, pushes a rigidbody along the last
 * recorded hit direction and disables the capsule collider. The variant with attacker data also
 * turns the NPC toward the attacker and disables its AI scripts on any hit. Bodies are removed
 * after a delay only when removeBody is set.
 */
using UnityEngine;
using System.Collections;

public class NPCDamage : MonoBehaviour {
	
	public Transform deadBody = null;
	[HideInInspector]
	public bool isDead = false;
	public float hitPoints = 100.0f;
	private float initialHitPoints;
	private Animation anim;
	public AnimationClip deadAnim;
	public AudioClip dieSound;
	[Tooltip("Determine if this object or parent should be removed on death. This is to allow for different hit detection collider types as children of NPC parent.")]
	public bool notParent = false;
	[Tooltip("Should this NPC's body be removed after Body Stay Time?")]
	public bool removeBody = false;
	public float bodyStayTime = 15.0f;
	
	private Vector3 attackerPos2;
	private Vector3 attackDir2;
	private Transform myTransform = null;
	private GameObject dead = null;
	/// <summary>
	/// Layer mask for layer 9 only, used by the sphere cast in Die.
	/// </summary>
	private LayerMask raymask = 1 << 9;

	void OnEnable () {
		myTransform = transform;
		// Re-recorded each time the component is enabled.
		initialHitPoints = hitPoints;
	}
	
	void OnStart () {
		anim = GetComponent<Animation>();
	}
	IEnumerator RemoveDeadBody(){
		yield return new WaitForSeconds(bodyStayTime);
		Destroy(this.gameObject);
		// Time scale is set back to normal once the body is gone.
		Time.timeScale = 1.0f;
	}
	public void ApplyDamage (float damage)
	{	
		// Every damage call on a living NPC is bracketed by slow motion, then restored to normal at
		// the end. A hit on an already-dead NPC returns before the slow motion is set.
		if (hitPoints <= 0) {
			return ;
		}
		Time.timeScale = 0.05f;	
		
		// Example: 100 hit points and 30 damage leaves 70; 120 damage clamps to 0 and starts the
		// death steps.
		if (hitPoints - damage > 0) {			
			hitPoints -= damage;
		} else {
			hitPoints = 0;
		}   
		if (this.hitPoints <= 0) {
			// SendMessage calls Die on every component of this GameObject that has it, including
			// this one.
			SendMessage("Die");
			if(GetComponent<mainTargetAI>()) {
				GetComponent<mainTargetAI>().isDead = true;
				// The AI scripts are flagged dead and given state 4.
				GetComponent<mainTargetAI>().state =4;
			}
			if(GetComponent<FireAtCarAI>()){
				GetComponent<FireAtCarAI>().isDead = true;
				GetComponent<FireAtCarAI>().state = 4;

			}
		}  
		Time.timeScale = 1.0f;
	}
	/// <summary>
	/// Same steps as the single-argument ApplyDamage, as a separate entry point for hits from a
	/// car.
	/// </summary>
	public void ApplyDamageByCar(float damage)
	{	
		if (hitPoints <= 0) {
			return ;
		}
		Time.timeScale = 0.05f;	
		
		if (hitPoints - damage > 0) {			
			hitPoints -= damage;
		} else {
			hitPoints = 0;
		}   
		if (this.hitPoints <= 0) {
			SendMessage("Die");
			if(GetComponent<mainTargetAI>()) {
				GetComponent<mainTargetAI>().isDead = true;
				GetComponent<mainTargetAI>().state =4;
			}
			if(GetComponent<FireAtCarAI>()){
				GetComponent<FireAtCarAI>().isDead = true;
				GetComponent<FireAtCarAI>().state = 4;
				
			}
		}  
		Time.timeScale = 1.0f;
	}
	public void ApplyDamage (float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer)
	{
		if (hitPoints <= 0) {
			return ;
		}
		Time.timeScale = 0.05f;	
		// The NPC turns to face the attacker before the damage is applied.
		transform.LookAt(attackerPos);
		if (hitPoints - damage > 0) {			
			hitPoints -= damage;
		} else {
			hitPoints = 0;
		}   
		// Stored so that Die can cast along the direction of the last hit.
		attackDir2 = attackDir;
		attackerPos2 = attackerPos;
		
		// The AI scripts are disabled on any hit from this variant, fatal or not.
		if(GetComponent<mainTargetAI>())GetComponent<mainTargetAI>().enabled = false;
		if(GetComponent<FireAtCarAI>())GetComponent<FireAtCarAI>().enabled = false;
		if(GetComponent<SelectAIMode>())GetComponent<SelectAIMode>().enabled = false;

		if (this.hitPoints <= 0) {			
			SendMessage("Die");
			if(GetComponent<mainTargetAI>()) {
				GetComponent<mainTargetAI>().isDead = true;
				GetComponent<mainTargetAI>().state =4;
			}
		}  
		Time.timeScale = 1.0f;
	}

	void Die () {
		isDead = true;
		GetComponent<NavMeshAgent>().Stop();
		if(GetComponent<mainTargetIdentifier>()){
			// An NPC carrying mainTargetIdentifier counts toward mainKillsInLevl, which
			// LevelObjective and LevelPrizeCalculation read.
			Constants.mainKillsInLevl++;
		}else{
			Constants.killsInLevl++;
		}		if (dieSound != null) {
			PlayAudioAtPos.instance.PlayClipAt(dieSound, transform.position, 1.0f,1.0f, 1.0f ); 
		}
		
		GetComponent<AudioSource>().PlayOneShot(dieSound);
		
		RaycastHit hit;
		// Sphere of radius 0.2 cast up to 750 units on layer 9 from the stored attacker position;
		// after a hit from the other variants these vectors keep whatever was last stored, zero by
		// default, and a zero x direction applies no force.
		if (Physics.SphereCast (attackerPos2, 0.2f, attackDir2, out hit, 750, raymask)) {
			if (hit.rigidbody && attackDir2.x != 0) {
				hit.rigidbody.AddForce (attackDir2*10.0f, ForceMode.Impulse);
			}
		}		
		GetComponent<Animation>().Play(deadAnim.name);
		isDead = true;
		GetComponent<Rigidbody>().useGravity=false;
		GetComponent<CapsuleCollider>().enabled =false;	
		Time.timeScale = 1.0f;
		Constants.showEffect = true;

		// The body is removed after bodyStayTime seconds, only when removeBody is set.
		if(removeBody) StartCoroutine(RemoveDeadBody());
	}
		
}
