/*
 * Fires itself forward at a fixed speed with a sound on start, tells whatever it hits through
 * OnHitByEnemyBullet and then vanishes, and also vanishes once it passes one unit behind the hero
 * on z.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {

	public AudioClip shootSound;

	private Rigidbody _rigidbody;

	void OnCollisionEnter (Collision collision) {
		collision.collider.gameObject.BroadcastMessage("OnHitByEnemyBullet", SendMessageOptions.DontRequireReceiver);
		Destroy (gameObject);
	}

	void Start () {
		_rigidbody = gameObject.GetComponent<Rigidbody>();
		_rigidbody.AddForce(transform.forward * Config.EnemyBulletSpeedMin, ForceMode.VelocityChange);
		SoundManager.Instance.PlaySoundClip(shootSound);
	}

	void Update () {

		Vector3 pos = transform.position;
		if (pos.z < HeroMove.Instance.transform.position.z - 1f) {
			Destroy(gameObject);
		}

	}

}
