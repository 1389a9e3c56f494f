/*
 * Runs one level's flow: Awake resets time and the static flag, loads an ad and applies the saved
 * mute setting, the button handlers pause, resume and load scenes, and MissionComplete or
 * MissionFail show the end screens, unlock levels and mute audio. Next and restart both load the
 * Level1 scene, with ScrollerHandler.LevelNumber choosing its content.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {
    public GameObject PauseScreen, LevelFail, LevelComplete, RewardScreen;
    SoundManager sound_script;
     DialogueManager dialogue_script;
	// Use this for initialization

     public static bool FromGp;
    AudioSource[] sources;
    public GameObject[] filledStars;
    public GameObject canvasCamera;
    Canvas canvasObj;
	void Awake () {
        canvasObj = FindObjectOfType<Canvas>();
        FromGp = false;
        Time.timeScale = 1;
          MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        MoPubAds.hideBanner();
		sources = FindObjectsOfType<AudioSource> ();
		// GetInt returns 0 for a missing key, so sound starts muted until the preference is saved
		// as non-zero.
		if (PlayerPrefs.GetInt ("Sound") == 0) {

			foreach (AudioSource source in sources) {
				source.mute = true;

			}
		}
	}
    void ChangeCanvasCamera()
    {
        canvasCamera.SetActive(true);
        canvasObj.renderMode = RenderMode.ScreenSpaceCamera;
    }
	void Start () {
         sound_script = GameObject.Find("_SoundManager").GetComponent<SoundManager>();
         Application.CaptureScreenshot("screenshot.png");

        dialogue_script = FindObjectOfType<DialogueManager>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void PauseBtn()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        sound_script.PlayButtonClick();
        Time.timeScale = 0;
        PauseScreen.SetActive(true);
    }
    public void ResumeBtn()
    {
        sound_script.PlayButtonClick();
        Time.timeScale = 1;
        PauseScreen.SetActive(false);
    }
    public void MenuBtn()
    {
        sound_script.PlayButtonClick();
        SceneManager.LoadScene("MainMenu");
    }
    public void RestartBtn()
    {
        sound_script.PlayButtonClick();
        SceneManager.LoadScene("Level1");
    }
    public void NextBtn()
    {
        FromGp = true;
        sound_script.PlayButtonClick();
        ScrollerHandler.LevelNumber++;
        SceneManager.LoadScene("Level1");
    }
    public void MissionComplete()
    {
        ChangeCanvasCamera();
        // The canvas renders through a camera for two seconds before DelayEnded pauses the game
        // and returns it to overlay mode.
        Invoke("DelayEnded", 2f);
        SoundOnlyTaskComplete();
        
        sound_script.PlayWinSound();
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        if (ScrollerHandler.LevelNumber == 2 || ScrollerHandler.LevelNumber == 6)
        {
            dialogue_script.ReviewScreenShow();
        }
        if (ScrollerHandler.LevelNumber == 9) 
        {
            dialogue_script.FinalScreenShow();
        }
        // Unlocks the next level only when the one just won is the highest unlocked, e.g. level 3
        // with Locked 3 sets Locked to 4.
        if (ScrollerHandler.LevelNumber == PlayerPrefs.GetInt("Locked"))
        {
            PlayerPrefs.SetInt("Locked", PlayerPrefs.GetInt("Locked")+1);
        }
        // Same rule for a second counter offset by five: level 7 with LockedNew 2 sets it to 3.
        if (ScrollerHandler.LevelNumber - 5 == PlayerPrefs.GetInt("LockedNew"))
        {
            PlayerPrefs.SetInt("LockedNew", PlayerPrefs.GetInt("LockedNew")+1);
        }
        if(ScrollerHandler.LevelNumber<9)
        LevelComplete.SetActive(true);

        // Hides the first collideValue star objects, e.g. 2 hides filledStars[0] and [1];
        // collideValue must not exceed the array length.
        for (int i = 0; i < Parking.collideValue; i++)
        {
            filledStars[i].SetActive(false);
        }
    }
    void DelayEnded()
    {
        Time.timeScale = 0;                
        canvasObj.renderMode= RenderMode.ScreenSpaceOverlay;
    }
    public void MissionFail()
    {
        Time.timeScale = 0;
        
        // With a rewarded video ready the reward screen is shown instead of the fail screen, and
        // audio stays on.
        if (RewardedVideo.isRewardLoaded ==false)
        {
           SoundOnlyTaskComplete();  
           sound_script.PlayFailSound();
            LevelFail.SetActive(true);
            MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        }
        else
        {
            RewardScreen.SetActive(true);
        }
    }
    public void ResetCounter()
    {
        Time.timeScale = 1;
        Parking.collideValue=0;

    }

	void SoundOnlyTaskComplete(){
		// Fetched again so sources created after Awake are muted too.
		sources = FindObjectsOfType<AudioSource> ();
		foreach (AudioSource source in sources) {
			source.mute = true;

		}
	}
}
