/*
 * Moves the object up 1.5 units a second while EffectManager.EcheckAir is set, and destroys it
 * once its world y passes 50.
 */
using UnityEngine;

public class EfeectAir : MonoBehaviour {

    float speed = 1.5f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
        if(EffectManager.EcheckAir){
            transform.Translate(Vector3.up * speed * Time.deltaTime);
           
        }
        if (transform.position.y > 50)
        {
            Destroy(gameObject);
            System.GC.Collect();
        }

    }
}
