/*
 * Drives one stacked house block, identified by the integer parsed from its object name, from the
 * moment it is released until the stack settles or the game ends. OnCollisionEnter2D reacts to
 * landings with sound, smoke, camera shake and precision rewards. FixedUpdate polls the tilt of
 * the top two houses and calls IncreasePoint once they stay upright; that grants mana and a coin,
 * counts the floor and speeds up the clip. Update and Find compare the top house's height with the
 * camera to raise OnGameOver. Most coordination runs through static flags shared by every house
 * instance and by other managers, so maxIdHouse must name the newest house for the checks to
 * target the right objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HouseFloor : MonoBehaviour {

    private CameraShake cameraShake;
    private ScoreManager scoreManager;

	List<Vector3> house = new List<Vector3>();

    public GameObject coin6;
    public GameObject coinCombo;
    public GameObject coin12;

    /// <summary>
    /// Base delay in seconds for the two settle timers; waitTime and waitTime2 restart from this
    /// value, and waitTime2 restarts from twice it after a tilted lower house in the free case.
    /// </summary>
    private float currentTime = 1f;

    /// <summary>
    /// Set once the first precision label has been shown, so later labels spawn at camera y + 1.5
    /// instead of + 3.5.
    /// </summary>
    public static bool checkPos1;
    public static bool checkPos2;
    public static bool checkPP;
    public static bool checkBS;
    public static bool nextHouse;

    public GameObject smokeLeft;
    public GameObject smokeRight;

    public static GameObject houseArrange;

    public static bool OnGameOver;

    public ItemSkillManager itemSkill;
    public SliderMana sliderMana;
    public static bool collisionOK = true;

    /// <summary>
    /// Gates both the free tilt check and the landing record. IncreasePoint clears it, and the next
    /// qualifying collision sets it back to true, so each scored floor records one landing
    /// position.
    /// </summary>
    public static bool checkCol = true;

    public static float offsetX;
    public static float offsetY;
    public static float offsetYY;
    public static float centralX;
    public static float roundX;
    public float yMaxPos;
    public float yPosColl;

    public float xPos;
    public float yPos;
    public float zPos;
    public static bool collOK;


    /// <summary>
    /// Static, so every house's Start overwrites it, and maxIdHouse takes the same value; the most
    /// recently started house becomes the top of the stack.
    /// </summary>
    public static int idHouse;
    public static int maxIdHouse;

    private GameObject theClipCheck;

    public GameObject BreakneckSpeed;
    public GameObject Pinpoint;
    public GameObject slow1;
    public GameObject slow2;
    public GameObject slow3;
    
    private bool contactOK;
    float xContact;

    private ClipController clipController;

    public Sprite sprite0;
    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;
    public Sprite sprite4;
    private SpriteRenderer spriteRender;

    public static bool sceneOK;
    private AudioSource ASource;
    public AudioClip AuClip;

    private AudioSource AS;
    public AudioClip AuClip2;

    public static bool checkZ;
    public static bool checkRo;

    private Rigidbody2D rgd;
    private Vector3[] houseObj;

    public float zRo;
    public float zRoo;
    public static bool zOK;
    /// <summary>
    /// True when the tracked house's rotation changed since the last stored sample; IncreasePoint
    /// is withheld while it is true.
    /// </summary>
    public static bool testZ;
    private float waitTime;
    private float waitTime2;
    private float roundXX;

    /// <summary>
    /// Holds the quaternion z component, not an angle in degrees; oldRoZ keeps the last value that
    /// differed from it by at least 0.001.
    /// </summary>
    private float roZ;
    private float oldRoZ;

    public GameObject pnButton1000;

    private Camera cam;

    void Start(){

        oldRoZ = roZ;

        if (cam == null) {
            cam = Camera.main;
        }

        rgd = GetComponent<Rigidbody2D>();
        spriteRender = GetComponent<SpriteRenderer>();
        scoreManager = FindObjectOfType<ScoreManager>(); 
        cameraShake = FindObjectOfType<CameraShake>();
        itemSkill = FindObjectOfType<ItemSkillManager>();
        sliderMana = FindObjectOfType<SliderMana>();
        clipController = FindObjectOfType<ClipController>();
        theClipCheck = GameObject.Find("clipCheck");

        // The object name must be a plain integer, or int.Parse throws; GameObject.Find lookups
        // elsewhere rely on the same naming.
        idHouse = int.Parse(gameObject.name);
        maxIdHouse = idHouse;

        // The page selected in ScrollSnapRect picks the skin, and each skin has its own collider
        // width for small and big houses while the height stays at 1.17 or 1. Pages outside 0–4
        // keep the prefab's sprite and collider.
        if(ScrollSnapRect._currentPage == 0){
            spriteRender.sprite = sprite0;
            if(gameObject.tag == "smallHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.25f,1.17f);
            }
            if(gameObject.tag == "bigHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.9f,1f);
            }
        }else if(ScrollSnapRect._currentPage == 1){
            spriteRender.sprite = sprite1;
            if(gameObject.tag == "smallHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.18f,1.17f);
            }
            if(gameObject.tag == "bigHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.8f,1f);
            }
        }else if(ScrollSnapRect._currentPage == 2){
            spriteRender.sprite = sprite2;
            if(gameObject.tag == "smallHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.25f,1.17f);
            }
            if(gameObject.tag == "bigHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.8f,1f);
            }
        }else if(ScrollSnapRect._currentPage == 3){
            spriteRender.sprite = sprite3;
            if(gameObject.tag == "smallHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.28f,1.17f);
            }
            if(gameObject.tag == "bigHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.9f,1f);
            }
        }else if(ScrollSnapRect._currentPage == 4){
            spriteRender.sprite = sprite4;
            if(gameObject.tag == "smallHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.13f,1.17f);
            }
            if(gameObject.tag == "bigHouse"){
                gameObject.GetComponent<BoxCollider2D>().size = new Vector2(1.8f,1f);
            }
        }

        // Two sources are added so the landing sound (AuClip) and the yard-hit sound (AuClip2) can
        // play independently.
        ASource = gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500;
        ASource.loop = false;
        ASource.volume = 1;

        AS = gameObject.AddComponent<AudioSource>();
        AS.clip = AuClip2;
        AS.maxDistance = 7500;
        AS.loop = false;
        AS.volume = 1;
        waitTime = currentTime;
        waitTime2 = currentTime;

    }
    
    void Update () {

        // A house carried by the clip has its collider switched off, so it cannot touch the stack
        // before release.
        if(gameObject.GetComponent<HouseFollowClip>().enabled == true){
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }else{
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }

        // When housed, maxIdHouse is still being carried, so the house to watch is maxIdHouse - 1;
        // otherwise it is maxIdHouse itself. Only the instance with that name samples the
        // rotation, and testZ is left unchanged on frames where no instance matches.
        if(HouseCheckScript.housed && int.Parse(this.gameObject.name) == maxIdHouse -1){
            roZ = GameObject.Find("" + (maxIdHouse-1)).transform.rotation.z;
            if(Mathf.Abs(roZ - oldRoZ) >= 0.001){
                testZ = true;
                oldRoZ = roZ;
            }else{
                testZ = false;
            }
        }else if(!HouseCheckScript.housed && int.Parse(this.gameObject.name) == maxIdHouse ){
            roZ = GameObject.Find("" + (maxIdHouse)).transform.rotation.z;
            if(Mathf.Abs(roZ - oldRoZ) >= 0.001){
                testZ = true;
                oldRoZ = roZ;
            }else{
                testZ = false;
            }
        }

        // Find runs every frame unless GameOverManager.skipOK is set, whether or not a new top
        // house appeared.
        if(idHouse > maxIdHouse){
            maxIdHouse = idHouse;
            if(GameOverManager.skipOK == false){
                Find();
            }
        }else if(GameOverManager.skipOK == false){
            Find();
        }

        // Only the released top house can end the game, by falling below the camera line or below
        // y = -3.44, and not while pnButton1000 is showing.
        if(this.gameObject.name == ("" + maxIdHouse) && gameObject.GetComponent<HouseFollowClip>().enabled == false){
            if (this.gameObject.transform.position.y < CameraExtend.cameraPosition){
                if(!pnButton1000.activeInHierarchy){
                    OnGameOver = true;
                }
            }
            if (this.gameObject.transform.position.y <= -3.44f){
                if(!pnButton1000.activeInHierarchy){
                    OnGameOver = true;
                }
            }
        }
    }

    void FixedUpdate(){
        if(ItemSkillManager.doneList == false && gameObject.GetComponent<HouseFollowClip>().enabled == false ){
            if(HouseCheckScript.housed == false && checkCol == true){
                // Because && binds before ||, this reads as: this is the top or second-top house,
                // the game is on, and more houses exist than SoonItem.numHouse. Both instances may
                // run the check, each with its own timers.
                if(int.Parse(this.gameObject.name) == maxIdHouse && OnGameOver == false && maxIdHouse > SoonItem.numHouse || int.Parse(this.gameObject.name) == maxIdHouse -1 && OnGameOver == false && maxIdHouse > SoonItem.numHouse){
                    TestRotationZ();
                }
            }
            if(HouseCheckScript.housed == true){
                if (int.Parse(this.gameObject.name) == maxIdHouse && OnGameOver == false && maxIdHouse > SoonItem.numHouse || int.Parse(this.gameObject.name) == maxIdHouse -1 && OnGameOver == false && maxIdHouse > SoonItem.numHouse){
                    housedTestRotationZ();
                }
            }           
        }
    } 

    void OnCollisionEnter2D(Collision2D col1){

        // Only contacts between houses enter this block; a yardHouse contact is handled at the
        // end.
        if(col1.gameObject.tag == "bigHouse" || col1.gameObject.tag == "topHouse" || col1.gameObject.tag == "smallHouse" || col1.gameObject.tag == "MainHouse"){
        
            // An Effect preference of 0 plays the landing sound and 1 pauses it; houses at or
            // below SliderMana.nameFirm stay silent.
            if(PlayerPrefs.GetFloat("Effect") == 0 && OnGameOver == false && int.Parse(this.gameObject.name) > SliderMana.nameFirm){
                ASource.Play();
            }else if(PlayerPrefs.GetFloat("Effect") == 1){
                ASource.Pause();
            }

            if(col1.gameObject.name == ("" + maxIdHouse) && SliderMana.Done == true && SliderMana.DoneSlider == false){
                SliderMana.Done = false;
                zOK = true;
            }

            if(col1.gameObject.name == ("" + maxIdHouse) && SoonItem.numHouse > 0 || col1.gameObject.name == ("" + (maxIdHouse-1)) && this.gameObject.name == ("" + maxIdHouse) && SoonItem.numHouse >0){
                sceneOK = false;
            }
            if(col1.gameObject.name == ("" + maxIdHouse) && this.gameObject.name == ("" + (maxIdHouse-1))){
                nextHouse = true;
            }
            if(col1.gameObject.name == ("" + maxIdHouse) && ScoreManager.floorNum >= 1 && HouseCheckScript.housed == false || HouseCheckScript.housed == true && ScoreManager.floorNum >= 1 && col1.gameObject.name == ("" + (maxIdHouse-1)) && this.gameObject.name == ("" + (maxIdHouse-2))){
                collisionOK = true;
            }
        
            // xContact is the horizontal distance between the two centres. The offsets come from
            // the other body's collider, which must be a BoxCollider2D or the cast throws.
            xContact = Mathf.Abs(this.transform.position.x - col1.transform.position.x);
            offsetX = ((BoxCollider2D)col1.collider).size.x /2f;
            offsetY = ((BoxCollider2D)col1.collider).size.y /2f;
            offsetYY = ((BoxCollider2D)col1.collider).size.y;

            // Smoke spawns 1.2 half-widths left and right of the larger x, at the larger y minus
            // half the other box's height. Example: a box 1.9 wide gives offsetX 0.95, so the
            // puffs sit 1.14 either side.
            float ajust = Max(this.transform.position.x,col1.transform.position.x);
            float ajustY = Max(this.transform.position.y,col1.transform.position.y);

            if(xContact < offsetX && OnGameOver == false && int.Parse(this.gameObject.name) > SliderMana.nameFirm){
                Instantiate(smokeLeft,new Vector3(ajust - 1.2f*offsetX, ajustY - offsetY, 0f),Quaternion.identity);
                Instantiate(smokeRight,new Vector3(ajust + 1.2f*offsetX,ajustY - offsetY,0f),Quaternion.identity);
                contactOK = true;
            }else{
                contactOK = false;
            }

            cameraShake.ShakeY(0.06f, 0.1f);

            // Runs once per scored floor: IncreasePoint cleared checkCol, and setting it here
            // stops further bounces from recording again. While no floor has been counted yet, the
            // floor is scored directly here.
            if(HouseCheckScript.check == false && OnGameOver == false && checkCol == false){
                checkCol = true;
                zOK = false;
                
                if(ScoreManager.floorNum == 0){
                    IncreasePoint();
                }

                // The landed-on house's position is saved to PlayerPrefs. A y at or below
                // -1.545211 is pinned to that value, and namePos and oldnamePos are reset to 1.
                xPos = col1.transform.position.x;
                yPos = col1.transform.position.y; 
                if(yPos <= -1.545211f || OnGameOver == true){
                    PlayerPrefs.SetInt("namePos", 1);
                    PlayerPrefs.SetInt("oldnamePos", 1);
                    yPos = -1.545211f;
                }
                zPos = col1.transform.position.z;
                PlayerPrefs.SetFloat("xPos",xPos);
                PlayerPrefs.SetFloat("yPos",yPos);
                PlayerPrefs.SetFloat("zPos",zPos);
                // Otherwise namePos records the id of the house that was landed on.
                if(ScoreManager.floorNum >= 1 && yPos > -1.545211f){
                   PlayerPrefs.SetInt("namePos", int.Parse(col1.gameObject.name));
                }

                collOK = true;
                // roundXX is the landed-on house's |x| rounded to two decimals; for example, x =
                // -0.014 gives 0.01. A base near x = 0 earns BreakneckSpeed, a landing aligned
                // with its base earns Pinpoint, and both together earn both labels, slow2 and a
                // 0.6 slowdown instead of 0.3.
                roundXX = Mathf.Abs(Mathf.Round(col1.transform.position.x * 100f) / 100f);
                // Rewards apply only after the floor count exceeds SoonItem.numHouse.
                if(ScoreManager.floorNum >= SoonItem.numHouse + 1){
                    if(roundXX <= 0.02f && xContact > 0.02f){                       
                        // The first label goes to camera y + 3.5, and its slow marker is renamed
                        // snow1. Later labels move to + 1.5 and set checkPos2.
                        if(checkPos1 == true){
                            Instantiate(BreakneckSpeed,new Vector3(-2.4f,cam.transform.position.y + 1.5f,0),Quaternion.identity);
                            Instantiate(slow1,new Vector3(1f,cam.transform.position.y + 3.5f,0),Quaternion.identity);
                            clipController.DecreaseSpeed(0.3f);
                            checkPos2 = true;
                        }else{
                            Instantiate(BreakneckSpeed,new Vector3(-2.4f,cam.transform.position.y + 3.5f,0),Quaternion.identity);
                            Instantiate(slow1,new Vector3(1f,cam.transform.position.y + 3.5f,0),Quaternion.identity).name = "snow1";
                            clipController.DecreaseSpeed(0.3f);
                            checkPos1 = true;
                        }
                    }else if(xContact <= 0.02f && roundXX > 0.02f){
                        if(checkPos1 == true){                           
                            Instantiate(Pinpoint,new Vector3(-2.4f,cam.transform.position.y + 1.5f,0),Quaternion.identity);
                            Instantiate(slow1,new Vector3(1f,cam.transform.position.y + 3.5f,0),Quaternion.identity);
                            clipController.DecreaseSpeed(0.3f);
                            checkPos2 = true;
                        }else{                       
                            Instantiate(Pinpoint,new Vector3(-2.4f,cam.transform.position.y + 3.5f,0),Quaternion.identity);
                            Instantiate(slow1,new Vector3(1f,cam.transform.position.y + 3.5f,0),Quaternion.identity).name = "snow1";
                            clipController.DecreaseSpeed(0.3f);
                            checkPos1 = true;
                        }
                    }else if(xContact <= 0.02f && roundXX <= 0.02f){
                        Instantiate(Pinpoint,new Vector3(-2.4f,cam.transform.position.y + 1.5f,0),Quaternion.identity);
                        Instantiate(BreakneckSpeed,new Vector3(-2.4f,cam.transform.position.y + 3.5f,0),Quaternion.identity);
                        Instantiate(slow2,new Vector3(1f,cam.transform.position.y + 3.5f,0),Quaternion.identity);
                        clipController.DecreaseSpeed(0.6f);
                    }
                }

                contactOK = false;
            }
        // Still inside the house-tag block: reaching floor numHouse + 1 marks the stack as level.
        if(ScoreManager.floorNum == SoonItem.numHouse + 1){
            zOK = true;
        }

        }

        // Touching the yard ends the game once, with a stronger shake and the second sound,
        // following the same Effect preference.
        if(col1.gameObject.tag  == "yardHouse" && OnGameOver == false){
            cameraShake.Shake(0.1f, 0.3f);
            OnGameOver = true;
            if(PlayerPrefs.GetFloat("Effect") == 0){
                AS.Play();
            }else if(PlayerPrefs.GetFloat("Effect") == 1){
                AS.Pause();
            }
        }
    }

    /// <summary>
    /// IncreaseManaHouse runs before addFloor, so its floor bands see the count without this floor,
    /// and it reads the offsets from the last landing. The speed-up applies only past floor
    /// numHouse + 1 while the speed is under 8: 0.3 below floor 20, 0.4 from floor 20 on. Clearing
    /// checkCol lets the next landing be recorded.
    /// </summary>
    private void IncreasePoint(){
        IncreaseManaHouse();
        scoreManager.addFloor(1);
        ScoreManager.countHouse++;
        PlayerPrefs.SetInt("oldnamePos", ScoreManager.floorNum);

        if(ScoreManager.floorNum > SoonItem.numHouse + 1 && ClipController.speed < 8){
            if(ScoreManager.floorNum < 20){
                clipController.IncreaseSpeed(0.3f);
            }else if(ScoreManager.floorNum >= 20){
                clipController.IncreaseSpeed(0.4f);
            }
        }
        checkCol = false;
    }

    /// <summary>
    /// Mana depends on how far the top house sits from x = 0, scaled by floor band: floors 1–5
    /// halve the distance, 6–10 keep it, and 11 and up triple it. Example: x = 0.08 on floor 3
    /// gives 0.04 and 30 mana; on floor 12 it gives 0.24 and 10 mana.
    /// </summary>
    private void IncreaseManaHouse(){ 
        float maximum;
        if(HouseCheckScript.housed){
            maximum = maxIdHouse - 1;
        }else{
            maximum = maxIdHouse;
        }
        // The top house must exist under that name; otherwise Find returns null and reading its
        // transform throws.
        GameObject check = GameObject.Find("" + maximum);
        roundX = Mathf.Abs(Mathf.Round(check.transform.position.x * 100f) / 100f);
    
        // With pre-placed houses (numHouse > 0), mana starts only from floor numHouse + 1;
        // otherwise it starts from floor 1. Floor 0 gives none.
        if(SoonItem.numHouse > 0 && ScoreManager.floorNum >= SoonItem.numHouse + 1){
            if(ScoreManager.floorNum >= 1 && ScoreManager.floorNum < 6){
                centralX = Mathf.Abs(roundX / 2);
                ManaFull(centralX);
            }
            if(ScoreManager.floorNum >= 6 && ScoreManager.floorNum < 11){
                ManaFull(roundX);
            }
            if(ScoreManager.floorNum >= 11){
                centralX = Mathf.Abs(roundX * 3);
                ManaFull(centralX);
            }
        }
        if (SoonItem.numHouse == 0){
            if(ScoreManager.floorNum >= 1 && ScoreManager.floorNum < 6){
                centralX = Mathf.Abs(roundX / 2);
                ManaFull(centralX);
            }
            if(ScoreManager.floorNum >= 6 && ScoreManager.floorNum < 11){
                ManaFull(roundX);
            }
            if(ScoreManager.floorNum >= 11){
                centralX = Mathf.Abs(roundX * 3);
                ManaFull(centralX);
            }
        }
        // At most one coin spawns. coin12 goes to a doubled item during play or to a near-centre
        // landing by either offset, even after game over; coin6 goes to an ordinary landing during
        // play.
        if((Pn_LoadItem.doubleOK == true && OnGameOver == false) || (xContact <= 0.02f || roundXX <=0.02f ) ){
            Instantiate(coin12, check.transform.position,check.transform.rotation);
        }
        if(OnGameOver == false  && Pn_LoadItem.doubleOK == false && (xContact > 0.02f && roundXX > 0.02f )){
           Instantiate(coin6, check.transform.position,check.transform.rotation);
        }
    }

    /// <summary>
    /// Closer to x = 0 pays more: up to 0.02 gives 50, up to 0.05 gives 30, up to 0.1 gives 20, and
    /// beyond that 10.
    /// </summary>
    private void ManaFull(float cX){
        if(cX <= 0.02f){
            sliderMana.IncreaseMana(50);
        }else if(cX > 0.02f && cX <= 0.05f){
            sliderMana.IncreaseMana(30);
        }else if(cX > 0.05f && cX <= 0.1f){
            sliderMana.IncreaseMana(20);
        }else if(cX > 0.1f){
            sliderMana.IncreaseMana(10);
        }
    }

    /// <summary>
    /// Decides when a free (unhoused) stack has settled. After waitTime expires, the top house must
    /// be upright; then waitTime2 must also run out, and the house below must be upright too. Only
    /// then is zOK set, and a floor scored if the tracked rotation is not changing (testZ false).
    /// </summary>
    void TestRotationZ(){

        // waitTime counts down only once floors exceed numHouse; before that it is zeroed so the
        // check runs at once.
        if (SoonItem.numHouse > 0) {
            if(ScoreManager.floorNum > SoonItem.numHouse){
                waitTime -= Time.fixedDeltaTime;
            }else{
                waitTime = 0;
            }
        }else if(ScoreManager.floorNum >  0){          
            waitTime -= Time.fixedDeltaTime;
        }else{
            waitTime = 0;
        }

        if(waitTime <= 0){                  
            GameObject zero = GameObject.Find("" + maxIdHouse);

            // With one floor or fewer there is no lower house to read, so zRoo keeps its last
            // value (0 at first, which counts as upright).
            if(ScoreManager.floorNum > 1){
                GameObject zeroo = GameObject.Find("" + (maxIdHouse-1));
                zRoo = zeroo.transform.eulerAngles.z;
            }

            zRo = zero.transform.eulerAngles.z;

            // eulerAngles.z lies in [0, 360), so upright means below 5 or from 355 up. A tilted
            // top restarts waitTime but leaves waitTime2 where it was.
            if(zRo >= 5f && zRo < 355f){
                zOK = false;
                waitTime = currentTime;
            }else if((zRo < 5f && zRo > -5f) || (zRo >= 355f && zRo < 360f)){

                waitTime2 -= Time.fixedDeltaTime;

                if(waitTime2 < 0){
                    // A tilted lower house delays the next try by twice currentTime.
                    if(zRoo > 5f && zRoo < 355f ){
                        zOK = false;
                        waitTime2 = currentTime * 2;
                    }else if(((zRoo <= 5f && zRoo > -5f) || (zRoo >= 355f && zRoo < 360f)) && ItemSkillManager.doneList == false && SliderMana.Done == false){
                        zOK = true;
                        waitTime2 = currentTime;
                        waitTime = currentTime;
                        if(testZ == false){
                            IncreasePoint();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the same settle test one house lower, because maxIdHouse is still held by the clip. A
    /// tilted lower house waits one currentTime, and reaching upright also clears checkCol. A floor
    /// is scored only when maxIdHouse equals floorNum + 2 and no skill or mana state is pending.
    /// </summary>
    void housedTestRotationZ(){
        if (SoonItem.numHouse > 0) {
            if(ScoreManager.floorNum > SoonItem.numHouse){
                waitTime -= Time.fixedDeltaTime;
            }else{
                    waitTime = 0;
            }
        }else if(ScoreManager.floorNum > 0){           
            waitTime -= Time.fixedDeltaTime;
        }else{
            waitTime = 0;
        }

        if(waitTime <= 0 && maxIdHouse >= 1){
            GameObject zero = GameObject.Find("" + (maxIdHouse-1));

            if(maxIdHouse >= 2){
              GameObject zeroo = GameObject.Find("" + (maxIdHouse-2));
              zRoo = zeroo.transform.eulerAngles.z;
            }

            zRo = zero.transform.eulerAngles.z;

            if(zRo >= 5f && zRo < 355f){
                zOK = false;
                waitTime = currentTime;
            }else if((zRo < 5f && zRo > -5f) || (zRo >= 355f && zRo < 360f)){
                waitTime2 -= Time.deltaTime;

                if(waitTime2 < 0){
                    if(zRoo > 5f && zRoo < 355f ){
                        zOK = false;
                        waitTime2 = currentTime;
                    }else if((zRoo <= 5f && zRoo > -5f) || (zRoo >= 355f && zRoo < 360f)){
                        zOK = true;
                        waitTime2 = currentTime;
                        waitTime = currentTime;
                        checkCol = false;
                    if (maxIdHouse == ScoreManager.floorNum + 2 && ItemSkillManager.doneList == false && SliderMana.Done == false && testZ == false){
                            IncreasePoint();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the larger value; on a tie it returns y, which is the same number.
    /// </summary>
    public float Max(float x,float y){

        if(x > y)
            return x;
        else
            return y;
    }

    /// <summary>
    /// Saves the top resting house's position to PlayerPrefs and ends the game if that house
    /// dropped below CameraExtend.cameraPosition, unless a PauseManager back or replay is under
    /// way. The x coordinate goes to the zMax/zMax2 keys and z to xMax/xMax2, so readers must use
    /// the same pairing. The keys ending in 2 serve the housed case.
    /// </summary>
    public void Find(){
            if(HouseCheckScript.housed && maxIdHouse >= 1){
               GameObject house = GameObject.Find("" + (maxIdHouse-1));
			   var yMax2 = house.transform.position.y;
			   PlayerPrefs.SetFloat("zMax2",house.transform.position.x);
			   PlayerPrefs.SetFloat("yMax2",yMax2);
			   PlayerPrefs.SetFloat("xMax2",house.transform.position.z);
               if (yMax2 < CameraExtend.cameraPosition && OnGameOver == false && PauseManager.backOK == false && PauseManager.rePlayOK == false){
                   OnGameOver = true;
               }
           }
           if(HouseCheckScript.housed == false){
               GameObject house1 = GameObject.Find("" + maxIdHouse);
			   var yMax = house1.transform.position.y;
			   PlayerPrefs.SetFloat("zMax",house1.transform.position.x);
			   PlayerPrefs.SetFloat("yMax",yMax);
			   PlayerPrefs.SetFloat("xMax",house1.transform.position.z);
               if (yMax < CameraExtend.cameraPosition && OnGameOver == false && PauseManager.backOK == false && PauseManager.rePlayOK == false){
                   OnGameOver = true;
               }
           }
        }
}
