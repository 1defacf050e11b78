/*
 * Pushes its Rigidbody2D right with a tiny impulse every frame until it touches a house piece. It
 * then plays a landing sound when effects are on and the game isn't over, freezes itself by making
 * the body kinematic, and clears ScoreManager's listHouse.
 */
using UnityEngine;

public class FirmLControl : MonoBehaviour {

    bool checkkOK;
    Rigidbody2D rg;
    AudioSource ASource;
    public AudioClip AuClip;
    ScoreManager scoreManager;
    // Use this for initialization
    void Awake () {
        rg = GetComponent<Rigidbody2D>();
        checkkOK = false;
        scoreManager = FindObjectOfType<ScoreManager>();
        ASource = gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500;
        ASource.loop = false;
        ASource.volume = 1;
    }

    // Update is called once per frame
    void Update () {
        if (!checkkOK){
            // The impulse is 0.002 times frame time. At 60 fps that is about 0.0000333 per frame,
            // so the drift is very slow.
            rg.AddForce(Vector2.right * 0.002f * Time.deltaTime , ForceMode2D.Impulse);
        }
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Only these three tags count. Collisions with anything else leave the object pushed and
        // dynamic.
        if (coll.gameObject.tag == "bigHouse" || coll.gameObject.tag == "topHouse" 
            || coll.gameObject.tag == "smallHouse"){

            // The game-over check guards only the play branch. Effect 1 still pauses the source
            // after game over.
            if (PlayerPrefs.GetFloat("Effect") == 0 && !HouseFloor.OnGameOver)
            {
                ASource.Play();
            }
            else if (PlayerPrefs.GetFloat("Effect") == 1)
            {
                ASource.Pause();
            }

            checkkOK = true;
            // Once kinematic, physics no longer moves the body, and with checkkOK set, Update
            // stops adding force. A later hit clears listHouse again.
            rg.isKinematic = true;
            scoreManager.listHouse.Clear();
        }
    }
}
