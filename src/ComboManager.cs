/*
 * An empty behaviour: Start and Update do nothing, so attaching it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;
public class ComboManager : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}

	// Update is called once per frame
	void Update () {

		
	}
}
