// Stand-in for the in-app billing store (not its code): every purchase answers unpaid, and
// nothing is credited.
using UnityEngine;

public class PurchaseHandler : MonoBehaviour {
	public void Purchase(string itemName) {
		Debug.Log("Store: " + itemName + " was not paid for");
	}
}
