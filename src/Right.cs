/*
 * Pushes its own body left each frame until it touches a house tagged bigHouse, topHouse or
 * smallHouse, then stops, records that house's numeric name in SliderMana.nameFirm, and freezes
 * and trims the houses below it.
 */
using UnityEngine;

public class Right : MonoBehaviour {
	private bool checkkOK; 
	private Rigidbody2D rg;
	void Awake () {
		rg = GetComponent<Rigidbody2D> ();
		checkkOK = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if (!checkkOK) {
			// An impulse of 0.002 × deltaTime per frame adds a very small leftward velocity each
			// frame.
			rg.AddForce (Vector2.left * 0.002f * Time.deltaTime, ForceMode2D.Impulse);
		}
	}
	public void OnCollisionEnter2D(Collision2D col1)
	{
		if(col1.gameObject.tag == "bigHouse" || col1.gameObject.tag == "topHouse" || col1.gameObject.tag== "smallHouse")
		{
			col1.transform.rotation = Quaternion.identity;
			// checkkOK stops the push in Update; the body is also made kinematic after the
			// trimming.
			checkkOK = true;
			if ((int.Parse (col1.gameObject.name)- SliderMana.nameFirm) == 1) 
			{
				SliderMana.nameFirm ++;
			}
			SliderMana.nameFirm = int.Parse (col1.gameObject.name);
			DisabledHouse ();
			rg.isKinematic = true;
		}
	}

	/// <summary>
	/// Freezes houses from UIManager.iDel to nameFirm−1, then on the last one removes objects from
	/// iDel to nameFirm−5; e.g. iDel 3, nameFirm 10 freezes 3–9, removes 3–5 with their fl/fr
	/// objects and moves iDel to 6. Houses stay while CameraExtend.doneIncrease is set. Float
	/// counters hold whole numbers, so names read like 3.
	/// </summary>
	void DisabledHouse()
	{
		for (float i = UIManager.iDel; i < SliderMana.nameFirm; i++) 
		{
			GameObject house = GameObject.Find ("" + i);

			house.transform.rotation = Quaternion.identity;
			house.GetComponent<HouseFloor> ().enabled = false;
			house.GetComponent<Rigidbody2D> ().isKinematic = true;
			if (i == SliderMana.nameFirm-1) 
			{	
				for (float j = UIManager.iDel; j <= SliderMana.nameFirm-5; j++) 
				{
					GameObject oldHouse = GameObject.Find ("" + j);
					if (oldHouse != null && !CameraExtend.doneIncrease) 
					{
						Destroy (oldHouse);
						System.GC.Collect ();
						UIManager.iDel = SliderMana.nameFirm-4;
					}


					GameObject oldFirmLeft = GameObject.Find ("fl"+j);
					if (oldFirmLeft != null) 
					{
						Destroy (oldFirmLeft);
						System.GC.Collect ();
					}

					GameObject oldFirmRight = GameObject.Find ("fr"+j);
					if (oldFirmRight != null) 
					{
						Destroy (oldFirmRight);
						System.GC.Collect ();
					}
				}
			}
		}
	}
}
