/*
 * Moves along (1, 1.5) while EcheckSatellite_1 is set, about 0.72 units a second at speed 0.4, and
 * is destroyed once world x passes 10.
 */
using UnityEngine;

public class EffectSate : MonoBehaviour {

    float speed = 0.4f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(EffectManager.EcheckSatellite_1){
            transform.Translate(new Vector3(1, 1.5f, 0) * speed * Time.deltaTime);
        }

        if (transform.position.x > 10){
            Destroy(gameObject);
            System.GC.Collect();
        }

    }
}
