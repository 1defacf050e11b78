/*
 * Runs a pick-a-number gauge: while Pn_LoadItem.soonOK is set, Update swings the slider and shows
 * its rounded value. HideSoon parses that number and spawns that many winged houses above the
 * object named 0, and Update then slides them to x = 0. DelayHouseCo releases them after two
 * seconds, widens the camera and sets SoonDone. Update then switches to the next panel and
 * deactivates this object.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class SoonItem : MonoBehaviour {
	public Slider soonItem;
	public Text numIndi;
	bool check;
	/// <summary>
	/// SoonDone is false from HideSoon until DelayHouseCo ends, which blocks the panel switch in
	/// Update.
	/// </summary>
	public static bool closeAnim,openAnim, SoonDone=true;
	public Animator animSoon;
	public GameObject pnLevelSelect,pnLoadItem;
	public Animator animPnLoadItem;
	public GameObject Scene1;
	public GameObject bigHouse, smallHouse,topHouse,wingLeft,wingRight;
	public GameObject imgButton;
	ScoreManager scoreManager;
	CameraExtend cameraExtend;
	public static int numHouse;
	public GameObject HiddenScore;
	public Image img_tap;
	public List<GameObject> listSoon=new List<GameObject>();
	GameObject wl, wr;
	float xPos0,xPos1;

	void Start () {
		img_tap.enabled = true;
		imgButton.SetActive (true);
		// Starts inactive, so Update does nothing until other code activates this object.
		gameObject.SetActive (false);
		scoreManager = FindObjectOfType<ScoreManager> ();
		cameraExtend = FindObjectOfType<CameraExtend> ();
	}

	void Update () {
		if (Pn_LoadItem.soonOK == true) {
			animSoon.SetBool ("isHidden", false);
			pnLevelSelect.SetActive (false);
			// Rises 30 per second up to maxValue, then falls 12 per second down to minValue; exact
			// equality works because the Slider clamps its value.
			if (check == false)
				soonItem.value = soonItem.value + 30 * Time.deltaTime;
			if (check == true)
				soonItem.value = soonItem.value - 12 * Time.deltaTime;
			if (soonItem.value == soonItem.maxValue) {
				check = true;
			}
			if (soonItem.value == soonItem.minValue) {
				check = false;
			}
			numIndi.text = "" + Mathf.Round (soonItem.value);
		} else {
			animSoon.SetBool ("isHidden", true);
			GameObject k = GameObject.Find (""+0);
			for(int j=0;j<=listSoon.Count-1;j++){
				MoveHor (listSoon [j], k);
			}
			// Once houses are released and closeAnim is set, it shows the load-item panel if
			// NullOK is set, otherwise Scene1, and then deactivates this object.
			if(closeAnim && HouseFloor.sceneOK==false && SoonDone==true){
				if (Pn_LoadItem.NullOK == true && HouseFloor.sceneOK==false) {
					pnLoadItem.SetActive (true);
					animPnLoadItem.SetBool ("isHidden", false);
				}
				if (Pn_LoadItem.NullOK == false) {
					pnLoadItem.SetActive (false);
					if (HouseFloor.sceneOK==false) {
						Scene1.SetActive (true);
					}
				}
				gameObject.SetActive (false);
			}
			
		}
	}

	public void HideSoon(){
		SoonDone = false;
		Pn_LoadItem.soonOK = false;
		// The indicator holds a rounded whole number such as "37"; numHouse is kept for the camera
		// step in DelayHouseCo.
		numHouse=int.Parse(numIndi.text);
		GetHouse (numHouse);
		HouseFloor.sceneOK = true;
		HiddenScore.GetComponent<Text> ().enabled = true;
		imgButton.SetActive (false);
		img_tap.enabled = false;


	}

	/// <summary>
	/// Starting DelayHouse first leaves the prefabs kinematic when they are copied; a count of zero
	/// spawns nothing, but the coroutine still runs.
	/// </summary>
	public void GetHouse(int numToAdd){
		HouseCheckScript.housed = false;
		DelayHouse ();
		for(int i=0;i<numToAdd;i++){
			if(ScoreManager.floorNum<9){
				GetHouseFly (1.2f, HouseFloor.offsetY+1, bigHouse);
				scoreManager.addFloor (1);
			}else if(ScoreManager.floorNum==9){
				GetHouseFly (1.2f, HouseFloor.offsetY+1, topHouse);
				scoreManager.addFloor (1);
			}else if(ScoreManager.floorNum>=10){
				GetHouseFly (0.8f, HouseFloor.offsetY+1.2f, smallHouse);
				scoreManager.addFloor (1);
			}
			HouseFloor.offsetY += 1.5f;
		}
	}

	public void GetHouseFly(float offsetX, float offsetY, GameObject housePrefab){
		GameObject f = GameObject.Find (""+0);
		Vector3 posFirm = f.transform.position;
		ClipController.idName+=1;

		// Even ids go 2 left and odd ids 2 right, all offsetY + 1 above the anchor. Wings sit 1.1
		// * offsetX either side, e.g. offsetX 1.2, even id: house at -2, wings at -3.32 and -0.68.
		if(ClipController.idName%2==0){

			Instantiate (housePrefab, new Vector3 (posFirm.x - 2, posFirm.y + offsetY + 1, posFirm.z), Quaternion.identity).name=""+ClipController.idName;
			GameObject.Find (""+ClipController.idName).GetComponent<HouseFollowClip> ().enabled = false;

			listSoon.Add (GameObject.Find (""+ClipController.idName));

			wl = Instantiate(wingLeft, new Vector3 (posFirm.x - 1.1f * offsetX - 2, posFirm.y + offsetY + 1, posFirm.z), Quaternion.identity);
			wl.transform.parent = GameObject.Find (""+ClipController.idName).transform;
			wr = Instantiate(wingRight, new Vector3 (posFirm.x + 1.1f * offsetX - 2, posFirm.y + offsetY + 1, posFirm.z), Quaternion.identity);
			wr.transform.parent = GameObject.Find (""+ClipController.idName).transform;
		}else{
			Instantiate (housePrefab, new Vector3 (posFirm.x + 2, posFirm.y + offsetY + 1, posFirm.z), Quaternion.identity).name=""+ClipController.idName;
			GameObject.Find (""+ClipController.idName).GetComponent<HouseFollowClip> ().enabled = false;

			listSoon.Add (GameObject.Find (""+ClipController.idName));

			wl = Instantiate(wingLeft, new Vector3 (posFirm.x - 1.1f * offsetX + 2, posFirm.y + offsetY + 1, posFirm.z), Quaternion.identity);
			wl.transform.parent = GameObject.Find (""+ClipController.idName).transform;
			wr = Instantiate(wingRight, new Vector3 (posFirm.x + 1.1f * offsetX + 2, posFirm.y + offsetY + 1, posFirm.z), Quaternion.identity);
			wr.transform.parent = GameObject.Find (""+ClipController.idName).transform;
		}
	}

	/// <summary>
	/// Slides g toward x = 0 by at most 0.09 per frame, keeping y and z.
	/// </summary>
	void MoveHor(GameObject g, GameObject k){
		xPos0 = g.transform.position.x;
		xPos1 = k.transform.position.x;
		Vector3 transPos0 = g.transform.position;
		Vector3 transPos1 = new Vector3 (0, g.transform.position.y, g.transform.position.z);
		g.transform.position = Vector3.MoveTowards (transPos0, transPos1, 0.09f);
	}

	public void DelayHouse(){
		StartCoroutine ("DelayHouseCo");

	}

	/// <summary>
	/// After two seconds, frees every tagged house to physics with following off, restores the
	/// prefabs, widens the camera and re-enables the panel switch.
	/// </summary>
	public IEnumerator DelayHouseCo(){

		bigHouse.GetComponent<Rigidbody2D>().isKinematic = true;
		smallHouse.GetComponent<Rigidbody2D>().isKinematic = true;
		topHouse.GetComponent<Rigidbody2D>().isKinematic = true;

		yield return new WaitForSeconds (2);
		GameObject[] bigHouses = GameObject.FindGameObjectsWithTag ("bigHouse");
		foreach(GameObject g in bigHouses){
			g.GetComponent<Rigidbody2D> ().isKinematic = false;
			g.GetComponent<HouseFollowClip> ().enabled = false;
		}
		GameObject[] smallHouses = GameObject.FindGameObjectsWithTag ("smallHouse");
		foreach(GameObject g in smallHouses){
			g.GetComponent<Rigidbody2D> ().isKinematic = false;
			g.GetComponent<HouseFollowClip> ().enabled = false;
		}
		GameObject[] topHouses = GameObject.FindGameObjectsWithTag ("topHouse");
		foreach(GameObject g in topHouses){
			g.GetComponent<Rigidbody2D> ().isKinematic = false;
			g.GetComponent<HouseFollowClip> ().enabled = false;
		}

		bigHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		smallHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		topHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		bigHouse.GetComponent<HouseFollowClip>().enabled = true;
		smallHouse.GetComponent<HouseFollowClip>().enabled = true;
		topHouse.GetComponent<HouseFollowClip>().enabled = true;

		// Above 12 floors the camera grows by 1.17 * (numHouse - 9) + 9, e.g. numHouse 20 gives
		// 21.87; otherwise it grows by numHouse.
		if(ScoreManager.floorNum>12){
			cameraExtend.Increase (1.17f*(numHouse-9)+9);
		}else if(ScoreManager.floorNum<=12){
			cameraExtend.Increase (numHouse);
		}

		HouseFloor.OnGameOver = false;
		SoonDone = true;
		listSoon.Clear ();


	}
}
