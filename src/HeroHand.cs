/*
 * Places the hand shown by the UI camera either on screen or far below view. While it is shown,
 * input spreads the finger and thumb pivots within a limited range. On a grab, the pivots jump to
 * match the enemy's pinch point as seen by the world camera, and Squish returns them to their
 * start.
 */
using UnityEngine;

public class HeroHand : MonoBehaviour {

	public static HeroHand Instance;

	public Camera uiCamera;
	public Camera worldCamera;

	public Transform fingerPivot;
	public Transform fingerPinchTransform;

	public Transform thumbPivot;
	public Transform thumbPinchTransform;

	private bool isOffscreen;

	private float adjust;
	private float adjustMax = 5;

	private Vector3 startFingerPosition;
	private Vector3 startThumbPosition;

	private Vector3 offscreenPosition;
	private Vector3 onscreenPosition;
	
	public void ClampToObject (GameObject targetObject) {
		EnemyHealth enemyHealth = targetObject.GetComponent<EnemyHealth>();
		Vector3 screenPoint = worldCamera.WorldToScreenPoint(enemyHealth.pinchTargetTop.position);
		Vector3 newWorldPoint = uiCamera.ScreenToWorldPoint(screenPoint);
		// Mapping the world pinch point through screen space into UI-camera space gives its
		// vertical gap to the finger tip in the hand's own space.
		float amount = newWorldPoint.y - fingerPinchTransform.position.y;
		AdjustFingers(amount);
	}

	public void GoOffscreen () {
		transform.position = offscreenPosition;
		isOffscreen = true;
	}

	public void GoOnScreen () {
		transform.position = onscreenPosition;
		isOffscreen = false;
	}

	public void Squish () {
		adjust = 0;
		fingerPivot.position = startFingerPosition;
		thumbPivot.position = startThumbPosition;
	}
	
	private void AdjustFingers (float amount) {
		// adjust is the total spread and must stay strictly between 0 and 5. A step that would
		// leave that range is dropped whole, so from 4.5 an input of 1 does nothing.
		if (adjust + amount > 0 && adjust + amount < adjustMax) {
			fingerPivot.position = fingerPivot.position + Vector3.up * amount;
			thumbPivot.position = thumbPivot.position - Vector3.up * amount;
			adjust += amount;
		}
	}
	
	void Awake () {

		Instance = this;

		startFingerPosition = fingerPivot.position;
		startThumbPosition = thumbPivot.position;
		onscreenPosition = new Vector3(-0.5f, 0f, 0f);
		offscreenPosition = new Vector3(-0.5f, -100f, 0f);

		GoOffscreen();

	}

	void Update () {
		if (!isOffscreen) {
			AdjustFingers(Inputs.Instance.GetFingerAdjust());
		}
	}

}
