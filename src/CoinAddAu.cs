/*
 * Adds its own AudioSource for AuClip at Start. PlayAu plays it when the Effect preference is 0,
 * pauses it when 1, and does nothing for other values.
 */
using UnityEngine;

public class CoinAddAu : MonoBehaviour {

    AudioSource ASource;
    public AudioClip AuClip;
    // Use this for initialization
    void Start () {

        ASource = gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500f;
        ASource.loop = false;
        ASource.volume = 1.0f;
    }
	
    public void PlayAu()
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
