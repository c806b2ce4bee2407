/*
 * Plays clips by creating throwaway GameObjects that carry an AudioSource. One-shot sounds destroy
 * themselves after the clip's length. Looping sounds are tracked in activeAudioSources until
 * StopSound destroys them. SharedInstance builds a GameObject named AudioManager holding this
 * component the first time it finds none.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

	static AudioManager Instance;
	/// <summary>
	/// Holds only looping sources, and StopSound ignores any object not in this list, so one-shot
	/// sounds cannot be stopped early through it.
	/// </summary>
	List<GameObject> activeAudioSources = new List<GameObject>();
	[HideInInspector]
	public float sound=1;

	public void SetGlobalVolume(float volume){
		
		AudioListener.volume = volume;
	}

	public void PlaySoundOnce(AudioClip clip){
		if(clip == null)
			return;
		GameObject soundEffect = new GameObject();
		soundEffect.transform.position = Camera.main.transform.position;
		AudioSource audioSource = soundEffect.AddComponent<AudioSource>();
		audioSource.volume = sound;
		audioSource.loop = false;
		audioSource.clip = clip;
		audioSource.Play();
		// Destruction is delayed by clip.length seconds, so the object lives for one full
		// play-through.
		if(clip != null && soundEffect !=null)
			Destroy(soundEffect,clip.length);
	}

	public GameObject PlaySoundRepeat(AudioClip clip){


		if(clip == null){
			return null;
		}
		GameObject soundEffect = new GameObject();
		AudioSource audioSource = soundEffect.AddComponent<AudioSource>();
		audioSource.volume = 1;
		audioSource.loop = true;
		audioSource.clip = clip;
		audioSource.Play();
		activeAudioSources.Add(soundEffect);
		return soundEffect;
	}

	public void StopSound(GameObject soundObj){

		if(soundObj == null){
			return;
		}
		if(activeAudioSources.Contains(soundObj)){
			activeAudioSources.Remove(soundObj);
			Destroy(soundObj);
		}
	}



	public static AudioManager SharedInstance(){
		if(Instance==null){
			Instance =new GameObject("AudioManager").AddComponent<AudioManager>();
		}
		return Instance;
	}
}
