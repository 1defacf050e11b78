/*
 * Destroys its object once ScoreManager.floorNum is greater than pointToDel. A floor count equal
 * to pointToDel keeps the object.
 */
using UnityEngine;

public class DestroyOverPoint : MonoBehaviour {

    public float pointToDel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (ScoreManager.floorNum > pointToDel) {
            Destroy(gameObject);
            System.GC.Collect();
        }

    }
}
