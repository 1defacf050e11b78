/*
 * Sits on the game-over panel. Each continue can be used once a game: for 1000 coins, or by a free
 * video while the network is up. Both start PnButton1000, which gathers the misplaced houses and puts
 * the crane back. Giving up ends the game as CameraShake does when no continue is possible. skipOK
 * marks a game given up.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour {

    public static bool checkButton1000;
    public static bool checkFreeVideo;
    public static bool listOK;
    public static bool skipOK;

    public GameObject pnButton1000;
    public GameObject socialManager;
    CoinManager coinManager;
    CameraShake cameraShake;

    // Use this for initialization
    void Start () {
        coinManager = FindObjectOfType<CoinManager>();
        cameraShake = FindObjectOfType<CameraShake>();
    }

    public void Button1000()
    {
        if (coinManager.scoreCount >= 1000 && !checkButton1000)
        {
            coinManager.SubtractPoints(1000);
            checkButton1000 = true;
            Continue();
        }
    }

    public void FreeVideo()
    {
        if (TestNetwork.current.checkNet && !checkFreeVideo)
        {
            checkFreeVideo = true;
            Continue();
        }
    }

    void Continue()
    {
        listOK = true;
        pnButton1000.SetActive(true);
    }

    public void Skip()
    {
        cameraShake.Skip();

        gameObject.SetActive(false);
        if (socialManager != null)
        {
            socialManager.SetActive(false);
        }
        checkFreeVideo = false;
        checkButton1000 = false;
    }
}
