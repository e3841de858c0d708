/*
 * Turns the turret each frame toward the hero at its own height, so Fire spawns a bullet at the
 * marker pointing level at the hero.
 */
using UnityEngine;

public class EnemyTurret : MonoBehaviour {

	public GameObject BulletPrefab;
	public Transform projectileMarker;

	private Transform targetTransform;

	public void Fire () {
		Instantiate(BulletPrefab, projectileMarker.transform.position, transform.rotation);
	}

	void Start () {
		targetTransform = HeroMove.Instance.transform;
	}
	
	void Update () {
		Vector3 targetPos = targetTransform.position;
		Vector3 lookAtPosition = new Vector3(targetPos.x, transform.position.y, targetTransform.position.z);
		transform.LookAt(lookAtPosition);
	}

}
