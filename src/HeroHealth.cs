/*
 * Kills the hero on the first bullet hit by disabling its collider, hiding the hand and spawning
 * the death prefab. Each frame it also halves or restores the capsule collider depending on
 * whether crouch input is held.
 */
using UnityEngine;

public class HeroHealth : MonoBehaviour {

	public static HeroHealth Instance;

	public GameObject HeroDiePrefab;
	public AudioClip hitSound;

	private CapsuleCollider capsuleCollider;
	private float capsuleHeightStanding;
	private float capsuleHeightCrouching;
	private Vector3 capsuleCenterStanding;
	private Vector3 capsuleCenterCrouching;

	public bool isDead { get; private set; }

	public void OnHitByEnemyBullet () {
		if (!isDead) {
			SoundManager.Instance.PlaySoundClip(hitSound);
			isDead = true;
			capsuleCollider.enabled = false;
			HeroHand.Instance.GoOffscreen();
			Instantiate (HeroDiePrefab);
		}
	}

	void Awake () {

		Instance = this;
		
		capsuleCollider = gameObject.GetComponent<CapsuleCollider>();
		
		capsuleHeightStanding = capsuleCollider.height;
		// With a standing height of 2, the bottom stays at -1 while the top drops from 1 to 0, so
		// only the upper half shrinks.
		capsuleHeightCrouching = capsuleCollider.height * 0.5f;

		capsuleCenterStanding = Vector3.zero;
		capsuleCenterCrouching = Vector3.down * 0.5f;

	}

	void Update () {

		if (Inputs.Instance.IsHoldingSecondaryInput()) {
			capsuleCollider.height = capsuleHeightCrouching;
			capsuleCollider.center = capsuleCenterCrouching;
		} else {
			capsuleCollider.height = capsuleHeightStanding;
			capsuleCollider.center = capsuleCenterStanding;
		}

	}

}
