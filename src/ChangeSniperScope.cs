using UnityEngine;
using UnityEngine.UI;

public class ChangeSniperScope : MonoBehaviour {

	public Image SniperScope;
	public GameObject SniperGunModel;
	// Use this for initialization
	void Start () {
		SniperScope.gameObject.SetActive(false);
	
	}
	
	// Update is called once per frame
	void Update () {
		// Zoomed shows the scope image instead of the gun model; both are set every frame so the
		// pair never gets out of step.
		if(Constants.zoomed) {
			SniperGunModel.SetActive(false);
			SniperScope.gameObject.SetActive(true);
			
		}
		else{
			SniperGunModel.SetActive(true);
			SniperScope.gameObject.SetActive(false);
			
		}
		
	
	}
}
