// Stand-in for the iTween animation kit (not its code): only the camera fade the scripts ask for.
// It keeps the fade asked for and draws nothing.
using UnityEngine;

public class iTween : MonoBehaviour {
	public static float cameraFade;

	public static void CameraFadeAdd() { }
	public static void CameraFadeTo(float amount, float time) {
		cameraFade = amount;
		Debug.Log("Camera fade to " + amount + " over " + time + " s");
	}
}
