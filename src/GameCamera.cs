using UnityEngine;

/// <summary>
/// Mouse Orbit.
/// Camera will orbit the target on mouse and touch input.
/// </summary>
[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class GameCamera : MonoBehaviour {

	/// <summary>
	/// Sets a target object to face and center on.
	/// </summary>
	public Transform target;
	
	/// <summary>
	/// Optional default distance if target is not used.
	/// </summary>
	public float distance = 20.0f;
	
	/// <summary>
	/// Camera's X rotation speed on mouse input.
	/// </summary>
	private float xSpeed = 8.0f;
	
	/// <summary>
	/// Camera's Y rotation speed on mouse input.
	/// </summary>
	private float ySpeed = 40.0f;
	
	/// <summary>
	/// Camera's Y rotation minimum limit.
	/// </summary>
	public float yMinLimit = 30.0f;
	
	/// <summary>
	/// Camera's Y rotation maximum limit.
	/// </summary>
	public float yMaxLimit = 80.0f;
	
	/// <summary>
	/// Camera's minimal distance.
	/// The camera cannot go closer then this to its target.
	/// </summary>
	public float distanceMin = 13f;
	
	/// <summary>
	/// Camera's maximum distance.
	/// The camera cannot go farther than this away from the target.
	/// </summary>
	public float distanceMax = 35f;
	
	/// <summary>
	/// Camera's mobile pinch speed for zooming.
	/// </summary>
	private float pinchSpeed = 0.2f;

	
	/// <summary>
	/// The mobile input.
	/// This will force the camera to accept both
	/// </summary>
	public bool mobileInput = false;
	private float curDist;
	private Touch touch;
	private float lastDist;
	
	
	private float x;
	private float y;
	

	/// <summary>
	/// Sets the X and Y rotation based off the camera's 
	/// initial starting angle.
	/// Also resets the object & camera's rigidbody to not rotate
	/// and be effected by the simulation.
	/// </summary>
	void Start () {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Make the rigid body not change rotation
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	
				
		// GameObject.Find only succeeds if the dragon clone already exists when this runs. If the
		// stage is none of the three, target keeps its inspector value.
		if (PlayerPrefs.GetString ("stadium") == "BABY") {
			// In mobile mode the later range checks raise 10 and 12 to distanceMin (13) on the
			// first frame.
			distance = 10;
			target = GameObject.Find("baby_regular(Clone)").transform;
		}
		
		if (PlayerPrefs.GetString ("stadium") == "TEEN"){
			target = GameObject.Find("teen_regular(Clone)").transform;
			distance = 12;
		}

		if (PlayerPrefs.GetString ("stadium") == "ADULT"){
			target = GameObject.Find("adult2_regular(Clone)").transform;
			distance = 15;
		}
	}
	
	/// <summary>
	/// If there is a target, face and orbit around it.
	/// </summary>
	void Update () 
	{

		// The pose is applied before reading input so the camera sits on its orbit even on frames
		// with no input. It is computed again below with the new angles.
		y = ClampAngle(y, yMinLimit, yMaxLimit);
		
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
		Vector3 position = rotation * negDistance + target.position; 
		
		transform.rotation = rotation;
		transform.position = position;

		
		// Mobile Input for touch controls
		if(mobileInput == true)
		{
			// What happens when the touch count is greater than or equal to two
			if (Input.touchCount >= 2) 
			{
				// Zooming will now occur
				if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved) {
					// Get Touch 0 and 1 in the int
					Touch touchZero = Input.GetTouch (0);
					Touch touchOne = Input.GetTouch (1);
					
					// Gets the distance between the two touches on the screen
					curDist = Vector2.Distance (touchZero.position, touchOne.position);
					
					// Each touch moves away from each other, zoom out
					if (curDist > lastDist) {
						// The step is the gap between the two finger deltas, scaled down: deltas
						// (5,0) and (-5,0) give 10*0.2/10 = 0.2 units. lastDist starts at 0, so
						// the first pinch frame always zooms out.
						distance += (Vector2.Distance (touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed) / 10f;
					}
					// Each touch moves towards each other, zoom in
					else {
						distance -= (Vector2.Distance (touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed) / 10f;
					}
					// Update the lastDistance for the next touch
					lastDist = curDist;

					
					// Min. check
					if (distance <= distanceMin) {
						distance = distanceMin;
					}
					// Max. check
					if (distance >= distanceMax) {
						distance = distanceMax;
					}

				}
			}
			
			// Min. check
			if (distance <= distanceMin) {
				distance = distanceMin;
			}
			// Max. check
			if (distance >= distanceMax) {
				distance = distanceMax;
			}
			
			if (Input.touchCount == 1) {
				// Yaw is scaled by distance so a far camera turns faster per pixel. Pitch is not.
				// Time.deltaTime keeps the speed independent of frame rate.
				x += Input.GetTouch (0).deltaPosition.x * distance * xSpeed * 0.2f * Time.deltaTime;
				y -= Input.GetTouch (0).deltaPosition.y * ySpeed * 0.2f * Time.deltaTime;
			}
		}	
		// Locks for non-mobile control and NOT mobile input
		else {
			x += Input.GetAxis ("Mouse X") * xSpeed * distance * Time.deltaTime;
			y -= Input.GetAxis ("Mouse Y") * ySpeed * Time.deltaTime;
		}
		y = ClampAngle(y, yMinLimit, yMaxLimit);
		
		rotation = Quaternion.Euler(y, x, 0);
		negDistance = new Vector3(0.0f, 0.0f, -distance);
		position = rotation * negDistance + target.position;
		
		transform.rotation = rotation;
		transform.position = position;

				
	}
	
	/// <summary>
	/// Clamps the angle.
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="angle">Angle.</param>
	/// <param name="min">Minimum.</param>
	/// <param name="max">Max.</param>
	public static float ClampAngle(float angle, float min, float max) {
		if (angle < -360F) {
			angle += 360F;
		}
		if (angle > 360F) {
			angle -= 360F;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
