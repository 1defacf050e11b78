/*
 * Holds references to two scene objects; showImage has an empty body.
 */
using UnityEngine;

public class NotHiden : MonoBehaviour {

    public GameObject fb_conn;
    public GameObject fb_invite;

    public void showImage()
    {
    }
}
