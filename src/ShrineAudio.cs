/*
 * Crossfades mixer snapshots as a collider enters or leaves this trigger; while inside, a Left
 * Control press schedules an acceptance sound and a slow transition to the END snapshot.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ShrineAudio : MonoBehaviour {

	public AudioSource ShrineAudioSource;
	public AudioSource GodAcceptanceSound;

	//Audio Mixer shit goes here
	public AudioMixerSnapshot Shrine;
	public AudioMixerSnapshot Default;
	public AudioMixerSnapshot END;

	bool InThisTrigger;
	bool Crouching;

	public float Crossfade = 1.0f;

	void Update(){
		if (Input.GetKeyDown (KeyCode.LeftControl)) {
			Crouching = true;
		}
		if (Input.GetKeyUp (KeyCode.LeftControl)) {
			Crouching = false;
		}

		// Clearing Crouching makes each press fire this once; a key held down before entering also
		// fires on entry.
		if (InThisTrigger == true && Crouching == true) {
			Invoke ("PlayTheDamnSound", 1.0f);
			Crouching = false;
			END.TransitionTo (15f);
		}
	}

	void PlayTheDamnSound(){
		GodAcceptanceSound.Play ();
		Debug.Log ("Acceptance");
	}

	void OnTriggerEnter(Collider other){
		InThisTrigger = true;
		Debug.Log ("Shrine Audio Crossfading");
		ShrineAudioSource.Play();
		Shrine.TransitionTo(Crossfade);
	}

	void OnTriggerExit(Collider other){
		InThisTrigger = false;
		Debug.Log ("Default Audio Crossfading");
		Default.TransitionTo(Crossfade);
	}
}
