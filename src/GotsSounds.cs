/*
 * Each frame sets mute on every AudioSource on this object from the saved preference and global
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class GotsSounds : MonoBehaviour {
	AudioSource Audio1;

	public  AudioSource[] ad1;

	void Update () {
		ad1 = GetComponents<AudioSource>();

		for (int i=0;i < ad1.Length; i++) {
			if (PlayerPrefs.GetString ("SoundStatus") == "ON") {
				ad1 [i].mute = false;
			}
			// Runs after the ON test, so these flags win.
			if (PlayerPrefs.GetString ("SoundStatus") == "OFF" || AnimalsAI.isRunfalse || GUIControls.IsPaused || GUIControls.IsMC || GUIControls.IsMF) {
				ad1 [i].mute = true;
			}

		}
	}
}
