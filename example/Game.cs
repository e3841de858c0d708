// The host's part, which Unity plays for the game: builds the scene and the prefabs that the
// scripts' fields name (placeholder art and sounds), reads input lines "SECONDS [TOKEN...]" from
// standard input, runs those seconds at 60 frames a second, and prints the scene's root objects.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game {

	/// <summary>
	/// The parent is set before the local position, so the position is taken relative to that
	/// parent; with a null parent it is the world position.
	/// </summary>
	static GameObject Make (string name, Transform parent, Vector3 localPosition, bool prefab = false) {
		GameObject gameObject = new GameObject(name, prefab);
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = localPosition;
		return gameObject;
	}

	/// <summary>
	/// Names the clips for the "sound: NAME" lines: one clip keeps the plain name, and several get
	/// their index appended, so Sounds("pop", 2) gives "pop0" and "pop1".
	/// </summary>
	static AudioClip[] Sounds (string name, int count) {
		return Enumerable.Range(0, count).Select(i => new AudioClip { name = count == 1 ? name : name + i }).ToArray();
	}

	/// <summary>
	/// The hero stands at x 0, z 0, its capsule from y 0.2 to 2.2 (0.2 to 1.2 crouching); enemies
	/// hover at y 2 or 3 over three tiers of waypoints at z 18, 14 and 10, so that a level shot from
	/// a low enemy hits a standing hero and passes over a crouching one.
	/// </summary>
	public static void Build () {

		// Prefabs
		GameObject bullet = Make("Bullet", null, Vector3.zero, true);
		// A bullet has both a Collider and a Rigidbody, so Physics.Step moves it by its velocity
		// and sends OnCollisionEnter when it meets a collider without a rigidbody.
		bullet.AddComponent<Collider>();
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<EnemyBullet>().shootSound = Sounds("shoot", 1)[0];

		GameObject flyout = Make("AlienSaucerFlyout", null, Vector3.zero, true);
		flyout.AddComponent<AlienSaucerFlyout>();
		GameObject confetti = Make("AlienConfetti", null, Vector3.zero, true);
		confetti.AddComponent<ParticleSystem>();
		confetti.AddComponent<AutoDestructParticleSystem>();

		GameObject enemy = Make("Enemy", null, Vector3.zero, true);
		enemy.tag = "Enemy";
		enemy.AddComponent<Collider>();
		enemy.AddComponent<Rigidbody>();
		EnemyController controller = enemy.AddComponent<EnemyController>();
		controller.enemyHealth = enemy.AddComponent<EnemyHealth>();
		controller.enemyMove = enemy.AddComponent<EnemyMove>();
		controller.enemyMove.enemyHealth = controller.enemyHealth;
		// The pinch target sits 0.5 above the enemy's origin, inside its 0.5 radius collider.
		controller.enemyHealth.pinchTargetTop = Make("PinchTargetTop", enemy.transform, new Vector3(0, 0.5f, 0)).transform;
		controller.enemyHealth.AlienSaucerFlyOutPrefab = flyout;
		controller.enemyHealth.AlienConfettiPrefab = confetti;
		controller.enemyHealth.popSounds = Sounds("pop", 2);
		controller.enemyHealth.squeezeSounds = Sounds("squeeze", 4);
		GameObject turret = Make("Turret", enemy.transform, Vector3.zero);
		controller.enemyTurret = turret.AddComponent<EnemyTurret>();
		controller.enemyTurret.BulletPrefab = bullet;
		// Outside the enemy's collider, so that a bullet doesn't hit its own enemy.
		controller.enemyTurret.projectileMarker = Make("ProjectileMarker", turret.transform, new Vector3(0, 0, 1.2f)).transform;

		GameObject heroDie = Make("HeroDie", null, Vector3.zero, true);
		heroDie.AddComponent<Rigidbody>();
		HeroDie die = heroDie.AddComponent<HeroDie>();
		die.headTransform = Make("Head", heroDie.transform, new Vector3(0, 1.5f, 0)).transform;
		die.headTransform.gameObject.AddComponent<HeroDieHead>();

		// The default capsule has height 2 and centre zero, so at y 1.2 it spans 0.2 to 2.2.
		GameObject hero = Make("Hero", null, new Vector3(0, 1.2f, 0), true);
		hero.AddComponent<CapsuleCollider>();
		hero.AddComponent<HeroMove>();
		hero.AddComponent<HeroLook>();
		HeroHealth heroHealth = hero.AddComponent<HeroHealth>();
		heroHealth.HeroDiePrefab = heroDie;
		heroHealth.hitSound = Sounds("hit", 1)[0];

		GameObject table = Make("Table", null, Vector3.zero, true);
		CapsuleCollider tableCollider = table.AddComponent<CapsuleCollider>();
		// The height of 2.4 and a centre of 1.2 make the core segment run from 0.5 to 1.9 above
		// the table's feet, so the surface spans 0 to 2.4.
		tableCollider.height = 2.4f;
		tableCollider.center = new Vector3(0, 1.2f, 0);
		table.AddComponent<PropTable>().NextStatePrefab = Make("TableBroken", null, Vector3.zero, true);

		// The scene
		GameObject mainCamera = Make("Main Camera", null, Vector3.zero);
		// Camera.main returns the first enabled camera with this tag, so this camera must stay
		// enabled and tagged.
		mainCamera.tag = "MainCamera";
		Camera worldCamera = mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CameraMove>();
		mainCamera.AddComponent<CameraShake>();
		Camera uiCamera = Make("UI Camera", null, new Vector3(0, 0, -3)).AddComponent<Camera>();

		GameObject goButton = Make("GoButton", null, new Vector3(0, 0.8f, 1.2f));
		goButton.AddComponent<Collider>();
		goButton.AddComponent<PropGoButton>().ButtonObject = goButton;

		AppManager appManager = Make("AppManager", null, Vector3.zero).AddComponent<AppManager>();
		appManager.HeroPrefab = hero;
		appManager.clickButtonSound = Sounds("click", 1)[0];
		appManager.CamTargetDesk = Make("CamTargetDesk", appManager.transform, new Vector3(0, 1.7f, 0)).transform;
		// The parent is at the origin, so the local position (0, 1.7, 0) is also the world point
		// that LookAt turns from, facing down towards the button at (0, 0.8, 1.2).
		appManager.CamTargetDesk.LookAt(goButton.transform.position);
		appManager.CamTargetTitleStart = Make("CamTargetTitleStart", appManager.transform, new Vector3(0, 8, -12)).transform;
		appManager.CamTargetTitleStart.LookAt(new Vector3(0, 2, 14));

		Make("SoundManager", null, Vector3.zero).AddComponent<SoundManager>();
		// Before EnemyManager, so that its Update sees each heartbeat before LateUpdate restarts it.
		GameObject music = Make("MusicManager", null, Vector3.zero);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>().beatLoops = Sounds("beat", 4);

		ScoreManager scoreManager = Make("ScoreManager", null, Vector3.zero).AddComponent<ScoreManager>();
		scoreManager.chalkboardTextMesh = Make("Chalkboard", null, new Vector3(-4, 3, 6)).AddComponent<TextMesh>();
		scoreManager.chalkboardTextMesh.text = "0";
		scoreManager.paperTextMesh = Make("Paper", null, new Vector3(0.6f, 0.8f, 1)).AddComponent<TextMesh>();

		GameObject hand = Make("Hand", null, new Vector3(-0.5f, 0, 0));
		HeroHand heroHand = hand.AddComponent<HeroHand>();
		heroHand.uiCamera = uiCamera;
		heroHand.worldCamera = worldCamera;
		heroHand.fingerPivot = Make("FingerPivot", hand.transform, new Vector3(0, 0.3f, 0)).transform;
		heroHand.fingerPinchTransform = Make("FingerPinch", heroHand.fingerPivot, new Vector3(0.2f, 0, 0)).transform;
		heroHand.thumbPivot = Make("ThumbPivot", hand.transform, new Vector3(0, -0.3f, 0)).transform;
		heroHand.thumbPinchTransform = Make("ThumbPinch", heroHand.thumbPivot, new Vector3(0.2f, 0, 0)).transform;

		EnemyManager enemyManager = Make("EnemyManager", null, Vector3.zero).AddComponent<EnemyManager>();
		enemyManager.EnemyPrefab = enemy;
		// HeroGrab goes on the hand object itself, beside HeroHand, and only the EnemyManager
		// holds a reference to it.
		enemyManager.heroGrab = hand.AddComponent<HeroGrab>();

		WaypointManager waypointManager = Make("WaypointManager", null, Vector3.zero).AddComponent<WaypointManager>();
		waypointManager.WaypointGroups = new WaypointGroup[3];
		for (int tier = 0; tier < 3; tier++) {
			// The tiers are placed at z 18, 14 and 10, stepping towards the hero at z 0.
			WaypointGroup group = Make("Tier" + tier, waypointManager.transform, new Vector3(0, 0, 18 - 4 * tier)).AddComponent<WaypointGroup>();
			group.tier = tier;
			group.waypoints = new Waypoint[5];
			for (int id = 0; id < 5; id++) {
				// Waypoints 0 to 4 lie at x -6, -3, 0, 3 and 6 within each tier.
				GameObject point = Make("Waypoint" + id, group.transform, new Vector3(3 * id - 6, 0, 0));
				point.AddComponent<Renderer>();
				group.waypoints[id] = point.AddComponent<Waypoint>();
				group.waypoints[id].id = id;
				// Tables in the nearest tier stand in the line of shots from the tiers behind.
				if (tier == 2 && id % 2 == 1) {
					// Only ids 1 and 3 get a table, at x -3 and 3, so the middle waypoint and the
					// two outer ones stay clear.
					group.waypoints[id].SpawnPropPrefab = table;
				}
			}
			waypointManager.WaypointGroups[tier] = group;
		}

		GameObject onScreenText = Make("OnScreenText", null, new Vector3(0, 3, 8));
		onScreenText.AddComponent<TextMesh>();
		// GetComponent finds the TextMesh added on the line above.
		onScreenText.AddComponent<OnScreenText>().textMesh = onScreenText.GetComponent<TextMesh>();
		Make("Fan", null, new Vector3(2, 1, 3)).AddComponent<AutoRotate>().speed = 90;
		Make("Metronome", null, new Vector3(-1.5f, 0.8f, 1.5f)).AddComponent<test_Metronome>();
	}

	/// <summary>
	/// "SECONDS [TOKEN...]": runs that many seconds with the tokens held: KeyCode names, Mouse0,
	/// Mouse1, MouseX=v, MouseY=v, Scroll=v (axis values per frame) and at=X,Y (mouse position).
	/// </summary>
	public static void Run (string line) {
		// An empty or blank line gives no words, so it runs no frames but still clears the held
		// keys and axes below.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Held keys and axes are reset on each line, so a token lasts only for its own line, while
		// the mouse position carries over until the next "at=".
		Input.held.Clear();
		Input.axes.Clear();
		// Everything after the first word is a token; the first word is the number of seconds.
		foreach (string word in words.Skip(1)) {
			string[] pair = word.Split('=');
			if (pair.Length == 1) {
				Input.held.Add(word);
			} else if (pair[0] == "at") {
				float[] xy = pair[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				Input.mousePosition = new Vector3(xy[0], xy[1], 0);
			} else {
				// "Scroll" maps to "Mouse ScrollWheel", and any other name gets a space inserted
				// after its fifth character, so "MouseX" becomes "Mouse X".
				Input.axes[pair[0] == "Scroll" ? "Mouse ScrollWheel" : pair[0].Insert(5, " ")] = float.Parse(pair[1], CultureInfo.InvariantCulture);
			}
		}
		// The frame count is rounded, so "0.1" runs 6 frames and "5" runs 300.
		int frames = words.Length == 0 ? 0 : (int)Math.Round(double.Parse(words[0], CultureInfo.InvariantCulture) * 60);
		for (int i = 0; i < frames; i++) {
			// Input.last is updated at the end of each frame, so a key held across two lines
			// counts as down only on the first frame of the first line.
			Host.Frame();
		}
	}

	public static void Print () {
		// Time.time follows Host's running clock, which Load doesn't reset, so after a LoadLevel
		// the printed time keeps counting up.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:F2}", Time.time));
		// Roots lists only live objects without a parent, so children such as waypoints and
		// prefabs that were never instantiated aren't printed.
		foreach (GameObject root in Host.Roots) {
			TextMesh textMesh = root.GetComponent<TextMesh>();
			Console.WriteLine("  " + root.name + " " + root.transform.position + (textMesh != null ? " \"" + textMesh.text + "\"" : ""));
		}
	}

	static void Main () {
		// Load runs Build and then sends Awake to every component, so the first Print shows the
		// scene before any frame has run.
		Host.Load(Build);
		Print();
		string line;
		// The loop runs until the end of standard input, and each line is followed by a print of
		// the scene.
		while ((line = Console.ReadLine()) != null) {
			Run(line);
			Print();
		}
	}

}
