/*
 * Each frame, refreshes the image of the house on the current scroll page from its saved lockHouse
 * value, the key LockSceneManager sets to 1 on purchase. A value of 0, or a missing key, shows the
 * spriteN0 variant, and 1 shows spriteN, where N is the page number from 1 to 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainHouseLock : MonoBehaviour {
    int lockHouse1;
    int lockHouse2;
    int lockHouse3;
    int lockHouse4;

    public GameObject main1;
    public GameObject main2;
    public GameObject main3;
    public GameObject main4;

    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;
    public Sprite sprite4;

    public Sprite sprite01;
    public Sprite sprite02;
    public Sprite sprite03;
    public Sprite sprite04;
	
	// Update is called once per frame
	void Update () {
        // Only the page in view is checked; any other stored value leaves the sprite as it was,
        // and pages outside 1 to 4 change nothing.
        if (ScrollSnapRect._currentPage == 1)
        {
            lockHouse1 = PlayerPrefs.GetInt("lockHouse1");
            if (lockHouse1 == 0)
            {
                main1.GetComponent<Image>().sprite = sprite01;
            }
            if (lockHouse1 == 1)
            {
                main1.GetComponent<Image>().sprite = sprite1;
            }
        }
        if (ScrollSnapRect._currentPage == 2)
        {
            lockHouse2 = PlayerPrefs.GetInt("lockHouse2");
            if (lockHouse2 == 0)
            {
                main2.GetComponent<Image>().sprite = sprite02;
            }
            if (lockHouse2 == 1)
            {
                main2.GetComponent<Image>().sprite = sprite2;
            }
        }
        if (ScrollSnapRect._currentPage == 3)
        {
            lockHouse3 = PlayerPrefs.GetInt("lockHouse3");
            if (lockHouse3 == 0)
            {
                main3.GetComponent<Image>().sprite = sprite03;
            }
            if (lockHouse3 == 1)
            {
                main3.GetComponent<Image>().sprite = sprite3;
            }
        }
        if (ScrollSnapRect._currentPage == 4)
        {
            lockHouse4 = PlayerPrefs.GetInt("lockHouse4");
            if (lockHouse4 == 0)
            {
                main4.GetComponent<Image>().sprite = sprite04;
            }
            if (lockHouse4 == 1)
            {
                main4.GetComponent<Image>().sprite = sprite4;
            }
        }
    } 
    
}
