/*
 * Holds a quieter one-shot sound (volume 0.6) that is played or paused by the Effect setting, and
 * a static doneAnim flag that EndAnim clears.
 */
using UnityEngine;

public class SlowItemBool : MonoBehaviour {

	AudioSource ASource;
	public AudioClip AuClip;
	public static bool doneAnim;

	void Start () {
		ASource = gameObject.AddComponent<AudioSource> ();
		ASource.clip = AuClip;
		ASource.maxDistance = 7500;
		ASource.loop = false;
		ASource.volume = 0.6f;
	}
	

	public void EndAnim(){
		doneAnim = false;
	}

	public void playAu(){
		if (PlayerPrefs.GetFloat ("Effect") == 0) {
			ASource.Play ();
		} else if (PlayerPrefs.GetFloat ("Effect") == 1) {
			ASource.Pause ();
		}
	}
}
