using UnityEngine;

public class MyClass : MonoBehaviour {
    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Quit()
    {
        Application.Quit();
    }
}
