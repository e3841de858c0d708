/*
 * Plays the game through the stub engine with scripted time and input, one scenario per test. Each
 * test checks the result through the game's singleton instances, the scene's root objects, the
 * printed "sound: NAME" lines and the saved data. The sound checks work only because the stub
 * AudioSource writes each clip's name to the console. Several tests first set which waypoints are
 * free, which narrows where enemies can spawn or move.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job that the game must do, played through the example's scene.</summary>
public class JobTests : Play {

	[Fact]
	public void TitleGlidesFromTheTitlePoseToTheDeskOverFiveSeconds () {
		Camera camera = Camera.main;
		// Halfway through the five seconds the field of view must read 34.5; at the end the camera
		// must sit exactly on the desk target's pose, with 24.
		Run("2.5");
		Assert.Equal(34.5f, camera.fieldOfView, 1);
		Run("2.5");
		Near(AppManager.Instance.CamTargetDesk.position, camera.transform.position);
		Near(AppManager.Instance.CamTargetDesk.forward, camera.transform.forward);
		Assert.Equal(24f, camera.fieldOfView, 2);
	}

	[Fact]
	public void ClickOnTheGoButtonStartsTheGameASecondLater () {
		Run("5");
		// 400,300 is the middle of the stub camera's 800x600 screen. Right after the click the
		// button is pressed down to y 0.78 and the state is still Title. Gameplay begins only one
		// second later.
		Run("0.1 Mouse0 at=400,300");
		Assert.Equal(0.78f, Root("GoButton").transform.position.y, 3);
		Assert.Equal(AppState.Title, AppManager.Instance.state);
		Run("1");
		Assert.Equal(AppState.Gameplay, AppManager.Instance.state);
		Assert.Contains("sound: click", output.ToString());
		Assert.Contains("sound: beat0", output.ToString());
		Assert.Same(HeroMove.Instance.transform, Camera.main.transform.parent);
		Near(HeroMove.Instance.transform.position + Vector3.up * 0.5f, Camera.main.transform.position);
		Near(new Vector3(-0.5f, 0, 0), HeroHand.Instance.transform.position);
	}

	[Fact]
	public void MouseTurnsTheHeroAndTiltsTheCameraWithinLimitsUntilDeath () {
		StartGame();
		// Two seconds of MouseX turn the hero 55 degrees about up, and one second of MouseY tilts
		// the camera 8 degrees, so its forward's y is sin 8°. After death, mouse input must leave
		// the camera unchanged.
		Run("2 MouseX=1");
		Near(Quaternion.AngleAxis(55, Vector3.up) * Vector3.forward, HeroMove.Instance.transform.forward);
		Run("1 MouseY=1");
		Assert.Equal(MathF.Sin(8 * MathF.PI / 180), Camera.main.transform.forward.y, 3);
		HeroHealth.Instance.OnHitByEnemyBullet();
		Vector3 forward = Camera.main.transform.forward;
		Run("1 MouseX=-1 MouseY=-1");
		Near(forward, Camera.main.transform.forward);
	}

	[Fact]
	public void HeroStrafesWithinTheLimitAndCrouchesSlowerAndLower () {
		StartGame();
		Transform hero = HeroMove.Instance.transform;
		// Two seconds of D stop short of x 10. Crouched strafing then moves exactly 4 in one
		// second, with a collider 1 high, the camera at local y 0 and the hand parked at y -100.
		Run("2 D");
		Assert.InRange(hero.position.x, 9.8f, 9.99f);
		float x = hero.position.x;
		Run("1 LeftArrow LeftControl");
		Assert.Equal(x - 4, hero.position.x, 2);
		Assert.Equal(1f, hero.GetComponent<CapsuleCollider>().height);
		Assert.Equal(0f, Camera.main.transform.localPosition.y, 3);
		Assert.Equal(-100f, HeroHand.Instance.transform.position.y);
		Run("0.1");
		Assert.Equal(2f, hero.GetComponent<CapsuleCollider>().height);
		Assert.Equal(0.5f, Camera.main.transform.localPosition.y, 3);
		Assert.Equal(0f, HeroHand.Instance.transform.position.y);
	}

	[Fact]
	public void WavesSpawnAtFreeTopWaypointsAndTheFirstThreeNewWavesQuickenTheHeartbeat () {
		// With only waypoint (0, 3) free, the first enemy must spawn there, at x 3 and z 18.
		OnlyFree(0, 3);
		StartGame();
		Run("2 LeftControl");
		Assert.True(WaypointManager.Instance.GetWaypoint(0, 3).isOccupied);
		Vector3 enemy = Root("Enemy(Clone)").transform.position;
		Assert.Equal((3f, 18f), (enemy.x, enemy.z));
		Assert.InRange(enemy.y, 2, 3);

		int[] totals = { 5, 7, 6, 1, 1 };
		float[] beats = { 1.7155f, 0.85775f, 0.428875f, 0.428875f, 0.428875f };
		// Marking the whole wave defeated makes the manager replace it. The heartbeat is 1.7155
		// after the first replacement, halves at each of the next two, and then holds at 0.428875.
		for (int wave = 0; wave < totals.Length; wave++) {
			EnemyWave current = EnemyManager.Instance.enemyWave;
			current.enemiesDefeated = current.totalEnemies;
			current.enemiesRemaining = 0;
			Until(() => EnemyManager.Instance.enemyWave != current);
			Assert.Equal(totals[wave], EnemyManager.Instance.enemyWave.totalEnemies);
			Assert.Equal(beats[wave], MusicManager.Instance.heartbeatTime);
		}
		Assert.Contains("sound: beat3", output.ToString());
	}

	[Fact]
	public void OnBeatsAnEnemyMovesToAFreeNeighbourThenTurnsToThePlayerThenFires () {
		// From (0, 2) the enemy can reach only its neighbours (0, 1), (0, 3), (1, 1) and (1, 3).
		// Exactly one of them must end up occupied, and the enemy takes that waypoint's tier.
		OnlyFree(0, 2);
		StartGame();
		FreeAll();
		EnemyMove enemy = Root("Enemy(Clone)").GetComponent<EnemyMove>();
		Waypoint start = WaypointManager.Instance.GetWaypoint(0, 2);
		start.isOccupied = true;
		Run("0 LeftControl");
		Until(() => enemy.isMoving);
		Assert.False(start.isOccupied);
		Until(() => !enemy.isMoving);
		Waypoint reached = new[] { (0, 1), (0, 3), (1, 1), (1, 3) }.Select(p => WaypointManager.Instance.GetWaypoint(p.Item1, p.Item2))
			.Single(w => w.isOccupied);
		Assert.Equal(reached.transform.position.x, enemy.transform.position.x, 3);
		Assert.Equal(reached.transform.position.z, enemy.transform.position.z, 3);
		Assert.Equal(reached.GetTier(), enemy.tier);

		Vector3 toHero = (HeroMove.Instance.transform.position - enemy.transform.position).normalized;
		// No bullet may exist until the enemy faces the hero to within 0.01.
		Until(() => Vector3.Distance(toHero, enemy.transform.forward) < 0.01f);
		Assert.Null(Root("Bullet(Clone)"));
		Until(() => Root("Bullet(Clone)") != null);
		Assert.Contains("sound: shoot", output.ToString());
	}

	[Fact]
	public void EnemiesThatBumpGoBackToWhereTheyCameFrom () {
		OnlyFree(0, 2);
		StartGame();
		EnemyController first = Root("Enemy(Clone)").GetComponent<EnemyController>();
		Waypoint firstStart = WaypointManager.Instance.GetWaypoint(0, 2);
		GameObject second = GameObject.Instantiate(EnemyManager.Instance.EnemyPrefab);
		Waypoint secondStart = WaypointManager.Instance.GetWaypoint(2, 0);
		second.GetComponent<EnemyMove>().StartAtWaypoint(secondStart);
		FreeAll();
		firstStart.isOccupied = secondStart.isOccupied = true;
		Run("2 LeftControl");

		first.TakeNextAction();
		Assert.True(first.enemyMove.isMoving);
		// Putting the second enemy 1.6 ahead of the moving first one forces a bump. After 4.5 s,
		// both must be back on their start waypoints.
		second.transform.position = first.transform.position + first.transform.forward * 1.6f;
		Run("4.5");
		Assert.Equal(firstStart.transform.position.x, first.transform.position.x, 3);
		Assert.Equal(firstStart.transform.position.z, first.transform.position.z, 3);
		Assert.Equal(secondStart.transform.position.x, second.transform.position.x, 3);
		Assert.Equal(secondStart.transform.position.z, second.transform.position.z, 3);
		Assert.Equal(2, WaypointManager.Instance.WaypointGroups.Sum(g => g.waypoints.Count(w => w.isOccupied)));
	}

	[Fact]
	public void HoldingAnAimedEnemyForAHeartbeatPopsItAndScores () {
		OnlyFree(0, 2);
		StartGame();
		Transform finger = HeroHand.Instance.fingerPivot;
		float open = finger.position.y;
		// The finger follows the summed scroll: +1 raises it 1, then -0.5 leaves it 0.5 above
		// open.
		Run("0.0167 Scroll=1");
		Assert.Equal(open + 1, finger.position.y, 3);
		Run("0.0167 Scroll=-0.5");
		Assert.Equal(open + 0.5f, finger.position.y, 3);

		Run("2");
		GameObject enemy = Root("Enemy(Clone)");
		EnemyHealth health = enemy.GetComponent<EnemyHealth>();
		// The 18 is the z at which the wave test found a spawned enemy.
		float pitch = MathF.Atan2(enemy.transform.position.y - Camera.main.transform.position.y, 18) * 180 / MathF.PI;
		Run("0.0167 MouseY=" + pitch / 2);
		Vector3 aim = Camera.main.transform.position;
		// A half-second grab squeezes the finger and moves the camera off its aim. A tenth of a
		// second after release, the camera is back within 0.0001.
		Run("0.5 Mouse0");
		Assert.True(health.isHeldByPlayer);
		Assert.Contains("sound: squeeze0", output.ToString());
		Assert.NotEqual(open + 0.5f, finger.position.y);
		Assert.NotEqual(aim, Camera.main.transform.position);
		Run("0.1");
		Assert.False(health.isHeldByPlayer);
		Near(aim, Camera.main.transform.position, 0.0001f);

		// A longer hold pops the enemy, which then compares equal to null. Its waypoint is freed,
		// the chalkboard reads 1 and the finger reopens.
		Run("3.5 Mouse0");
		Assert.True(enemy == null);
		Assert.Contains("sound: pop", output.ToString());
		Assert.NotNull(Root("AlienSaucerFlyout(Clone)"));
		Assert.NotNull(Root("AlienConfetti(Clone)"));
		Assert.False(WaypointManager.Instance.GetWaypoint(0, 2).isOccupied);
		Assert.Equal("1", ScoreManager.Instance.chalkboardTextMesh.text);
		Assert.Equal(open, finger.position.y, 3);
		Assert.False(HeroGrab.Instance.isHoldingObject);
	}

	[Fact]
	public void ABulletBreaksATableAndKillsAStandingHeroThenTheGameRestartsButPassesOverACrouchingOne () {
		StartGame();
		GameObject bullet = Root("Enemy(Clone)").GetComponent<EnemyController>().enemyTurret.BulletPrefab;
		// A half turn about up sends both bullets along -z. The one from (3, 2, 14) breaks the
		// table at (3, 0, 10), and the one from (0, 2, 6) passes over the crouching hero.
		Quaternion towardHero = Quaternion.AngleAxis(180, Vector3.up);
		GameObject.Instantiate(bullet, new Vector3(3, 2, 14), towardHero);
		GameObject.Instantiate(bullet, new Vector3(0, 2, 6), towardHero);
		Run("0.6 LeftControl");
		Assert.Contains("sound: shoot", output.ToString());
		Near(new Vector3(3, 0, 10), Root("TableBroken(Clone)").transform.position);
		Assert.False(HeroHealth.Instance.isDead);
		Assert.Null(Root("Bullet(Clone)"));

		GameObject.Instantiate(bullet, new Vector3(0, 2, 6), towardHero);
		Run("0.6");
		// The same shot kills a standing hero. Three seconds later the title is back, with the
		// hero removed but the main camera kept.
		Assert.True(HeroHealth.Instance.isDead);
		Assert.Contains("sound: hit", output.ToString());
		Assert.Equal(-100f, HeroHand.Instance.transform.position.y);
		Assert.Same(HeroDie.Instance.headTransform, Camera.main.transform.parent);
		Run("3");
		Assert.Equal(AppState.Title, AppManager.Instance.state);
		Assert.Null(Root("Hero(Clone)"));
		Assert.NotNull(Root("Main Camera"));
	}

	[Fact]
	public void ScoresAreSavedAtDeathAndThePreviousOneIsShownOnThePaper () {
		foreach (int score in new[] { 3, 5 }) {
			StartGame();
			for (int i = 0; i < score; i++) {
				ScoreManager.Instance.AddScore();
			}
			HeroHealth.Instance.OnHitByEnemyBullet();
			Run("3.1");
			Assert.Equal(score.ToString(), ScoreManager.Instance.paperTextMesh.text);
		}
		// The high scores come back highest first, and PreviousScore holds the latest round.
		Assert.Equal(new[] { 5, 3 }, SaveData.GetIntArray("HighScores"));
		Assert.Equal(5, SaveData.GetInt("PreviousScore"));
	}
}
