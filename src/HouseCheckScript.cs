/*
 * The hanging house's flags: housed is true while the crane holds the newest house, and check is
 * true once the last drop has been counted as a floor.
 */
using UnityEngine;

public class HouseCheckScript : MonoBehaviour {

    public static bool housed;
    public static bool check;
}
