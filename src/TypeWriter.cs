/*
 * Shows a level briefing letter by letter: Start picks a message by the loaded scene's name,
 * clears the text component, and starts a coroutine that appends one character at a time with a
 * typing sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TypeWriter : MonoBehaviour {
	public AudioSource TypingAudio;
	public string message;
	public Text textComp;
	public float letterPause = 0.2f;

	void Start () {

		 // Scenes not named here keep the message set in the Inspector, and Level1 and Level3 get
		 // the same text.
		 if(Application.loadedLevelName == "Level1 Target Shooting"){
			message = "Soldier you have to hit 4 number\n of targets in 25 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level2 Target Shooting"){
			message = "Soldier you have to hit 8 number\n of targets in 35 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level3 Target Shooting"){
			message = "Soldier you have to hit 4 number\n of targets in 25 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level4 Target Shooting"){
			message = "Soldier you have to hit 12 number\n of targets in 30 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level5 Target Shooting"){
			message = "Soldier you have to hit 8 number\n of targets in 20 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level6 Target Shooting"){
			message = "Soldier you have to hit 12 number\n of targets in 20 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level7 Target Shooting"){
			message = "Soldier you have to hit 5 number\n of targets in 16 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level8 Target Shooting"){
			message = "Soldier you have to hit 21 number\n of targets in 45 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level9 Target Shooting"){
			message = "Soldier you have to hit 27 number\n of targets in 50 seconds.\nBe focused and manage your time properly.";
		}else if(Application.loadedLevelName == "Level10 Target Shooting"){
			message = "Soldier you have to hit 51 number\n of targets in 60 seconds.\nBe focused and manage your time properly.";
		}
			// Clearing first keeps the typing from adding to whatever text the component already
			// shows.
			textComp.text = string.Empty;
			StartCoroutine(TypeText());
}

	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Each letter waits one frame plus letterPause, so at the default 0.2 s a 100-character
	/// message takes a little over 20 seconds.
	/// </summary>
	IEnumerator TypeText() {
		foreach (char letter in message.ToCharArray()) {
			textComp.text += letter;
			// Play restarts the clip on every character, so a clip longer than the pause is cut
			// off each time.
			TypingAudio.Play ();
			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
	}

}
