/*
 * When hit by an enemy bullet, spawns the optional next-state prefab at the same position and
 * rotation, then removes itself.
 */
using UnityEngine;

public class PropTable : MonoBehaviour
{
	public GameObject NextStatePrefab;

	public void OnHitByEnemyBullet()
	{
		if (NextStatePrefab != null)
		{
			Instantiate(NextStatePrefab, transform.position, transform.rotation);
		}

		Destroy(gameObject);
	}
}
