/*
 * Plays two ambient clips on one shared AudioSource on repeating timers, only while the stored
 * sound setting reads ON.
 */
using UnityEngine;

public class ExtraEnvirmntSounds : MonoBehaviour {
	public AudioSource ExtraSounds;
	public AudioClip Audio1;
	public AudioClip Audio2;
	// Use this for initialization
	void Start () {

		// Both timers share ExtraSounds, so whichever fires last cuts off the other clip.
		InvokeRepeating ("EagleSound", 15f , 8f);
		InvokeRepeating ("EvirmentSound", 10f, 7f);
	
	}
	
	public void EvirmentSound(){
		if (PlayerPrefs.GetString ("SoundStatus") == "ON"){
			
		
		ExtraSounds.clip = Audio1;
		ExtraSounds.Play ();
		ExtraSounds.volume = 0.9f;
	}
	}
	public void EagleSound(){
		if (PlayerPrefs.GetString ("SoundStatus") == "ON") {
		
		
			ExtraSounds.clip = Audio2;
			ExtraSounds.Play ();
			ExtraSounds.volume = 1f;
		}
	}
}
