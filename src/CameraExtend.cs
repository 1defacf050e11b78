/*
 * Sits on the camera rig, which carries Main Camera, the crane and its waypoints. Increase raises the
 * rig's target height, IncreaseNor raises it to its normal height over the tower, Decrease takes it
 * back down to where it started and ResetPos puts it there at once. Update moves the rig toward the
 * target; doneIncrease is true while it moves. cameraCurrent is the rig's height and cameraPosition
 * the lowest height still in view: a top house below it is lost.
 */
using UnityEngine;

public class CameraExtend : MonoBehaviour {

    public static bool doneIncrease;
    public static float cameraCurrent;
    public static float cameraPosition;

    public float speed = 3f;
    public float viewBelow = 2.5f;
    float yStart;
    float yTarget;

    void Awake () {
        yStart = transform.position.y;
        yTarget = yStart;
        cameraCurrent = yStart;
        cameraPosition = yStart - viewBelow;
    }

    // Update is called once per frame
    void Update () {
        Vector3 pos = transform.position;
        pos.y = Mathf.MoveTowards(pos.y, yTarget, speed * Time.deltaTime);
        transform.position = pos;
        doneIncrease = pos.y != yTarget;
        cameraCurrent = pos.y;
        cameraPosition = pos.y - viewBelow;
    }

    public void Increase(float amount)
    {
        yTarget += amount;
    }

    /// <summary>
    /// The normal height follows the floor count: big houses are one unit high, the top house and
    /// the small houses 1.17. The rig never goes down here.
    /// </summary>
    public void IncreaseNor()
    {
        float floors = ScoreManager.floorNum;
        float height = floors <= 9 ? floors : 9 + 1.17f * (floors - 9);
        if (yStart + height > yTarget)
        {
            yTarget = yStart + height;
        }
    }

    public void Decrease()
    {
        yTarget = yStart;
    }

    public void ResetPos()
    {
        yTarget = yStart;
        transform.position = new Vector3(transform.position.x, yStart, transform.position.z);
    }
}
