/*
 * Spawns background map pieces as the camera rises. Each fixed piece appears once, when
 * CameraExtend.cameraCurrent passes its threshold, and after that map6 repeats with no end, each
 * copy placed 11.1 units above the last.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

    public GameObject map1;
    public GameObject map2;
    public GameObject map3;
    public GameObject map4;
    public GameObject map5;
    public GameObject map6;
    bool map1OK = false;
    bool map2OK = false;
    bool map3OK = false;
    bool map4OK = false;
    bool map5OK = false;
    bool map6OK = false;
    bool map7OK = false;

    float PosNew = 0f;
    float PosCur = 33f;
    float offsetY = 5.5f;
	
	// Update is called once per frame
	void Update () {
        if (CameraExtend.cameraCurrent >= 0 && map1OK == false)
        {
            Instantiate(map1, new Vector3(0, 22.0f, 0), Quaternion.identity);
            map1OK = true;
        }
        if(CameraExtend.cameraCurrent >= 11 && map2OK == false)
        {
            Instantiate(map2, new Vector3(0, 33.49f, 0), Quaternion.identity);
            map2OK = true;
        }
        if (CameraExtend.cameraCurrent >= 16.5f && map3OK == false)
        {
            Instantiate(map3, new Vector3(0, 44.62f, 0), Quaternion.identity);
            map3OK = true;
        }
        if (CameraExtend.cameraCurrent >= 22f && map4OK == false)
        {
            Instantiate(map4, new Vector3(0, 55.75f, 0), Quaternion.identity);
            map4OK = true;
        }
        if (CameraExtend.cameraCurrent >= 27.5f && map5OK == false)
        {
            Instantiate(map5, new Vector3(0, 66.88f, 0), Quaternion.identity);
            map5OK = true;
        }
        // PosCur and PosNew are set before the repeating branch below runs, so repeated pieces
        // start at y 88.6.
        if (CameraExtend.cameraCurrent >= 33f && map6OK == false)
        {
            Instantiate(map6, new Vector3(0, 77.5f, 0), Quaternion.identity);
            map6OK = true;
            PosCur = 33f + offsetY;
            PosNew = 88.6f;
        }
        // Both repeating blocks run in the same frame: at camera 38.5, map6 goes to 88.6 and 99.7,
        // PosNew becomes 110.8 and the next trigger becomes 49.5, so each crossing adds two pieces
        // 11.1 apart.
        if(CameraExtend.cameraCurrent >= PosCur && map7OK == false)
        {
            Instantiate(map6, new Vector3(0, PosNew, 0), Quaternion.identity);
            PosCur += offsetY;
            PosNew += 11.1f;
            map7OK = true;
        }
        if (map7OK == true)
        {
            Instantiate(map6, new Vector3(0, PosNew, 0), Quaternion.identity);
            map7OK = false;
            PosNew += 11.1f;
            PosCur += offsetY;
        }
    }

      
}
