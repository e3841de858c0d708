/*
 * Plays a looping heartbeat track and exposes a heartbeat tick whose interval halves at each of
 * four speeds. Update counts the timer down, and IsHeartbeatFrame reads true once it reaches zero.
 * LateUpdate then reloads the timer with the current interval, so the flag stays true until the
 * end of that frame.
 */
using UnityEngine;

public enum HeartbeatSpeed
{
	Slow,
	Medium,
	Fast,
	Ultra
}

public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;

	public AudioClip[] beatLoops;

	public int heartbeatSpeed { get; private set; }
	private AudioSource _audioSource;

	private float heartbeatCountdown;

	public float heartbeatTime { get; private set; }

	private float beatsPerSecond;
	private float nextStepDelay;
	private float nextStepCountdown;
	private float[] heartbeatTimes;

	void Awake()
	{
		Instance = this;
		_audioSource = gameObject.GetComponent<AudioSource> ();
		heartbeatTimes = new float[4];

		// Each interval is half the one before, in the same order as Slow to Ultra.
		heartbeatTimes [0] = 3.431f;
		heartbeatTimes [1] = 1.7155f;
		heartbeatTimes [2] = 0.85775f;
		heartbeatTimes [3] = 0.428875f;
	}

	void Update()
	{
		heartbeatCountdown -= Time.deltaTime;
	}

	public bool IsHeartbeatFrame
	{
		get
		{
			if (heartbeatCountdown <= 0f)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Steps up one speed, capped at Ultra, and restarts the audio with that speed's loop, so
	/// beatLoops needs four clips. The countdown is not reset, so the new interval takes effect
	/// after the next tick.
	/// </summary>
	public void IncreaseHeartbeat()
	{
		if (heartbeatSpeed < (int)HeartbeatSpeed.Ultra)
		{
			this.heartbeatSpeed += 1;
		}

		heartbeatTime = heartbeatTimes [heartbeatSpeed];

		_audioSource.clip = beatLoops [heartbeatSpeed];
		_audioSource.Play ();
	}

	/// <summary>
	/// Applies the current speed without changing it.
	/// </summary>
	public void StartHeartbeat()
	{
		heartbeatTime = heartbeatTimes [heartbeatSpeed];

		_audioSource.clip = beatLoops [heartbeatSpeed];
		_audioSource.Play ();
	}
	void LateUpdate()
	{
		if (heartbeatCountdown <= 0f)
		{
			heartbeatCountdown = heartbeatTime;
		}
	}
}
