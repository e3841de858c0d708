/*
 * Stages the hero's death: the object appears at the hero's x and z just above the ground, takes
 * the main camera into its head, gets a sideways push and starts a new game after three seconds.
 */
using UnityEngine;

public class HeroDie : MonoBehaviour {

	public static HeroDie Instance;

	public Transform headTransform;

	void Awake () {
		Instance = this;

		transform.position = new Vector3(
			HeroMove.Instance.transform.position.x,
			0.1f,
			HeroMove.Instance.transform.position.z
		);

		headTransform.position = Camera.main.transform.position;
		Camera.main.transform.parent = headTransform;
	}

	void Start () {
		Rigidbody rigidBody = gameObject.GetComponent<Rigidbody>();
		rigidBody.AddForce(Vector3.right, ForceMode.Impulse);

		Invoke("Restart", 3);
	}

	private void Restart () {
		AppManager.Instance.GoToState(AppState.NewGame);
	}

}
