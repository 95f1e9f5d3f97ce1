/*
 * Pressing A destroys an object found by name, turns off hoMove on every listed object, and from
 * then on steers each of them toward the target every frame.
 */
using UnityEngine;

public class delAlMove : MonoBehaviour {

    public GameObject target;
    public GameObject[] dino;
    private GameObject hottween;
    private bool getTarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.A))
        {
            hottween = GameObject.Find("HOTween : 4");
            Destroy(hottween);
            for (int i = 0; i < dino.Length; i++)
            {
                dino[i].GetComponent<hoMove>().enabled = false;
                // Set inside the loop, so an empty array never starts the chase.
                getTarget = true;
            }
            
        }
	    if(getTarget)
        {
            for(int i=0;i<dino.Length;i++)
            {
                dino[i].transform.LookAt(target.transform);
                // Moves one unit along local forward per frame, so speed depends on frame rate.
                dino[i].transform.Translate(0f, 0f, 1f);
            }
           
        }

	}
}
