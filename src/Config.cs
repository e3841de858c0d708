/*
 * Supplies tuning values in two ways: instance properties through a singleton that creates its own
 * object on first access, and static fields that movement, look and enemy code read directly.
 */
using UnityEngine;

public class Config : MonoBehaviour {

	private static Config instance;
	
	public static Config Instance {
		get {
			if (instance == null) {
				GameObject gmObject = new GameObject("Config");
				instance = gmObject.AddComponent <Config>();
			}
			return instance;
		}
	}

	public int InvertY {
		get {
			return -1;
		}
	}

	public float MouseSensitivityX {
		get {
			return 5f;
		}
	}

	public float MouseSensitivityY {
		get {
			// With InvertY at -1 this yields 2 * -1 = -2.
			return 2 * InvertY;
		}
	}

	public float HeroForwardSpeed {
		get {
			return 10f;
		}
	}

	public float StartCameraRotation {
		get {
			return 6f;
		}
	}

	public static float LookHorizontalMax = 60;
	public static float LookVerticalMin = -10;
	public static float LookVerticalMax = 20;

	/// <summary>
	/// HeroMove keeps the hero's x strictly inside plus or minus this value.
	/// </summary>
	public static float MoveLimit = 10;
	public static float MoveSpeedStanding = 10;
	public static float MoveSpeedCrouching = 4;

	public static float BasicEnemyMoveTime = 1;
	public static float FloatEnemyHighY = 3;
	public static float FloatEnemyLowY = 2;

	public static float EnemyBulletSpeedMin = 20f;

}
