using UnityEngine;

/// <summary>
/// Camera control that pans on one finger and orbits and zooms on two. It pivots on the point hit
/// by a ray through the screen centre, and panning is kept inside a square of ±border on world X
/// and Z.
/// </summary>
public class TouchCamera : MonoBehaviour {

	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	public bool mobileInput;
	private Vector2?[] oldTouchPositions = {
		null,
		null
	};
	
	
	/// <summary>
	/// Speed of zooming. This is the rate of change of the size of the orthogonal viewing frustum (instead of the viewing field angle).
	/// </summary>
	public float perspectiveZoomSpeed = 0.1f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.1f;        // The rate of change of the orthographic size in orthographic mode.

	
	/// <summary>
	/// Optional default distance if target is not used.
	/// </summary>
	public float distance = 9.0f;
	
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
	/// Camera's minimal distance. The camera cannot go closer then this to its target.
	/// </summary>
	public float distanceMin = 13f;
	
	/// <summary>
	/// Camera's maximum distance. The camera cannot go farther than this away from the target.
	/// </summary>
	public float distanceMax = 35f;
	
	/// <summary>
	/// Camera's mobile pinch speed for zooming.
	/// </summary>
	private float pinchSpeed = 0.2f;
	
	private float curDist;
	private Touch touch;
	private float lastDist;
	private float x;
	private float y;
	private int sx;
	private int sy;
	private RaycastHit hit;
	private Ray ray;
	Vector3 target = new Vector3 (0, 0, 0);
	float border = 50f;

	/// <summary>
	/// True only when the last centre hit lies strictly inside ±border on both X and Z. The bounds
	/// are exclusive, so a hit exactly on 50 blocks panning.
	/// </summary>
	private bool canMove(){

		if ((hit.point.x > -border) && (hit.point.x < border)) {
			if((hit.point.z > -border ) && (hit.point.z < border)){
				return true;
			}
		}

		return false;
	}

	void Start () {
		sx = Screen.width/2;
		sy = Screen.height/2;
		ray = camera.ScreenPointToRay (new Vector3 (sx, sy));
		
		if(Physics.Raycast(ray, out hit, 100)){
			Debug.DrawLine(ray.origin, hit.point);
			Debug.Log(hit.point);
		}
		
		// Orbit radius is the current range to the centre hit, so the first pose keeps the camera
		// at the distance it already has.
		distance = Vector3.Distance (transform.position,hit.point);
		
		y = 20.17f;
		
		Quaternion rotation = Quaternion.Euler (y, x, 0);
		Vector3 negDistance = new Vector3 (0.0f, 0.0f, -distance);
		Vector3 position = rotation * negDistance + hit.point;
		// World height is pinned after the orbit maths, so the camera never changes height
		// whatever the pitch or radius gives.
		position.y = 20.17f;
		
		transform.rotation = rotation;
		transform.position = position;
	}

