/*
 * Jitters the object's position and rotation around a pose captured on the first IncreaseIntensity
 * call. Callers raise the intensity every frame they want shaking, and Reset restores that pose
 * and stops the jitter.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public static CameraShake Instance;

	float maxIntensity = 0.05f;
	
	bool activated = false;
	float intensity;

	Quaternion originRotation;
	Vector3 originPosition;
	
	void Awake () {
		Instance = this;
	}

	

	public void IncreaseIntensity (float timeToMax) {

		if (timeToMax == 0) {
			return;
		}
			
		// Adds maxIntensity/timeToMax per second, so steady calls reach the 0.05 cap after
		// timeToMax seconds; with timeToMax 2, each second adds 0.025.
		intensity += (maxIntensity / timeToMax) * Time.deltaTime;
		if (intensity > maxIntensity) {
			intensity = maxIntensity;
		}
				
		if (!activated) {
			originPosition = transform.position;
			originRotation = transform.rotation;
			activated = true;
		}
	}
	
	public void Reset () {
		Debug.Log("Reset");
		intensity = 0;
		transform.position = originPosition;
		transform.rotation = originRotation;
		activated = false;
	}

	void Update () {

		if (intensity > 0) {

			transform.position = originPosition + (Random.insideUnitSphere * intensity);
			transform.rotation = new Quaternion(
				originRotation.x + Random.Range (-intensity,intensity) * 0.2f,
				originRotation.y + Random.Range (-intensity,intensity) * 0.2f,
				originRotation.z + Random.Range (-intensity,intensity) * 0.2f,
				originRotation.w + Random.Range (-intensity,intensity) * 0.2f
			);

		}

	}

}
