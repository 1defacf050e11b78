/*
 * Runs a rating popup: Close and OpenURL both end in DelayClose, which plays the hide animation,
 * waits half a second, puts back the rate sprite and deactivates the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RateGameManager : MonoBehaviour {

	public Button star1, star2, star3, star4, star5;
	public Image imgText;
	public Sprite spriteThank, spriteRate;

	public Animator rateAnim;

	AudioSource ASource0;
	public AudioClip AuClip0;


	void Start () 
	{
		ASource0 = gameObject.AddComponent<AudioSource> ();
		ASource0.clip = AuClip0;        
		ASource0.maxDistance = 7500f;
		ASource0.playOnAwake = false;
		ASource0.loop = false;
		ASource0.volume = 1f;
	}

	public void Close()
	{
		if (PlayerPrefs.GetFloat ("Effect") == 0) 
		{
			ASource0.Play ();
		} 
		else if (PlayerPrefs.GetFloat ("Effect") == 1) 
		{
			ASource0.Pause ();
		}
		StartCoroutine ("DelayClose");
	}

	public void OpenURL()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
		// Rate is stored as 1 once the link opens, and the thank-you sprite shows during the
		// half-second close.
		PlayerPrefs.SetFloat ("Rate", 1);
		imgText.sprite = spriteThank;
		StartCoroutine ("DelayClose");
	}

	public void pointExit()
	{
		star5.transform.FindChild ("rate").gameObject.SetActive (false);
	}

	IEnumerator DelayClose()
	{
		rateAnim.SetBool("isHidden",true);
		yield return new WaitForSeconds (0.5f);
		// The rate sprite is restored so the popup starts from it when shown again.
		imgText.sprite = spriteRate;
		gameObject.SetActive (false);
	}
}
