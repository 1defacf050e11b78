/*
 * Start sets EcheckRocket itself, so the rocket moves however it was created. It moves along (4,
 * 6) times 0.4, about 2.9 units a second, and is destroyed past x 10.
 */
using UnityEngine;

public class EffectRocket : MonoBehaviour {

    float speed = 0.4f;
    // Use this for initialization
    void Start () {
        EffectManager.EcheckRocket = true;
	}
	
	// Update is called once per frame
	void Update () {

        if(EffectManager.EcheckRocket){
            transform.Translate(new Vector3(4, 6, 0) * speed * Time.deltaTime);
        }

        if (transform.position.x > 10){
            Destroy(gameObject);
            System.GC.Collect();
        }

    }
}
