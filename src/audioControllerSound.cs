using UnityEngine;

public class audioControllerSound : MonoBehaviour {
	public AudioSource[] ad ;
	void Awake () {
		
		// Overwrites any Inspector-assigned array with this object's own AudioSources.
		ad = gameObject.GetComponents<AudioSource> ();
		for(int i=0;i<ad.Length ;i++){
			// Other stored values leave volumes unchanged.
			if (PlayerPrefs.GetString ("MusicStatus") == "ON") {
				ad [i].volume= 1f;
			}else if (PlayerPrefs.GetString ("MusicStatus") == "OFF") {
				ad [i].volume= 0f;
			}
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
