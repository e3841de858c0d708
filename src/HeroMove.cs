/*
 * Slides the hero along world x from move input, faster when standing than crouching, and hides
 * the hand while crouched. It keeps x strictly inside plus or minus MoveLimit and does nothing
 * while holding an enemy or when dead.
 */
using UnityEngine;

public class HeroMove : MonoBehaviour {

	public static HeroMove Instance;

	private HeroGrab heroGrab;

	void Awake () {
		Instance = this;
	}
	
	void Start () {
		heroGrab = HeroGrab.Instance;
	}

	void Update () {

		if (heroGrab.isHoldingObject) {
			return;
		}

		if (HeroHealth.Instance.isDead) {
			return;
		}
		
		Vector2 moveDir = Inputs.Instance.GetMoveDirection();

		float move = moveDir.x * Time.deltaTime;

		if (Inputs.Instance.IsHoldingSecondaryInput()) {
			HeroHand.Instance.GoOffscreen();
			move = move * Config.MoveSpeedCrouching;
		} else {
			HeroHand.Instance.GoOnScreen();
			move = move * Config.MoveSpeedStanding;
		}

		if (transform.position.x + move > -Config.MoveLimit) {
			if (transform.position.x + move < Config.MoveLimit) {
				transform.Translate (Vector3.right * move, Space.World);
			}
		}

	}
	
}
