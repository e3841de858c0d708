/*
 * Moves one enemy between waypoints. StartAtWaypoint places it high above a tier-0 waypoint, and
 * FixedUpdate drops it to a random float height. Each MoveToNextWaypoint may then pick a
 * neighbouring waypoint and travel there over one heartbeat. The enemy sets isOccupied on its
 * target and clears it on the waypoint it leaves, and ClearWaypoints releases both before the
 * enemy is destroyed.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour {

	public int tier;
	public EnemyHealth enemyHealth;
	public bool isMoving;
	public bool isDroppingInToStart;

	private bool isFloatingHigh;

	private float dropInSpeed = 10f;

	private float moveSpeed;

	private Vector3 moveDirection;
	private Vector3 targetPosition;
	private Vector3 stopDroppingPosition;
	private Waypoint currentWaypoint;
	private Waypoint nextWaypoint;

	public void ClearWaypoints () {
		if (currentWaypoint != null) {
			currentWaypoint.isOccupied = false;
		}
		if (nextWaypoint != null) {
			nextWaypoint.isOccupied = false;
		}
	}

	public void LookAtPlayer () {
		transform.LookAt(HeroMove.Instance.transform.position);
	}

	public void MoveToNextWaypoint () {

		// tierDelta is 0 or 1 and rightLeft is -1 or +1, so from id 4 on tier 0 the candidates are
		// ids 3 or 5 on tier 0 or 1. If the chosen one is unavailable, the enemy stays put this
		// turn.
		int tierDelta = Random.Range(0, 2);
		int nextTier = tier + tierDelta;

		int rightLeft = Random.Range(0, 2);
		if (rightLeft == 0) {
			rightLeft = -1;
		}
	
		int nextWaypointID = currentWaypoint.id + rightLeft;
		if (WaypointManager.Instance.IsWaypointAvailable(nextTier, nextWaypointID)) {
			nextWaypoint = WaypointManager.Instance.GetWaypoint(nextTier, nextWaypointID);
			GoToWaypoint (nextWaypoint);
		} 

	}

	public void StartAtWaypoint (Waypoint waypoint) {

		tier = 0;
		currentWaypoint = waypoint;
		transform.position = new Vector3(
			waypoint.transform.position.x,
			20,
			waypoint.transform.position.z
		);
		waypoint.isOccupied = true;
		
		int highLow = Random.Range(0,2);

		isFloatingHigh = highLow == 1;

		if (isFloatingHigh) {
			stopDroppingPosition = new Vector3 (
				waypoint.transform.position.x,
				Config.FloatEnemyHighY,
				waypoint.transform.position.z
			);
		} else {
			stopDroppingPosition = new Vector3 (
				waypoint.transform.position.x,
				Config.FloatEnemyLowY,
				waypoint.transform.position.z
			);
		}

		isDroppingInToStart = true;

	}

	private void GoToWaypoint (Waypoint waypoint) {

		currentWaypoint.isOccupied = false;
		nextWaypoint = waypoint;
		nextWaypoint.isOccupied = true;

		isMoving = true;

		int highLow = Random.Range(0,2);
		if (highLow == 1) {
			targetPosition = waypoint.transform.position + (Vector3.up * Config.FloatEnemyHighY);
		} else {
			targetPosition = waypoint.transform.position + (Vector3.up * Config.FloatEnemyLowY);
		}

		// Speed is set so the trip takes one heartbeat: 6 units with a 0.5 second heartbeat gives
		// 12 units per second.
		moveSpeed = Vector3.Distance(transform.position, targetPosition) / MusicManager.Instance.heartbeatTime;
		moveDirection = (targetPosition - transform.position).normalized;

		transform.LookAt(targetPosition);
	}

	void OnCollisionEnter (Collision collision) {

		// Bumping another enemy backs it off one unit and sends it back toward the waypoint it
		// came from.
		if (collision.collider.gameObject.tag.Equals("Enemy")) {
			transform.Translate (-moveDirection, Space.World);
			if (nextWaypoint != null) {
				nextWaypoint.isOccupied = false;
			}
			GoToWaypoint (currentWaypoint);
		}
		
	}
	
	void FixedUpdate () {

		if (isDroppingInToStart) {

			transform.position = Vector3.MoveTowards (transform.position, stopDroppingPosition, dropInSpeed * Time.deltaTime);
			if (Vector3.Distance(transform.position, stopDroppingPosition) < 0.1f) {
				transform.position = stopDroppingPosition;
				isDroppingInToStart = false;
			}

		} else if (isMoving && !enemyHealth.isHeldByPlayer) {
		
			// Movement pauses while the enemy is held. Arrival is detected when this step would
			// reach or pass the target; the step is then shortened to land exactly, and the target
			// becomes the current waypoint.
			float distanceToTarget = Vector3.Distance(transform.position, targetPosition);
			float speed = moveSpeed * Time.deltaTime;
			if (speed >= distanceToTarget) {
				speed = distanceToTarget;
				currentWaypoint = nextWaypoint;
				nextWaypoint = null;
				isMoving = false;
				tier = currentWaypoint.GetTier();
			}

			transform.Translate(moveDirection * speed, Space.World);

		}

	}

}
