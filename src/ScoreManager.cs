/*
 * Keeps the current and best floor counts, saves the current one in PlayerPrefs and writes both to
 * four Text fields every frame. addFloor raises the count and appends the new house to listHouse,
 * which PnButton1000.CheckY scans; Update also refills an empty listHouse from
 * SliderMana.nameFirm. While listOver has entries, EndGame scatters those houses and the Firm Left
 * and Firm Right objects sideways. It also reacts to playStop, GameOverManager.skipOK and
 * HouseFloor.OnGameOver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	public static int floorNum;
	public static int highFloor;
	public float preFloor;
	public Text floorHighText, floorNumText, floorHighText2, floorNumText2;
	CoinManager coinManager;
	public GameObject gameOver;
	SliderMana sliderMana;
	CameraExtend cameraExtend;
	public static int countHouse;
	public static bool addOK;
	CameraShake cameraShake;
	GameObject PlayGame;
	HouseFloor houseFloor;
	ClipController theClipController;
	/// <summary>
	/// Coins per award: 12 when the double-coin item was bought (Pn_LoadItem.doubleOK), else 6; set
	/// once in Start.
	/// </summary>
	public static int coinToAdd;

	AudioSource ASource;
	public AudioClip AuClip;

	public GameObject pnChop, pnButton1000;
	public List<GameObject> listHouse;
	public List<GameObject> listOver;

	AudioSource ASource2;
	public AudioClip AuClip2;

	public GameObject floorScore;

	void Start () 
	{
		floorNum = PlayerPrefs.GetInt ("CurrentPlayerFloor");
		cameraExtend = FindObjectOfType<CameraExtend> ();
		cameraShake = FindObjectOfType<CameraShake> ();
		if (PlayerPrefs.GetInt ("HighFloor") == 0) 
		{
			PlayerPrefs.SetInt ("HighFloor", 0);
		}
		highFloor = PlayerPrefs.GetInt ("HighFloor");
		coinManager = FindObjectOfType<CoinManager> ();
		sliderMana = FindObjectOfType<SliderMana> ();
		theClipController = FindObjectOfType<ClipController> ();

		if (Pn_LoadItem.doubleOK) 
		{
			coinToAdd = 12;
		}
		else 
		{
			coinToAdd = 6;
		}

		ASource = gameObject.AddComponent<AudioSource>();
		ASource.clip = AuClip;        
		ASource.maxDistance = 7500f;
		ASource.loop = false;
		ASource.volume = 1f;

		ASource2 = gameObject.AddComponent<AudioSource>();
		ASource2.clip = AuClip2;        
		ASource2.maxDistance = 7500f;
		ASource2.loop = false;
		ASource2.volume = 1f;
	}

	void Update () 
	{
		if (listOver.Count > 0) 
		{
			EndGame ();
		}

		// playStop is raised by PnButton1000 when its recovery finishes; the sound plays once and
		// the flag is cleared.
		if (PnButton1000.playStop) 
		{
			if (PlayerPrefs.GetFloat ("Effect") == 0) 
			{
				ASource2.Play ();
			} 
			else if (PlayerPrefs.GetFloat ("Effect") == 1) 
			{
				ASource2.Pause ();
			}
			PnButton1000.playStop = false;
		}

		//skip 1000 meet
		if (GameOverManager.skipOK) 
		{
			ClipController.idName = 0;
			gameOver.SetActive (false);
			cameraExtend.Decrease ();
			GameOverManager.skipOK = false;
		}
			
		//open close chan block
		if (!HouseFloor.OnGameOver) 
		{
			// pnChop shows for floors 10 to 25 inclusive while not in game over; during game over
			// it keeps its state.
			if (floorNum >= 10 && floorNum <= 25)
			{
				pnChop.SetActive (true); 
			} 
			else 
			{
				pnChop.SetActive (false);
			}
		}

		//DelayTime Add Array listHouse
		if (floorNum > SliderMana.nameFirm && SliderMana.nameFirm > 0 && listHouse.Count == 0) 
		{
			// Refills an empty listHouse with the houses above nameFirm; e.g. nameFirm 4 and
			// floorNum 7 add houses 5, 6 and 7.
			for (int i = SliderMana.nameFirm+1; i <= floorNum; i++) 
			{
				GameObject gh = GameObject.Find (""+i);
				listHouse.Add (gh);
			}
		}
			
		//Score Text Check
		if (floorNum < 0) 
		{
			floorNum = 0;
		}

		//Update Score
		floorHighText.text="" + highFloor; 
		floorNumText.text="" + floorNum; 
		floorHighText2.text="" + highFloor; 
		floorNumText2.text="" + floorNum; 
	}

	public void addFloor(int floorToAdd)
	{	
		HouseCheckScript.check = true;
		floorNum+=floorToAdd;
		GameObject g = GameObject.Find (""+floorNum);
		// Houses at or below SoonItem.numHouse are counted but not listed.
		if (floorNum > SoonItem.numHouse) 
		{
			listHouse.Add (g);
		}
		PlayerPrefs.SetInt("CurrentPlayerFloor",floorNum);
		if (PlayerPrefs.GetFloat ("Effect") == 0) 
		{
			ASource.Play ();
		} 
		else if (PlayerPrefs.GetFloat ("Effect") == 1) 
		{
			ASource.Pause ();
		}
		addOK = true;
	}

	public void ResetFloor()
	{
		floorNum = 0;
		PlayerPrefs.SetInt("CurrentPlayerFloor",floorNum);
	}

	public void EndGame()
	{
		// Firm Left objects move left and Firm Right objects right at 30 units/s while listOver
		// has entries.
		float dis = 30;

		for (int i = 0; i <= listOver.Count-1; i++) 
		{
			if (listOver [i] != null) 
			{
				DiChuyenSang (listOver [i]);
			}
		}

		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("Firm Left")) 
		{
			g.transform.Translate (Vector2.left * dis * Time.deltaTime);
		}

		foreach (GameObject g in GameObject.FindGameObjectsWithTag ("Firm Right")) 
		{
			g.transform.Translate (Vector2.right * dis * Time.deltaTime);
		}
	}

	/// <summary>
	/// Even-named houses move left and odd-named ones right at 20 units/s with collisions off. Once
	/// listOver's entry at index nameFirm is 10 or more units from x = 0, the list is cleared,
	/// which ends EndGame from the next frame.
	/// </summary>
	void DiChuyenSang(GameObject g)
	{
		if(int.Parse(g.name) % 2 == 0)
		{
			g.GetComponent<BoxCollider2D> ().enabled = false;
			g.GetComponent<Rigidbody2D> ().isKinematic = true;
			g.transform.rotation = Quaternion.identity;
			g.transform.Translate (Vector2.left * 20 * Time.deltaTime);
		}

		if(int.Parse(g.name) % 2 != 0)
		{
			g.GetComponent<BoxCollider2D> ().enabled = false;
			g.GetComponent<Rigidbody2D> ().isKinematic = true;

			g.transform.rotation = Quaternion.identity;
			g.transform.Translate (Vector2.right * 20 * Time.deltaTime);
		}
		if (Mathf.Abs(listOver[SliderMana.nameFirm].transform.position.x) >= 10) 
		{
			listOver.Clear ();
		}
	}
}
