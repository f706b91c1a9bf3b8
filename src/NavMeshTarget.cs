/*
 * Drives an enemy that patrols with a hoMove component until it sees the player, then chases with
 * a NavMeshAgent and shoots. Each Update sweeps the shoot point back and forth and sphere-casts
 * along it. A hit on the player turns patrol off and hands movement to the agent. Beyond detection
 * range the agent walks back to the patrol path and returns control to hoMove.
 */
using UnityEngine;
using System.Collections;

public class NavMeshTarget : MonoBehaviour 
{
	public float PlayerDetectionDistance;
	public float PlayerShootDistance;
	
	private float distance;
	public AudioClip fireSound;
	
	[Space(10)]
	public AnimationClip fireAnim;
	public AnimationClip runAnim;
	public AnimationClip walkAnim;


	[HideInInspector]
	public bool playerFound = false;

	private Vector3 looktAt;
	private int sweepStep = -15;

	/// <summary>
	/// Holds only layer 22 here; Start inverts it, so the sphere cast tests every layer except 22.
	/// </summary>
	private LayerMask lm = (1 << 22);
	private float startTime =0 ;
	public float hitDamageToPlayer;
	/// <summary>
	/// Threshold for startTime, which only grows. Each shot raises it by 1.5, so shots come once
	/// startTime passes 1, then 2.5, then 4, and so on.
	/// </summary>
	private float fireRate = 1f;
	
	private float stopDist = 0;
	
	public GameObject ShootPoint;
	public Quaternion rotation;
	private NavMeshAgent agent; 
	
	public GameObject player;

	public GameObject muzzleFlash;
	public Transform MuzzleFlashSpawn;
	public GameObject playerLookAtPosition;

	// Use this for initialization
	void Start () 
	{
		lm = ~lm;
		rotation = ShootPoint.transform.rotation;
		playerFound = false;
		agent = GetComponent<NavMeshAgent>();
	}

	/// <summary>
	/// Plays the fire animation and sound and shows a muzzle flash for 0.3 seconds of scaled time;
	/// the caller applies the damage.
	/// </summary>
	IEnumerator fire()
	{
		GetComponent<Animation>().CrossFade(fireAnim.name,0.2f);
		if(fireSound)
			PlayAudioAtPos.instance.PlayClipAt(fireSound,transform.position,1f,1f,1f);
		GameObject clone = Instantiate(muzzleFlash,MuzzleFlashSpawn.position,MuzzleFlashSpawn.rotation) as GameObject; 
		yield return new WaitForSeconds(0.3f);
		Destroy(clone);
	}

	void Update () 
	{
		// All chase, sweep and fire logic is skipped while the shared headshot flag is set.
		if(!Constants.headShotFired)
		{
			distance = Vector3.Distance(player.transform.position,this.transform.position);

			if(distance < PlayerDetectionDistance)
			{
				if(playerFound)
				{
					// Once spotted, the agent chases the player and halts at PlayerShootDistance,
					// which the stop check below reads back as stoppingDistance.
					agent.SetDestination(player.transform.position);
					agent.Resume();
					agent.stoppingDistance = PlayerShootDistance;
				}
				// Sweep of the shoot point: sweepStep runs from -15 to 15, which is 31 turns of 3
				// degrees, or 93 degrees. The -93 turn then returns it to the start of the arc.
				if(sweepStep<16)
				{
					ShootPoint.transform.Rotate(new Vector3(0,3,0));
					sweepStep++;
				}
				else
				{
					sweepStep = -15;
					ShootPoint.transform.Rotate(new Vector3(0,-93,0));
				}
				
				

				
				RaycastHit hit;
				// A sphere cast of radius 0.25, up to 100 units along the swept shoot point; the
				// chase and fire steps below run only when it hits something.
				if(Physics.SphereCast(ShootPoint.transform.position,0.25f,ShootPoint.transform.forward,out hit,100,lm))
				{
					if(hit.collider.gameObject.tag == "Player")
					{
						playerFound = true;
						if(GetComponent<hoMove>().enabled)
						{
							GetComponent<hoMove>().Stop();
							GetComponent<hoMove>().enabled = false;
						}
					}
					// Patrol off means the agent owns movement: inside stopping distance the NPC
					// stops, aims and fires, and otherwise it resumes running.
					if(!GetComponent<hoMove>().enabled)
					{
						if(distance <= agent.stoppingDistance)
						{
							agent.Stop();
							// Beyond 5 units it faces the full look-at point; closer than that, it
							// faces the same point at height zero.
							if(distance >5)
							{
								transform.LookAt(playerLookAtPosition.transform);
							}
							else
							{
								transform.LookAt(new Vector3(playerLookAtPosition.transform.position.x,0,playerLookAtPosition.transform.position.z));
							}
							GetComponent<Animation>().CrossFade(fireAnim.name,0.2f);

							startTime += Time.deltaTime;
							if(hit.collider.gameObject.tag == "Player" && startTime > fireRate)
							{
								StartCoroutine(fire());
								Constants.NPCFiring = true;
								player.GetComponent<FPSPlayer>().ApplyDamage(hitDamageToPlayer);
								fireRate += 1.5f;
							}
						}
						else
						{
							agent.Resume();
							if(!GetComponent<Animation>().IsPlaying(runAnim.name))
							{
								GetComponent<Animation>().CrossFade(runAnim.name,0.4f);
								Constants.NPCFiring = false;
							}
						}
					}
				}
			}
			else if(distance > PlayerDetectionDistance)
			{
				if(!GetComponent<hoMove>().enabled)
				{				
					Constants.NPCFiring = false;
					playerFound = false;
					agent.stoppingDistance = 0;
					agent.SetDestination(GetComponent<hoMove>().path2.transform.position);
					if(!GetComponent<Animation>().IsPlaying(walkAnim.name))
					{
						GetComponent<Animation>().Play(walkAnim.name);
					}
					// Within 1 unit of path2's first child, movement goes back to the patrol
					// component in ping-pong mode.
					if(Vector3.Distance(GetComponent<hoMove>().path2.gameObject.transform.GetChild(0).transform.position,transform.position)<1)
					{
						agent.Stop();
						GetComponent<hoMove>().enabled = true;
						GetComponent<hoMove>().SetPath(GetComponent<hoMove>().path2);
						GetComponent<hoMove>().looptype = hoMove.LoopType.pingPong;
						GetComponent<hoMove>().Resume();
						
					}
				}			
			}
			
		}
	}
}
