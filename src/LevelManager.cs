/*
 * Spawns a full-mana effect at the mana slider five seconds after FullMana is called; WingFly
 * starts a coroutine that waits two seconds and does nothing more. Both coroutines are started by
 * their string names.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
    public GameObject ManaFullEffect;
    public Transform manaSlider;
    public static bool checkIsKinematic = false;
    void Start () {
        manaSlider = GameObject.Find("Sld_Mana").transform;
	}
	
	public void FullMana () {
        StartCoroutine("FullManaCo");
    }
    public IEnumerator FullManaCo()
    {
        yield return new WaitForSeconds(5f);
        Instantiate(ManaFullEffect, manaSlider.position, Quaternion.identity);
    }

    public void WingFly()
    {
        StartCoroutine("WingFlyCo");
    }

    public IEnumerator WingFlyCo()
    {
        yield return new WaitForSeconds(2f);
    }
        
}
