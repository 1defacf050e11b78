/*
 * Drives the item panel: doubleCoin costs 200 coins and soon costs 500, each taken from
 * CoinManager and recorded in static flags other scripts read (doubleOK makes ScoreManager award
 * 12 coins instead of 6). Closing hides the panel through the Animator, and half a second later
 * DelayTimeCo shows Scene1, hides LevelSelect and activates the main house for the current
 * ScrollSnapRect page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pn_LoadItem : MonoBehaviour {

	public bool loadOK;
	public Animator anim;
	public GameObject Scene1;
	public GameObject LevelSelect;
	public GameObject doubleCoin;
	public GameObject soon;
	public GameObject soonItem;

	public static bool doubleOK;
	public static bool soonOK;

	public static bool NullOK;

	CoinManager coinManager;
	CameraExtend cameraExtend;

	AudioSource ASource;
	public AudioClip AuClip;

	AudioSource AS;
	public AudioClip AuClip2;

	public GameObject HiddenScore;

	public GameObject mainHouse0, mainHouse1, mainHouse2, mainHouse3, mainHouse4;

	void Start () 
	{
		anim.SetBool ("isHidden", false);
		LevelSelect.SetActive (true);
		coinManager = FindObjectOfType<CoinManager> ();

		ASource = gameObject.AddComponent<AudioSource>();
		ASource.clip = AuClip;        
		ASource.maxDistance = 7500f;
		ASource.playOnAwake = false;
		ASource.loop = false;
		ASource.volume = 1f;

		AS = gameObject.AddComponent<AudioSource>();
		AS.clip = AuClip2;        
		AS.maxDistance = 7500f;
		AS.playOnAwake = false;
		AS.loop = false;
		AS.volume = 1f;

		cameraExtend = FindObjectOfType<CameraExtend> ();
	}

	void Update () 
	{
		// NullOK turns true while either purchase button is visible and false once doubleCoin is
		// gone and soonItem is shown; in other states it keeps its last value.
		if (doubleCoin.activeInHierarchy || soon.activeInHierarchy) 
		{
			NullOK = true;
		}
		if (!doubleCoin.activeInHierarchy && soonItem.activeInHierarchy) {
			NullOK = false;
		}
	}

	public void Close()
	{
		if (PlayerPrefs.GetFloat ("Effect") == 0) 
		{
			AS.Play ();
		} 
		else if (PlayerPrefs.GetFloat ("Effect") == 1) 
		{
			AS.Pause ();
		}
		DelayTime ();
		HiddenScore.GetComponent<Text> ().enabled = true;
	}

	public void DoubleCoin()
	{
		if (PlayerPrefs.GetFloat ("Effect") == 0) 
		{
			ASource.Play ();
		} 
		else if (PlayerPrefs.GetFloat ("Effect") == 1) 
		{
			ASource.Pause ();
		}
		// With fewer than 200 coins only the sound happens. After buying, the soon button is moved
		// to the origin if soon is not yet bought, and the panel closes by itself when soon is no
		// longer showing.
		if (coinManager.scoreCount >= 200) 
		{
			doubleOK = true;
			doubleCoin.SetActive (false);
			if (!soonOK) 
			{
				soon.transform.position = new Vector3 (0, 0, 0);
			} 
			else 
			{
				ChangeMainHouse ();
			}
			if (!soon.activeInHierarchy) 
			{
				Close ();
			}
			coinManager.SubtractPoints (200);
		}
	}

	public void Soon()
	{
		if (PlayerPrefs.GetFloat ("Effect") == 0) 
		{
			ASource.Play ();
		} 
		else if (PlayerPrefs.GetFloat ("Effect") == 1) 
		{
			ASource.Pause ();
		}
		// Needs 500 coins. Clearing SoonItem.closeAnim and hiding the panel animation reveal
		// soonItem, and the main house is activated right away.
		if (coinManager.scoreCount >= 500) 
		{
			SoonItem.closeAnim = false;
			soonOK = true;
			soon.SetActive (false);
			if (!doubleOK) 
			{
				doubleCoin.transform.position = new Vector3 (0, 0, 0);
			}
			anim.SetBool ("isHidden", true);
			soonItem.SetActive (true);
			coinManager.SubtractPoints (500);
			ChangeMainHouse ();
		}
	}

	public void DelayTime()
	{
		// Started by name so it runs as a coroutine on this object; DelayTimeCo waits 0.5 s for
		// the hide animation.
		StartCoroutine ("DelayTimeCo");
	}

	public IEnumerator DelayTimeCo () 
	{
		anim.SetBool ("isHidden", true);
		yield return new WaitForSeconds (0.5f);
		Scene1.SetActive (true);
		HouseFloor.sceneOK = false;
		// The camera is reset once per PauseManager.resetOK, and only when SoonItem.numHouse is
		// zero.
		if (PauseManager.resetOK && SoonItem.numHouse==0) 
		{
			cameraExtend.ResetPos ();
			PauseManager.resetOK = false;
		}
		LevelSelect.SetActive (false);
		ChangeMainHouse ();
	}

	/// <summary>
	/// Activates the main house for pages 0 to 4; any other page activates none, and houses from
	/// other pages are not turned off here.
	/// </summary>
	public void ChangeMainHouse()
	{
		if (ScrollSnapRect._currentPage == 0) 
		{
			mainHouse0.SetActive (true);
		}

		if (ScrollSnapRect._currentPage == 1) 
		{
			mainHouse1.SetActive (true);
		}

		if (ScrollSnapRect._currentPage == 2) 
		{
			mainHouse2.SetActive (true);
		}

		if (ScrollSnapRect._currentPage == 3) 
		{
			mainHouse3.SetActive (true);
		}

		if (ScrollSnapRect._currentPage == 4) 
		{
			mainHouse4.SetActive (true);
		}
	}
}
