using UnityEngine;

public class PinPointDestroy : MonoBehaviour {
	public float lifetime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		lifetime -= Time.deltaTime;
		if(lifetime <= 0)
		{
			Destroy (gameObject);
			System.GC.Collect ();
		}
	}
}
