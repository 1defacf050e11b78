/*
 * Keeps a house fixed to the object tagged ClipCheck, at a set offset, while
 * HouseCheckScript.housed is true, and switches itself off once the house is released. HouseFloor
 * turns the collider off while this component is enabled, so disabling it is what lets the house
 * land.
 */
using UnityEngine;

public class HouseFollowClip : MonoBehaviour {

	Transform clipCheck;

    public Vector3 offset;

    private GameObject PlayGame;

    public GameObject pnButton1000;

    void Start(){
        PlayGame = GameObject.Find("PlayGame");
        if (SoonItem.SoonDone == true && PlayGame != null && PlayGame.activeInHierarchy == true && HouseFloor.OnGameOver == false){
            // The clip is found at start only when pre-placed houses are done and PlayGame is
            // active; otherwise Update fetches it lazily while housed.
            clipCheck = GameObject.FindGameObjectWithTag("ClipCheck").transform; 
        }
    }

    void Update () {
        if(clipCheck == null && HouseCheckScript.housed == true && HouseFloor.OnGameOver == false){
            clipCheck = GameObject.FindGameObjectWithTag("ClipCheck").transform;
        }
        // With pre-placed houses nothing happens until SoonDone. Release is ignored while
        // pnButton1000 is showing.
        if (SoonItem.numHouse > 0) {
       	    if (SoonItem.SoonDone == true) {
            if(HouseCheckScript.housed == true && HouseFloor.OnGameOver == false){
                transform.position = clipCheck.position + offset;
            }
            if(HouseCheckScript.housed == false && HouseFloor.OnGameOver == false && pnButton1000.activeInHierarchy == false){
                enabled = false;
            }
          }
        }else if (SoonItem.numHouse == 0){
            if(HouseCheckScript.housed == true && HouseFloor.OnGameOver == false){
                transform.position = clipCheck.position + offset;
            }
            if(HouseCheckScript.housed == false && HouseFloor.OnGameOver == false && pnButton1000.activeInHierarchy == false){
                enabled = false;
            }
        }
    }
}
