/*
 * Plays the character's sounds through one main source. A jump plays once, and landing plays once
 * then switches to the looping run clip after 0.2 s. Stopping clears the clip. Separate sources
 * play the coin and gun sounds.
 */
using UnityEngine;

public class SoundCharacter : MonoBehaviour {

	public static SoundCharacter init;

	AudioSource aus;
	public AudioClip jump;
	public AudioClip run;
	public AudioClip landed;

	public AudioSource coin;
	public AudioSource gunSound;

	private float coinPitch = 1;

	// Use this for initialization
	void Start () {
		init = this;
		aus = GetComponent<AudioSource>();
	}
	
	public void Running() {
		// The clip comparison keeps Running from restarting a run loop that is already playing.
		if(aus.clip == run) { return; }
		aus.clip = run;
		aus.loop = true;
		aus.Play(); 
	}

	public void Jumping() {
		aus.clip = jump;
		aus.loop = false;
		aus.Play();
	}

	public void Landing() {
		// Landing while the run loop plays is ignored so the loop isn't interrupted.
		if(aus.clip == run) { return; }
		aus.clip = landed;
		aus.loop = false;
		aus.Play();
		Invoke("Running",0.2f);
	}

	public void StopRunning() {
		CancelInvoke("Running");
		aus.Stop();
		aus.clip = null;
	}

	public void Coin() {
		CancelInvoke("ResetCoinSoundPitch");
		coin.Play();
		// Quick pickups raise the pitch by 0.15 each, capped at 2: the third quick coin plays at
		// 1.45. After 0.5 s without a coin the pitch resets to 1.
		coinPitch += 0.15f;
		if(coinPitch > 2) {
			coinPitch = 2;
		}
		coin.pitch = coinPitch;
		Invoke("ResetCoinSoundPitch", 0.5f);
	}

	void ResetCoinSoundPitch() {
		coinPitch = 1;
	}

	public void Gun() {
		gunSound.Play();
	}
}
