/*
 * Adds an AudioSource at start and plays its clip when PlayAu is called, subject to the Effect
 * setting; an unset Effect key reads as 0, so the sound plays by default.
 */
using UnityEngine;

public class Logo0Audio : MonoBehaviour {

    private AudioSource ASource;
    public AudioClip AuClip;
	// Use this for initialization
	void Start () {
        ASource = this.gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500;
        ASource.loop = false;
        ASource.volume = 1f;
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
