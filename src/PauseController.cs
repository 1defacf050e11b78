/*
 * Pausing plays a click sound when the saved Effect value is 0, shows the sound and pause panels,
 * and freezes scaled time.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseController : MonoBehaviour {

	public GameObject pauseManager;
	public GameObject pnSound;

	private AudioSource ASource1;
	public AudioClip AuClip1;

	void Start(){
		Time.timeScale = 1f;
		ASource1 = gameObject.AddComponent<AudioSource>();
		ASource1.clip = AuClip1;
		ASource1.maxDistance = 7500;
		ASource1.loop = false;
		ASource1.volume = 1f;
	}

	public void Pause () {
		if (PlayerPrefs.GetFloat ("Effect") == 0) {
			ASource1.Play ();
		} else if (PlayerPrefs.GetFloat ("Effect") == 1) {
			ASource1.Pause ();
		}
		pnSound.SetActive (true);
		pauseManager.SetActive (true);
		Time.timeScale = 0f;
	}
}
