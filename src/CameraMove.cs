/*
 * Tweens the camera's position, rotation and field of view from their values at the Move call to
 * the given targets over duration seconds. The component is enabled only while a tween runs, and
 * CancelMove freezes the camera where it is.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	private Camera thisCamera;
	private Vector3 beginPosition;
	private Vector3 endPosition;
	private Quaternion beginRotation;
	private Quaternion endRotation;
	private float beginFOV;
	private float endFOV;
	private float duration;
	private float timer;
	
	void Awake () {
		thisCamera = gameObject.GetComponent<Camera>();
		enabled = false;
	}

	public void CancelMove () {
		enabled = false;
	}

	public void Move (Vector3 newPosition, Quaternion newRotation, float newFOV, float duration) {

		beginPosition = transform.position;
		beginRotation = transform.rotation;
		beginFOV = thisCamera.fieldOfView;

		endPosition = newPosition;
		endRotation = newRotation;
		endFOV = newFOV;

		timer = 0;
		this.duration = duration;
		enabled = true;

	}
		
	void Update () {

		timer += Time.deltaTime;
		// Clamping timer to duration makes t end at exactly 1, which lets the exact equality check
		// below switch the component off.
		if (timer > duration) {
			timer = duration;
		}
		
		float t = timer/duration;

		transform.position = Vector3.Lerp(beginPosition, endPosition, t);
		transform.rotation = Quaternion.Lerp(beginRotation, endRotation, t);
		
		float diffFOV = endFOV - beginFOV;
		thisCamera.fieldOfView = beginFOV + diffFOV * t;

		if (timer == duration) {
			enabled = false;
		}
		
	}

}
