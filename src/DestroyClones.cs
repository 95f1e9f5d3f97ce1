/*
 * Removes any object carrying this component two seconds after it wakes.
 */
using UnityEngine;

public class DestroyClones : MonoBehaviour {

	void Awake(){
		Destroy (gameObject , 2f);
	}

}
