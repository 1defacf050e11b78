/*
 * While the floor count is between 10 and 25, sets the animation flag and plays a sound every 3
 * seconds; between floors 16 and 24 it also spawns one rain object 5.5 units above the camera.
 * HideAnim turns the animation flag off.
 */
using UnityEngine;

public class Map1Controller : MonoBehaviour {
    private AudioSource ASource;
    public AudioClip AuClip;
    public GameObject rain;
    public Animator anim;
    public GameObject cam;
    float waitTime = 3f;

    // Use this for initialization
    void Start () {
        ASource = this.gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500;
        ASource.loop = false;
        ASource.volume = 1f;
    }
	
	// Update is called once per frame
	void Update () {
        if (ScoreManager.floorNum >= 10 && ScoreManager.floorNum <= 25)
        {
            waitTime -= Time.deltaTime;

            // The timer restarts at 3 after each trigger; nothing here turns the flag off except
            // HideAnim.
            if (waitTime < 0)
            {
                anim.SetBool("isRun", true);
                if (PlayerPrefs.GetFloat("Effect") == 0)
                {
                    ASource.Play();
                }
                else if (PlayerPrefs.GetFloat("Effect") == 1)
                {
                    ASource.Pause();
                }
                waitTime = 3f;
            }
         
            // UIManager.rain stops rain from spawning again while it stays true.
            if(ScoreManager.floorNum >= 16 && ScoreManager.floorNum <= 24 && UIManager.rain == false)
            {
                Instantiate(rain, new Vector3(3.5f, cam.transform.position.y + 5.5f, 0), rain.transform.rotation);
                UIManager.rain = true;
            }
        }
    }

    public void HideAnim()
    {
        anim.SetBool("isRun", false);
    }
}
