/*
 * Handles unlocking houses from a scroll of pages. UnlockHouse plays a sound according to the
 * Effect setting and shakes the price. If the current page is 1 to 4 and the balance covers 1000
 * times that page number, it sets isHidden on both animators, stores the matching lockHouse key as
 * 1 in PlayerPrefs and subtracts the price.
 */
using UnityEngine;
public class LockSceneManager : MonoBehaviour
{

    private CoinManager coinManager;

    public Animator animHouse;
    public Animator animPrice;
    private AudioSource ASource;
    public AudioClip AuClip;
    // Use this for initialization
    void Start()
    {
        coinManager = FindObjectOfType<CoinManager>();
        ASource = this.gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500;
        ASource.loop = false;
        ASource.volume = 1f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UnlockHouse()
    {
        if (PlayerPrefs.GetFloat("Effect") == 0)
        {
            ASource.Play();
        }
        else if (PlayerPrefs.GetFloat("Effect") == 1)
        {
            ASource.Pause();
        }
        // The shake is set on every press, whether or not the purchase succeeds.
        animPrice.SetBool("isShake", true);

        // Only the branch for the current page can run: page 3 with 3500 coins stores lockHouse3 =
        // 1 and leaves 500 coins.
        if (coinManager.scoreCount >= 1000 && ScrollSnapRect._currentPage == 1)
        {
            animHouse.SetBool("isHidden", true);
            animPrice.SetBool("isHidden", true);
            PlayerPrefs.SetInt("lockHouse1", 1);
            coinManager.SubtractPoints(1000);
        }
        if (coinManager.scoreCount >= 2000 && ScrollSnapRect._currentPage == 2)
        {
            animHouse.SetBool("isHidden", true);
            animPrice.SetBool("isHidden", true);
            PlayerPrefs.SetInt("lockHouse2", 1);
            coinManager.SubtractPoints(2000);
        }
        if (coinManager.scoreCount >= 3000 && ScrollSnapRect._currentPage == 3)
        {
            animHouse.SetBool("isHidden", true);
            animPrice.SetBool("isHidden", true);
            PlayerPrefs.SetInt("lockHouse3", 1);
            coinManager.SubtractPoints(3000);
        }

        if (coinManager.scoreCount >= 4000 && ScrollSnapRect._currentPage == 4)
        {
            animHouse.SetBool("isHidden", true);
            animPrice.SetBool("isHidden", true);
            PlayerPrefs.SetInt("lockHouse4", 1);
            coinManager.SubtractPoints(4000);
        }
    }
}
