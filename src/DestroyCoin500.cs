/*
 * Destroys its object, and forces a garbage collection, on the first frame in which
 * FloorScore.shareOK is true.
 */
using UnityEngine;

public class DestroyCoin500 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (FloorScore.shareOK) {
            Destroy(gameObject);
            System.GC.Collect();
        }

    }
}
