/*
 * Keeps the coin count, loads it from PlayerPrefs key CurrentPlayerScore in Start, saves it on
 * every change and shows it in scoreText each frame. When ScoreManager.floorNum first reaches the
 * saved HighFloor value, it plays a sound and spawns highScore. It also opens and closes the
 * social panel, with a sound each way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CoinManager : MonoBehaviour {

    public int scoreCount;
    public Text scoreText;
    public Animator anim;
    public GameObject socialManager, socialChil, highScore;
    Camera cam;
    int oldScore;
    AudioSource ASource, ASource2, ASource3;
    public AudioClip AuClip, AuClip2, AuClip3;
    public GameObject posParHigh;

    /// <summary>
    /// This is static, so the record effect fires at most once until Start clears it.
    /// </summary>
    public static bool asScore = false;

    public Toggle tgl_video;
    TestNetwork testNetwork;
    public GameObject dotNet;
    // Use this for initialization
    void Start () {
        testNetwork = FindObjectOfType<TestNetwork>();

        ASource = gameObject.AddComponent<AudioSource>();
        ASource.clip = AuClip;
        ASource.maxDistance = 7500;
        ASource.playOnAwake = false;
        ASource.loop = false;
        ASource.volume = 1;

        ASource2 = gameObject.AddComponent<AudioSource>();
        ASource2.clip = AuClip2;
        ASource2.maxDistance = 7500;
        ASource2.loop = false;
        ASource2.volume = 1;

        ASource3 = gameObject.AddComponent<AudioSource>();
        ASource3.clip = AuClip3;
        ASource3.maxDistance = 7500;
        ASource3.loop = false;
        ASource3.volume = 1;

        scoreCount = PlayerPrefs.GetInt("CurrentPlayerScore");
        // The record is read only once, so the check compares against the value saved before this
        // scene began.
        oldScore = PlayerPrefs.GetInt("HighFloor");
        asScore = false;
        ScoreManager.floorNum = 0;
    }
	
	// Update is called once per frame
	void Update () {

        // The clamp is made in memory only. A negative saved value stays in PlayerPrefs until the
        // next AddPoints, Reset or SubtractPoints saves over it.
        if (scoreCount < 0)
        {
            scoreCount = 0;
        }
               
        scoreText.text = string.Empty + scoreCount;

        // The oldScore > 0 test skips the effect when no record exists. An Effect value of 0 plays
        // the sound, 1 pauses it and any other value does neither. highScore spawns in every case.
        if (ScoreManager.floorNum >= oldScore && !asScore && oldScore > 0){
            if (PlayerPrefs.GetFloat("Effect") == 0)
            {
                ASource2.Play();
            }
            else if (PlayerPrefs.GetFloat("Effect") == 1)
            {
                ASource2.Pause();
            }
            Instantiate(highScore, new Vector3(0, posParHigh.transform.position.y, posParHigh.transform.position.z), transform.rotation);
            asScore = true;
        }
    }

    public void AddPoints(int pointsToAdd)
    {
        scoreCount += pointsToAdd;
        PlayerPrefs.SetInt("CurrentPlayerScore", scoreCount);
    }

    public void Reset()
    {
        scoreCount = 0;
        PlayerPrefs.SetInt("CurrentPlayerScore", scoreCount);
    }

    public void SubtractPoints(int pointsToSubtract)
    {
        // A result below zero is saved as it is and clamped by the next Update.
        scoreCount -= pointsToSubtract;
        PlayerPrefs.SetInt("CurrentPlayerScore", scoreCount);
    }

    public void ShowSocial()
    {
        if (PlayerPrefs.GetFloat("Effect") == 0)
        {
            ASource.Play();
        }
        else if (PlayerPrefs.GetFloat("Effect") == 1)
        {
            ASource.Pause();
        }
        socialManager.SetActive(true);
    }

    public void CloseSocial()
    {
        if (PlayerPrefs.GetFloat("Effect") == 0)
        {
            ASource3.Play();
        }
        else if (PlayerPrefs.GetFloat("Effect") == 1)
        {
            ASource3.Pause();
        }
        socialChil.GetComponent<Animator>().enabled = true;
        StartCoroutine("delayClose");
    }
    /// <summary>
    /// The hide trigger fires first so its animation can play, and the panel is deactivated 0.75 s
    /// later.
    /// </summary>
    IEnumerator delayClose()
    {
        anim.SetTrigger("isHidden");
        yield return new WaitForSeconds(0.75f);
        socialManager.SetActive(false);
    }
}
