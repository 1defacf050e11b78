/*
 * Runs the pause screen's resume, replay and back-to-menu buttons. Each one plays the click sound
 * when the saved Effect value is 0, increments numInter in both UIManager and PlayerPrefs, sets
 * timeScale to 1 and starts a coroutine. That coroutine hides the sound and pause panels through
 * their isHidden animator bools. After one second, resume only closes the panels, while replay and
 * back reset the houses and many static flags and then reload the current scene.
 */
using UnityEngine;
using System.Collections;

public class PauseManager : MonoBehaviour {
	private ScoreManager scoreManager;
	private SliderMana sliderMana;

	public GameObject LoadItem; // item purchase
	public GameObject Menu; // start page
	public GameObject Clip;	// Cat Model
	/// <summary>
	/// Set true by the replay and back coroutines respectively; this class never clears them.
	/// </summary>
	public static bool rePlayOK, backOK;
	private CameraExtend cameraExtend;
	private GameObject lastRecord;
	private GameObject record;

	public GameObject pnSound;
	public Animator animpnSound;
	public GameObject tgl_Sound; // effect
	public GameObject tgl_Music; // music
	private AudioSource ASource;
	public AudioClip AuClip;

	public GameObject bigHouse;
	public GameObject smallHouse;
	public GameObject topHouse;
	/// <summary>
	/// Set true by both the replay and back coroutines; never cleared here.
	/// </summary>
	public static bool resetOK;

	public GameObject pauseManager;
	public GameObject faceBookManager;
	public GameObject newRecord;
	public Animator animPause;
	public GameObject pauseScreen; // pauseManager GameObject
	public GameObject btnContinued; // button ||
	public GameObject btnReplay;
	public GameObject btnBack;		// button <|
	public GameObject BirdJump;

	/// <summary>
	/// Threshold that Update compares the saved numInter counter against.
	/// </summary>
	public float numAdsmobInter;
	// Use this for initialization
	void Start () {
		Time.timeScale = 0f;
		scoreManager = FindObjectOfType<ScoreManager>();
		sliderMana = FindObjectOfType<SliderMana>();
		cameraExtend = FindObjectOfType<CameraExtend>();
		// These tags must exist at start, since replay and back later hide the SpriteRenderers of
		// these objects.
		lastRecord = GameObject.FindGameObjectWithTag ("LastRecord");
		record = GameObject.FindGameObjectWithTag ("Record");
		ASource = gameObject.AddComponent<AudioSource>();
		ASource.clip = AuClip;
		ASource.maxDistance = 7500;
		ASource.loop = false;
		ASource.playOnAwake = false;
		ASource.volume = 1f;
	}

	void Update(){
		// This is an exact equality test: with a threshold of 3, button presses raise the count to
		// 1, 2, 3, and the next frame writes 0 to both the static and the saved value.
		if(PlayerPrefs.GetFloat("numInter") == numAdsmobInter)
		{
			UIManager.numInter = 0;
			PlayerPrefs.SetFloat("numInter", 0f);
			PlayerPrefs.Save ();
		}
	}

	public void RePlay () {
		if (PlayerPrefs.GetFloat ("Effect") == 0) {
			ASource.Play ();
		} else if (PlayerPrefs.GetFloat ("Effect") == 1) {
			ASource.Pause ();
		}

		// The animators must be enabled for the isHidden transitions set in the coroutine to play.
		pauseScreen.GetComponent<Animator> ().enabled = true;
		pnSound.GetComponent<Animator> ().enabled = true;
		// Time must run before the coroutine starts, because WaitForSeconds counts scaled time and
		// never finishes while timeScale is 0.
		Time.timeScale = 1f;
		// The pre-increment keeps the static counter and the saved value equal.
		PlayerPrefs.SetFloat ("numInter", ++UIManager.numInter);
		// Started by name, so the coroutine's method name must match this string exactly.
		StartCoroutine ("delayReplay");
	}

	public void Continued () {
		if (PlayerPrefs.GetFloat ("Effect") == 0) {
			ASource.Play ();
		} else if (PlayerPrefs.GetFloat ("Effect") == 1) {
			ASource.Pause ();
		}
		PlayerPrefs.SetFloat ("numInter", ++UIManager.numInter);
		pauseScreen.GetComponent<Animator> ().enabled = true;
		pnSound.GetComponent<Animator> ().enabled = true;
		Time.timeScale = 1f;
		// Resuming resets no game state; it only closes the panels.
		StartCoroutine ("delayContinued");
	}

	public void BackMenu(){
		if (PlayerPrefs.GetFloat ("Effect") == 0) {
			ASource.Play ();
		} else if (PlayerPrefs.GetFloat ("Effect") == 1) {
			ASource.Pause ();
		}
		pauseScreen.GetComponent<Animator> ().enabled = true;
		pnSound.GetComponent<Animator> ().enabled = true;
		Time.timeScale = 1f;
		PlayerPrefs.SetFloat ("numInter", ++UIManager.numInter);
		StartCoroutine ("delayBack");
	}

