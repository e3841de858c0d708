/*
 * Lifts the object with a speed that grows every frame while spinning it about world up, and
 * destroys it once it climbs above height 15.
 */
using UnityEngine;

public class AlienSaucerFlyout : MonoBehaviour {

	private float velocity;
	private float acceleration = 10f;
	
	void Update() {

		velocity += acceleration * Time.deltaTime;

		transform.Translate(Vector3.up * velocity * Time.deltaTime);
		transform.RotateAround(transform.position, Vector3.up, 360 * Time.deltaTime);

		if (transform.position.y > 15f) {
			Destroy(gameObject);		
		}
		
	}


}
