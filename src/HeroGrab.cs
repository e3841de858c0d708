/*
 * When squish input begins, grabs the enemy under the screen centre, notifies it and fits the hand
 * to it. While squish is held, the camera shake builds toward its maximum over one heartbeat. On
 * release, the enemy is notified and the shake is reset.
 */
using UnityEngine;

public class HeroGrab : MonoBehaviour {

	public static HeroGrab Instance;

	public bool isHoldingObject {
		get {
			return heldObject != null;
		}
	}

	public GameObject heldObject { get; private set; }

	LayerMask ignoreLayerMask;
	
	void Awake () {
		Instance = this;
		// A mask of every layer except Hero, so the centre ray passes through the hero's own
		// colliders.
		ignoreLayerMask = ~(1 << LayerMask.NameToLayer("Hero"));
	}

	void Update () {

		if (heldObject == null) {

			Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, Camera.main.farClipPlane, ignoreLayerMask)) {
				if (hit.collider.gameObject.tag.Equals("Enemy")) {
					if (Inputs.Instance.BeginSquishInput()) {
						heldObject = hit.collider.transform.root.gameObject;
						hit.collider.gameObject.BroadcastMessage("GrabbedByPlayer", SendMessageOptions.DontRequireReceiver);
						HeroHand.Instance.ClampToObject(hit.collider.gameObject);
					}
				}		
			}

		} else if (!Inputs.Instance.GetSquishInput()) {
		
			if (heldObject != null) {
				heldObject.BroadcastMessage("ReleasedByPlayer",SendMessageOptions.DontRequireReceiver);
				heldObject = null;
			}
			CameraShake.Instance.Reset();
		
		} else {
			CameraShake.Instance.IncreaseIntensity(MusicManager.Instance.heartbeatTime);
		}

	}

}
