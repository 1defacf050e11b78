/*
 * Plays looping background music and stores the sound-effect setting. Start follows the music
 * toggle's state, ToggleMusic plays or pauses on later changes, and ToggleEffect writes the Effect
 * preference that the other sound scripts read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
    private AudioSource AS_background;
    public AudioClip Au_background;

    public Toggle tgl_music;
    public Toggle tgl_effect;

    // Use this for initialization
    void Start()
    {
        AS_background = this.gameObject.AddComponent<AudioSource>();
        AS_background.clip = Au_background;
        AS_background.maxDistance = 7500;
        AS_background.loop = true;
        AS_background.volume = 1f;

        if (tgl_music.isOn)
        {
            AS_background.Play();
        }
        else if (!tgl_music.isOn)
        {
            AS_background.Pause();
        }
    }

    /// <summary>
    /// Pause keeps the playback position, so turning the music back on resumes it rather than
    /// restarting it.
    /// </summary>
    public void ToggleMusic(bool isOn)
    {
        if (isOn)
        {
            AS_background.Play();
        }
        else
        {
            AS_background.Pause();
        }
    }

    // Every sound reads Effect: 0 plays it, 1 pauses it.
    public void ToggleEffect(bool isOn)
    {
        PlayerPrefs.SetFloat("Effect", isOn ? 0 : 1);
    }



}
