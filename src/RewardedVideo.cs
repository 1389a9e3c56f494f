/*
 * Handles the MoPubAds reward video. Awake clears isRewardLoaded and initializes the unit, and
 * Start requests a video. The public handlers set the flag on load, call
 * GameController.ResetCounter on this GameObject on completion, or show the level fail panel and
 * an interstitial when showing fails.
 */
using UnityEngine;

public class RewardedVideo : MonoBehaviour
{

    public static bool isRewardLoaded;

    void Awake()
    {
        isRewardLoaded = false;
        MoPubAds.initializeRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }

    // Use this for initialization
    void Start()
    {

        MoPubAds.requestRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnRewardedVideoComplete()
    {
        GetComponent<GameController>().ResetCounter();

    }
    public void OnRewardedVideoLoad()
    {
        isRewardLoaded = true;

    }
    public void OnRewardedVideoFailed()
    {


    }
    public void OnRewardedVideoFailedToShow()
    {
        GetComponent<GameController>().LevelFail.SetActive(true);
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
    }



    public void WatchVideo()
    {
        MoPubAds.showRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }
}
