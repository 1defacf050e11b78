/*
 * Shakes the main camera by nudging its position on a 0.1 second repeating timer until a scheduled
 * stop resets it, and on that stop decides how a finished round ends. Shake and ShakeY each start
 * a repeating jitter and schedule their own stop; they share shakeAmount, so a later call
 * overwrites the amplitude of one still running. Once HouseFloor.OnGameOver is set and the floor
 * score is hidden, StopShake either calls Skip to go straight to the continue panel or shows the
 * game-over object. It then disables this component, which ClipController checks before asking for
 * another shake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraShake : MonoBehaviour
{
    public Camera mainCam;
    private float shakeAmount = 0;

    public GameObject gameOver;

    public GameObject floorScore;

    AudioSource ASource;
    public AudioClip AuClip;
    public Animator animFloorCount;
    public Animator animPnItem;
    public Animator animPnPause;
    public GameObject PlayGame;

    private ScoreManager scoreManager;
    private GameObject lastRecord;
    private GameObject record;

    public GameObject continuePanel;
    public Animator animOver;

    public GameObject pnButton1000;

    private CoinManager coinManager;

    public GameObject socialManager;

    void Awake()
    {
        scoreManager = FindObjectOfType <ScoreManager>();
        coinManager = FindObjectOfType <CoinManager>();
        lastRecord = GameObject.FindGameObjectWithTag("LastRecord");
        record = GameObject.FindGameObjectWithTag("Record");

        ASource = gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500f;
        ASource.loop = false;
        ASource.volume = 1.0f;

        if (mainCam == null)
        {
            mainCam = Camera.main;
        }
    }

    public void Shake(float amt, float length)
    {
        // An Effect preference of 0 plays the clip and 1 pauses it; any other value leaves it
        // alone, and a missing key reads as 0, so it plays.
        if (PlayerPrefs.GetFloat("Effect") == 0)
        {
            ASource.Play();
        }
        else if (PlayerPrefs.GetFloat("Effect") == 1)
        {
            ASource.Pause();
        }
        shakeAmount = amt;
        // DoShake runs at once and then every 0.1 s; StopShake, due length seconds later, cancels
        // every DoShake invocation by name, including those started by earlier calls.
        InvokeRepeating("DoShake", 0, 0.1f);
        Invoke("StopShake", length);
    }

    void DoShake()
    {
        if (shakeAmount > 0)
        {
            Vector3 camPos = mainCam.transform.position;
            // Each offset lies in [-amt, amt] and is scaled by 100 * deltaTime, e.g. amt 0.1 at
            // deltaTime 0.02 gives at most ±0.2 units per tick; offsets add to the current
            // position, so they accumulate until StopShake resets it.
            float offsetX = Random.value * shakeAmount * 2 - shakeAmount;
            float offsetY = Random.value * shakeAmount * 2 - shakeAmount;
            offsetX *= 100 * Time.deltaTime;
            offsetY *= 100 * Time.deltaTime;
            camPos.x += offsetX;
            camPos.y += offsetY;
            mainCam.transform.position = camPos;
        }
    }

    void StopShake()
    {
        CancelInvoke("DoShake");
        CancelInvoke("StopShake");
        // The camera goes back to this fixed local position rather than to where it was before
        // shaking.
        mainCam.transform.localPosition = new Vector3(0f, 0f, -725.615f);

        // A paused game (timeScale 0) is resumed here so the end-of-round flow below can animate.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1f;
        }
        if (HouseFloor.OnGameOver && !floorScore.activeInHierarchy)
        {
            // Skip is taken when the 1000 panel is hidden and either the free-video and
            // 1000-button flags are both set, or there is no network and either the 1000-button
            // flag is set or the player has fewer than 1000 coins; otherwise the game-over object
            // is shown.
            if (GameOverManager.checkFreeVideo && GameOverManager.checkButton1000 && !pnButton1000.activeInHierarchy && HouseFloor.OnGameOver ||
                !TestNetwork.current.checkNet && GameOverManager.checkButton1000 && !pnButton1000.activeInHierarchy && HouseFloor.OnGameOver ||
                !TestNetwork.current.checkNet && coinManager.scoreCount < 1000 && !pnButton1000.activeInHierarchy && HouseFloor.OnGameOver)
            {
                Skip();

                gameOver.SetActive(false);
                if (socialManager != null)
                {
                    socialManager.SetActive(false);
                }
                // Clearing both flags keeps a later StopShake from taking the skip path again on
                // their account.
                GameOverManager.checkFreeVideo = false;
                GameOverManager.checkButton1000 = false;
            }
            else
            {
                gameOver.SetActive(true);
                if (socialManager != null)
                {
                    socialManager.SetActive(false);
                }
            }
            enabled = false;
        }
    }

    // ------ SHAKE Y ----- //
    public void ShakeY(float amt, float length)
    {
        // Unlike Shake, this plays no sound.
        shakeAmount = amt;
        InvokeRepeating("DoShakeY", 0, 0.1f);
        Invoke("StopShakeY", length);
    }

    void DoShakeY()
    {
        // The -0.04 threshold lets a zero or slightly negative amplitude still run. Each tick adds
        // a value in [0, amt) to y with no deltaTime scaling, so a positive amt drifts the camera
        // upward, e.g. amt 0.05 over 1 s is about 10 ticks and 0.25 units on average, until
        // StopShakeY resets it.
        if (shakeAmount > -0.04f)
        {
            Vector3 camPos = mainCam.transform.position;
            float offsetY = Random.value * shakeAmount;
            camPos.y += offsetY;
            mainCam.transform.position = camPos;
        }
    }

    void StopShakeY()
    {
        CancelInvoke("DoShakeY");
        mainCam.transform.localPosition = new Vector3(0f, 0f, -725.615f);
    }

    // ------ SHAKE Y ----- //


    public void Skip()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }

        PlayGame.SetActive(false);
        animPnItem.SetBool("isHidden", true);
        animFloorCount.SetBool("isHidden", true);
        animPnPause.SetBool("isHidden", true);

        animOver.enabled = true;


        // Floors are looked up by their names "1" to maxIdHouse; a name that is not found adds
        // null to the list.
        for (int i = 1; i <= HouseFloor.maxIdHouse; i++)
        {
            GameObject house = GameObject.Find("" + i);
            scoreManager.listOver.Add(house);
        }
        lastRecord.GetComponent<SpriteRenderer>().enabled = false;
        record.GetComponent<SpriteRenderer>().enabled = false;

        // These shared flags reset the round's item state; skipOK also makes ClipController
        // disable itself on its next Update.
        GameOverManager.skipOK = true;
        ItemSkillManager.countFirm = 0;
        ItemSkillManager.AimOK = false;
        Pn_LoadItem.doubleOK = false;
        continuePanel.SetActive(true);
    }
}
