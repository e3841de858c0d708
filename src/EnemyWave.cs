/*
 * Counts one wave's spawns and kills in heartbeats. A spawn is allowed while enemies remain and
 * the countdown is at or below zero, and each spawn resets the countdown. The wave completes when
 * every enemy is defeated or, for waves that need not be cleared, when all have spawned.
 */
using UnityEngine;

[System.Serializable]
public class EnemyWave {

	public int heartbeatsBetweenSpawns;
	public int enemiesRemaining;
	public int heartbeatCountdown;
	public bool mustCompleteBeforeNextWave;

	public int enemiesDefeated;
	public int totalEnemies;

	public EnemyWave (int count, int heartbeatsBetweenSpawns, bool mustCompleteBeforeNextWave) {
		enemiesRemaining = count;
		totalEnemies = count;
		this.heartbeatsBetweenSpawns = heartbeatsBetweenSpawns;
		// Starting at zero lets the first enemy spawn on the first heartbeat, since Heartbeat
		// drops the countdown to -1.
		heartbeatCountdown = 0;
		this.mustCompleteBeforeNextWave = mustCompleteBeforeNextWave;
	}

	public void Heartbeat () {
		heartbeatCountdown --;
	}

	public bool IsReadyToSpawnEnemy () {
		if (enemiesRemaining <= 0) {
			return false;
		}
		return (heartbeatCountdown <= 0);
	}

	public void EnemyDestroyed () {
		enemiesDefeated ++;
	}

	public void EnemySpawned () {
		enemiesRemaining --;
		heartbeatCountdown = heartbeatsBetweenSpawns;
	}
	
	public bool IsWaveComplete () {
		if (mustCompleteBeforeNextWave) {
			if (enemiesDefeated >= totalEnemies) {
				return true;
			}
			return false;
		} else {
			if (enemiesRemaining <= 0) {
				return true;
			}
			return false;
		}
	}
}
