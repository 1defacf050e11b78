/*
 * Moves the object right in its local space, 0.4 units a second, while EcheckPlane2 is set. It is
 * destroyed only at world x >= 10.
 */
using UnityEngine;

public class EffectPlane2 : MonoBehaviour {

    float speed = 0.4f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(EffectManager.EcheckPlane2){
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }

        if (transform.position.x >= 10){
            Destroy(gameObject);
            System.GC.Collect();
        }

    }
}
