/*
 * Plays horse sounds by activating child GameObjects on timers. Update hides Parent during menus,
 * pause or the AI run flag; LateUpdate, when sound is ON and the Image's alpha is zero, schedules
 * sniff and hiss through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorseSounds : MonoBehaviour {
	public Image one;

    public GameObject Snif;

    public GameObject Walk;

    public GameObject Run;

    public GameObject Hiss;

    public bool isSnifTrue = false;

    public bool isWalkTrue = false;

    public bool isRunTrue = false;

    public bool isHissTrue = false;

	public  GameObject Parent;

	public  GameObject Parent2;

	public bool walking = false;
    // Use this for initialization
    void Start()
    {
		Parent.SetActive (true);
		Parent.SetActive (true);
        Snif.SetActive(false);
        Hiss.SetActive(false);
        Walk.SetActive(false);
        Run.SetActive(false);
        isSnifTrue = false;
        isRunTrue = false;
        isHissTrue = false;
        isWalkTrue = false;
    }

    // Update is called once per frame
	void Update () {
    		if (GUIControls.IsMC || GUIControls.IsMF || GUIControls.IsPaused || AnimalsAI.isRunfalse) {
    			Parent.SetActive (false);
    		} 

    		else if (!GUIControls.IsPaused) {
    			Parent.SetActive (true);
    		}
	}

	void LateUpdate()
    {
		if (PlayerPrefs.GetString ("SoundStatus") == "ON") {
			if (one.GetComponent<Image> ().color.a == 0)
			{
				if (walking)
				{
					// No flag guards this, so each qualifying frame queues another call one second
					// out.
					Invoke ("WalkSound", 1f);
				}
				// The flags turn true as the delayed call is queued, so no later frame queues another.
				if (!isSnifTrue)
				{
					isSnifTrue = true;
					Invoke ("SnifSoundtrue", 5f);
				}
				if (!isHissTrue)
				{
					isHissTrue = true;
					Invoke ("HissSoundtrue", 8f);
				}
			}
			if (AnimalsAI.isRunfalse)
			{
				Parent.SetActive(false);
			}

		}

    }

    /// <summary>
    /// After its 5 s delay this shows Snif for 5 s; SnifSoundfalse then clears the flag so
    /// LateUpdate can queue the next cycle, 10 s apart.
    /// </summary>
    public void SnifSoundtrue()
    {
        Snif.SetActive(true);
        isSnifTrue = true;
        Invoke("SnifSoundfalse", 5f);
    }

    public void SnifSoundfalse()
    {
        Snif.SetActive(false);
        isSnifTrue = false;
    }

    /// <summary>
    /// Same cycle as sniff, but queued 8 s ahead.
    /// </summary>
    public void HissSoundtrue()
    {
        Hiss.SetActive(true);
        isHissTrue = true;
        Invoke("HissSoundfalse", 5f);
    }

    public void HissSoundfalse()
    {
        Hiss.SetActive(false);
        isHissTrue = false;
    }

    public void WalkSound()
    {
        Walk.SetActive(true);
    }

    public void RunSound()
    {
        Run.SetActive(true);
    }
}
