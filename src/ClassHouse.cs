/*
 * Holds a name and an x, y, z position set through its constructor; its name field hides the
 * inherited object name.
 */
using UnityEngine;

public class ClassHouse : MonoBehaviour {
    public string name;
    public float xPos;
    public float yPos;
    public float zPos;

    public ClassHouse(string newName,float x, float y, float z)
    {
        name = newName;
        xPos = x;
        yPos = y;
        zPos = z;
    }
}
