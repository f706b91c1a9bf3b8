// Stand-in for the vehicle physics kit (namespace EVP; not its code): it keeps the input axes,
// switches the vehicles on and off, and holds the car's hit points. Nothing is driven.
using UnityEngine;

namespace EVP {
	public class VehicleStandardInput : MonoBehaviour {
		public float steer, throttle;
		public void hookSteeringAxis(float value) { steer = value; }
		public void hookAccelrateAxis(float value) { throttle = value; }
	}

	public class VehicleManager : MonoBehaviour {
		public GameObject[] vehicles = new GameObject[0];
		GameObject car;

		public void DisableAll() {
			foreach (GameObject v in vehicles) v.SetActive(false);
		}
		public void SelectVehicle(int index) {
			car = vehicles[index];
			car.SetActive(true);
		}
		public GameObject getCar() { return car ?? vehicles[0]; }
	}

	public class CarHealth : MonoBehaviour {
		public float hitPoints = 100;
	}
}
