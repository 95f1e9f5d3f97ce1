/*
 * Animates a goat that reacts to the shared wolf-attack flag: it runs toward a target while alive,
 * and plays its death animation either when its death flag is set or when GoatDeathMethod is
 * called.
 */
using UnityEngine;

public class GoatAI : MonoBehaviour {
    public GameObject Goat;
    public Animator GoatAnimator;
    public bool Goatidle2;
    public GameObject GoatTarget;
    public bool GoatRun;
    public bool GoatDeath;
    public int RuningSpeed;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update () {
	    if(Goatidle2)
        {
            GoatAnimator.SetBool("idle2", true);
        }
	    // Reading "die" back from the Animator stops the run once death has been triggered.
	    if(GoatRun && AnimalsAI.isWolfAttack && !GoatAnimator.GetBool("die"))
        {
            GoatAnimator.SetBool("run", true);
            Goat.transform.LookAt(GoatTarget.transform.position);
            // MoveTowards never passes the target; at RuningSpeed 6 and 60 fps it moves 0.1 units
            // a frame.
            Goat.transform.position = Vector3.MoveTowards(Goat.transform.position, GoatTarget.transform.position, RuningSpeed * Time.deltaTime);
        }
        if(AnimalsAI.isWolfAttack && GoatDeath)
        {
            GoatAnimator.SetBool("die", true);
            AnimalsAI.isRunfalse = false;
        }
    }
    public void GoatDeathMethod()
    {
        GoatAnimator.SetBool("die", true);
        // Unlike the flag-driven death in Update, this sets the shared run flag to true.
        AnimalsAI.isRunfalse = true;
    }
}
