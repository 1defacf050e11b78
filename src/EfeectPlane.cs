/*
 * Moves the object left 0.4 units a second in its local space while EcheckPlane is set, and
 * destroys it at world x <= -10.
 */
using UnityEngine;

public class EfeectPlane : MonoBehaviour {

    float speed = 0.4f;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(EffectManager.EcheckPlane){
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }

        if (transform.position.x <= -10){
            Destroy(gameObject);
            System.GC.Collect();
        }
    }
}
