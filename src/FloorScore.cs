/*
 * The final score panel. It opens at the end of a game, and a floor count above the record becomes
 * the new record. Its share button sets shareOK, which takes the share reward away.
 */
using UnityEngine;

public class FloorScore : MonoBehaviour {

    public static bool shareOK;

    // Use this for initialization
    void Start () {
        if (ScoreManager.floorNum > ScoreManager.highFloor)
        {
            ScoreManager.highFloor = ScoreManager.floorNum;
            PlayerPrefs.SetInt("HighFloor", ScoreManager.highFloor);
        }
    }

    public void Share()
    {
        shareOK = true;
    }
}
