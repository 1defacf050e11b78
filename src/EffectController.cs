/*
 * Drifts the object along (1, 0.8) while Echeck1 is set, about 0.51 units a second at speed 0.4.
 * It is destroyed once world x passes 10.
 */
using UnityEngine;

public class EffectController : MonoBehaviour {

    float speed = 0.4f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (EffectManager.Echeck1)
        {
            transform.Translate(new Vector3(1, 0.8f, 0) * speed * Time.deltaTime);

        }
        if (transform.position.x > 10)
        {
            Destroy(gameObject);
            System.GC.Collect();
        }
    }
}
