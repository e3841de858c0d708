/*
 * Holds the global app state and runs each state's entry work once per change. The title state
 * flies the main camera from the title pose to the desk view. Gameplay spawns the hero and starts
 * the heartbeat. Death or a new game saves the score, and a new game also frees the cursor and
 * reloads the current scene.
 */
using UnityEngine;

public class AppManager : MonoBehaviour {

	public static AppManager Instance;

	public AudioClip clickButtonSound;
	
	public AppState state { get; private set; }

	public GameObject HeroPrefab;
	public Transform CamTargetDesk;
	public Transform CamTargetTitleStart;

	private CameraMove mainCameraMove;
	
	void Awake () {
		Instance = this;
	}

	void Start () {
		mainCameraMove = Camera.main.gameObject.GetComponent<CameraMove>();
		GoToState(AppState.Title);
	}

	public void GoToState (AppState nextState) {

		// Asking for the current state does nothing, so entry effects such as spawning the hero
		// run only on a real transition.
		if (nextState.Equals(state)) {
			return;
		}

		state = nextState;

		switch (nextState) {

			case AppState.Title: {
				Camera.main.transform.position = CamTargetTitleStart.position;
				Camera.main.transform.rotation = CamTargetTitleStart.rotation;
				Camera.main.fieldOfView = 45;
				mainCameraMove.Move(CamTargetDesk.position, CamTargetDesk.rotation, 24, 5);
			} break;

			case AppState.Gameplay: {

				SoundManager.Instance.PlaySoundClip(clickButtonSound);
				Instantiate(HeroPrefab);
				MusicManager.Instance.StartHeartbeat();

			} break;

			case AppState.Death: {
				ScoreManager.Instance.SaveScore();
			} break;

			case AppState.NewGame: {
				
				ScoreManager.Instance.SaveScore();

				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
				Application.LoadLevel(Application.loadedLevel);
			} break;

		}

	}

}
