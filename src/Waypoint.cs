/*
 * Marks a spot inside a WaypointGroup parent and reports that group's tier. On Awake it hides its
 * own renderer and, if a prop prefab is set, spawns the prop at ground height directly below it as
 * a child.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
	public bool isOccupied;
	public int id;
	public GameObject SpawnPropPrefab;

	private GameObject propObject;
	private WaypointGroup waypointGroup;

	public string GetName()
	{
		// Joins the parent's name and id; for example, a parent named Row with id 3 gives "Row 3".
		return transform.parent.gameObject.name + " " + id.ToString();
	}

	public int GetTier()
	{
		return waypointGroup.tier;
	}

	void Awake()
	{
		//Reference parent group
		waypointGroup = transform.parent.gameObject.GetComponent<WaypointGroup>();

		Renderer renderer = gameObject.GetComponent<Renderer>();
		renderer.enabled = false;

		if (SpawnPropPrefab != null)
		{
			// Keeps x and z but fixes y at 0.
			Vector3 spawnPosition = new Vector3(transform.position.x, 0f, transform.position.z);

			propObject = Instantiate(SpawnPropPrefab, spawnPosition, SpawnPropPrefab.transform.rotation);
			propObject.transform.parent = transform;
		}
	}
}
