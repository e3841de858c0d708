/*
 * Destroys its object once the particle system has stopped, or, when no particles remain, once any
 * attached audio source has finished playing.
 */
using UnityEngine;

public class AutoDestructParticleSystem : MonoBehaviour {

	void LateUpdate() {
	
		if (GetComponent<ParticleSystem>().IsAlive()) {
			if (GetComponent<ParticleSystem>().isStopped) {
				Destroy(gameObject);
			}
		} else {

			if (GetComponent<AudioSource>() != null) {
				if (!GetComponent<AudioSource>().isPlaying) {
					Destroy(gameObject);
				}
			} else {
				Destroy(gameObject);
			}

		}

	}

}
