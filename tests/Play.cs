using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene afresh, with no saved data, and reads what it prints.
/// </summary>
public abstract class Play {

	protected readonly StringWriter output = new StringWriter();

	protected Play () {
		File.Delete(PlayerPrefs.path);
		Console.SetOut(output);
		Host.Load(Game.Build);
	}

	protected static void Run (string line) {
		Game.Run(line);
	}

	/// <summary>Title, Return, and the second after it in which the game enters Gameplay.</summary>
	protected static void StartGame () {
		Run("5");
		Run("0.1 Return");
		Run("1");
	}

	/// <summary>Runs frames, with what was last held, until the condition holds.</summary>
	protected static void Until (Func<bool> condition, float seconds = 10) {
		for (int frame = 0; frame < seconds * 60 && !condition(); frame++) {
			Host.Frame();
		}
		Assert.True(condition());
	}

	protected static GameObject Root (string name) {
		return Host.Roots.FirstOrDefault(g => g.name == name);
	}

	protected static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " != " + actual);
	}

	/// <summary>Occupies every waypoint of the tier but one, so that the next enemy spawns there.</summary>
	protected static void OnlyFree (int tier, int id) {
		foreach (Waypoint waypoint in WaypointManager.Instance.WaypointGroups[tier].waypoints) {
			waypoint.isOccupied = waypoint.id != id;
		}
	}

	protected static void FreeAll () {
		foreach (WaypointGroup group in WaypointManager.Instance.WaypointGroups) {
			foreach (Waypoint waypoint in group.waypoints) {
				waypoint.isOccupied = false;
			}
		}
	}
}
