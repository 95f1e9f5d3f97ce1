/*
 * Starts five target animations on staggered timers, enabling each target's Animator once its
 * delay passes.
 */
using UnityEngine;

public class TargetsDown : MonoBehaviour {

	public GameObject[] targets;

	// Use this for initialization
	void Start () {

		// Method numbers don't match array slots: targets[1] starts at 1s, [0] at 2.3s, [2] at
		// 2.5s, [3] at 2.7s and [4] at 3s.
		Invoke ("startTarget1", 1f);
		Invoke ("startTarget2", 2.5f);
		Invoke ("startTarget5", 3f);
		Invoke ("startTarget3", 2.7f);
		Invoke ("startTarget4", 2.3f);
	}
	void startTarget1 () {
		targets [1].GetComponent<Animator>().enabled = true;
	}
	void startTarget2 () {
		targets [2].GetComponent<Animator>().enabled = true;
	}
	void startTarget3 () {
		targets [3].GetComponent<Animator>().enabled = true;
	}
	void startTarget4 () {
		targets [0].GetComponent<Animator>().enabled = true;
	}
	void startTarget5 () {
		targets [4].GetComponent<Animator>().enabled = true;
	}
	void Update () {
	
	}
}
