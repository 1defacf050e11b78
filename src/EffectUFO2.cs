/*
 * Moves exactly 0.01 units per frame along a unit direction while EcheckUfo2 is set, because speed
 * is not scaled by frame time. That is 0.6 units a second at 60 fps. It is destroyed at x <= -10.
 */
using UnityEngine;

public class EffectUFO2 : MonoBehaviour {

    float speed = 0.01f;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(EffectManager.EcheckUfo2){
            transform.Translate(new Vector3(-1, 1.6f, 0).normalized * speed);
        }

        if (transform.position.x <= -10){
            Destroy(gameObject);
            System.GC.Collect();
        }

    }
}
