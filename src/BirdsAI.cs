/*
 * Drives a flock of birds that share scene-wide counters in the static AnimalsAI class: Start
 * resets the target counters and repeats an idle call, and Update mutes audio or starts the flight
 * once a weapon attack flag is raised. BirdDied swaps the bird for a short-lived corpse and
 * updates the counters, and MFInvoke later raises the static run flag that mutes the sound.
 */
using UnityEngine;

#pragma warning disable 618,649
public class BirdsAI : MonoBehaviour
{
    public int TotalBirds;
    public GameObject Bird;
    public GameObject DeadBody;
    public Animator anim;
    public int RuningSpeed;
    private bool isBirdDie;
    public bool  idle2;
    public bool isFlying;
    
    [Header("For Audios")]
    public AudioSource Sounds;
    public AudioClip idleSound;

    // Use this for initialization
    private void Start()
    {
        // These statics are shared, so whichever script's Start runs last sets the starting
        // counts.
        AnimalsAI.TargetShow = 0;
        AnimalsAI.TotalAnimals = TotalBirds;
        print(AnimalsAI.TotalAnimals);
        // First idle call after 5 s, then every 8 s.
        InvokeRepeating("IdleSound", 5, 8);
        AnimalsAI.isRunfalse = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (AnimalsAI.isRunfalse || GUIControls.IsPaused || GUIControls.IsMC)
        {
            Sounds.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            Sounds.GetComponent<AudioSource>().mute = false;
        }
        if (idle2)
        {
            anim.SetBool("idle2", true);
        }
        // Flight starts the first frame the attack flag is seen while the bird is alive and not
        // flying.
        if (!isBirdDie && WeaponBehavior.AnimalAttack && !isFlying)
        {
            anim.SetBool("gofly", true);
            anim.SetBool("fly", true);
            // Enabling hoMove lets it move the bird.
            Bird.GetComponent<hoMove>().enabled = true;
            Invoke("MFInvoke", 30);
        }
    }

    public void BirdDied()
    {
        Bird.SetActive(false);
        // The field is overwritten with the spawned copy, which is removed after 5 s.
        DeadBody = (GameObject)Instantiate(DeadBody, transform.position, transform.rotation);
        Destroy(DeadBody, 5);
        AnimalsAI.TotalAnimals--;
        AnimalsAI.TargetShow++;
    }
    public void MFInvoke()
    {
        AnimalsAI.isRunfalse=true;
    }
    public void IdleSound()
    {
        // Plays only when the saved setting is exactly "ON"; a missing key returns an empty string
        // and stays silent.
        if(PlayerPrefs.GetString("SoundStatus")=="ON")
        {
            Sounds.GetComponent<AudioSource>().clip = idleSound;
            Sounds.Play();
        }
    }
}
