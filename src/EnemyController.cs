/*
 * Each call advances the enemy through a repeating move, face-player, fire cycle; while the enemy
 * is held, moving or still dropping in, the turn is skipped without advancing the cycle.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

	public EnemyHealth enemyHealth;
	public EnemyMove enemyMove;
	public EnemyTurret enemyTurret;

	private int actionID = 0;
	
	public void TakeNextAction () {

		if (enemyHealth.isHeldByPlayer) {
			return;
		}

		if (enemyMove.isMoving) {
			return;
		}

		if (enemyMove.isDroppingInToStart) {
			return;
		}

		switch (actionID) {

			case 0: 
				enemyMove.MoveToNextWaypoint();
				break;
			case 1:
				enemyMove.LookAtPlayer();
				break;
			case 2:
				enemyTurret.Fire();
				break;
			default:
				Debug.LogWarning ("shouldn't be here!");
				break;

		}

		actionID ++;
		if (actionID >= 3) {
			actionID = 0;
		}
	}

}
