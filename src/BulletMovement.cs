using UnityEngine;

public class BulletMovement : MonoBehaviour {	
	
	/// <summary>
	/// move is static, so once any bullet passes its delay every bullet instance moves at once; each
	/// new bullet's Start resets it.
	/// </summary>
	private static bool move=false;
	private Vector3 endPoint;
	public GameObject target;
	private float distance;
	private float changeRate=0.5f;
	private float speed=5;
	private bool oneTimeFlag;
	
	private float MoveStartTime;
	private float startTime;
	public void setTarget(GameObject t){
		target=t;
	}
	
	void Start(){
		move=false;
	 	oneTimeFlag=true;
	}
	void Update () {
		MoveStartTime+=Time.deltaTime;
		// Bullets wait a quarter second before they start moving.
		if(MoveStartTime>0.25f){
			move=true;
		}
		if(move){
			Time.timeScale=1;
			startTime+=Time.deltaTime;
			// Each time the running time passes changeRate, the threshold rises by one second and
			// speed by 2.5, e.g. 5 at start, 7.5 after 0.5s, 10 after 1.5s.
			if(startTime > changeRate) {
				changeRate++;
				speed+=2.5f;
			}
			if(target) {
				distance = Vector3.Distance(this.transform.position, target.transform.position);
				if(distance >0) {
					this.transform.position = Vector3.MoveTowards(this.transform.position, target.transform.position, Time.deltaTime*speed);	
				}	
			}
		}
	}
}
