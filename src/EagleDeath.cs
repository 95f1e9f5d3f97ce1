/*
 * Replaces the eagle with a dead-eagle copy at this object's pose.
 */
using UnityEngine;

public class EagleDeath : MonoBehaviour {

	public GameObject Eagle ;
	public GameObject DeadEagle;

	void Start () {
	
	}
	public void DeadEagleMethod(){
	
		Destroy (Eagle , 0.000001f);
		DeadEagle = Instantiate (DeadEagle, transform.position, transform.rotation) as GameObject;
		// The spawned copy disappears after five seconds.
		Destroy (DeadEagle, 5f);





	}
}
