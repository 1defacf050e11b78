/*
 * Finds the scene's CoinManager and adds a non-looping AudioSource for its clip in Start. It
 * exposes two methods: one hides this object and one plays the click sound.
 */
using UnityEngine;

public class FbHidden : MonoBehaviour {

    public GameObject coin300;
    CoinManager coinManager;
    AudioSource ASource;
    public AudioClip AuClip;
    // Use this for initialization
    void Start () {
        coinManager = FindObjectOfType<CoinManager>();
        ASource = gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500;
        ASource.playOnAwake = false;
        ASource.loop = false;
        ASource.volume = 1;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void HiddenFb()
    {
        // Deactivating the object also stops its Update and any later calls through disabled
        // components until something reactivates it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Invite handles only the sound. Effect 0 plays the clip, 1 pauses it and other values leave
    /// it untouched.
    /// </summary>
    public void Invite()
    {
        if (PlayerPrefs.GetFloat("Effect") == 0)
        {
            ASource.Play();
        }
        else if (PlayerPrefs.GetFloat("Effect") == 1)
        {
            ASource.Pause();
        }
    }
}
