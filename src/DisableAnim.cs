/*
 * EndAnim sets the isShake bool of the assigned Animator to false. It never sets it to true.
 */
using UnityEngine;

public class DisableAnim : MonoBehaviour {

    public Animator anim;
    // Use this for initialization
    void Start () {
		
	}

    public void EndAnim()
    {
        anim.SetBool("isShake", false);
    }
}
