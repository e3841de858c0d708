/*
 * Starts gameplay when this object's own collider is clicked or, on frames without a mouse click,
 * when the OK input is pressed. The button is nudged down, the state switches one second later,
 * and disabling the component stops any repeat trigger in the meantime.
 */
using UnityEngine;

public class PropGoButton : MonoBehaviour
{
	public GameObject ButtonObject;

	private void Update()
	{
		bool triggered = false;
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;

			if (Physics.Raycast(ray, out hitInfo, 1000f))
			{
				if (hitInfo.collider.gameObject.Equals(gameObject))
				{
					triggered = true;
				}
			}
		}
		else if (Inputs.Instance.GetOK())
		{
			triggered = true;
		}

		if (triggered)
		{
			ButtonObject.transform.position += Vector3.down * 0.02f;

			Invoke("StartGame", 1f);
			enabled = false;
		}
	}

	private void StartGame()
	{
		AppManager.Instance.GoToState(AppState.Gameplay);
	}
}
