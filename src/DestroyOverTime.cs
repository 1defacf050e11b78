/*
 * Counts lifetime down by frame time and destroys the object at zero. A lifetime set to zero or
 * less removes the object on its first Update.
 */
using UnityEngine;

public class DestroyOverTime : MonoBehaviour {

    public float lifetime;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        lifetime -= Time.deltaTime;
        if (lifetime <= 0) {
            Destroy(gameObject);
            System.GC.Collect();
        }		
	}
}
