/*
 * Spawns the full-mana particle at x -1.5, five units above the main camera, using this object's
 * rotation; the camera is looked up on first use.
 */
using UnityEngine;

public class ParticalFullMana : MonoBehaviour {
    public GameObject particleFullMana;
    private Camera cam;
    public void ParticalMana()
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
        Instantiate(particleFullMana, new Vector3(-1.5f, cam.transform.position.y + 5, cam.transform.position.z), transform.rotation);
    }
}