	IEnumerator delayBack ()
	{
		animpnSound.SetBool ("isHidden", true);
		animPause.SetBool ("isHidden", true);
		// The wait lets the hide animations play before the panels are deactivated.
		yield return new WaitForSeconds (1f);
		resetOK = true;
		pnSound.SetActive (false);
		backOK = true;
		// The three houses become non-kinematic again and get HouseFollowClip re-enabled.
		bigHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		smallHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		topHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		bigHouse.GetComponent<HouseFollowClip> ().enabled = true;
		smallHouse.GetComponent<HouseFollowClip> ().enabled = true;
		topHouse.GetComponent<HouseFollowClip> ().enabled = true;
		// The coroutine keeps running after this call, and static fields outlive the reload, which
		// is why the statics below are reset by hand.
		Application.LoadLevel (Application.loadedLevelName);
		newRecord.SetActive (false);
		HouseFloor.OnGameOver = false;
		faceBookManager.SetActive (true);
		// Back shows the start menu and hides the item purchase panel; replay does the opposite.
		Menu.SetActive (true);
		LoadItem.SetActive (false);
		SliderMana.nameFirm = 0;
		UIManager.first = false;
		CoinManager.asScore = false;
		Pn_LoadItem.doubleOK = false;
		lastRecord.GetComponent<SpriteRenderer> ().enabled = false;
		record.GetComponent<SpriteRenderer> ().enabled = false;
		ItemSkillManager.countFirm = 0;
		ItemSkillManager.AimOK = false;
		SoonItem.numHouse = 0;
		ClipController.idName = 0;
		// Resets the floor score and the mana through the managers found in Start.
		scoreManager.ResetFloor ();
		sliderMana.ResetMana ();
		HouseFloor.OnGameOver = false;
		SliderMana.i = 0;
		Time.timeScale = 1f;
		UIManager.PressOK = false;
		SliderMana.Done = false;
		BirdFlyScript.checkOK = false;
		ItemSkillManager.yNew = -1.545035f;
		// Saves the reset yNew under yPos so the stored copy matches the static.
		PlayerPrefs.SetFloat ("yPos", ItemSkillManager.yNew);
		GameOverManager.checkFreeVideo = false;
		GameOverManager.checkButton1000 = false;
		PnButton1000.playStop = false;
		ItemSkillManager.doneList = false;
		HouseFloor.collisionOK = true;
		Clip.GetComponent<ClipController>().enabled = true;
		GameOverManager.listOK = false;
		ItemSkillManager.yArr = 0;
		PlayerPrefs.SetInt ("oldnamePos", 1);
		HouseFloor.zOK = true;
		PnButton1000.moveOK = false;
		CameraExtend.doneIncrease = false;
		UIManager.iDel = 1f;
	}

	IEnumerator delayReplay ()
	{
		animpnSound.SetBool ("isHidden", true);
		animPause.SetBool ("isHidden", true);
		yield return new WaitForSeconds (1f);
		Pn_LoadItem.doubleOK = false;
		resetOK = true;
		// Only replay sets rePlayOK; the rest mirrors delayBack, with the reload moved near the
		// end.
		rePlayOK = true;
		lastRecord.GetComponent<SpriteRenderer> ().enabled = false;
		record.GetComponent<SpriteRenderer> ().enabled = false;
		ItemSkillManager.countFirm = 0;
		ItemSkillManager.AimOK = false;
		SoonItem.numHouse = 0;
		ClipController.idName = 0;
		bigHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		smallHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		topHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		bigHouse.GetComponent<HouseFollowClip> ().enabled = true;
		smallHouse.GetComponent<HouseFollowClip> ().enabled = true;
		topHouse.GetComponent<HouseFollowClip> ().enabled = true;
		scoreManager.ResetFloor ();
		sliderMana.ResetMana ();
		HouseFloor.OnGameOver = false;
		SliderMana.i = 0;
		Time.timeScale = 1f;
		SliderMana.Done = false;
		pnSound.SetActive (false);
		BirdFlyScript.checkOK = false;
		ItemSkillManager.yNew = -1.545035f ;
		PlayerPrefs.SetFloat ("yPos", ItemSkillManager.yNew);
		GameOverManager.checkFreeVideo = false;
		GameOverManager.checkButton1000 = false;
		PnButton1000.playStop = false;
		ItemSkillManager.doneList = false;
		HouseFloor.collisionOK = true;
		Clip.GetComponent<ClipController>().enabled = true;
		GameOverManager.listOK = false;
		ItemSkillManager.yArr = 0;
		PlayerPrefs.SetInt ("oldnamePos", 1);
		HouseFloor.zOK = true;
		PnButton1000.moveOK = false;
		SliderMana.nameFirm = 0;
		CameraExtend.doneIncrease = false;
		CoinManager.asScore = false;
		UIManager.iDel = 1f;
		Application.LoadLevel (Application.loadedLevelName);
		newRecord.SetActive (false);
		HouseFloor.OnGameOver = false;
		faceBookManager.SetActive (true);
		Menu.SetActive (false);
		LoadItem.SetActive (true);
	}

	IEnumerator delayContinued ()
	{
		animpnSound.SetBool ("isHidden", true);
		animPause.SetBool ("isHidden", true);
		yield return new WaitForSeconds (1f);
		Time.timeScale = 1f;
		// Puts the pause buttons and sound toggles back at unit scale before the pause object is
		// deactivated.
		btnContinued.transform.localScale = new Vector3 (1, 1, 1);
		btnReplay.transform.localScale = new Vector3 (1, 1, 1);
		btnBack.transform.localScale = new Vector3 (1, 1, 1);
		tgl_Music.transform.localScale = new Vector3 (1, 1, 1);
		tgl_Sound.transform.localScale = new Vector3 (1, 1, 1);
		pauseManager.SetActive (false);
		pnSound.SetActive (false);
	}
}
