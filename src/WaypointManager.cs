/*
 * Scene singleton that finds waypoints by tier, used as an index into WaypointGroups, and by id,
 * used as an index into that group's array.
 */
using UnityEngine;

public class WaypointManager : MonoBehaviour
{
	public static WaypointManager Instance;

	public WaypointGroup[] WaypointGroups;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Returns null instead of throwing for any out-of-range tier or id.
	/// </summary>
	public Waypoint GetWaypoint(int tier, int id)
	{
		if (tier < 0)
		{
			return null;
		}
		if (tier >= WaypointGroups.Length)
		{
			return null;
		}
		if (id < 0)
		{
			return null;
		}
		if (id >= WaypointGroups[tier].waypoints.Length)
		{
			return null;
		}

		return WaypointGroups[tier].waypoints[id];
	}

	public Waypoint GetRandomWaypointForTier(int tier)
	{
		// tier must be a valid index here. Random.Range with int bounds excludes the upper bound,
		// so each unoccupied waypoint is equally likely.
		Waypoint[] waypoints = WaypointGroups[tier].GetUnoccupiedWaypoints();


		if (waypoints.Length == 0)
		{
			//No unoccupied waypoints!
			return null;
		}

		int rID = Random.Range(0, waypoints.Length);

		return waypoints[rID];
	}

	/// <summary>
	/// Uses the same range checks as GetWaypoint and treats an out-of-range tier or id as
	/// unavailable.
	/// </summary>
	public bool IsWaypointAvailable(int tier, int waypointID)
	{
		if (tier < 0)
		{
			return false;
		}
		if (tier >= WaypointGroups.Length)
		{
			return false;
		}
		if (waypointID < 0)
		{
			return false;
		}
		if (waypointID >= WaypointGroups[tier].waypoints.Length)
		{
			return false;
		}

		if (!WaypointGroups[tier].waypoints[waypointID].isOccupied)
		{
			return true;
		}

		return false;
	}
}
