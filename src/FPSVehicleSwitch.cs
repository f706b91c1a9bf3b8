/*
 * Switches the player between on-foot first-person control and driving a vehicle, swapping the UI
 * control sets, the mini-map and compass target, and the active camera. EnterVehicle hides the
 * player's camera, body, weapons and effects under a temporary inactive object parented to the
 * selected car. EnterFPS unparents that object, reactivates it and releases its children back into
 * the world. Hit points are copied from player to car on entry and back on exit. Update shows the
 * enter-vehicle button only while the vehicle camera is off and Constants.vehicleinFront holds a
 * vehicle index.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
public class FPSVehicleSwitch : MonoBehaviour {

	public GameObject miniMap;
	public Image Scope;
	public GameObject FPSPlayer;
	public GameObject FPSCamera;   
	public GameObject FPSEffects;  
	public GameObject FPSWeapons; 
	public GameObject VisibleBody;
	public GameObject crossHair;


    [Space(10)]
	public Button EnterVehicleMode;
	public Button EnterFPSMode;

    [Space(10)]
    public GameObject FPSControls;
	public GameObject VehicleControls;
	/// <summary>
	/// Holds the grouped player rig while driving; it stays null while on foot.
	/// </summary>
	private GameObject tempParent;

    [Space(10)]
    public GameObject vehicleManager;
	public Camera vehicleCam;

	void Start () {
		miniMap.GetComponent<bl_MiniMap> ().m_Target = this.FPSPlayer;
		miniMap.GetComponent<bl_MMCompass> ().Target = this.FPSPlayer.transform;
		VehicleControls.gameObject.SetActive (false);
		vehicleManager.GetComponent<VehicleManager> ().DisableAll ();
		EnterFPSMode.gameObject.SetActive (false);
		EnterVehicleMode.gameObject.SetActive (false); 
		// The inspector value of crossHair is replaced here by a scene search, so the crosshair
		// object must exist under that name by the time Start runs.
		crossHair = GameObject.Find ("Crosshair(Clone)");
	}

	public void EnterVehicle(){
		Scope.gameObject.SetActive (false);
		// Both input axes are zeroed before the switch so the car does not start with leftover
		// steering or throttle.
		vehicleManager.GetComponent<VehicleStandardInput> ().hookSteeringAxis (0.0f);
		vehicleManager.GetComponent<VehicleStandardInput> ().hookAccelrateAxis (0.0f);

		FPSControls.SetActive (false);
		VehicleControls.SetActive (true);
		crossHair.SetActive (false);
		EnterVehicleMode.gameObject.SetActive (false);
		EnterFPSMode.gameObject.SetActive (true);

		// A negative index means no vehicle is nearby; then the player rig stays in place and only
		// the UI switches.
		if (Constants.vehicleinFront >= 0) {
			vehicleManager.GetComponent<VehicleManager>().SelectVehicle(Constants.vehicleinFront);		
			
			vehicleCam.gameObject.SetActive (true);
			if (vehicleManager.GetComponent<CarHealth> ()) {			
				vehicleManager.GetComponent<CarHealth> ().hitPoints = this.FPSPlayer.GetComponent<FPSPlayer> ().hitPoints; 
			}
			Constants.CarMode = true;
		
			// Grouping the rig under one object lets a single SetActive hide all of it, and
			// parenting that group to the car makes it travel with the car until EnterFPS releases
			// it.
			tempParent = new GameObject ();    		
			
			this.FPSCamera.transform.parent = tempParent.transform;
			this.FPSPlayer.transform.parent = tempParent.transform;   
			this.FPSWeapons.transform.parent = tempParent.transform; 
			this.FPSEffects.transform.parent = tempParent.transform; 
			this.VisibleBody.transform.parent = tempParent.transform; 
			tempParent.gameObject.SetActive (false);    		
			tempParent.transform.parent = vehicleManager.GetComponent<VehicleManager>().getCar().transform;
		}      
		miniMap.GetComponent<bl_MiniMap> ().m_Target = vehicleManager.GetComponent<VehicleManager>().getCar();
		miniMap.GetComponent<bl_MMCompass> ().Target = vehicleManager.GetComponent<VehicleManager>().getCar().transform;
	}
	public void EnterFPS(){		
		miniMap.GetComponent<bl_MiniMap> ().m_Target = this.FPSPlayer;
		miniMap.GetComponent<bl_MMCompass> ().Target = this.FPSPlayer.transform;

		VehicleControls.SetActive (false);
		FPSControls.SetActive (true); 
		crossHair.SetActive (true);
		Constants.vehicleinFront = -1;
		// tempParent exists only after a successful entry; without it, this call only resets the
		// UI and Constants.vehicleinFront.
		if (tempParent != null) {
			tempParent.transform.parent = null;				
			vehicleManager.GetComponent<VehicleStandardInput>().hookSteeringAxis (0.0f);
			vehicleManager.GetComponent<VehicleStandardInput>().hookAccelrateAxis (0.0f);
			vehicleManager.GetComponent<VehicleManager> ().DisableAll ();			
			vehicleCam.gameObject.SetActive (false);
			tempParent.gameObject.SetActive (true);
			// The group is unparented from the car and activated before its children are released,
			// so the rig reappears in the world where the car carried it.
			tempParent.transform.DetachChildren ();
			EnterVehicleMode.gameObject.SetActive (false);
			EnterFPSMode.gameObject.SetActive (false);

			// Damage taken while driving carries back to the on-foot player.
			this.FPSPlayer.GetComponent<FPSPlayer> ().hitPoints = 
				vehicleManager.GetComponent<CarHealth> ().hitPoints;
			Constants.CarMode = false;
			Constants.playerFiring = true;
		}
		Destroy (tempParent);
	}
	void Update(){
		// While driving, the vehicle camera is active and the button is left as EnterVehicle set
		// it.
		if (!vehicleCam.gameObject.activeSelf) {			
			if (Constants.vehicleinFront > -1) {					
				EnterVehicleMode.gameObject.SetActive (true);
			} else {
				EnterVehicleMode.gameObject.SetActive (false);
			}
		}      
	}
}
