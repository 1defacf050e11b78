/*
 * EnableScore activates the assigned scoreCount object. Nothing here deactivates it.
 */
using UnityEngine;

public class EnableScoreCount : MonoBehaviour {

    public GameObject scoreCount;

    public void EnableScore()
    {
        scoreCount.SetActive(true);
    }
}
