/*
 * Bobs the object up and down around its start position in a sine wave paced by a beats-per-minute
 * value.
 */
using UnityEngine;

public class test_Metronome : MonoBehaviour {

	float beatsPerSecond;

	Vector3 basePosition;

	float bpm = 70f;
	float range = 0.1f;

	void Start()
	{
		basePosition = transform.position;

		beatsPerSecond = bpm / 60f;
	}

	void Update()
	{
		// At 70 bpm, beatsPerSecond is about 1.167, so the sine completes a cycle every 2 / 1.167
		// ≈ 1.71 s. Peak and trough then alternate once per beat of about 0.857 s, at ±0.1 units.
		transform.position = basePosition + Vector3.up * Mathf.Sin (Time.timeSinceLevelLoad * beatsPerSecond * Mathf.PI) * range;
	}
}
