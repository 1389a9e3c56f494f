/*
 * Runs the main menu. On load it clears GameController.FromGp, resets the time scale, starts the
 * banner and an interstitial, and applies the saved Sound setting. The button methods play a click
 * and then open scenes, panels or links. Sound is stored as 1 for on and 0 for muted, and
 * CheckSound applies it to every AudioSource found at that moment.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    public AudioClip buttonClick;
    public AudioSource source;
    public GameObject exitScreen;
    public GameObject removeAds;

    public GameObject settingScreen;
    bool soundOn;
    public Image soundBtn;

    public Sprite offSound;
    public Sprite onSound;
    AudioSource[] sources;

    void Awake()
    { 
        // Cleared so that LevelSelectionScript takes its path without FromGp and starts from the
        // first level of the chosen mode.
        GameController.FromGp = false;
        Time.timeScale = 1f;

        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId);

    }

    // Use this for initialization
    void Start()
    {
        // A first launch has no Sound key, and defaulting it to 1 keeps sound on.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        
        MoPubAds.showBanner();
        MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        AGameUtils.initAnalytics();
        CheckSound();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the remove-ads button hides as soon as RemoveAds becomes 1.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            removeAds.SetActive(false);
        }

    }


    public void PlayBtn()
    {

        source.PlayOneShot(buttonClick);
        SceneManager.LoadScene("LevelSelection");
    }

    public void ExitBtn()
    {

        MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        source.PlayOneShot(buttonClick);
        exitScreen.SetActive(true);
    }

    public void YesExit()
    {
        
        source.PlayOneShot(buttonClick);
        Application.Quit();
    }

    public void NoExit()
    {

        source.PlayOneShot(buttonClick);
        exitScreen.SetActive(false);
    }

    public void MoreApps()
    {


        source.PlayOneShot(buttonClick);
        AGameUtils.moreAppsLink();

    }

    public void RateUs()
    {

        source.PlayOneShot(buttonClick);
        AGameUtils.rateUsLink();

    }

    public void SettingBtn()
    {
        source.PlayOneShot(buttonClick);
        settingScreen.SetActive(true);
    }
    /// <summary>
    /// soundOn follows the saved setting through CheckSound, so each press turns it the other way.
    /// </summary>
    public void SoundBtn()
    {
        if (!soundOn)
        {
            soundOn = true;
            PlayerPrefs.SetInt("Sound", 0);
            CheckSound();
        }
        else
        {
            soundOn = false;
            PlayerPrefs.SetInt("Sound", 1);
            CheckSound();
        }

    }

    void CheckSound()
    {
        // FindObjectsOfType returns only active objects, so sources activated later keep their own
        // mute state. A Sound value other than 0 or 1 leaves the sources, soundOn and the icon
        // unchanged.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            sources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource source in sources)
            {

                source.mute = true;
            }
            soundOn = true;
            soundBtn.sprite = offSound;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            sources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource source in sources)
            {

                source.mute = false;
            }
            soundOn = false;
            soundBtn.sprite = onSound;
        }
    }

    public void GameClick(string str)
    {
        Application.OpenURL(str);
        source.PlayOneShot(buttonClick);
    }

    public void Close(GameObject obj)
    {
        source.PlayOneShot(buttonClick);
        obj.SetActive(false);
    }
    public void ChangeControl(int i)
    {
        PlayerPrefs.SetInt("Controls", i);
    }
}
