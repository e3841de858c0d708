// A plain stand-in for the Unity engine, which can't be had here: no renderer and no sound device.
// Playing a clip prints "sound: NAME"; a particle system is alive for its duration after it starts.
using System;

namespace UnityEngine;

public class AudioClip : Object {
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop;
	public bool playOnAwake = true;
	public bool isPlaying { get; private set; }

	public void Play () {
		PlayOneShot(clip);
	}

	public void PlayOneShot (AudioClip clip) {
		Console.WriteLine("sound: " + clip.name);
		isPlaying = true;
	}

	public void Stop () {
		isPlaying = false;
	}
}

public class ParticleSystem : Component {
	const float duration = 5;
	float startTime;

	void Awake () {
		startTime = Time.time;
	}

	public bool IsAlive () {
		return Time.time < startTime + duration;
	}

	public bool isStopped { get { return !IsAlive(); } }
}

public class Renderer : Behaviour {
}

public class TextMesh : Component {
	public string text;
}
