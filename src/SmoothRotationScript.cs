/*
 * Turns touch drags into a smoothed local camera rotation. Each Update adds every touch's movement
 * to target angles, scaled by the shared sensitivity and more finely when zoomed. Mathf.SmoothDamp
 * then eases the shown angles toward those targets.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SmoothRotationScript : MonoBehaviour {
	
	public enum RotationAxes {
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	
	
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	private float rotationY ;
	private float rotationX;
	public float rotx ;
	private float roty ;
	
	

	private float xSmooth;
	private float ySmooth;
	private float xVelocity =0.0f;
	private float yVelocity =0.0f;
	
	/// <summary>
	/// The inspector values are replaced from Constants.touchSensitivity in Start and again every
	/// Update.
	/// </summary>
	public float speed = Constants.touchSensitivity;
	public float speed_zoomed = Constants.touchSensitivity/10;
	public float smoothTime = 0.3f;
	private bool isZoomed;

	Ray ray;
	RaycastHit hit;
	
	public float minRotY = -60;
	public float maxRoty = 60;
	public float minRotx = -30;
	public float maxRotx = 30;

	// Use this for initialization
	void Start () 
	{
		speed = Constants.touchSensitivity;
		// Update resets this to a tenth of the sensitivity on its first frame.
		speed_zoomed = Constants.touchSensitivity/5;

	}
	public void resetZoomFlag()
	{
		if(Constants.zoomed)
		{
			Constants.zoomed = false;
		}
	}
	public void zoomCheck()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{		
		speed = Constants.touchSensitivity;
		speed_zoomed = Constants.touchSensitivity/10;
		if (Input.touchCount > 0 && !Constants.Paused && !Constants.GameOver)
		{
			EventSystem eventSystem = EventSystem.current;
			for(int i =0;i<Input.touchCount;i++)
			{
				Touch touch = Input.GetTouch(i);
				ray = Camera.main.ScreenPointToRay(touch.position);

				if(Constants.zoomed)
				{
					rotx -= touch.deltaPosition.x * speed_zoomed;
					roty += touch.deltaPosition.y * speed_zoomed;
				}
				else
				{
					// When not zoomed, touches in the left quarter of the screen are ignored and
					// do not turn the view.
					if(touch.position.x > Screen.width/4)
					{
						// With a sensitivity of 0.5, a 20-pixel drag changes rotx by 10 degrees
						// when unzoomed and by 1 degree when zoomed.
						rotx -= touch.deltaPosition.x * speed;
						roty += touch.deltaPosition.y * speed;
					}
				}
				
				// Only the vertical angle is clamped, to -60..60 by default; rotx is unbounded.
				roty = Mathf.Clamp (roty, minRotY, maxRoty);
				
				
			}
		}

		
		
		xSmooth = Mathf.SmoothDamp (xSmooth, rotx, ref xVelocity, smoothTime);
		ySmooth = Mathf.SmoothDamp (ySmooth, roty, ref yVelocity, smoothTime);
		
		// Both smoothed angles are negated so that dragging moves the view in the expected
		// direction; roll stays at zero.
		transform.localEulerAngles = new Vector3(-ySmooth,-xSmooth,0);
		
		

		
		
	}
}
