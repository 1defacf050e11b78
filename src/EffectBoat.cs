/*
 * Moves the object right 0.4 units a second in its local space while EcheckBoat is set, and
 * destroys it once world x passes 10.
 */
using UnityEngine;

public class EffectBoat : MonoBehaviour {

    float speed = 0.4f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(EffectManager.EcheckBoat){
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }

        if (transform.position.x > 10){
            Destroy(gameObject);
            System.GC.Collect();
        }
    }
}
