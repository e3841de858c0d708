/*
 * Plays one-shot clips through a pool of three child AudioSources used in round-robin order. Awake
 * builds the pool, so PlaySoundClip must not run before it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {


	const int maxAudioSources = 3;
	
	public static SoundManager Instance;

	int nextAudioIndex = 0;
	AudioSource[] audioSources;
	
	void Awake()
	{
		Instance = this;


		audioSources = new AudioSource[maxAudioSources];
		for(int i=0; i < maxAudioSources; i++)
		{
			GameObject go = new GameObject();
			go.name = "Audio Object " + i;
			go.transform.parent = transform;
			audioSources[i] = go.AddComponent<AudioSource>();
			audioSources[i].playOnAwake = false;
			audioSources[i].loop = false;
		}
	}
	
	public void PlaySoundClip(AudioClip clip)
	{
		// Stopping the chosen source first cuts off whatever it was playing, so starting a fourth
		// clip while three still play ends the oldest one.
		audioSources[nextAudioIndex].Stop();
		audioSources[nextAudioIndex].PlayOneShot(clip);
		nextAudioIndex++;
		
		if(nextAudioIndex >= audioSources.Length)
		{
			nextAudioIndex = 0;
		}
	}
	
	public void StopAllSoundClips(int sound)
	{
		// Stops every pooled source.
		for(int i=0; i < audioSources.Length; i++)
		{
			audioSources[i].Stop();
		}
	}
}