	void Update(){


		sx = Screen.width / 2;
		sy = Screen.height / 2;
		ray = camera.ScreenPointToRay (new Vector3 (sx, sy));
				
		if (Physics.Raycast (ray, out hit, 100)) {
						Debug.DrawLine (ray.origin, hit.point);
		}
						distance = Vector3.Distance (transform.position, hit.point);
		// With no fingers down both slots are cleared, so the next touch starts a fresh gesture
		// instead of jumping from an old position.
		if (Input.touchCount == 0) {
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
		}
		else if (Input.touchCount == 1 && canMove() == true) {
			// The first one-finger frame, or the first after a two-finger gesture, only records
			// the position, so the camera does not jump.
			if (oldTouchPositions [0] == null || oldTouchPositions [1] != null) {
				oldTouchPositions [0] = Input.GetTouch (0).position;
				oldTouchPositions [1] = null;
			} else {
				Vector2 newTouchPosition = Input.GetTouch (0).position;

					// Old minus new makes the scene follow the finger. Screen Y becomes world Z,
					// and the scale turns pixels into world units: a 50 px drag at
					// orthographicSize 10 and pixelHeight 1000 moves 50*10/1000*2 = 1 unit.
					var screenDelta = (Vector3)(oldTouchPositions [0].Value - newTouchPosition);
					screenDelta.z = screenDelta.y;
					screenDelta.y = 0;
					var worldDelta = transform.TransformDirection (screenDelta * camera.orthographicSize / camera.pixelHeight * 2);
					// Y is dropped after TransformDirection so a pan never changes height.
					var panStep = new Vector3 (worldDelta.x, 0, worldDelta.z);
					// A step that would take the centre point past ±border is skipped. The stored
					// touch is then left unchanged, so the next delta is measured from the last
					// accepted position.
					if ((hit.point.x + panStep.x > -border) && (hit.point.x + panStep.x < border)) {
						if((hit.point.z + panStep.z > -border ) && (hit.point.z + panStep.z < border)){
							transform.position += panStep;

							oldTouchPositions[0] = newTouchPosition;

						}
					}
				}

			} else if (Input.touchCount > 1) {
			// The first two-finger frame only records the baseline vector and its length. No
			// rotation or zoom happens on that frame.
			if (oldTouchPositions [1] == null) {
				oldTouchPositions [0] = Input.GetTouch (0).position;
				oldTouchPositions [1] = Input.GetTouch (1).position;
				oldTouchVector = (oldTouchPositions [0].Value - oldTouchPositions [1].Value);
				oldTouchDistance = oldTouchVector.magnitude;
			} else {
				Touch newTouch1 = Input.GetTouch (0);
				Touch newTouch2 = Input.GetTouch (1);
				
				// Find the position in the previous frame of each touch.
				Vector2 oldTouchPointA = newTouch1.position - newTouch1.deltaPosition;
				Vector2 oldTouchPointB = newTouch2.position - newTouch2.deltaPosition;
				
				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDistance = (oldTouchPointA - oldTouchPointB).magnitude;
				float touchDistance = (newTouch1.position - newTouch2.position).magnitude;
				
				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = prevTouchDistance - touchDistance;
				
				// If the camera is orthographic...
				if (camera.isOrthoGraphic) {
					camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
					// Make sure the orthographic size never drops below zero.
					camera.orthographicSize = Mathf.Max (camera.orthographicSize, 0.1f);
				} else {
					camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
					// Perspective zoom is held between 20.1 and 70 degrees.
					camera.fieldOfView = Mathf.Clamp (camera.fieldOfView, 20.10f, 70.0f);
				}
				
				
				
				Vector2[] touches = new Vector2[] { Input.GetTouch(0).position, Input.GetTouch(1).position };
				
				Vector2 vector = touches[0] - touches[1];
				float newTouchDistance = vector.magnitude;
				
				// This is the 2D cross product divided by both lengths, which is the sine of the
				// angle from the gesture's starting vector to the current one. Perpendicular
				// fingers add ±1 to yaw each frame.
				x += (oldTouchVector.y * vector.x  - oldTouchVector.x * vector.y) / oldTouchDistance / newTouchDistance;
				
				y = 20.17f;
				
				Quaternion rotation = Quaternion.Euler (y, x, 0);
				Vector3 negDistance = new Vector3 (0.0f, 0.0f, -distance);
				Vector3 position = rotation * negDistance + hit.point;
				position.y = 20.17f;
				
				transform.rotation = rotation;
				transform.position = position;
				
			}
		}
	}
		/// <summary>
		/// Clamps the angle.
		/// </summary>
		/// <returns>The angle.</returns>
		/// <param name="angle">Angle.</param>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		public static float ClampAngle(float angle, float min, float max) {
        // Wraps by 360 only once, and only past ±360, then clamps. For example, -370 becomes -10,
        // which a 30–80 range raises to 30.
        if (angle < -360F) {
			angle += 360F;
		}
		if (angle > 360F) {
			angle -= 360F;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
