/*
 * Spawns one background effect per altitude band as the tower rises. Each effect has a range of
 * ScoreManager.floorNum values and, except the first, a minimum camera height. Each static flag
 * serves two purposes: once set, it stops the effect from spawning again, and the matching
 * movement script reads it to decide whether to move. Start clears the flags, so a new scene
 * re-arms the spawns.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {

    public GameObject effect0, effect1, effect_boat, effect_air, effect_plane, effect_plane2, effect_rocket,
        effect_satellite_0, effect_satellite_1, effect_ufo, effect_ufo2, echeck_point120Par;
    GameObject cam;

    public static bool Echeck1, Echeck2, EcheckAir, EcheckBoat,
        EcheckPlane, EcheckPlane2, EcheckRocket,
        EcheckSatellite_0, EcheckSatellite_1,
        EcheckUfo, EcheckUfo2, EcheckPoint120Par;
    // Use this for initialization
    void Start () {

        // The camera is found by name, and Update reads it every frame, so the scene needs an
        // object called Main Camera.
        cam = GameObject.Find("Main Camera");
        
        Echeck1 = false;
        Echeck2 = false;
        EcheckAir = false;
        EcheckBoat = false;
        EcheckPlane = false;
        EcheckPlane2 = false;
        EcheckRocket = false;
        EcheckSatellite_0 = false;
        EcheckSatellite_1 = false;
        EcheckUfo = false;
        EcheckUfo2 = false;
        EcheckPoint120Par = false;
    }
	
	// Update is called once per frame
	void Update () {

        // The first effect depends on the floor count alone. Every later band also needs the
        // camera to have risen far enough.
        if (ScoreManager.floorNum >= 3 && ScoreManager.floorNum < 10 && !Echeck1)
        {
            Instantiate(effect0, new Vector3(-4, cam.transform.position.y, 0), transform.rotation);
            Echeck1 = true;
        }

        // The band limits are inclusive, so floor 20 lies in two bands. Each flag still lets its
        // effect spawn once.
        if (ScoreManager.floorNum >= 10 && ScoreManager.floorNum <= 20)
        {

            if (cam.transform.position.y >= 11 && !Echeck2)
            {
                Instantiate(effect1, new Vector3(4, cam.transform.position.y, 0), transform.rotation);
                Echeck2 = true;
            }
        }
        if (ScoreManager.floorNum >= 20 && ScoreManager.floorNum <= 30)
        {

            // For example, at floor 25 with the camera at y 22.4, the boat spawns at (-4, 25.4,
            // 0).
            if (cam.transform.position.y >= 22 && !EcheckBoat)
            {
                Instantiate(effect_boat, new Vector3(-4, cam.transform.position.y + 3, 0), transform.rotation);
                EcheckBoat = true;
            }
        }

        if (ScoreManager.floorNum >= 30 && ScoreManager.floorNum <= 40)
        {

            if (cam.transform.position.y >= 33 && !EcheckAir)
            {
                // Two effect_air copies spawn at different heights below the camera. One flag
                // covers both.
                Instantiate(effect_air, new Vector3(-2, cam.transform.position.y - 5.5f, 0), transform.rotation);
                Instantiate(effect_air, new Vector3(2, cam.transform.position.y - 7.5f, 0), transform.rotation);
                EcheckAir = true;
            }
        }

        if (ScoreManager.floorNum >= 40 && ScoreManager.floorNum <= 50)
        {

            if (cam.transform.position.y >= 46 && !EcheckPlane)
            {
                Instantiate(effect_plane, new Vector3(4, cam.transform.position.y, 0), transform.rotation);
                EcheckPlane = true;
            }
        }

        if (ScoreManager.floorNum >= 50 && ScoreManager.floorNum <= 60)
        {

            if (cam.transform.position.y >= 57 && !EcheckPlane2)
            {
                Instantiate(effect_plane2, new Vector3(-4, cam.transform.position.y, 0), transform.rotation);
                EcheckPlane2 = true;
            }
        }

        if (ScoreManager.floorNum >= 60 && ScoreManager.floorNum <= 70)
        {
            
            if (cam.transform.position.y >= 67 && !EcheckRocket)
            {
                // This scale is written to the referenced prefab itself, so the copy spawned next
                // inherits it.
                effect_rocket.transform.localScale = new Vector3(1, 1, 0);
                Instantiate(effect_rocket, new Vector3(-4, cam.transform.position.y - 5.5f, 0), transform.rotation);
                EcheckRocket = true;
            }
        }
        if (ScoreManager.floorNum >= 70 && ScoreManager.floorNum <= 80)
        {

            if (cam.transform.position.y >= 77 && !EcheckSatellite_0)
            {
                Instantiate(effect_satellite_0, new Vector3(4, cam.transform.position.y, 0), transform.rotation);
                EcheckSatellite_0 = true;
            }
        }

        if (ScoreManager.floorNum >= 80 && ScoreManager.floorNum <= 90)
        {

            if (cam.transform.position.y >= 88 && !EcheckSatellite_1)
            {
                Instantiate(effect_satellite_1, new Vector3(-4, cam.transform.position.y, 0), transform.rotation);
                EcheckSatellite_1 = true;
            }
        }

        if (ScoreManager.floorNum >= 90 && ScoreManager.floorNum <= 100)
        {
            
            if (cam.transform.position.y >= 99 && !EcheckUfo)
            {                
                Instantiate(effect_ufo, new Vector3(-4, cam.transform.position.y, 0), transform.rotation);
                EcheckUfo = true;
            }
        }

        // Floors 101 to 104 and 116 to 119 lie in no band, so nothing spawns there.
        if (ScoreManager.floorNum >= 105 && ScoreManager.floorNum <= 115)
        {

            if (cam.transform.position.y >= 115 && !EcheckUfo2)
            {
                Instantiate(effect_ufo2, new Vector3(5, cam.transform.position.y - 3, 0), transform.rotation);
                EcheckUfo2 = true;
            }
        }

        if (ScoreManager.floorNum >= 120 && ScoreManager.floorNum <= 130) {

            if (cam.transform.position.y >= 122 && !EcheckPoint120Par) {
                // This effect keeps the prefab's own rotation. The others take the manager's
                // rotation.
                Instantiate(echeck_point120Par, new Vector3(0, cam.transform.position.y + 5, 0), echeck_point120Par.transform.rotation);
                EcheckPoint120Par = true;
            }
        }

    }
}
