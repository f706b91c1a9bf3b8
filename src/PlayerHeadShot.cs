/*
 * Runs the headshot sequence. applyHeadShot saves the hit, hides the input canvas and launches a
 * bullet that follows the target. Update waits until the bullet is within 0.5 units of the target.
 * It then slows time, spawns blood, applies damage through NPCDamage and starts a coroutine that
 * restores play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerHeadShot : MonoBehaviour 
{
	public GameObject bloodSplash;
	public GameObject GunModel;

	[Space(10)]
	public Canvas inputCanvas;
	public GameObject headShot;
	public Transform headShotSpwan;
	private float Distance;
	private GameObject bullet = null;
	private Collider NPC;
	private bool HeadShotFired = false;
	private bool HeadShotHit = false;
	/// <summary>
	/// Guards the damage step so that it fires once per headshot, though Update keeps measuring the
	/// distance until HeadShotFired clears.
	/// </summary>
	private bool oneTime = false;
	public Image headShotBadge;
	private RaycastHit HitPosition;
	
	
	// For Main Script to pass it onApplyDamage parameters
	private float damage ;
	private Vector3 attackDir;
	private Vector3 attackerPos;
	private Transform attacker;
	private bool isPlayer;

	IEnumerator HeadShotCoroutine()
	{	
		headShotBadge.gameObject.SetActive(true);
		// Scaled time: at a time scale of 0.15 these 3 seconds last about 20 real seconds.
		yield return new WaitForSeconds(3);
		GunModel.SetActive(false);
		Destroy(bullet);
		Time.timeScale = 1;
		HeadShotFired = false;
		headShotBadge.gameObject.SetActive(false);
		// Clearing the shared flag lets NPC logic that checks it run again.
		Constants.headShotFired = false;
		inputCanvas.gameObject.SetActive(true);
	}

	public void applyHeadShot(RaycastHit hit, float d,Vector3 ad,Vector3 ap ,Transform a ,bool p)
	{
		inputCanvas.gameObject.SetActive(false);
		HitPosition = hit;
		damage = d;
		attackDir = ad;
		attackerPos = ap;
		attacker = a;
		isPlayer = p;
		
		HeadShotFired = true;
		oneTime = true;
		GunModel.SetActive(true);
		bullet = Instantiate(headShot,headShotSpwan.position,headShotSpwan.rotation) as GameObject;
		bullet.GetComponent<BulletMovement>().setTarget(HitPosition.collider.gameObject);
	}
	// Use this for initialization
	void Start () 
	{
		headShotBadge.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(HeadShotFired)
		{
			Distance = Vector3.Distance(HitPosition.collider.gameObject.transform.position,bullet.transform.position);
			if(Distance <0.5f && oneTime)
			{
				Time.timeScale = 0.15f;
				oneTime = false;
				GameObject clone = Instantiate(bloodSplash,HitPosition.collider.gameObject.transform.position,
				                               HitPosition.collider.gameObject.transform.rotation) as GameObject;
				
				// The NPCDamage lookup searches upward from the hit collider, so a head collider
				// on a child object still reaches it; the final true argument marks this as the
				// headshot path.
				HitPosition.collider.gameObject.GetComponentInParent<NPCDamage>().ApplyDamage(damage,attackDir,attackerPos,attacker,true);
				StartCoroutine(HeadShotCoroutine());
				
				Destroy(clone, 15);
			}
			
		}
		
	}
}
