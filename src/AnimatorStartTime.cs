/*
 * Enables four animators one after another, two seconds apart, starting a second after the scene
 * begins; each numbered method switches on the Animator at the matching index of the array.
 */
using UnityEngine;

public class AnimatorStartTime : MonoBehaviour {

	public Animator[] anim;

	// Use this for initialization
	void Start () {
		// Delays are in seconds from Start, so the first four entries start at 1, 3, 5 and 7 s.
		Invoke ("anim1", 1f);
		Invoke ("anim2", 3f);
		Invoke ("anim3", 5f);
		Invoke ("anim4", 7f);
	}

	public void anim1()
	{
		// Switches on the Animator component of the entry's GameObject.
		anim [0].GetComponent<Animator> ().enabled = true;
	}
	public void anim2()
	{
		anim [1].GetComponent<Animator> ().enabled = true;
	}
	public void anim3()
	{
		anim [2].GetComponent<Animator> ().enabled = true;
	}
	public void anim4()
	{
		anim [3].GetComponent<Animator> ().enabled = true;
	}
	public void anim5()
	{
		anim [4].GetComponent<Animator> ().enabled = true;
	}
	public void anim6()
	{
		anim [5].GetComponent<Animator> ().enabled = true;
	}
}
