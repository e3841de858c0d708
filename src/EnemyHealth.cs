/*
 * Runs the squeeze-to-pop cycle. When grabbed, it plays the squeeze sound for the current
 * heartbeat speed and starts a countdown of one heartbeat. If the enemy is still held when the
 * countdown runs out, it plays a random pop, resets the hand, spawns the saucer and confetti
 * effects and has the manager destroy the whole enemy.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

	public bool isHeldByPlayer;
	public Transform pinchTargetTop;
	public GameObject AlienSaucerFlyOutPrefab;
	public GameObject AlienConfettiPrefab;
	public AudioClip[] popSounds;
	public AudioClip[] squeezeSounds;

	private float popCountdown;

	public void GrabbedByPlayer () {
		isHeldByPlayer = true;

		popCountdown = MusicManager.Instance.heartbeatTime;

		SoundManager.Instance.PlaySoundClip(squeezeSounds[MusicManager.Instance.heartbeatSpeed]);
	}

	public void ReleasedByPlayer () {
		isHeldByPlayer = false;
	}

	public void OnHitByEnemyBullet () {

	}

	void Update () {

		if (isHeldByPlayer) {
			popCountdown -= Time.deltaTime;
			if (popCountdown <= 0) {

				int index = Random.Range(0, popSounds.Length);
				SoundManager.Instance.PlaySoundClip(popSounds[index]);

				HeroHand.Instance.Squish();
				Instantiate(AlienSaucerFlyOutPrefab, transform.position, AlienSaucerFlyOutPrefab.transform.rotation);
				Instantiate(AlienConfettiPrefab, transform.position, AlienConfettiPrefab.transform.rotation);
				EnemyManager.Instance.DestroyEnemyObject(transform.root.gameObject);
			}
		}

	}


}
