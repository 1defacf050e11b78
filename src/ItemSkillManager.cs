/*
 * Sells four coin-priced skills and plays each one out over later frames. AimItem, FirmItem,
 * ArrangeHouse and SlowItem each check the coin balance and the game state, subtract the price and
 * set a flag; Update and FixedUpdate then act on it: the aim panel counts down while following a
 * house, TransformFirm spawns two side pieces, the arrange routine lifts listed houses and slides
 * them over an anchor house, and the slow effect cuts clip speed. Houses are found with
 * GameObject.Find on their integer names, so each step relies on houses named "1", "2" and so on
 * in stacking order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
public class ItemSkillManager : MonoBehaviour
{
    private CoinManager coinManager;
    public GameObject pnAimItem;
    public GameObject lineVer1;
    public GameObject lineVer2;
    public GameObject lineHor1;
    public GameObject lineHor2;
    public GameObject skillLine;
    GameObject theClipCheck;
    public Animator animAimItem;
    public GameObject firmLeft;
    public GameObject firmRight;
    /// <summary>
    /// Set by FirmItem and consumed once by the next Update, which spawns the side pieces.
    /// </summary>
    bool FirmOK;

    /// <summary>
    /// True during the last 10 seconds of the aim skill; Update keeps the blinking animation on
    /// while it holds.
    /// </summary>
    bool nhapnhay;
    public bool checkArrange;
    public bool checkSlow;
    public GameObject wingLeft;
    public GameObject wingRight;

    /// <summary>
    /// Number of side-piece pairs placed so far; 0 selects the list and anchor rules for a tower
    /// with no side pieces, and 1 or more selects the rules keyed on SliderMana.nameFirm.
    /// </summary>
    public static float countFirm;

    /// <summary>
    /// Seconds left on the aim skill, counting down from 30.
    /// </summary>
    private float waitTime = 30;

    private ClipController clipController;
    public GameObject slow1;
    public GameObject slow2;
    public GameObject slow3;
    /// <summary>
    /// Height of the last house that received side pieces; FirmItem only sells a new pair when the
    /// candidate height yNew is above it.
    /// </summary>
    public static float yOld;
    public static float yNew;
    float yArrPos;

    int yNameOld;
    int yNameNew;

    public static bool checkDone = false;
    bool check1 = false;

    public static float yArrange;
    public static float yNewArrange;

    private Camera cam;
    private CameraExtend cameraExtend;

    public float firstPos = 0f;
    private float zValue;
    float boxCol;

    /// <summary>
    /// True while myList holds houses to arrange; whenever it is false, Update empties the list and
    /// clears the phase flags.
    /// </summary>
    public static bool doneList;
    /// <summary>
    /// doneUp ends the vertical phase and doneHor the horizontal one; FixedUpdate runs them in that
    /// order.
    /// </summary>
    bool doneUp;
    bool doneHor;

    /// <summary>
    /// Integer name of the highest house moved by the last arrange; addToList only picks houses
    /// above it.
    /// </summary>
    public static int yArr;

    public Transform[] waypoint = new Transform[1];

    GameObject wr;
    GameObject wl;
    GameObject k;

    GameObject aR;
    GameObject mH;

    /// <summary>
    /// maxX holds the name of the listed house with the largest horizontal offset from its anchor,
    /// and maxDisX holds that offset; DiChuyenSang ends the slide when that house lines up.
    /// </summary>
    int maxX = 0;
    float maxXX = 0;
    float maxDisX = 0;

    bool DoneArr;
    float arrayHouse;

    bool arrayOK;
    int oldName;

    /// <summary>
    /// Houses chosen for the current arrange, in ascending name order as addToList finds them.
    /// </summary>
    public List<GameObject> myList;
    float yPos0;
    float yPos1;
    float xPos0;
    float xPos1;
    float firtPosY;
    float firtPosX;
    void Start()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
        yArrange = yNewArrange;
        coinManager = FindObjectOfType<CoinManager>();
        pnAimItem.SetActive(false);
        // clipCheck supplies the height the aim panel follows.
        theClipCheck = GameObject.Find("clipCheck");
        clipController = FindObjectOfType<ClipController>();
        // Static fields keep their values across scene loads, so their starting values are written
        // here on each start.
        yOld = -3.44f;
        yNew = -1.545035f;
        yArrange = -3.44f;
        checkDone = true;
        cameraExtend = FindObjectOfType<CameraExtend>();
    }
    void Update()
    {
        // Kept true on each frame of the warning window so the blinking animation stays on.
        if (nhapnhay)
        {
            animAimItem.SetBool("isRun", true);
        }
        // During game over the panel is hidden rather than ended, and its timer keeps running.
        if (AimOK)
        {
            if (HouseFloor.OnGameOver)
            {
                pnAimItem.SetActive(false);
            }
            else
            {
                pnAimItem.SetActive(true);
            }

            waitTime -= Time.deltaTime;

            // At 10 seconds left blinking starts; at 0 the skill ends, the line images get their
            // colour reset, the timer returns to 30 and AimOK clears so the aim can be bought
            // again.
            if (waitTime <= 10)
            {
                nhapnhay = true;
                if (waitTime <= 0)
                {
                    animAimItem.SetBool("isRun", false);
                    nhapnhay = false;
                    pnAimItem.SetActive(false);
                    lineVer1.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
                    lineVer2.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
                    lineHor1.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
                    lineHor2.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
                    skillLine.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
                    waitTime = 30;
                    AimOK = false;
                }

            }
            // While a house is held, the panel follows the x of the house named maxIdHouse - 1 at
            // clipCheck's height, but only when maxIdHouse is at least 1.
            if (HouseCheckScript.housed)
            {
                GameObject thehouse1 = GameObject.Find("" + (HouseFloor.maxIdHouse - 1));
                if (HouseFloor.OnGameOver == false && HouseCheckScript.housed == true && HouseFloor.maxIdHouse >= 1)
                {
                    FollowHouse(thehouse1.transform.position.x, theClipCheck.transform.position.y);
                }
            }
        }
        // Runs once per purchase: FirmOK is cleared right after the spawn, and countFirm records
        // that a pair exists.
        if (FirmOK)
        {
            TransformFirm(HouseFloor.offsetX);
            countFirm = countFirm + 1;
            FirmOK = false;
            if (yOld < yNew)
            {
                FirmOK = false;
            }
        }
        // The reset happens here rather than in DelayWings, so the list is emptied on the frame
        // after an arrange ends or finds nothing.
        if (doneList == false)
        {
            myList.Clear();
            DoneArr = false;
            doneHor = false;
            doneUp = false;
        }
        // Spawns the slow effect at x = 1, 3.5 units above the camera, and lowers the clip speed
        // once per purchase.
        if (checkSlow)
        {
            Instantiate(slow3, new Vector3(1, cam.transform.position.y + 3.5f, cam.transform.position.z), Quaternion.identity);
            clipController.DecreaseSpeed(.6f);
            checkSlow = false;
        }

    }
    void FixedUpdate()
    {
        // Every physics tick, each listed house takes one step up until doneUp, then one step
        // sideways until doneHor; after that DelayWings restores physics.
        if (checkArrange)
        {
            // aR is the house just below the list: for listed houses 4, 5 and 6, yArr is 6 and
            // Count is 3, so aR is house "3". mH is house "1", and k is the house holding the side
            // pieces.
            aR = GameObject.Find("" + (yArr - myList.Count));
            k = GameObject.Find("" + SliderMana.nameFirm);
            mH = GameObject.Find("1");
            if (doneList == true)
            {
                if (doneUp == false)
                {
                    for (int i = 0; i <= myList.Count - 1; i++)
                    {
                        // Without side pieces, houses stack on aR; if there is no house below the
                        // list, the first house rests on house "1" with a spacing factor of 1.5
                        // and the rest use 1.25.
                        if (countFirm == 0)
                        {
                            if (yArr - myList.Count > 0)
                            {
                                DichuyenLen(aR, myList[i], 1.25f);
                            }
                            else if (i == 0)
                                DichuyenLen(mH, myList[0], 1.5f);
                            else
                            {
                                DichuyenLen(mH, myList[i], 1.25f);
                            }
                        }
                        else if (countFirm >= 1)
                        {
                            // With side pieces, houses stack on aR when the list top is above the
                            // piece-holding house, and otherwise on k; if the first listed house
                            // is "1", only that house is moved, on every pass of the loop.
                            if (yArr > SliderMana.nameFirm)
                            {
                                DichuyenLen(aR, myList[i], 1.25f);
                            }
                            else if (myList[0].name == "1")
                            {
                                DichuyenLen(k, myList[0], 1.25f);
                            }
                            else
                            {
                                DichuyenLen(k, myList[i], 1.25f);
                            }
                        }
                    }

                }
                else if (doneUp == true && doneHor == false)
                {
                    // Each listed house slides toward the anchor's x: house "1" when there are no
                    // side pieces, or the piece-holding house when there are.
                    for (int i = 0; i <= myList.Count - 1; i++)
                    {
                        if (countFirm == 0)
                        {
                            DiChuyenSang(myList[i], mH);
                        }
                        else if (countFirm >= 1)
                        {
                            DiChuyenSang(myList[i], k);
                        }

                    }
                }
            }
            if (doneHor == true)
            {
                DelayWings();
            }
        }
    }
    public void AimItem()
    {
        // Costs 200 coins, needs floor 2 or higher and is refused while an aim is already running.
        if (coinManager.scoreCount >= 200 && AimOK == false && ScoreManager.floorNum >= 2)
        {
            AimOK = true;
            coinManager.SubtractPoints(200);
        }
    }
    public void FollowHouse(float xPos, float yPos)
    {

        // Only x and y change; z is kept from the panel's current position.
        Vector3 temp = pnAimItem.transform.position;
        temp.x = xPos;
        temp.y = yPos;
        pnAimItem.transform.position = temp;

    }
    public void FirmItem()
    {
        if (ScoreManager.floorNum >= 2 && DoneArr == false)
        {
            // oldnamePos comes from PlayerPrefs. The candidate height is taken from house oldName
            // - 1 when oldName exceeds the floor count, or from the top floor's house when they
            // are equal; otherwise yNew keeps its last value.
            oldName = PlayerPrefs.GetInt("oldnamePos");
            if (oldName > ScoreManager.floorNum)
            {
                yNew = GameObject.Find("" + (oldName - 1)).transform.position.y;
            }
            else if (oldName == ScoreManager.floorNum)
            {
                yNew = GameObject.Find("" + ScoreManager.floorNum).transform.position.y;
            }
            // Costs 600 coins. The new height must be above the last one used, the stored name
            // must be above the current piece house, and three HouseFloor flags must hold; on
            // success yOld moves up, so the next purchase needs a higher house.
            if (coinManager.scoreCount >= 600 && yNew > yOld && oldName > SliderMana.nameFirm && SliderMana.Done == false && HouseFloor.zOK == true && HouseFloor.collisionOK == true && HouseFloor.testZ == false)
            {
                FirmOK = true;
                coinManager.SubtractPoints(600);
                yOld = yNew;
                oldName = SliderMana.nameFirm;
            }
        }
    }
    public void TransformFirm(float offsetX)
    {
        if (HouseCheckScript.housed == false)
        {
            // While no house is held, the pieces go on the top house when the floor count matches
            // maxIdHouse, and otherwise on the house below it; while a house is held, they go on
            // maxIdHouse - 1.
            float check;
            if (ScoreManager.floorNum == HouseFloor.maxIdHouse)
            {
                check = HouseFloor.maxIdHouse;
            }
            else
            {
                check = HouseFloor.maxIdHouse - 1;
            }
            GameObject theHouse = GameObject.Find("" + check);

            Vector3 vitribatdau = theHouse.transform.position;
            // The piece house's number goes to SliderMana.nameFirm, which later anchors arranges
            // and limits FirmItem.
            SliderMana.nameFirm = int.Parse(theHouse.name);
            // Pieces sit 6 + offsetX to either side: a house at x = 0.5 with offsetX 1 gets pieces
            // at -6.5 and 7.5, named fl and fr plus the floor count.
            GameObject g = Instantiate(firmLeft, new Vector3(vitribatdau.x - 6 - offsetX, vitribatdau.y, vitribatdau.z), Quaternion.identity);
            g.name = "fl" + ScoreManager.floorNum;
            GameObject h = Instantiate(firmRight, new Vector3(vitribatdau.x + 6 + offsetX, vitribatdau.y, vitribatdau.z), Quaternion.identity);
            h.name = "fr" + ScoreManager.floorNum;
        }
        else
        {
            GameObject theHouse = GameObject.Find("" + (HouseFloor.maxIdHouse - 1));

            Vector3 vitribatdau = theHouse.transform.position;
            SliderMana.nameFirm = int.Parse(theHouse.name);
            GameObject g = Instantiate(firmLeft, new Vector3(vitribatdau.x - 6 - offsetX, vitribatdau.y, vitribatdau.z), Quaternion.identity);
            g.name = "fl" + ScoreManager.floorNum;
            GameObject h = Instantiate(firmRight, new Vector3(vitribatdau.x + 6 + offsetX, vitribatdau.y, vitribatdau.z), Quaternion.identity);
            h.name = "fr" + ScoreManager.floorNum;
        }
    }
    public void ArrangeHouse() // xap xep
    {
        if (ScoreManager.floorNum >= 1)
        {
            yArrPos = PlayerPrefs.GetFloat("yPos");
            // Costs 400 coins; refused while an arrange is running, during game over, while
            // SliderMana.Done is set, or while HouseFloor.collisionOK is false.
            if (coinManager.scoreCount >= 400 && checkArrange == false && SliderMana.Done == false && HouseFloor.OnGameOver == false && HouseFloor.collisionOK == true)
            {
                if (HouseCheckScript.housed)
                {
                    // With a house held, the top house must be named above yArr + 1; otherwise it
                    // must be above yArr.
                    if (HouseFloor.maxIdHouse > yArr + 1)
                    {
                        addToList();
                        // An empty list ends the attempt without charging coins.
                        if (myList.Count == 0)
                        {
                            doneList = false;
                            checkArrange = false;

                        }
                        else
                        {
                            // Starts the arrange: resets the phase flags and offset tracking,
                            // records the top listed house in yArr, charges 400 coins, and sets
                            // collisionOK false, which this method itself requires to be true.
                            HouseFloor.nextHouse = false;
                            DoneArr = true;
                            doneList = true;
                            doneUp = false;
                            doneHor = false;

                            maxX = 0;
                            maxXX = 0;
                            maxDisX = 0;
                            yArr = int.Parse(myList[myList.Count - 1].name);
                            checkArrange = true;
                            coinManager.SubtractPoints(400);
                            HouseFloor.collisionOK = false;
                            HouseFloor.sceneOK = true;
                        }
                    }
                }
                else if (HouseFloor.maxIdHouse > yArr)
                {
                    addToList();
                    if (myList.Count == 0)
                    {
                        doneList = false;
                        checkArrange = false;

                    }
                    else
                    {
                        HouseFloor.nextHouse = false;
                        DoneArr = true;
                        doneList = true;
                        doneUp = false;
                        doneHor = false;

                        maxX = 0;
                        maxXX = 0;
                        maxDisX = 0;
                        yArr = int.Parse(myList[myList.Count - 1].name);
                        // Seeds maxDisX with the first house's distance from xPos1, the anchor x
                        // left by the most recent move call; a single house starts at 0.
                        if (myList.Count > 1)
                        {
                            maxDisX = Mathf.Abs(myList[0].transform.position.x - xPos1);
                        }
                        else if (myList.Count == 1)
                        {
                            maxDisX = 0;
                        }
                        checkArrange = true;
                        coinManager.SubtractPoints(400);
                        HouseFloor.collisionOK = false;
                        HouseFloor.sceneOK = true;
                    }
                }
            }
        }
    }

    bool checkY(float yNew, float y)
    {
        return yNew > y;
    }
    public void SlowItem()
    {
        // Costs 900 coins and needs a clip speed above 5 and floor 2 or higher;
        // SlowItemBool.doneAnim, set here, refuses further purchases while it stays true.
        if (coinManager.scoreCount >= 900 && ClipController.speed > 5f && ScoreManager.floorNum >= 2 && SlowItemBool.doneAnim == false)
        {
            checkSlow = true;
            SlowItemBool.doneAnim = true;
            coinManager.SubtractPoints(900);
        }

    }

    void addToList()
    {
        // Fills myList only when it is empty, scanning houses by name from 1 upward and turning on
        // each chosen house's Wing child. Without side pieces, a house qualifies when its number
        // exceeds both SoonItem.numHouse + 1 and yArr; with them, it must exceed both
        // SliderMana.nameFirm and yArr.
        if (countFirm == 0)
        {
            if (ScoreManager.floorNum >= 1 && HouseFloor.OnGameOver == false)
            {
                if (myList.Count == 0)
                {
                    // While a house is held, the scan stops at maxIdHouse - 1; otherwise it
                    // reaches maxIdHouse.
                    if (HouseCheckScript.housed)
                    {
                        for (int i = 1; i < HouseFloor.maxIdHouse; i++)
                        {
                            GameObject Mn = GameObject.Find("" + i);
                            if (Mn != null && int.Parse(Mn.name) > SoonItem.numHouse + 1 && int.Parse(Mn.name) > yArr)
                            {

                                if (Mn != null)
                                {
                                    myList.Add(Mn);
                                    Mn.transform.FindChild("Wing").gameObject.SetActive(true);
                                }
                            }
                            // doneList is set when the scan reaches its last index, even if
                            // nothing was added; ArrangeHouse then clears it for an empty list.
                            if (i == HouseFloor.maxIdHouse - 1)
                            {
                                doneList = true;
                            }
                        }
                    }

                    if (HouseCheckScript.housed == false)
                    {
                        for (int i2 = 1; i2 <= HouseFloor.maxIdHouse; i2++)
                        {
                            GameObject Mn = GameObject.Find("" + i2);
                            if (Mn != null && int.Parse(Mn.name) > SoonItem.numHouse + 1 && int.Parse(Mn.name) > yArr)
                            {
                                if (Mn != null)
                                {
                                    myList.Add(Mn);
                                    Mn.transform.FindChild("Wing").gameObject.SetActive(true);
                                }
                            }
                            if (i2 == HouseFloor.maxIdHouse)
                            {
                                doneList = true;
                            }
                        }
                    }
                }

            }
        }
        if (countFirm >= 1)
        {
            if (ScoreManager.floorNum >= 1 && HouseFloor.OnGameOver == false)
            {
                if (myList.Count == 0)
                {
                    if (HouseCheckScript.housed == false)
                    {
                        for (int i = 1; i <= HouseFloor.maxIdHouse; i++)
                        {
                            GameObject Mn = GameObject.Find("" + i);
                            if (i > SliderMana.nameFirm && i > yArr)
                            {
                                myList.Add(Mn);
                                Mn.transform.FindChild("Wing").gameObject.SetActive(true);
                            }
                            if (i == HouseFloor.maxIdHouse)
                            {
                                doneList = true;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 1; i <= HouseFloor.maxIdHouse - 1; i++)
                        {
                            GameObject Mn = GameObject.Find("" + i);
                            if (i > SliderMana.nameFirm && i > yArr)
                            {
                                myList.Add(Mn);
                                Mn.transform.FindChild("Wing").gameObject.SetActive(true);
                            }
                            if (i == HouseFloor.maxIdHouse - 1)
                            {
                                doneList = true;
                            }
                        }
                    }

                }

            }
        }

    }

    /// <summary>
    /// True for z angles strictly between -1 and 2 or strictly between 358 and 360: 359 and 1 pass,
    /// while 2 and 5 do not.
    /// </summary>
    bool CheckRotationZ(float zEu)
    {
        return zEu < 2 && zEu > -1 || zEu > 358 && zEu < 360;
    }

    void DichuyenLen(GameObject g, GameObject h, float distance)
    {
        xPos0 = h.transform.position.x;
        xPos1 = g.transform.position.x;

        // Kinematic and trigger mode keep gravity and collisions from acting on the house during
        // the scripted move; DelayWings switches them back.
        h.GetComponent<Rigidbody2D>().isKinematic = true;
        h.GetComponent<BoxCollider2D>().isTrigger = true;

        // Tracks the listed house farthest in x from its anchor; if that record points below the
        // first listed house, it is rebuilt by scanning the whole list against g.
        if (Mathf.Abs(xPos0 - xPos1) > Mathf.Abs(maxDisX))
        {
            maxX = int.Parse(h.name);
            maxDisX = Mathf.Abs(xPos0 - xPos1);
        }

        if (maxX < int.Parse(myList[0].name))
        {
            float x1 = 0;
            for (int xx = 0; xx <= myList.Count - 1; xx++)
            {
                if (Mathf.Abs(myList[xx].transform.position.x - g.transform.position.x) > x1)
                {
                    x1 = Mathf.Abs(myList[xx].transform.position.x - g.transform.position.x);
                    maxX = int.Parse(myList[xx].name);
                }
            }
        }


        // The target height stacks h above g by the gap between their names: g = "3" at y 2 with
        // collider height 0.8 and spacing 1.25, and h = "5", gives 2 + 1.25 × 0.8 × 2 = 4.
        yPos1 = g.transform.position.y + distance * g.GetComponent<BoxCollider2D>().size.y* (int.Parse(h.name) - int.Parse(g.name));

        yPos0 = h.transform.position.y;

        // Rotation eases toward upright while the house climbs.
        h.transform.rotation = Quaternion.Slerp(h.transform.rotation, Quaternion.identity, Time.deltaTime * 2f);

        Vector3 vitribatdau = h.transform.position;
        Vector3 vitriketthuc = new Vector3(h.transform.position.x, yPos1, h.transform.position.z);
        firtPosY = Vector3.Distance(vitriketthuc, vitribatdau);

        // Moves 3 units per second. MoveTowards lands exactly on the target, so the equality test
        // below can succeed; only the last listed house reaching its height ends the phase.
        h.transform.position = Vector3.MoveTowards(vitribatdau, vitriketthuc, 3f * Time.deltaTime);

        if (h.name == myList[myList.Count - 1].name)
        {
            if (h.transform.position.y == yPos1)
            {
                doneUp = true;
            }
        }
    }

    void DiChuyenSang(GameObject g, GameObject k)
    {
        float y0;
        float y;

        xPos0 = g.transform.position.x;
        xPos1 = k.transform.position.x;

        // Both x values are rounded to three decimals before comparing, so 1.2346 becomes 1.235.
        y = Mathf.Round(xPos1 * 1000) / 1000;
        Vector3 vitribatdau = g.transform.position;
        Vector3 vitriketthuc = new Vector3(xPos1, g.transform.position.y, g.transform.position.z);


        firtPosX = Vector3.Distance(vitriketthuc, vitribatdau);

        g.transform.rotation = Quaternion.identity;

        // Takes a fixed 0.05 step per call, so the speed is per physics tick rather than per
        // second.
        g.transform.position = Vector3.MoveTowards(vitribatdau, vitriketthuc, .05f);

        // The slide ends when house maxX has reached the anchor's x during the call for the last
        // listed house.
        y0 = Mathf.Round(GameObject.Find("" + maxX).transform.position.x * 1000) / 1000;
        if (y0 == y)
        {
            if (g.name == myList[myList.Count - 1].name)
            {
                doneHor = true;
            }
        }
    }

    void DelayWings()
    {
        // Gives every listed house its physics back and, on the last one, clears the arrange flags
        // and sets HouseFloor.zOK, so Update empties the list on the next frame.
        for (int i = 0; i <= myList.Count - 1; i++)
        {
            myList[i].GetComponent<BoxCollider2D>().isTrigger = false;
            myList[i].GetComponent<Rigidbody2D>().isKinematic = false;
            if (i == myList.Count - 1)
            {
                doneUp = false;
                checkArrange = false;
                doneList = false;
                HouseFloor.zOK = true;
                doneHor = false;
            }
        }
    }



    /// <summary>
    /// Shared with other scripts; true from purchase until the aim timer runs out.
    /// </summary>
    public static bool AimOK = false;


}
