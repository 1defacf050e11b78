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
			rg.AddForce (Vector2.left * 0.002f * Time.deltaTime, ForceMode2D.Impulse);
		}
	}
	public void OnCollisionEnter2D(Collision2D col1)
	{
		if(col1.gameObject.tag == "bigHouse" || col1.gameObject.tag == "topHouse" || col1.gameObject.tag== "smallHouse")
		{
			col1.transform.rotation = Quaternion.identity;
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

	void DisabledHouse()
	{
		for (float i = UIManager.iDel; i < SliderMana.nameFirm; i++) 
		{
			GameObject go2 = GameObject.Find ("" + i);

			go2.transform.rotation = Quaternion.identity;
			go2.GetComponent<HouseFloor> ().enabled = false;
			go2.GetComponent<Rigidbody2D> ().isKinematic = true;
			if (i == SliderMana.nameFirm-1) 
			{	
				for (float j = UIManager.iDel; j <= SliderMana.nameFirm-5; j++) 
				{
					GameObject gh = GameObject.Find ("" + j);
					if (gh != null && !CameraExtend.doneIncrease) 
					{
						Destroy (gh);
						System.GC.Collect ();
						UIManager.iDel = SliderMana.nameFirm-4;
					}


					GameObject ghh = GameObject.Find ("fl"+j);
					if (ghh != null) 
					{
						Destroy (ghh);
						System.GC.Collect ();
					}

					GameObject ghhh = GameObject.Find ("fr"+j);
					if (ghhh != null) 
					{
						Destroy (ghhh);
						System.GC.Collect ();
					}
				}
			}
		}
	}
}
