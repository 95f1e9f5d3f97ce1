/*
 * Handles a hit on a target: shared static counters track targets left and targets hit, the target
 * is removed, and four debris objects spawn in its place while a UI text is hidden and shown
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetShooting : MonoBehaviour {


	public GameObject DestroyedTarget1;
	public GameObject DestroyedTarget2;
	public GameObject DestroyedTarget3;
	public GameObject DestroyedTarget4;
	public GameObject TargetAddText;
	private float time = 2f;
	private GameObject InstentiateOBj ;
	public GameObject Target;

	public int TotalCount;
	public static int AssignedValue;
	public static int TargetShow;
	void Start () {

		// These counters are static and shared by every instance, so the last Start to run sets
		// the count.
		AssignedValue = TotalCount;
		TargetShow = 0;

	}
	public void DandI(){

		// Invoke runs AddTarget on a later frame, after the SetActive(false) below, so the text
		// goes off and back on.
		Invoke ("AddTarget", 0.000001f);
		AssignedValue --;
		TargetShow ++;
		Destroy (Target, 0.000001f);
		InstentiateOBj = (GameObject)Instantiate (DestroyedTarget1, transform.position, transform.rotation);
		InstentiateOBj = (GameObject)Instantiate (DestroyedTarget2, transform.position, transform.rotation);
		InstentiateOBj = (GameObject)Instantiate (DestroyedTarget3, transform.position, transform.rotation);
		InstentiateOBj = (GameObject)Instantiate (DestroyedTarget4, transform.position, transform.rotation);
		TargetAddText.SetActive (false);

		// Only the DestroyedTarget4 copy is still held here, so it alone is removed after time
		// seconds.
		Destroy(InstentiateOBj,time);
	}
	public void AddTarget(){
		TargetAddText.SetActive (true);
	}
}
