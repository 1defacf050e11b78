/*
 * Runs a mana bar and the house reward it pays out. When mana reaches 100 it resets the bar, plays
 * the full-mana effect and sets Done. While Done is set, Update uses a timer to spawn five winged
 * houses above the anchor house named by nameFirm and slides them toward that anchor's x.
 * DelayHouseCo releases them to physics one second later. State is shared through static fields
 * here and in HouseFloor, ClipController, ScoreManager and ItemSkillManager. Houses are found with
 * GameObject.Find by integer name, so a missing name makes the following access throw.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;



public class SliderMana : MonoBehaviour {

	Slider manaSlider;
	/// <summary>
	/// Shared mana total; IncreaseMana adds to it without a cap, and Update treats 100 or more as
	/// full.
	/// </summary>
	public static float playerMana=0;
	public static bool isFull;
	/// <summary>
	/// In this class, Done is set when mana fills and cleared only by the game-over branch of
	/// Update. While it is set, Update slides houses and runs the spawn timer.
	/// </summary>
	public static bool Done,DoneSlider;
	public ScoreManager scoreManager;

	public GameObject firmLeft, firmRight, bigHouse, smallHouse,topHouse, wingLeft, wingRight, smokeLeft, smokeRight, fullMana;
	public Transform manaPos;
	public static int i;
	public Animator animFullMana;
	public GameObject particleFullMana;


	private CameraExtend cameraExtend;
	private ClipController clipController;
	public static float yFull;
	/// <summary>
	/// Integer name of the anchor house that new houses are placed above and slide toward.
	/// </summary>
	public static int nameFirm;
	public static bool runOK;
	/// <summary>
	/// Seconds left before the next spawn; it starts at 2, is set to 4 after a spawn, and goes back
	/// to 2 when DelayHouseCo finishes.
	/// </summary>
	private float waitTime;
	private AudioSource ASource;
	public AudioClip AuClip;
	private GameObject wl, wr;
	private float xPos0, xPos1;
	/// <summary>
	/// Houses from GetHouseFly that Update slides sideways; DelayHouseCo or game over clears the
	/// list.
	/// </summary>
	public List<GameObject> listSlider=new List<GameObject>();
	public GameObject pnButton1000;
	private Camera cam;
	public Animator slidermanaAnim;


	// Use this for initialization
	void Start () {
		if (cam == null)
		{
			cam = Camera.main;
		}
		manaSlider = GetComponent<Slider> ();
		playerMana = 10;
		scoreManager = FindObjectOfType<ScoreManager> ();

		cameraExtend = FindObjectOfType<CameraExtend> ();
		clipController = FindObjectOfType<ClipController> ();
        waitTime = 2;
		ASource = gameObject.AddComponent<AudioSource> ();
		ASource.clip = AuClip;
		ASource.maxDistance = 7500;
		ASource.loop = false;
		ASource.volume = 1;

	}

	// Update is called once per frame
	void Update () {
		// Fires once per fill, because ResetMana drops playerMana to 0 and the check stays false
		// until mana climbs back to 100.
		if (playerMana >= 100 && HouseFloor.zOK && HouseFloor.OnGameOver==false && pnButton1000.activeInHierarchy==false) {
			Done = true;
			// Effect 0 plays the sound and 1 pauses it; any other value leaves the source as it
			// is.
			if (PlayerPrefs.GetFloat ("Effect") == 0) {
				ASource.Play ();
			} else if (PlayerPrefs.GetFloat ("Effect") == 1) {
				ASource.Pause ();
			}
			ResetMana ();
			DoneSlider = true;
		}
		// On game over during a reward, pending houses are dropped and the bar is reset so nothing
		// spawns afterward.
		if (HouseFloor.OnGameOver == true && Done == true) {
			Done = false;
			listSlider.Clear ();
			DoneSlider = false;
			ResetMana ();
		}
		if(Done){
			GameObject k = GameObject.Find (""+nameFirm);
			HouseFloor.collisionOK = false;
            waitTime-=Time.deltaTime;
			for(int j=0;j<=listSlider.Count-1;j++){
				MoveHor (listSlider [j], k);
			}
            // The first batch comes about 2 seconds after the fill. After that, waitTime is 4, but
            // DelayHouseCo sets it back to 2 one second later, so further batches follow about 3
            // seconds apart while the guards hold.
            if (waitTime<0 && HouseFloor.OnGameOver==false && HouseFloor.zOK && pnButton1000.activeInHierarchy==false && ItemSkillManager.doneList==false){
				// TransformFirm writes the same value to oldnamePos and nameFirm, so this check
				// stays false until oldnamePos is raised elsewhere.
				if(PlayerPrefs.GetInt("oldnamePos")>nameFirm){
					TransformFirm (HouseFloor.offsetX);
				}

				GetHouse ();waitTime = 4;
			}
		}
        
	}

	void LateUpdate(){
		// Runs after every Update, so mana changed this frame shows at once; the Slider clamps the
		// shown value to its range.
		manaSlider.value = playerMana;

	}

	public void IncreaseMana(float pointToAdd){
		playerMana += pointToAdd;
		slidermanaAnim.SetBool ("isRun", true);
	}

	public void ResetMana(){
		playerMana = 0;

		// Also starts the full-mana flash, so the game-over reset shows it too.
		DelayFullMana ();

	}




	/// <summary>
	/// Re-picks the anchor: the house named maxIdHouse, or maxIdHouse-1 when housed is set. Its
	/// name goes into oldnamePos and nameFirm, and its y into ItemSkillManager. firmLeft and
	/// firmRight are placed 6 + offsetX to either side, e.g. x 0 with offsetX 1.2 gives -7.2 and
	/// 7.2.
	/// </summary>
	public void TransformFirm(float offsetX){
		if(HouseCheckScript.housed==false){
			GameObject firmHouse = GameObject.Find (""+HouseFloor.maxIdHouse);
			Vector3 firmHousePos = firmHouse.transform.position;
			// int.Parse needs the found house's name to be numeric, or it throws FormatException.
			PlayerPrefs.SetInt ("oldnamePos", int.Parse (firmHouse.name));
			nameFirm = PlayerPrefs.GetInt ("oldnamePos");
			ItemSkillManager.yNew = firmHousePos.y;
			ItemSkillManager.yOld = ItemSkillManager.yNew;
			Instantiate (firmLeft, new Vector3 (firmHousePos.x - 6 - offsetX, firmHousePos.y, firmHousePos.z), Quaternion.identity).name="fl"+ScoreManager.floorNum;
			Instantiate (firmRight, new Vector3 (firmHousePos.x + 6 + offsetX, firmHousePos.y, firmHousePos.z), Quaternion.identity).name="fr"+ScoreManager.floorNum;

			ItemSkillManager.countFirm++;
		}

		if(HouseCheckScript.housed==true){
			GameObject firmHouse = GameObject.Find (""+(HouseFloor.maxIdHouse-1));
			Vector3 firmHousePos = firmHouse.transform.position;
			PlayerPrefs.SetInt ("oldnamePos", int.Parse (firmHouse.name));
			nameFirm = PlayerPrefs.GetInt ("oldnamePos");
			ItemSkillManager.yNew = firmHousePos.y;
			ItemSkillManager.yOld = ItemSkillManager.yNew;
			Instantiate (firmLeft, new Vector3 (firmHousePos.x - 6 - offsetX, firmHousePos.y, firmHousePos.z), Quaternion.identity).name="fl"+ScoreManager.floorNum;
			Instantiate (firmRight, new Vector3 (firmHousePos.x + 6 + offsetX, firmHousePos.y, firmHousePos.z), Quaternion.identity).name="fr"+ScoreManager.floorNum;

			ItemSkillManager.countFirm++;
		}

	}

	/// <summary>
	/// Increments ClipController.idName and uses it as the new house's name. Even ids go 2 units
	/// left and odd ids 2 right, so houses alternate sides. Wings sit 1.2 * offsetX either side,
	/// e.g. anchor x 0, offsetX 1.2, even id: house at -2, wings at -3.44 and -0.56. Both housed
	/// branches compute the same placement.
	/// </summary>
	public void GetHouseFly(float offsetX, float offsetY, GameObject housePrefab){
		
		if(HouseCheckScript.housed==false){
			GameObject f = GameObject.Find (""+nameFirm);
			Vector3 posFirm = f.transform.position;
			ClipController.idName+=1;

			if(ClipController.idName%2==0){

				Instantiate (housePrefab, new Vector3 (posFirm.x - 2, posFirm.y + offsetY, posFirm.z), Quaternion.identity).name=""+ClipController.idName;
				housePrefab.GetComponent<HouseFollowClip> ().enabled = false;

				// Listed so Update slides it toward the anchor's x.
				listSlider.Add (GameObject.Find (""+ClipController.idName));

				wl = Instantiate(wingLeft, new Vector3 (posFirm.x - 1.2f * offsetX-2, posFirm.y + offsetY, posFirm.z), Quaternion.identity);
				// Parenting lets the wings move with the house as it slides and falls.
				wl.transform.parent = GameObject.Find (""+ClipController.idName).transform;
				wr = Instantiate(wingRight, new Vector3 (posFirm.x + 1.2f * offsetX-2, posFirm.y + offsetY, posFirm.z), Quaternion.identity);
				wr.transform.parent = GameObject.Find (""+ClipController.idName).transform;
			}else{
				Instantiate (housePrefab, new Vector3 (posFirm.x + 2, posFirm.y + offsetY, posFirm.z), Quaternion.identity).name=""+ClipController.idName;
				housePrefab.GetComponent<HouseFollowClip> ().enabled = false;

				listSlider.Add (GameObject.Find (""+ClipController.idName));

				wl = Instantiate(wingLeft, new Vector3 (posFirm.x - 1.2f * offsetX+2, posFirm.y + offsetY, posFirm.z), Quaternion.identity);
				wl.transform.parent = GameObject.Find (""+ClipController.idName).transform;
				wr = Instantiate(wingRight, new Vector3 (posFirm.x + 1.2f * offsetX+2, posFirm.y + offsetY, posFirm.z), Quaternion.identity);
				wr.transform.parent = GameObject.Find (""+ClipController.idName).transform;
			}
		}

		if(HouseCheckScript.housed==true){
			GameObject first = GameObject.Find (""+nameFirm);
			Vector3 posFirmFirst = first.transform.position;
			ClipController.idName+=1;

			if(ClipController.idName%2==0){

				Instantiate (housePrefab, new Vector3 (posFirmFirst.x - 2, posFirmFirst.y + offsetY, posFirmFirst.z), Quaternion.identity).name=""+ClipController.idName;
				housePrefab.GetComponent<HouseFollowClip> ().enabled = false;

				listSlider.Add (GameObject.Find (""+ClipController.idName));

				wl = Instantiate(wingLeft, new Vector3 (posFirmFirst.x - 1.2f * offsetX-2, posFirmFirst.y + offsetY, posFirmFirst.z), Quaternion.identity);
				wl.transform.parent = GameObject.Find (""+ClipController.idName).transform;
				wr = Instantiate(wingRight, new Vector3 (posFirmFirst.x + 1.2f * offsetX-2, posFirmFirst.y + offsetY, posFirmFirst.z), Quaternion.identity);
				wr.transform.parent = GameObject.Find (""+ClipController.idName).transform;

			}else{
				Instantiate (housePrefab, new Vector3 (posFirmFirst.x + 2, posFirmFirst.y + offsetY, posFirmFirst.z), Quaternion.identity).name=""+ClipController.idName;
				housePrefab.GetComponent<HouseFollowClip> ().enabled = false;

				listSlider.Add (GameObject.Find (""+ClipController.idName));

				wl = Instantiate(wingLeft, new Vector3 (posFirmFirst.x - 1.2f * offsetX+2, posFirmFirst.y + offsetY, posFirmFirst.z), Quaternion.identity);
				wl.transform.parent = GameObject.Find (""+ClipController.idName).transform;
				wr = Instantiate(wingRight, new Vector3 (posFirmFirst.x + 1.2f * offsetX+2, posFirmFirst.y + offsetY, posFirmFirst.z), Quaternion.identity);
				wr.transform.parent = GameObject.Find (""+ClipController.idName).transform;
			}
		}

	}


	/// <summary>
	/// DelayHouse is started first because a coroutine runs up to its first yield at once. That
	/// makes the prefabs kinematic, so the copies made below hang in place until they are released.
	/// </summary>
	public void GetHouse(){

		DelayHouse ();
		// Uses the static i, so each call adds five houses. Below 9 floors a big house is used, at
		// exactly 9 the top piece, and from 10 up a small house with narrower wings and more
		// height.
		for(i=0;i<=4;i++){

			if(ScoreManager.floorNum<9){
				GetHouseFly (HouseFloor.offsetX, HouseFloor.offsetY+1, bigHouse);
				scoreManager.addFloor (1);
			}else if(ScoreManager.floorNum==9){
				GetHouseFly (HouseFloor.offsetX, HouseFloor.offsetY+1, topHouse);
				scoreManager.addFloor (1);
			}else if(ScoreManager.floorNum>=10){
				GetHouseFly (0.8f, HouseFloor.offsetY+1.2f, smallHouse);
				scoreManager.addFloor (1);
			}
			// Each house sits 1.5 higher, e.g. offsetY 3 gives 4, 5.5, 7, 8.5 and 10 for big
			// houses; the raise stays in HouseFloor.offsetY.
			HouseFloor.offsetY += 1.5f;

		}
		ItemSkillManager.yArr = nameFirm+5;


	}

	/// <summary>
	/// Moves g's x toward k's x by at most 0.2 per call, keeping y and z; the step is per frame,
	/// not scaled by deltaTime.
	/// </summary>
	void MoveHor(GameObject g, GameObject k){
		xPos0 = g.transform.position.x;
		xPos1 = k.transform.position.x;
		Vector3 transPos0 = g.transform.position;
		Vector3 transPos1 = new Vector3 (xPos1, g.transform.position.y, g.transform.position.z);
		g.transform.position = Vector3.MoveTowards (transPos0, transPos1, 0.2f);
	}



	public void DelayHouse(){
		StartCoroutine ("DelayHouseCo");

	}
	/// <summary>
	/// After one second, releases the houses named nameFirm to nameFirm+5 (six names) to physics
	/// and stops them following; a missing name throws. It then restores the prefabs, records yFull
	/// from the top house and ends the slide.
	/// </summary>
	public IEnumerator DelayHouseCo(){

		bigHouse.GetComponent<Rigidbody2D>().isKinematic = true;
		smallHouse.GetComponent<Rigidbody2D>().isKinematic = true;
		topHouse.GetComponent<Rigidbody2D>().isKinematic = true;

		yield return new WaitForSeconds (1);
		cameraExtend.IncreaseNor ();
		for(int num=nameFirm;num<=nameFirm+5;num++){
			GameObject clones = GameObject.Find (""+num);
			clones.GetComponent<Rigidbody2D> ().isKinematic = false;
			clones.GetComponent<HouseFollowClip> ().enabled = false;	    
		}


		bigHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		smallHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		topHouse.GetComponent<Rigidbody2D> ().isKinematic = false;
		bigHouse.GetComponent<HouseFollowClip>().enabled = true;
		smallHouse.GetComponent<HouseFollowClip>().enabled = true;
		topHouse.GetComponent<HouseFollowClip>().enabled = true;

		if(HouseCheckScript.housed){
			GameObject g = GameObject.Find (""+(HouseFloor.maxIdHouse-1));
			yFull=g.transform.position.y;
		}
		if(HouseCheckScript.housed==false){
			GameObject k = GameObject.Find (""+HouseFloor.maxIdHouse);
			yFull=k.transform.position.y;
		}

		listSlider.Clear ();
		DoneSlider = false;
        waitTime = 2;


	}


	public void DelayFullMana(){
		StartCoroutine ("DelayFullManaCo");
	}
	/// <summary>
	/// Shows the full-mana overlay for one second, then spawns the particles at manaPos and hides
	/// the overlay.
	/// </summary>
	public IEnumerator DelayFullManaCo(){
		fullMana.SetActive (true);
		animFullMana.SetBool ("isFull", true);
		yield return new WaitForSeconds (1);
		Instantiate (particleFullMana, manaPos.position, transform.rotation);
		animFullMana.SetBool ("isFull", false);
		fullMana.SetActive (false);

	}



}
