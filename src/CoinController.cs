/*
 * Flies a coin toward CheckCoin at a speed parsed from its object name, like Coin6Controller, but
 * always adds 2 points on arrival. Start resets the shared Coin6Controller.coinNum to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinController : MonoBehaviour
{
    GameObject checkCoin;
    float vt;
    GameObject btnCoin;
    Animator anicheckCoin;
    public static bool runAnim;
    AudioSource ASource;
    public AudioClip AuClip;
    private CoinManager coinManager;

    Vector3 pos0;
    Vector3 pos1;
    // Use this for initialization
    void Start()
    {
        Coin6Controller.coinNum = 0f;
        checkCoin = GameObject.Find("CheckCoin");
        btnCoin = GameObject.Find("Img_coinNum0");
        anicheckCoin = btnCoin.GetComponent<Animator>();

        vt = float.Parse(gameObject.name);

        runAnim = true;

        coinManager = FindObjectOfType <CoinManager>();
    }

    // Update is called once per frame
    void Update()
    {
       Vector3 Pos = checkCoin.transform.position - transform.position;
        Pos.Normalize();
        // The step is capped by the remaining distance, e.g. vt 4.6 at deltaTime 0.02 moves 0.092
        // units unless the coin is closer than that.
        transform.Translate(Pos * Mathf.Min(vt * Time.deltaTime, Vector3.Distance(checkCoin.transform.position, transform.position)));

        pos0 = transform.position;
        pos1 = new Vector3(checkCoin.transform.position.x, checkCoin.transform.position.y, transform.position.z);
        // Arrival checks x and y within 0.3 units, ignoring z.
        if (Vector3.Distance(pos1 , pos0) <= 0.3f )
        {
            // Only the coin named 4.6 sets the isRun animation; other speeds still add points.
            if(vt == 4.6f)
            {
                anicheckCoin.SetBool("isRun", true);
            }
            

            coinManager.AddPoints(2);
            
            Destroy(gameObject);
            System.GC.Collect();
        }
    }
}
