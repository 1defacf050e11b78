/*
 * Keeps the coin background and number aligned with the coin count. Start finds the scene's
 * CoinManager. Every frame, Update counts the digits in its scoreCount by integer division, then
 * sets this Image's fillAmount and the x local position of coinNumAdd for that digit count,
 * keeping y and z.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinExtend : MonoBehaviour {

    CoinManager coinManager;
    public static int i;
    /// <summary>
    /// This number display is moved sideways so it stays aligned as the fill widens.
    /// </summary>
    public GameObject coinNumAdd;

    void Start() {
        coinManager = FindObjectOfType<CoinManager>();

        // This width shows only until the first Update sets the value for the loaded count.
        gameObject.GetComponent<Image>().fillAmount = 1f / 2f;
    }

    /// <summary>
    /// The bands test count/10^n &gt;= 1 and count/10^(n+1) &lt; 1, so only one matches for 0 to
    /// 999,999,999. For 250, 250/100 = 2 and 250/1000 = 0, so the three-digit band gives fill 0.4
    /// and x 19.5. A count of a billion or more matches no band and keeps the last layout.
    /// </summary>
    void Update() {
        if (coinManager.scoreCount >= 0 && coinManager.scoreCount < 10){
            gameObject.GetComponent<Image>().fillAmount = 3f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(59.3f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
        // Two digits keep the one-digit fill of 0.3 but move x about 20 units left. From three
        // digits on, each extra digit adds 0.1 fill and moves x another 20 units or so left.
        if (coinManager.scoreCount / 10 >= 1 && coinManager.scoreCount / 100 < 1){
            gameObject.GetComponent<Image>().fillAmount = 3f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(39.4f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
        if (coinManager.scoreCount / 100 >= 1 && coinManager.scoreCount / 1000 < 1){
            gameObject.GetComponent<Image>().fillAmount = 4f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(19.5f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
        if (coinManager.scoreCount / 1000 >= 1 && coinManager.scoreCount / 10000 < 1){
            gameObject.GetComponent<Image>().fillAmount = 5f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(-0.1999969f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
        if (coinManager.scoreCount / 10000 >= 1 && coinManager.scoreCount / 100000 < 1){
            gameObject.GetComponent<Image>().fillAmount = 6f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(-20f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
        if (coinManager.scoreCount / 100000 >= 1 && coinManager.scoreCount / 1000000 < 1){
            gameObject.GetComponent<Image>().fillAmount = 7f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(-38.99999f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
        if (coinManager.scoreCount / 1000000 >= 1 && coinManager.scoreCount / 10000000 < 1){
            gameObject.GetComponent<Image>().fillAmount = 8f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(-59.4f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
        if (coinManager.scoreCount / 10000000 >= 1 && coinManager.scoreCount / 100000000 < 1){
            gameObject.GetComponent<Image>().fillAmount = 9f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(-79f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
        if (coinManager.scoreCount / 100000000 >= 1 && coinManager.scoreCount / 1000000000 < 1){
            gameObject.GetComponent<Image>().fillAmount = 10f / 10f;
            coinNumAdd.transform.localPosition = new Vector3(-98.89999f, coinNumAdd.transform.localPosition.y, coinNumAdd.transform.localPosition.z);
        }
    }
}
