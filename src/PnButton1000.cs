/*
 * Puts the tower back in play after a game over, while GameOverManager.checkButton1000 or
 * checkFreeVideo is set. When GameOverManager.listOK is raised, CheckY collects the stacked houses
 * that sank or tilted into houseList. Update then lifts them (DichuyenLen), slides them onto one x
 * (DiChuyenSang) and hands them back to physics (DelayWings), with doneUp and doneHor marking the
 * phases. Meanwhile moveClip carries Clip and the top house back to the saved position. The panel
 * restores play state and turns itself off once the timer has run out, restacking is over and the
 * top house sits level with clipCheck.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PnButton1000 : MonoBehaviour {

	public GameObject Clip;
	public GameObject gameOver;

	float x, y, z;
	float waitTime;
	/// <summary>
	/// Seconds the recovery must run before the panel may close; waitTime counts down from it and
	/// is reset to it on each close.
	/// </summary>
	float waitTimeCur = 3;
	GameObject g;
	public GameObject clipCheck;
	public List<GameObject> listOver;

	ScoreManager scoreManager;

	float yPos0, yPos1;
	float xPos0, xPos1;
	float firtPosY, firtPosX;
	AudioSource ASource0;
	public AudioClip AuClip0;

	AudioSource ASource1;
	public AudioClip AuClip1;
	public List<GameObject> houseList;

	/// <summary>
	/// True while houses collected by CheckY are being restacked; it blocks the close check in
	/// Update until DelayWings clears it.
	/// </summary>
	public static bool checkList;
	/// <summary>
	/// Phase flags for the restack: doneUp once the last listed house reaches its lifted height,
	/// doneHor once the farthest house reaches the common x.
	/// </summary>
	bool doneUp, doneHor;

	/// <summary>
	/// maxX holds the numeric name of the listed house farthest in x from the anchor house, and
	/// maxDisX that distance; DiChuyenSang waits on that house.
	/// </summary>
	float maxXX, maxX, maxDisX;
	bool zOK;

	public static bool playStop;
	public static bool playLoop;
	public static bool moveOK;

	public CameraShake cameraShake;

	public GameObject btn1000;
	public GameObject btnfreevideo;
	public GameObject btnskip;

	void Start () 
	{
		cameraShake = FindObjectOfType<CameraShake> ();
		HouseFloor.OnGameOver = false;
		waitTime = waitTimeCur;

		ASource0 = gameObject.AddComponent<AudioSource>();
		ASource0.clip = AuClip0;        
		ASource0.maxDistance = 7500f;
		ASource0.loop = false;
		ASource0.volume = 1f;

		ASource1 = gameObject.AddComponent<AudioSource>();
		ASource1.clip = AuClip1;        
		ASource1.maxDistance = 7500f;
		ASource1.loop = true;
		ASource1.volume = 0.6f;

		scoreManager = FindObjectOfType<ScoreManager> ();
	}

	void Update () 
	{
		if (GameOverManager.listOK) 
		{
			// An Effect setting of 0 plays the sound and 1 pauses it; any other value leaves it
			// untouched.
			if (PlayerPrefs.GetFloat ("Effect") == 0) {
				ASource0.Play ();
			} else if (PlayerPrefs.GetFloat ("Effect") == 1) {
				ASource0.Pause ();
			}
			CheckY ();
			// Seeds maxDisX from listOver's first entry against xPos1, so DichuyenLen only
			// replaces maxX with a house farther out; with one entry it starts at zero, and with
			// none it keeps its last value.
			if (listOver.Count > 1) {
				maxDisX = Mathf.Abs (listOver [0].transform.position.x - xPos1);
			} else if (listOver.Count == 1) {
				maxDisX = 0;
			}
			// listOK is consumed here so collection runs once per raise; playLoop then starts the
			// looping clip further down this same frame.
			GameOverManager.listOK = false;
			playLoop = true;
		}

		if (playLoop) 
		{
			if (PlayerPrefs.GetFloat ("Effect") == 0) {
				ASource1.Play ();
			} else if (PlayerPrefs.GetFloat ("Effect") == 1) {
				ASource1.Pause ();
			}
			playLoop = false;
		}
			


		if (GameOverManager.checkButton1000 || GameOverManager.checkFreeVideo) 
		{
			if (checkList) 
			{
				// h0 is the anchor: the house whose name is the last listed name minus the list
				// length, e.g. a three-entry list ending in house 10 gives house 7.
				GameObject h0 = GameObject.Find ("" + (int.Parse (houseList [houseList.Count - 1].name) - houseList.Count));

				// Phases run one per frame over all listed houses: lift until doneUp, then slide
				// until doneHor, then DelayWings restores physics and ends the restack.
				if (!doneUp) 
				{
					for (int i = 0; i <= houseList.Count - 1; i++) 
					{
						DichuyenLen (h0, houseList [i], 1.25f);
					}
				} 
				else if (doneUp) 
				{
					for (int i = 0; i <= houseList.Count - 1; i++) 
					{
						DiChuyenSang (houseList [i], h0);
					}
				}
				if (doneHor) 
				{
					DelayWings ();
				}
			}

			// g is the top house by HouseFloor.maxIdHouse; its collider stays off while it is
			// carried and is switched back on at close.
			g = GameObject.Find ("" + HouseFloor.maxIdHouse);

			g.GetComponent<BoxCollider2D> ().enabled = false;

			gameOver.SetActive (false);
			// Frame-based countdown; the close check below needs both the countdown elapsed and
			// checkList false.
			waitTime -= Time.deltaTime;
			moveClip ();
			moveOK = true;

			if (waitTime <= 0 && checkList == false) 
			{
				// Heights are compared after rounding to three decimals, so 2.50004 and 2.49996
				// both count as 2.5 and small float drift still lets the panel close.
				if (Mathf.Round (g.transform.position.y*1000)/1000 == Mathf.Round (clipCheck.transform.position.y*1000)/1000) 
				{
					HouseFloor.OnGameOver=false;
					HouseCheckScript.housed = true;

					gameOver.SetActive (false);

					Clip.GetComponent<ClipController> ().enabled = true;
					g.GetComponent<BoxCollider2D> ().enabled = true;

					houseList.Clear ();
					playStop = true;
					moveOK = false;
					maxX = 0;
					maxDisX = 0;
					cameraShake.enabled = true;
					btn1000.transform.localScale = new Vector3 (1,1,1);
					btnfreevideo.transform.localScale = new Vector3 (1,1,1);
					btnskip.transform.localScale = new Vector3 (1,1,1);
					HouseFloor.zOK = true;
					// Statements after SetActive(false) still run in this call, so waitTime is
					// reset for the next game over.
					gameObject.SetActive (false);
					waitTime = waitTimeCur;
				}
			}
		}
	}

	/// <summary>
	/// Called every frame of the recovery. Steps are per frame, not per second: Clip moves up to
	/// 0.1 units times timeScale toward the saved oldPos, and the house only starts following once
	/// Clip is within 0.1 of it in x.
	/// </summary>
	void moveClip () 
	{
		//aclip from game over to position above first house
		x = PlayerPrefs.GetFloat ("oldPosX");
		y = PlayerPrefs.GetFloat ("oldPosY");
		z = PlayerPrefs.GetFloat ("oldPosZ");
		Vector3 startPos = Clip.transform.position;
		Vector3 endPos = new Vector3 (x, y, z);
		Clip.transform.position = Vector3.MoveTowards (startPos, endPos, 0.1f * Time.timeScale);

		//rotate house to rotation(0,0,0)
		g.transform.rotation = Quaternion.Slerp (g.transform.rotation, Quaternion.identity, Time.deltaTime * 2.0f);

		// aclip whit House follow Clip
		if (Mathf.Abs (Clip.transform.position.x - x) <= 0.1f) 
		{
			g.transform.rotation = Quaternion.identity;
			Vector3 startPos1 = g.transform.position;
			Vector3 endPos1 = clipCheck.transform.position;
			// The house snaps upright and steps up to 1 unit per frame toward clipCheck; the close
			// test in Update waits for it to arrive.
			g.transform.position = Vector3.MoveTowards (startPos1, endPos1, 1f * Time.timeScale);
			g.GetComponent<HouseFollowClip> ().enabled = true;
		}

	}

	/// <summary>
	/// Builds houseList from ScoreManager.listHouse; mh comes from the same name-minus-count rule
	/// as h0. A house is flagged when it is tilted or sits below (its name minus mh's name) times
	/// mh's collider height; e.g. house 9 over mh 7 with height 1.5 must be at y 3.0 or above.
	/// Flagged houses become triggers before they are moved.
	/// </summary>
	void CheckY()
	{
		if (scoreManager.listHouse.Count >= 1) 
		{
			GameObject mh = GameObject.Find (""+(int.Parse(scoreManager.listHouse [scoreManager.listHouse.Count - 1].name)-scoreManager.listHouse.Count));

			// When the newest listed house is the top house it is left out of the check; that
			// house is g, carried by moveClip.
			if (int.Parse (scoreManager.listHouse [scoreManager.listHouse.Count-1].name) == HouseFloor.maxIdHouse) 
			{
				for (int i = 0; i <= scoreManager.listHouse.Count - 2; i++) 
				{
					if (scoreManager.listHouse [i].transform.position.y < (int.Parse (scoreManager.listHouse [i].name) - int.Parse (mh.name)) * mh.GetComponent<BoxCollider2D> ().size.y || !housedTestRotationZ (scoreManager.listHouse [i])) 
					{
						scoreManager.listHouse [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						houseList.Add (scoreManager.listHouse [i]);
					}
					// checkList is raised on the last index only if something was flagged; with
					// nothing flagged it is not changed here.
					if (i == scoreManager.listHouse.Count - 2 && houseList.Count >= 1) 
					{
						checkList = true;
					}
				}
			}

			if (int.Parse (scoreManager.listHouse [scoreManager.listHouse.Count-1].name) < HouseFloor.maxIdHouse) 
			{
				for (int i = 0; i <= scoreManager.listHouse.Count - 1; i++) 
				{
					if (scoreManager.listHouse [i].transform.position.y < (int.Parse (scoreManager.listHouse [i].name) - int.Parse (mh.name)) * mh.GetComponent<BoxCollider2D> ().size.y || !housedTestRotationZ (scoreManager.listHouse [i])) 
					{
						scoreManager.listHouse [i].GetComponent<BoxCollider2D> ().isTrigger = true;
						houseList.Add (scoreManager.listHouse [i]);
					}
					if (i == scoreManager.listHouse.Count - 1 && houseList.Count >= 1) 
					{
						checkList = true;
					}
				}
			}
		}

		else 
		{
			// An empty listHouse leaves nothing to restack.
			checkList = false;
		}
	}

	/// <summary>
	/// eulerAngles.z lies in 0 to 360, so this accepts a tilt up to about 2.4 degrees one way or
	/// about 1.8 degrees the other (358.1554 and up).
	/// </summary>
	bool housedTestRotationZ(GameObject g)
	{
		float rotationZ = g.transform.eulerAngles.z;
		if ((rotationZ < 2.401763f && rotationZ > -1f) || (rotationZ >= 358.1554f && rotationZ < 360f)) 
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Lifts h relative to anchor g to g.y + distance × g's collider height × (h's name − g's
	/// name); e.g. g 7 at y 2, height 1, h 9, distance 1.25 gives 4.5. h is made kinematic and a
	/// trigger so physics doesn't push back. g's x is kept in xPos1 as the slide target.
	/// </summary>
	void DichuyenLen(GameObject g, GameObject h, float distance)
	{
		h.GetComponent<Rigidbody2D> ().isKinematic= true;
		h.GetComponent<BoxCollider2D> ().isTrigger = true;
		xPos0 = h.transform.position.x;
		xPos1 = g.transform.position.x;
		if (Mathf.Abs (maxDisX) < Mathf.Abs (xPos0 - xPos1)) 
		{
			maxX = int.Parse (h.name);
			maxDisX = Mathf.Abs (xPos0 - xPos1);
		}
		yPos1 = g.transform.position.y + distance * g.GetComponent<BoxCollider2D>().size.y * ((int.Parse(h.name) - int.Parse(g.name)));
		yPos0 = h.transform.position.y;
		h.transform.rotation = Quaternion.identity;
		Vector3 startPos = h.transform.position;
		Vector3 endPos1 = new Vector3 (h.transform.position.x, yPos1, h.transform.position.z);
		firtPosY = Vector3.Distance (endPos1, startPos);

		h.transform.position = Vector3.MoveTowards (startPos, endPos1, 20 * Time.deltaTime);

		if (h.name == houseList [houseList.Count - 1].name) 
		{
			// Exact equality holds because MoveTowards returns the target once it lies within the
			// step; doneUp waits on the last listed house.
			if (h.transform.position.y == yPos1) 
			{
				doneUp = true;
			}
		}
	}

	/// <summary>
	/// Slides g in x toward xPos1 by 0.05 per frame. The slide phase ends when house maxX, the
	/// farthest, has arrived (x compared at three decimals) and this call is for the last listed
	/// house.
	/// </summary>
	void DiChuyenSang(GameObject g, GameObject k)
	{
		float x1 = Mathf.Round(xPos1*1000)/1000;
		Vector3 startPos = g.transform.position;
		Vector3 endPos2 = new Vector3 (xPos1, g.transform.position.y, g.transform.position.z);
		firtPosX = Vector3.Distance (endPos2, startPos);

		g.transform.position = Vector3.MoveTowards (startPos, endPos2, 0.05f);

		float x2 = Mathf.Round (GameObject.Find (""+maxX).transform.position.x*1000)/1000;

		if (x2 == x1 && g.name == houseList [houseList.Count - 1].name) 
		{
			doneHor = true;
		} 
		else 
		{
			doneUp = true;
		}
	}

	/// <summary>
	/// Turns the listed houses back into solid physics bodies and, on the last index, clears
	/// checkList and both phase flags so the next collection starts fresh.
	/// </summary>
	void DelayWings()
	{
		for (int i = 0; i <= houseList.Count - 1; i++) 
		{
			houseList [i].GetComponent<BoxCollider2D> ().isTrigger = false;
			houseList [i].GetComponent<Rigidbody2D> ().isKinematic = false;

			if (i == houseList.Count - 1) 
			{
				checkList = false;
				doneHor = false;
				doneUp = false;
			}
		}
	}
}
