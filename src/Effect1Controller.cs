/*
 * Drifts the object along (-1, 0.8) while Echeck2 is set. That vector is 1.28 long, so at 0.4 the
 * object moves about 0.51 units a second. It is destroyed at x <= -10.
 */
using UnityEngine;

public class Effect1Controller : MonoBehaviour {

    float speed = 0.4f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (EffectManager.Echeck2)
        {
            transform.Translate(new Vector3(-1, 0.8f, 0) * speed * Time.deltaTime);

        }
        if (transform.position.x <= -10)
        {
            Destroy(gameObject);
            System.GC.Collect();
        }
    }
}
