/*
 * Drives enemies on the music heartbeat during gameplay. On each heartbeat frame, every live enemy
 * takes its next action. The current wave then either finishes and is replaced, or ticks its
 * countdown and may spawn one enemy at a tier-0 waypoint. Destroying an enemy releases its
 * waypoints, stops the shake if that enemy was held, and credits the wave and the score.
 */
using UnityEngine;
using System.Collections;

public class EnemyManager : MonoBehaviour {

	public static EnemyManager Instance;

	public GameObject EnemyPrefab;

	public HeroGrab heroGrab;
	public EnemyWave enemyWave;

	private ArrayList enemyObjectList;
	private bool isMoving;
	private int waveID = 0;


	public void DestroyEnemyObject (GameObject enemyObject) {
	
		if (heroGrab.heldObject.Equals(enemyObject)) {
			CameraShake.Instance.Reset();
		}

		EnemyMove enemyMove = enemyObject.GetComponent<EnemyMove>();
		enemyMove.ClearWaypoints();

		enemyObjectList.Remove(enemyObject);
		Destroy(enemyObject);

		enemyWave.EnemyDestroyed();

		ScoreManager.Instance.AddScore();
	
	}

	void Awake () {
		Instance = this;
		enemyObjectList = new ArrayList();
		enemyWave = new EnemyWave(3, 3, true);
	}

	/// <summary>
	/// After the opening wave of 3, waves come in order: 5, then 7, then 6, each raising the
	/// heartbeat. After that come endless one-enemy waves with no heartbeat change.
	/// </summary>
	private void NextWave () {

		switch (waveID) {
			case 0: enemyWave = new EnemyWave(5, 2, true); MusicManager.Instance.IncreaseHeartbeat(); break;
			case 1: enemyWave = new EnemyWave(7, 2, true); MusicManager.Instance.IncreaseHeartbeat(); break;
			case 2: enemyWave = new EnemyWave(6, 1, false); MusicManager.Instance.IncreaseHeartbeat(); break;
			default: enemyWave = new EnemyWave(1, 3, false); break;
		}

		waveID ++;
	}

	private void SpawnEnemy () {
		Waypoint waypoint = WaypointManager.Instance.GetRandomWaypointForTier(0);
		// When the lookup returns null, nothing spawns and the wave counters stay unchanged, so
		// the next heartbeat tries again.
		if (waypoint != null) {
			GameObject enemyObject = Instantiate(EnemyPrefab);
			EnemyMove enemyMove = enemyObject.GetComponent<EnemyMove>();
			enemyMove.StartAtWaypoint(waypoint);
			enemyObjectList.Add(enemyObject);
			enemyWave.EnemySpawned();
		}
	}


	void Update () {

		if (AppManager.Instance.state != AppState.Gameplay) {
			return;
		}

		if (MusicManager.Instance.IsHeartbeatFrame) {

			for (int i = 0; i < enemyObjectList.Count; i++) {
				GameObject enemyObject = (GameObject)enemyObjectList[i];
				EnemyController enemyController = enemyObject.GetComponent<EnemyController>();	
				enemyController.TakeNextAction();
			}

			if (enemyWave.IsWaveComplete()) {
				NextWave();
			} else {
				enemyWave.Heartbeat();
				if (enemyWave.IsReadyToSpawnEnemy()) {
					SpawnEnemy ();
				}
			}
			
		}

	}



}
