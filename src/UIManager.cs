/*
 * PressOK is set by the Play button: the menu bird leaves and the item panel opens. Each scene load
 * ends the replay or return that caused it and opens on the item panel after a replay, else on the
 * menu. rain marks that the rain has come once, and iDel is the lowest house name not yet cleared.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

    public static bool PressOK;
    public static bool first;
    public static bool rain;
    public static float iDel = 1f;
    public static float numInter;

    public GameObject menu;
    public GameObject loadItem;

    // Use this for initialization
    void Start () {
        PauseManager.rePlayOK = false;
        PauseManager.backOK = false;
        menu.SetActive(!PressOK);
        loadItem.SetActive(PressOK);
    }

    public void Play()
    {
        PressOK = true;
        menu.SetActive(false);
        loadItem.SetActive(true);
    }
}
