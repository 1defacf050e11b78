/*
 * Checks connectivity once at start by requesting a fixed web address through WWW; it shows dotNat
 * and sets checkNet on success, and hides dotNat on error.
 */
using System.Collections;
using System.Collections.Generic ;
using UnityEngine;

public class TestNetwork : MonoBehaviour {

	public static TestNetwork current;
	public GameObject dotNat;

	public bool checkNet;

	void Start () {
		current = this;
		TestConnection ();
	}

	public void TestConnection(){

		StartCoroutine (checkInternetConnection ());
	}


	IEnumerator checkInternetConnection(){
		WWW www = new WWW ("http://google.com");
		yield return www;
		if(www.error!=null){
			dotNat.SetActive (false);
			checkNet = false;
		}else{
			dotNat.SetActive (true);
			checkNet = true;
		}
	}
}
