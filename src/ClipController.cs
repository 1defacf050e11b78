/*
 * Moves the clip along a loop of waypoints, spawns the next floor piece at clipCheck when it
 * reaches either end of its sweep, and handles the player's tap that releases a held piece. Update
 * reads static flags shared with HouseFloor, ScoreManager, SliderMana, SoonItem and
 * HouseCheckScript to decide whether ClipTranslate moves the clip this frame, which piece to spawn
 * and whether a release landed off the floor below. ButtonClick only sets buttonOK; the next
 * Update consumes it, records the release point and may set clickOK, which PressClipCo clears 0.3
 * s later. Spawned pieces are named with the incrementing static idName so other code can find
 * them with GameObject.Find.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClipController : MonoBehaviour
{
    public Transform clipCheck;

    public bool moveRight;
    public bool buttonOK;
    float timePlaying;
    public GameObject bigHouse;
    public GameObject smallHouse;
    public GameObject topHouse;
    public static string tagHouse;

    public Animator animClip;
    public Animator animGear;
    public Animator animItemSkill;
    public Animator animPn_Pause;

    public static bool outsideOK;
    public float ousideR;
    public float xBienL = -3f;
    public float xBienR = 3f;

    GameObject theIntro;
    CameraExtend cameraExtend;

    /// <summary>
    /// Static, so it is shared by every ClipController and survives until Start resets it to
    /// curruntSpeed.
    /// </summary>
    public static float speed =0;
    public float curruntSpeed = 5;
    public float maxSpeed = 8;
    public float xLeft = -6f;
    public float xRight = 6f;

    float yPos;
    public bool clickOK;
    public float minID;
    public static float idName;

    /// <summary>
    /// The clip cycles through these in order and wraps from the last back to index 0; j is the
    /// current target.
    /// </summary>
    public Transform[] waypoint = new Transform[10];
    int i = 1;

    GameObject PlayGame;
    GameObject Clip;
    HouseFloor houseFloor;
    CameraShake cameraShake;

    float yPosLast;

    GameObject lastRecord;
    GameObject record;
    float yMax;
    float yMin;

    public float firstPos;
    int j = 0;
    bool speedOK;


    public static bool animDone;


    Vector3 clickPos;
    AudioSource ASource;
    public AudioClip AuClip;
    Vector3 oldPosClick;
    ScoreManager scoreManager;

    public Animator animFB;
    public GameObject facebookManager;

    public GameObject gameOver;
    public GameObject pnButton1000;
    public GameObject imgClick;
    Vector3 Pos;

    int leNum;
    int chanNum;

    public Animator slidermanaAnim;
    public Animator animFloorCount;
    public GameObject pnItem;

    bool speedTest;

    /// <summary>
    /// Floors already placed at the start, named "1" to SoonItem.numHouse, are straightened,
    /// centred at x 0 and made kinematic so physics no longer moves them.
    /// </summary>
    void Awake()
    {
            if (SoonItem.numHouse > 0)
            {
                for (int i = 1; i <= SoonItem.numHouse; i++)
                {
                    GameObject house = GameObject.Find("" + i);
                    house.transform.rotation = Quaternion.identity;
                    house.transform.position = new Vector3(0, house.transform.position.y, house.transform.position.z);
                    house.GetComponent<Rigidbody2D>().isKinematic = true;
                }
            }
    }

    void Start()
    {
        timePlaying = Time.time;
        scoreManager = FindObjectOfType<ScoreManager>();
        lastRecord = GameObject.FindGameObjectWithTag("LastRecord");
        record = GameObject.FindGameObjectWithTag("Record");
        theIntro = GameObject.Find("AnimIntro");
        cameraExtend = FindObjectOfType<CameraExtend>();
        PlayGame = GameObject.Find("PlayGame");
        Clip = GameObject.Find("Clip");
        houseFloor = FindObjectOfType<HouseFloor>();
        cameraShake = FindObjectOfType<CameraShake>();
        speed = curruntSpeed;

        ASource = gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500f;
        ASource.loop = false;
        ASource.volume = 1.0f;

        // Same Effect preference rule as CameraShake: 0 plays, 1 pauses, other values do nothing.
        if (PlayerPrefs.GetFloat("Effect") == 0)
        {
            ASource.Play();
        }
        else if (PlayerPrefs.GetFloat("Effect") == 1)
        {
            ASource.Pause();
        }
    }

    void Update()

    {
        if (pnButton1000.activeInHierarchy == false)
        {
            PnButton1000.moveOK = false;
        }

        // Speed is clamped each frame to [curruntSpeed, maxSpeed]. The burst of 30 set further
        // down in this Update applies for the rest of that frame and is cut back to maxSpeed, 8 by
        // default, on the next one.
        if (speed <= curruntSpeed)
        {
            speed = curruntSpeed;
        }
        
        if (speed > maxSpeed)
        {
            speed = maxSpeed;
        }

        // After game over the clip is moved only while inside ±4.9 and while neither the 1000
        // panel nor the game-over screen is up. Once past ±4.9 it is no longer translated, so it
        // stays there and a shake is requested every frame until CameraShake disables itself.
        if (HouseFloor.OnGameOver)
        {
            // Mana is capped at 90 after game over.
            if (SliderMana.playerMana >= 100)
            {
                SliderMana.playerMana = 90;
            }
            if (transform.position.x > 4.9f || transform.position.x < -4.9f)
            {
                if (cameraShake.isActiveAndEnabled)
                {
                    cameraShake.Shake(0.1f, 0.3f);
                }
            }
           
            if (transform.position.x > -4.9f )
            {
                if (transform.position.x < 4.9f )
                {
                    if (!PnButton1000.moveOK && !gameOver.activeInHierarchy)
                    {
                        ClipTranslate();
                    }
                }
                
            }
            
            
            
        }
        else
        {
            // These three conditions are tested separately, so the clip can be translated more
            // than once in a single frame.
            if (transform.position.x > -4.9f)
            {
                if (transform.position.x < 4.9f)
                {
                    if (SliderMana.Done)
                    {
                        ClipTranslate();
                    }
                    if (HouseFloor.zOK == false && ScoreManager.floorNum > SoonItem.numHouse && HouseCheckScript.housed == false
                        && !clickOK && HouseFloor.maxIdHouse - 1 == ScoreManager.floorNum)
                    {
                        ClipTranslate();
                    }
                    if (HouseFloor.zOK == false && ScoreManager.floorNum > SoonItem.numHouse && HouseCheckScript.housed == true && !clickOK)
                    {
                        ClipTranslate();
                    }
                }
            }
        }
        // A skip or replay turns this component off through the Clip object.
        if (GameOverManager.skipOK || PauseManager.rePlayOK )
        {
            Clip.GetComponent<ClipController>().enabled = false;
        }
        // outsideOK is true whenever x is outside (xBienL, xBienR), -3 to 3 by default; a tap made
        // out there releases nothing.
        if (transform.position.x > xBienL && transform.position.x < xBienR)
        {
            outsideOK = false;
        }
        else
        {
            outsideOK = true;
        }

        // While no piece is held, floors below 10 use the run animation and floor 10 and up the
        // small one; holding a piece clears both.
        if (HouseCheckScript.housed == false)
        {
            if (ScoreManager.floorNum < 10)
            {
                animClip.SetBool("isRun", true);
            }
            
            if (ScoreManager.floorNum >= 10)
            {
                animClip.SetTrigger("isSmallIdle");
                animClip.SetBool("isSmall", true);
            }
            

        }
        else if (HouseCheckScript.housed == true)
        {
            animClip.SetBool("isRun", false);
            animClip.SetBool("isSmall", false);
        }
        
        // With pre-placed floors the in-game UI appears once floorNum passes numHouse, and the
        // record markers are shown on the first new floor, numHouse + 1.
        if (SoonItem.numHouse > 0)
        {
            if (ScoreManager.floorNum > SoonItem.numHouse)
            {
                pnItem.SetActive(true);
                animPn_Pause.SetTrigger("isRun");

                animFloorCount.SetBool("isHidden", false);
                animPn_Pause.SetBool("isHidden", false);
                animItemSkill.SetBool("isHidden", false);
                if (ScoreManager.floorNum == SoonItem.numHouse + 1)
                {
                    lastRecord.GetComponent<SpriteRenderer>().enabled = true;

                    if (ScoreManager.highFloor == 0)
                    {
                        record.GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {

                        record.GetComponent<SpriteRenderer>().enabled = true;
                    }
                }

                // At either end of the sweep the gear runs at speed / 5, e.g. speed 5 gives normal
                // speed, its direction is set, and TestCheck may spawn the next piece.
                if (transform.position.x <= xLeft)
                {
                    animGear.speed = speed / 5;

                    animGear.SetBool("isLeft", true);
                    TestCheck();

                }
                if (transform.position.x >= xRight)
                {
                    animGear.speed = speed / 5;
                    animGear.SetBool("isLeft", false);
                    TestCheck();

                }

                // Movement needs no pending tap, mana not done, zOK set, no 1000 panel, no game
                // over and no camera growth. Without a held piece it runs only when maxIdHouse
                // equals floorNum; while holding, only when maxIdHouse is one above floorNum.
                if (!clickOK && !SliderMana.Done && HouseFloor.zOK && !PnButton1000.moveOK && !HouseFloor.OnGameOver && !CameraExtend.doneIncrease)
                {

                    if (HouseCheckScript.housed == false)
                    {
                        if (HouseFloor.maxIdHouse == ScoreManager.floorNum)
                        {
                            ClipTranslate();
                        }
                    }

                    else if (HouseFloor.maxIdHouse - 1 == ScoreManager.floorNum)
                    {
                        ClipTranslate();

                    }
                }
            }
        }
        else if (ScoreManager.floorNum >= 1)
        {
            // Without pre-placed floors the same UI logic starts at floor 1, and the intro is
            // hidden as well.
            if (SoonItem.numHouse == 0)
            {
                pnItem.SetActive(true);
                animPn_Pause.SetTrigger("isRun");
                theIntro.SetActive(false);

                animFloorCount.SetBool("isHidden", false);
                animItemSkill.SetBool("isHidden", false);
                animPn_Pause.SetBool("isHidden", false);
                
                if (ScoreManager.floorNum == 1)
                {
                    lastRecord.GetComponent<SpriteRenderer>().enabled = true;
                    if (ScoreManager.highFloor == 0)
                    {
                        record.GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        record.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    
                    // On floor 1 the first sweep while no piece is held runs at 30; speedOK then
                    // stays true for this instance, so later frames use curruntSpeed.
                    if (HouseCheckScript.housed == false && speedOK == false)
                    {
                        speed = 30;
                        speedOK = true;
                    }
                    else if (speedOK)
                    {
                        speed = curruntSpeed;
                    }
                }
                
                if (transform.position.x <= xLeft)
                {
                    animGear.speed = speed / 5;

                    animGear.SetBool("isLeft", true);
                    TestCheck();
                }
                if (transform.position.x >= xRight)
                {
                    animGear.speed = speed / 5;
                    animGear.SetBool("isLeft", false);
                    TestCheck();
                }

                if (!clickOK && !SliderMana.Done && HouseFloor.zOK && !PnButton1000.moveOK && !HouseFloor.OnGameOver && !CameraExtend.doneIncrease)
                {

                    if (HouseCheckScript.housed == false)
                    {
                        if (HouseFloor.maxIdHouse == ScoreManager.floorNum)
                        {
                            ClipTranslate();
                        }
                    }

                    else if (HouseFloor.maxIdHouse - 1 == ScoreManager.floorNum)
                    {
                        ClipTranslate();

                    }
                }
            }
        }

        // buttonOK is handled once here and cleared at the end of this block.
        if (buttonOK == true)
        {
            theIntro.SetActive(false);
            if (facebookManager.activeInHierarchy)
            {
                animFB.SetTrigger("isHidden");
            }
            // clickOK and the saved release point (oldPosX/Y/Z in PlayerPrefs) are set only when a
            // piece is held and the clip is inside bounds.
            if (HouseCheckScript.housed == true && outsideOK == false)
            {
                clickOK = true;

                oldPosClick = Clip.transform.position;

                PlayerPrefs.SetFloat("oldPosX", oldPosClick.x);
                PlayerPrefs.SetFloat("oldPosY", oldPosClick.y);
                PlayerPrefs.SetFloat("oldPosZ", oldPosClick.z);
            }
            // A release clears zOK when its x is at least half the base floor's collider width
            // from that floor: floor "0" if countFirm is 0, otherwise the floor named
            // SliderMana.nameFirm. E.g. a base at x 0 that is 2 wide fails for any release with
            // |x| >= 1. If no piece was held, the previous release point is compared.
            if (outsideOK == false)
            {
                HouseCheckScript.housed = false;

                HouseCheckScript.check = false;

                if (ItemSkillManager.countFirm == 0)
                {
                    GameObject firstHouse = GameObject.Find("0");
                    if (Mathf.Abs(oldPosClick.x - firstHouse.transform.position.x) >= firstHouse.GetComponent<BoxCollider2D>().size.x / 2)
                    {
                        HouseFloor.zOK = false;
                    }
                }
                if (ItemSkillManager.countFirm > 0)
                {
                    GameObject firmHouse = GameObject.Find("" + SliderMana.nameFirm);
                    if (Mathf.Abs(oldPosClick.x - firmHouse.transform.position.x) >= firmHouse.GetComponent<BoxCollider2D>().size.x / 2)
                    {
                        HouseFloor.zOK = false;
                    }
                }
            }


            buttonOK = false;
        }
        // While clickOK holds, every frame checks the release point against floor maxIdHouse - 1
        // with the same half-width rule. PressClip also starts a new coroutine every frame, so
        // clickOK clears 0.3 s after the first of them.
        if (clickOK == true)
        {
            PressClip();

            GameObject house = GameObject.Find("" + (HouseFloor.maxIdHouse - 1));
            if (Mathf.Abs(oldPosClick.x - house.transform.position.x) >= house.GetComponent<BoxCollider2D>().size.x / 2)
            {
                HouseFloor.zOK = false;
            }
        }
        
    }
        
    public void EnableClick()
    {
        imgClick.SetActive(true);
    }
    /// <summary>
    /// Draws the waypoint path in the editor as a closed loop, with the last point joined back to
    /// the first.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        int leng = waypoint.Length;
        for (int i = 0; i < leng; i++)
        {
            if (i < leng - 1)
            {
                Gizmos.DrawLine(waypoint[i].position, waypoint[i + 1].position);
            }
            else
            {
                Gizmos.DrawLine(waypoint[leng-1].position, waypoint[0].position);
            }
        }
    }
    
    /// <summary>
    /// Moves toward waypoint j at speed units per second, e.g. speed 5 at deltaTime 0.02 moves 0.1
    /// units, or 1.1 with the tenfold boost below. The distance is measured before the move, so j
    /// advances on the frame after the clip comes within 0.2 units.
    /// </summary>
    void ClipTranslate()
    {
        timePlaying += Time.fixedDeltaTime;

        firstPos = Vector3.Distance(transform.position, waypoint[j].position);
        
        Pos = waypoint[j].transform.position - transform.position;
        // speedTest allows only one SpeedIncrease at a time, so a moving clip gains 0.01 speed
        // about every 2 s.
        if (!speedTest)
        {
            speedTest = true;
            StartCoroutine("SpeedIncrease");
        }
        Pos.Normalize();


        transform.Translate(Pos * Time.deltaTime * speed );
        // While the first new piece is still unheld, the clip gets an extra move ten times the
        // normal step.
        if (SoonItem.numHouse > 0)
        {
            if (HouseFloor.maxIdHouse == SoonItem.numHouse + 1 && HouseCheckScript.housed == false)
            {
                transform.Translate(Pos * Time.deltaTime * speed * 10);
            }
        }
        else if (SoonItem.numHouse == 0)
        {
            if (HouseFloor.maxIdHouse == 1 && HouseCheckScript.housed == false)
            {
                transform.Translate(Pos * Time.deltaTime * speed * 10);
            }
        }

        if (firstPos <= 0.2f)
        {
            j++;
        }
        if (j >= waypoint.Length )
        {
            j = 0;
        }
    }

    /// <summary>
    /// Camera growth happens only when outsideOK, collOK and addOK are all true. Clearing collOK
    /// and addOK limits it to once per landing: from floor 2 the normal increase, below that
    /// Increase(1).
    /// </summary>
    public void CallBigHouse()
    {
        idName++;
        var clone = Instantiate(bigHouse, clipCheck.position, clipCheck.rotation);

        clone.name = "" + idName;
        
        
        
        if (outsideOK && HouseFloor.collOK && ScoreManager.addOK)
        {
            HouseFloor.collOK = false;
            ScoreManager.addOK = false;
            if (ScoreManager.floorNum >= 2)
            {
                cameraExtend.IncreaseNor();
            }
            else
            {
                cameraExtend.Increase(1);
            }

        }

        HouseCheckScript.housed = true;

        // At zero mana, the six floors from nameFirm to nameFirm + 5 are straightened, their
        // HouseFloor is disabled and they are made kinematic; a missing name among them fails on
        // the null result.
        if (SliderMana.playerMana == 0)
        {
            for (int i = SliderMana.nameFirm; i <= (SliderMana.nameFirm + 5); i++)
            {
                GameObject house = GameObject.Find("" + i);
                house.transform.rotation = Quaternion.identity;

                house.GetComponent<HouseFloor>().enabled = false;
                house.GetComponent<Rigidbody2D>().isKinematic = true;
            }
        }

        slidermanaAnim.SetBool("isRun", false);
    }

    /// <summary>
    /// Same flow as CallBigHouse, but it spawns the top piece and grows the camera by both
    /// Increase(0.0119f) and IncreaseNor.
    /// </summary>
    public void CallTopHouse()
    {
        idName++;
        var clone = Instantiate(topHouse, clipCheck.position, clipCheck.rotation);
        clone.name = "" + idName;
        if (outsideOK && HouseFloor.collOK && ScoreManager.addOK)
        {
            cameraExtend.Increase(0.0119f);
            HouseFloor.collOK = false;
            ScoreManager.addOK = false;
            cameraExtend.IncreaseNor();
        }
        HouseCheckScript.housed = true;

        if (SliderMana.playerMana == 0 )
        {
            for (int i = SliderMana.nameFirm; i <= (SliderMana.nameFirm + 5); i++)
            {
                GameObject house = GameObject.Find("" + i);
                house.transform.rotation = Quaternion.identity;

                house.GetComponent<HouseFloor>().enabled = false;
                house.GetComponent<Rigidbody2D>().isKinematic = true;
            }
		}

        slidermanaAnim.SetBool("isRun", false);
    }

    /// <summary>
    /// Same flow again for the small piece used from floor 10, with the two camera increases in
    /// reverse order.
    /// </summary>
    public void CallSmallHouse()
    {
        idName++;
        var clone = Instantiate(smallHouse, clipCheck.position, clipCheck.rotation);
        clone.name = "" + idName;
        if (outsideOK && HouseFloor.collOK && ScoreManager.addOK)
        {
            cameraExtend.IncreaseNor();
            HouseFloor.collOK = false;
            ScoreManager.addOK = false;
            cameraExtend.Increase(0.0119f);
        }
        HouseCheckScript.housed = true;

        if (SliderMana.playerMana == 0 )
        {

            for (int i = SliderMana.nameFirm; i <= (SliderMana.nameFirm + 5); i++)
            {
                GameObject house = GameObject.Find("" + i);
                house.transform.rotation = Quaternion.identity;

                house.GetComponent<HouseFloor>().enabled = false;
                house.GetComponent<Rigidbody2D>().isKinematic = true;
            }
        }

        slidermanaAnim.SetBool("isRun", false);
    }

    /// <summary>
    /// A piece is spawned only when none is held and HouseFloor.checkCol is false: floors 1 to 8
    /// get a big piece, 9 the top piece and 10 and up a small one, while floor 0 gets none. Each
    /// Call sets housed, so the other end of the sweep does not spawn again.
    /// </summary>
    public void TestCheck()
    {
        
        if (HouseCheckScript.housed == false && !HouseFloor.checkCol)
        {
            if (ScoreManager.floorNum < 9 && ScoreManager.floorNum >= 1)
            {
                CallBigHouse();
                
            }


            if (ScoreManager.floorNum == 9)
            {

                CallTopHouse();
                
            }

            if (ScoreManager.floorNum >= 10)
            {
                CallSmallHouse();
                
            }




        }
        if (HouseCheckScript.housed == true)
        {
            return;
        }
        
    }

    /// <summary>
    /// Spawns the piece for the current floor at clipCheck with no rotation and none of the bounds
    /// or flag checks of the Call methods. The camera grows by HouseFloor.offsetY, except for small
    /// pieces above floor 12.
    /// </summary>
    public void a()
    {
        clipCheck = GameObject.Find("clipCheck").transform;
        if (ScoreManager.floorNum < 9)
        {
            idName++;
            var clone = Instantiate(bigHouse, clipCheck.position, Quaternion.identity);
            clone.name = "" + idName;
            if (ScoreManager.floorNum >= 0)
            {
                cameraExtend.Increase(HouseFloor.offsetY);
            }

        }

        else if (ScoreManager.floorNum == 9)
        {
            idName++;
            var clone = Instantiate(topHouse, clipCheck.position, Quaternion.identity);
            clone.name = "" + idName;
            cameraExtend.Increase(HouseFloor.offsetY);

        }

        else if (ScoreManager.floorNum >= 10)
        {
            animClip.SetTrigger("isSmallIdle");
            idName++;
         
            var clone = Instantiate(smallHouse, clipCheck.position, Quaternion.identity);
            clone.name = "" + idName;

            if (ScoreManager.floorNum <= 12)
            {
                cameraExtend.Increase(HouseFloor.offsetY);
            }

        }
        HouseCheckScript.housed = true;
    }

    /// <summary>
    /// Taps are ignored while ItemSkillManager.doneList is set; otherwise this object's Animator is
    /// stopped and the tap is queued for the next Update.
    /// </summary>
    public void ButtonClick()
    {
        if (!ItemSkillManager.doneList)
        {
          
            buttonOK = true;

            GetComponent<Animator>().enabled = false;
        }
    }


    /// <summary>
    /// The cap here is a fixed 8, not maxSpeed, e.g. 7.995 becomes 8.005, which the next Update
    /// clamps to maxSpeed.
    /// </summary>
    public void IncreaseSpeed(float unitIn)
    {
        if (speed < 8)
        {
            speed += unitIn;
        }
    }
    /// <summary>
    /// speed can drop below curruntSpeed by up to unitDe; the next Update raises it back.
    /// </summary>
    public void DecreaseSpeed(float unitDe)
    {
        if (speed > curruntSpeed)
        {
            speed -= unitDe;
        }


    }

    public void PressClip()
    {
        StartCoroutine("PressClipCo");
    }
    public IEnumerator PressClipCo()
    {
        yield return new WaitForSeconds(0.3f);
        clickOK = false;
    }

    public IEnumerator SpeedIncrease()
    {

        IncreaseSpeed(0.01f);

        yield return new WaitForSeconds(2f);
        speedTest = false;
    }

}
