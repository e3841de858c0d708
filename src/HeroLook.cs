/*
 * Attaches the main camera to the hero at head height, ending any running camera tween and locking
 * the cursor. Each frame it turns the hero horizontally and tilts the camera vertically from look
 * input within configured bounds, and lowers the camera while crouching. Looking is frozen while
 * the hero holds an enemy or is dead.
 */
using UnityEngine;

public class HeroLook : MonoBehaviour {

	private HeroGrab heroGrab;
	
	private float lookHorizontal;
	private float lookVertical;

	private Transform cameraTransform;
	private Vector3 cameraPositionStanding;
	private Vector3 cameraPositionCrouching;
	
	void Start () {

		CameraMove camMove = Camera.main.gameObject.GetComponent<CameraMove>();
		camMove.CancelMove();
		
		cameraTransform = Camera.main.transform;
		cameraTransform.parent = transform;
		cameraTransform.localPosition = Vector3.zero;
		cameraTransform.Translate(Vector3.up * 0.5f, Space.World);
		
		cameraPositionStanding = cameraTransform.localPosition;
		cameraPositionCrouching = cameraPositionStanding + (Vector3.down * 0.5f);

		Camera.main.fieldOfView = 45;
		cameraTransform.rotation = Quaternion.identity;
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		
		heroGrab = HeroGrab.Instance;

		HeroHand.Instance.GoOnScreen();
	}

	void Update () {

		if (heroGrab.isHoldingObject) {
			return;
		}

		if (HeroHealth.Instance.isDead) {
			return;
		}

		Vector2 lookDir = Inputs.Instance.GetLookDirection(); 

		// Each bound is checked against the would-be total, so an input that would cross a limit
		// is ignored entirely: at 58 degrees, a step of 5 is dropped rather than clipped to 60.
		if (lookHorizontal + lookDir.x > -Config.LookHorizontalMax && lookHorizontal + lookDir.x < Config.LookHorizontalMax) {
			transform.RotateAround(transform.position, Vector3.up, lookDir.x);
			lookHorizontal += lookDir.x;
		}

		if (lookVertical + lookDir.y > Config.LookVerticalMin && lookVertical + lookDir.y < Config.LookVerticalMax) {
			cameraTransform.RotateAround (cameraTransform.position, cameraTransform.right, lookDir.y);
			lookVertical += lookDir.y;
		}

		if (Inputs.Instance.IsHoldingSecondaryInput()) {
			cameraTransform.localPosition = cameraPositionCrouching;
		} else {
			cameraTransform.localPosition = cameraPositionStanding;
		}
				
	}

}
