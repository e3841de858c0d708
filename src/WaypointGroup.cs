/*
 * Holds the waypoints of one tier and returns those not marked occupied.
 */
using UnityEngine;

public class WaypointGroup : MonoBehaviour
{
	public Waypoint[] waypoints;
	public int tier;

	public Waypoint[] GetUnoccupiedWaypoints()
	{
		// Counts first so the result array is sized exactly, then copies in the original order; it
		// returns an empty array when every waypoint is occupied.
		int unoccupiedCount = 0;
		int i;

		for (i = 0; i < waypoints.Length; i++)
		{
			if (!waypoints[i].isOccupied)
			{
				unoccupiedCount++;
			}
		}

		Waypoint[] unoccupied = new Waypoint[unoccupiedCount];

		int unoccupiedID = 0;
		for (i = 0; i < waypoints.Length; i++)
		{
			if (!waypoints[i].isOccupied)
			{
				unoccupied[unoccupiedID] = waypoints[i];

				unoccupiedID++;
			}
		}

		return unoccupied;
	}
}
