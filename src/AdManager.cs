/*
 * Grants quiz tips for watching rewarded video ads and shows the remaining tip count in a label. A
 * request uses a loaded Google video, and falls back to a Unity Ads video when none is loaded or a
 * Google load fails. Both reward paths resume the game and then spend one tip through ShowTip.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdManager : MonoBehaviour
{
    [SerializeField] GameObject gameCanvas;
    [SerializeField] private int tipsCount = 2;
    [SerializeField] private Text tipCountText;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Handlers are attached here and detached in OnDisable, so the shared ad instance stops
    /// calling a disabled manager. The battle pass adds one tip; for example, the default 2 becomes
    /// 3.
    /// </summary>
    void OnEnable()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        if (IAPData.battlePassBuyed)
        {
            tipsCount++;
        }
        tipCountText.text = tipsCount.ToString();
    }
    void OnDisable()
    {
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("Fail google ad loading. Loading unity ad");
        ShowRewardedVideo();
    }

    private void HandleRewardBasedVideoRewarded(object sender, Reward e)
    {
        Debug.Log("All good google ad showed");
        OnAdShowComplete();
        ShowTip();
    }

    void Update()
    {
    }

    /// <summary>
    /// Nothing happens once tipsCount reaches 0. Battle pass owners get the tip at once, with no
    /// ad.
    /// </summary>
    public void ShowGoogleRewardedVideo()
    {
        if (tipsCount > 0)
        {
            if (IAPData.battlePassBuyed)
            {
                ShowTip();
            }
            else
            {
                var googleMob = FindObjectOfType<GoogleMobileAdsDemoScript>();
                if (googleMob.CheckAdLoaded())
                {
                    googleMob.GetAd();
                }
                else
                {
                    ShowRewardedVideo();
                }

                Debug.Log("Ad isLoaded == " + googleMob.CheckAdLoaded());
            }
        }

    }
    /// <summary>
    /// Hides the game canvas and sets timeScale to 0 while the ad plays. HandleShowResult undoes
    /// both, whatever the result.
    /// </summary>
    void ShowRewardedVideo ()
    {
        ShowOptions options = new ShowOptions ();
        options.resultCallback = HandleShowResult;

        gameCanvas.SetActive(false);
        Time.timeScale = 0;
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Only a finished video grants a tip; a skipped or failed one just resumes the game. After a
    /// reward, a Google ad is requested if none is loaded, so the next request can use it.
    /// </summary>
    void HandleShowResult (ShowResult result)
    {
        if(result == ShowResult.Finished) {
            Debug.Log("Video completed - Offer a reward to the player");
            OnAdShowComplete();
            ShowTip();
            var googleMob = FindObjectOfType<GoogleMobileAdsDemoScript>();
            if (!googleMob.CheckAdLoaded())
            {
                googleMob.RequestRewardBasedVideo();
            }
        }else if(result == ShowResult.Skipped) {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            OnAdShowComplete();
        }else if(result == ShowResult.Failed) {
            Debug.LogError("Video failed to show");
            OnAdShowComplete();
        }
    }
    void OnAdShowComplete()
    {
        Time.timeScale = 1;
        gameCanvas.SetActive(true);
    }

    /// <summary>
    /// If no BaseGameController is found, the tip is still spent but no tip action runs.
    /// </summary>
    void ShowTip ()
    {
        tipsCount--;
        tipCountText.text = tipsCount.ToString();
        BaseGameController gameController = FindObjectOfType<BaseGameController>();
        if (gameController) { gameController.TipActions(); }
    }
}
