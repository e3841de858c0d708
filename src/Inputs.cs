/*
 * Maps keyboard, mouse and joystick buttons to game actions behind a lazily created singleton that
 * other scripts query. Each query method polls Unity's Input class when called and keeps nothing
 * between calls, so a result holds only for the frame it is read in. Look input is scaled by
 * sensitivity values from Config. Movement comes from joystick axes when any joystick is reported,
 * and otherwise from arrow and WASD keys.
 */
using UnityEngine;

public class Inputs : MonoBehaviour
{
    private static Inputs instance;

    /// <summary>
    /// On first access this creates a GameObject carrying the component. Only this getter assigns
    /// instance, so an Inputs placed in the scene is not picked up.
    /// </summary>
    public static Inputs Instance
	{
	   get
	   {
		    if(instance == null)
		    {
			    GameObject go = new GameObject("Inputs");
			    instance = go.AddComponent<Inputs>();
		    }
		    return instance;
	   }
	}

	/// <summary>
	/// True only on the frame when one of the listed joystick buttons, Space or the left mouse
	/// button goes down.
	/// </summary>
	public bool GetFireBegin(){
		bool begin = false;

		if(Input.GetKeyDown("joystick button 0"))
		{
			begin = true;
		}
		if(Input.GetKeyDown("joystick button 1"))
		{
			begin = true;
		}
		if(Input.GetKeyDown("joystick button 2"))
		{
			begin = true;
		}
		if(Input.GetKeyDown("joystick button 16"))
		{
			begin = true;
		}
		if(Input.GetKeyDown("joystick button 17"))
		{
			begin = true;
		}
		if(Input.GetKeyDown("joystick button 18"))
		{
			begin = true;
		}
		if(Input.GetKeyDown(KeyCode.Space))
		{
			begin = true;
		}
		if(Input.GetMouseButtonDown(0))
		{
			begin = true;
		}

		return begin;
	}

	/// <summary>
	/// Uses the same buttons as GetFireBegin, except that the left mouse button counts on every
	/// frame it is held. Mouse fire therefore repeats, while the other buttons fire once per press.
	/// </summary>
	public bool IsFiring(){
		bool firing = false;

		if(Input.GetKeyDown("joystick button 0"))
		{
			firing = true;
		}
		if(Input.GetKeyDown("joystick button 1"))
		{
			firing = true;
		}
		if(Input.GetKeyDown("joystick button 2"))
		{
			firing = true;
		}
		if(Input.GetKeyDown("joystick button 16"))
		{
			firing = true;
		}
		if(Input.GetKeyDown("joystick button 17"))
		{
			firing = true;
		}
		if(Input.GetKeyDown("joystick button 18"))
		{
			firing = true;
		}
		if(Input.GetKeyDown(KeyCode.Space))
		{
			firing = true;
		}
		if(Input.GetMouseButton(0))
		{
			firing = true;
		}

		return firing;
	}

	public bool GetOK(){
		bool ok = false;

		if(Input.GetKeyDown("joystick button 7"))
		{
			ok = true;
		}

		if(Input.GetKeyDown("joystick button 9"))
		{
			ok = true;
		}

		if(Input.GetKeyDown(KeyCode.Return))
		{
			ok = true;
		}

		return ok;
	}

	public bool GetCancel(){
		bool cancel = false;

		if(Input.GetKeyDown("joystick button 6"))
		{
			cancel = true;
		}

		if(Input.GetKeyDown("joystick button 10"))
		{
			cancel = true;
		}

		if(Input.GetKeyDown(KeyCode.Q))
		{
			cancel = true;
		}

		return cancel;
	}

	/// <summary>
	/// Scales this frame's mouse movement on each axis by that axis's sensitivity in
	/// Config.Instance.
	/// </summary>
	public Vector2 GetLookDirection()
	{
		float lookX = Input.GetAxis("Mouse X") * Config.Instance.MouseSensitivityX;
		float lookY = Input.GetAxis("Mouse Y") * Config.Instance.MouseSensitivityY;
		
		return new Vector2(lookX, lookY);
	}

	public Vector2 GetMoveDirection()
	{
		float moveX = 0;
		float moveY = 0;

		// When any joystick is reported, the Horizontal and Vertical axes replace the keys
		// entirely.
		if (Input.GetJoystickNames ().Length > 0) {
			Debug.Log("gg");
			moveX = Input.GetAxis ("Horizontal");
			moveY = Input.GetAxis ("Vertical");

		} else {
			// Opposite keys cancel, and an arrow key adds to its WASD twin, so each component
			// ranges from -2 to 2. For example, Right plus D gives x = 2, while Left plus D gives
			// 0; the vector is not normalized.
			if (Input.GetKey (KeyCode.LeftArrow)) {
				moveX += -1f;
			}
			
			if (Input.GetKey (KeyCode.RightArrow)) {
				moveX += 1f;
			}
			
			if (Input.GetKey (KeyCode.UpArrow)) {
				moveY += 1f;
			}
			
			if (Input.GetKey (KeyCode.DownArrow)) {
				moveY += -1f;
			}

			if (Input.GetKey (KeyCode.A)) {
				moveX += -1f;
			}
			
			if (Input.GetKey (KeyCode.D)) {
				moveX += 1f;
			}
			
			if (Input.GetKey (KeyCode.W)) {
				moveY += 1f;
			}
			
			if (Input.GetKey (KeyCode.S)) {
				moveY += -1f;
			}
		}
		
		Vector2 moveDirection = new Vector2(moveX, moveY);


		
		return moveDirection;
	}

	public float GetZoom()
	{
		// Always 0: no input is read.
		float zoom = 0f;

		return zoom;
	}

	public bool IsHoldingSecondaryInput(){
		bool secondary = false;

		if(Input.GetMouseButton(1))
		{
			secondary = true;
		}
		
		if(Input.GetKey(KeyCode.LeftControl))
		{
			secondary = true;
		}

		return secondary;
	}


	/// <summary>
	/// Checks whether the left mouse button is held; BeginSquishInput below fires only on the frame
	/// it goes down.
	/// </summary>
	public bool GetSquishInput()
	{
		bool squishing = false;

		if(Input.GetMouseButton(0))
		{
			squishing = true;
		}

		return squishing;
	}

	public bool BeginSquishInput()
	{
		bool squishing = false;
		
		if(Input.GetMouseButtonDown(0))
		{
			squishing = true;
		}
		
		return squishing;
	}
	
	public float GetFingerAdjust()
	{
		float fingerAdjust = 0f;
		
		// Scroll wheel delta for this frame; it is 0 when the wheel is still.
		fingerAdjust = Input.GetAxis("Mouse ScrollWheel");
		
		return fingerAdjust;
	}

}
