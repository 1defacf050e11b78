/*
 * Adds its own AudioSource in Start and offers two methods for outside callers: one plays the clip
 * under the Effect setting, the other ends the object.
 */
using UnityEngine;

public class FalseAnim : MonoBehaviour {

    AudioSource ASource;
    public AudioClip AuClip;
    // Use this for initialization
    void Start() {
        ASource = gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500;
        ASource.loop = false;
        ASource.volume = 1;
    }

    // Update is called once per frame
    void Update() {

    }

    public void CloseAnim()
    {
        // Both HouseFloor position flags are cleared before the object is destroyed, so they are
        // reset by the time it is gone.
        HouseFloor.checkPos1 = false;
        HouseFloor.checkPos2 = false;
        Destroy(gameObject);
        System.GC.Collect();
    }

    public void PlayAu()
    {
        // Effect 0 plays the clip and 1 pauses it. Any other value, including an unset key read as
        // 0 by PlayerPrefs, follows the same rule.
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
