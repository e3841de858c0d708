/*
 * Exercises game rules directly on live objects after the base constructor reloads the scene
 * without saved data: wave counters by hand, waypoint lookup and occupancy, one enemy's turn
 * choices, and the high-score table across several games. The tests share the singleton
 * WaypointManager and ScoreManager, and set waypoint occupancy first so spawns and moves land on
 * known waypoints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, where a fault could hide.</summary>
public class RuleTests : Play {

	[Fact]
	public void AWaveSpawnsOnItsBeatsAndEndsWhenDefeatedOrWhenAllHaveSpawned () {
		// Traced: ready at once; after one spawn, three heartbeats pass before it is ready again;
		// with true, the wave completes only when both spawned enemies are destroyed.
		EnemyWave wave = new EnemyWave(2, 3, true);
		Assert.True(wave.IsReadyToSpawnEnemy());
		wave.EnemySpawned();
		wave.Heartbeat();
		wave.Heartbeat();
		Assert.False(wave.IsReadyToSpawnEnemy());
		wave.Heartbeat();
		Assert.True(wave.IsReadyToSpawnEnemy());
		wave.EnemySpawned();
		wave.Heartbeat();
		wave.Heartbeat();
		wave.Heartbeat();
		Assert.False(wave.IsReadyToSpawnEnemy());
		wave.EnemyDestroyed();
		Assert.False(wave.IsWaveComplete());
		wave.EnemyDestroyed();
		Assert.True(wave.IsWaveComplete());

		// With false, the wave counts as complete once its single enemy has spawned, with none
		// destroyed.
		EnemyWave open = new EnemyWave(1, 3, false);
		Assert.False(open.IsWaveComplete());
		open.EnemySpawned();
		Assert.True(open.IsWaveComplete());
	}

	[Fact]
	public void WaypointsOutOfRangeOrOccupiedAreNotAvailable () {
		WaypointManager waypoints = WaypointManager.Instance;
		// Valid tiers run 0 to 2 and ids 0 to 4, so each pair falls one step outside a bound.
		foreach ((int tier, int id) in new[] { (-1, 0), (3, 0), (0, -1), (0, 5) }) {
			Assert.Null(waypoints.GetWaypoint(tier, id));
			Assert.False(waypoints.IsWaypointAvailable(tier, id));
		}
		Waypoint last = waypoints.GetWaypoint(2, 4);
		Assert.Equal("Tier2 4", last.GetName());
		Assert.Equal(2, last.GetTier());
		Assert.True(waypoints.IsWaypointAvailable(2, 4));
		last.isOccupied = true;
		Assert.False(waypoints.IsWaypointAvailable(2, 4));

		OnlyFree(1, 3);
		Assert.Same(waypoints.GetWaypoint(1, 3), waypoints.GetRandomWaypointForTier(1));
		// With ids 1 and 3 free, the unoccupied list is expected in ascending id order.
		waypoints.GetWaypoint(1, 1).isOccupied = false;
		Assert.Equal(new[] { 1, 3 }, waypoints.WaypointGroups[1].GetUnoccupiedWaypoints().Select(w => w.id));
		// With every waypoint of tier 1 occupied, the random pick returns null.
		OnlyFree(1, -1); // none
		Assert.Null(waypoints.GetRandomWaypointForTier(1));
	}

	[Fact]
	public void AnEnemySkipsItsTurnWhileDroppingInHeldOrMovingAndLosesItWhenNoNeighbourIsFree () {
		// The first enemy spawns on tier 0 id 2, which stays occupied while all others are freed.
		OnlyFree(0, 2);
		StartGame();
		EnemyController enemy = Root("Enemy(Clone)").GetComponent<EnemyController>();
		FreeAll();
		WaypointManager.Instance.GetWaypoint(0, 2).isOccupied = true;
		// Right after spawning the enemy is still dropping in, so this turn starts no move.
		enemy.TakeNextAction();
		Run("2 LeftControl");
		Assert.False(enemy.enemyMove.isMoving);

		enemy.enemyHealth.isHeldByPlayer = true;
		enemy.TakeNextAction();
		Assert.False(enemy.enemyMove.isMoving);
		enemy.enemyHealth.isHeldByPlayer = false;
		enemy.TakeNextAction();
		Assert.True(enemy.enemyMove.isMoving);
		// A turn taken while still moving is skipped and fires nothing.
		enemy.TakeNextAction();
		Until(() => !enemy.enemyMove.isMoving);
		Assert.Null(Root("Bullet(Clone)"));
		enemy.TakeNextAction();
		Assert.Null(Root("Bullet(Clone)"));
		enemy.TakeNextAction();
		// One frame at 60 per second lets the fired bullet appear.
		Run("0.0167");
		Assert.NotNull(Root("Bullet(Clone)"));

		// With no free neighbour the enemy loses the turn and stays put.
		foreach (WaypointGroup group in WaypointManager.Instance.WaypointGroups) {
			foreach (Waypoint waypoint in group.waypoints) {
				waypoint.isOccupied = true;
			}
		}
		Vector3 position = enemy.transform.position;
		enemy.TakeNextAction();
		Run("0.0167");
		Assert.False(enemy.enemyMove.isMoving);
		Assert.Equal(position, enemy.transform.position);
		// The following turn only turns the enemy to face the hero from where it stands.
		enemy.TakeNextAction();
		Assert.NotEqual(position, position + enemy.transform.forward);
		Vector3 toHero = (HeroMove.Instance.transform.position - position).normalized;
		Near(toHero, enemy.transform.forward);
	}

	[Fact]
	public void HighScoresKeepTheEightHighestHighestFirst () {
		SaveData.SetIntArray("HighScores", new[] { 9, 8, 7, 6, 5, 4, 3, 2 });
		Host.Load(Game.Build);
		// Scoring 4 drops the 2 and sits below the existing 4; 1 is too low to enter; 10 goes
		// first and drops a 3.
		foreach ((int score, int[] expected) in new[] {
			(4, new[] { 9, 8, 7, 6, 5, 4, 4, 3 }),
			(1, new[] { 9, 8, 7, 6, 5, 4, 4, 3 }),
			(10, new[] { 10, 9, 8, 7, 6, 5, 4, 4 }) }) {
			Run("0.0167");
			for (int i = 0; i < score; i++) {
				ScoreManager.Instance.AddScore();
			}
			AppManager.Instance.GoToState(AppState.NewGame);
			// One frame lets the new game record the table.
			Run("0.0167");
			Assert.Equal(expected, SaveData.GetIntArray("HighScores"));
		}
	}
}
