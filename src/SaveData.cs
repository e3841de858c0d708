using UnityEngine;

/// <summary>
/// Saved values over PlayerPrefs. A key never set reads as 0, or as an empty array.
/// </summary>
public static class SaveData {

	public static int GetInt (string key) {
		return PlayerPrefs.GetInt(key);
	}

	public static void SetInt (string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	/// <summary>
	/// Arrays are kept as comma-separated strings.
	/// </summary>
	public static int[] GetIntArray (string key) {
		string text = PlayerPrefs.GetString(key);
		if (text.Length == 0) {
			return new int[0];
		}
		return System.Array.ConvertAll(text.Split(','), int.Parse);
	}

	public static void SetIntArray (string key, int[] values) {
		PlayerPrefs.SetString(key, string.Join(",", values));
	}

}
