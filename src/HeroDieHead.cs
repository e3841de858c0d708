/*
 * Logs a message whenever the head collides with anything.
 */
using UnityEngine;

public class HeroDieHead : MonoBehaviour {
	
	void OnCollisionEnter () {
		Debug.Log("dead!");
	}

}
