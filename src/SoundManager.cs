/*
 * Plays one-shot clips: end-of-level sounds through sourceEnd, and button and tool sounds through
 * source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{


    public AudioClip failClip;
    public AudioClip winClip;
    public AudioClip buttonClip;
    public AudioClip hammarClip;
    public AudioClip paintClip;
    public AudioClip weldingClip;
    public AudioSource source;
    public AudioSource sourceEnd;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    public void PlayFailSound()
    {
        // With Sound set to 1, sourceEnd is re-enabled and unmuted in case a mute pass switched it
        // off. With 0 it is left as it is, and the clip is still passed to PlayOneShot.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Debug.Log("comig sound fail");
            sourceEnd.enabled = true;
            sourceEnd.mute = false;
        }
        sourceEnd.PlayOneShot(failClip);
    }

    public void PlayWinSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Debug.Log("comig sound fail");
            sourceEnd.enabled = true;
            sourceEnd.mute = false;
        }
        sourceEnd.PlayOneShot(winClip);
    }



    public void PlayButtonClick()
    {
        // source is not checked against the Sound setting, so it relies on its own mute state.
        source.PlayOneShot(buttonClip);
    }



    public void HammerSound()
    {
        source.PlayOneShot(hammarClip);
    }

    public void PaintSound()
    {
        source.PlayOneShot(paintClip);
    }

    public void WeldingSound()
    {
        source.PlayOneShot(weldingClip);
    }
}
