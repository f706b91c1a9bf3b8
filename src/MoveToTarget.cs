/*
 * Sends a NavMeshAgent toward target while Constants.PathClearToMove is set, and fails the level
 * when this object enters a trigger tagged NPCTarget.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoveToTarget : MonoBehaviour {

	NavMeshAgent agent;
	public GameObject target;
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "NPCTarget") {
			Debug.Log("Trigger Enter for NPC Target");			
			Constants.levelFailed = true;
		}
	
	}
	// Update is called once per frame
	void Update () {

		if(Constants.PathClearToMove){
		// A zero stopping distance makes the agent go all the way to the target, so it can reach
		// the trigger.
		agent.stoppingDistance = 0.0f;		
		agent.SetDestination(target.transform.position);
		}
	}
}
