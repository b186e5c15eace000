using GoogleMobileAds.Api;
using System;
using UnityEngine;

	// Displays ad requests made using the Mobile Ads C# API.
	public class GoogleMobileAdsDemoScript : MonoBehaviour
	{
        public RewardBasedVideoAd rewardBasedVideo;

        public void Start()
        {
            // Placeholder IDs must be replaced before real ads load.
            string appId = "YOUR_ADMOB_APP_ID";
            // Initialize the Google Mobile Ads SDK.
            MobileAds.Initialize(appId);

            // A single shared instance, so these handlers stay attached for every later load.
            this.rewardBasedVideo = RewardBasedVideoAd.Instance;
            this.rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            this.rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            this.rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            this.rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            this.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            this.rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            //Запрашиваем рекламу
            RequestRewardBasedVideo();
        }
        //Посылаем запрос.
        //Этот метод необходим для полноценной загрузки рекламы после показа от первого вызова.
        //Метод используется внутри скрипта. Так как после клика обрабаотчик закрытия рекламы обновляет объект на новый.

        public void RequestRewardBasedVideo()
        {
        string firstAdId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";

        Debug.Log("Request google ad");

 
        
        AdRequest request = new AdRequest.Builder()
                .AddExtra("max_ad_content_rating", "T")
                .AddTestDevice("YOUR_TEST_DEVICE_ID")

                .Build();
        this.rewardBasedVideo.LoadAd(request, firstAdId);
    } 

        /// <summary>
        /// Показ рекламы, если она загружена
        /// </summary>
 
      public void GetAd()
        {
        Debug.Log("SHOW  ADD!!!");
        // Show is called only when an ad is loaded; otherwise the call does nothing.
        if (CheckAdLoaded()==true)
            {
                this.rewardBasedVideo.Show();
            }           
        }
 
        public bool CheckAdLoaded()
        {
            return rewardBasedVideo.IsLoaded();
        }
 

    // Called when an ad request has successfully loaded.
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");                       
    }

    // Called when an ad request failed to load.
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "+ args.Message );
        Debug.Log("Ad HandleRewardBasedVideoFailedToLoad");
       
    }

    // Called when an ad is shown.
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
        Debug.Log("Ad HandleRewardBasedVideoOpened");
     

    }

    // Called when the ad starts to play.
    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
        Debug.Log("Ad HandleRewardBasedVideoStarted");
 

    }

    // Called when the ad is closed.
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
            print("HandleRewardBasedVideoClosed event received");
            Debug.Log("Ad HandleRewardBasedVideoClosed");
        // A shown ad cannot be replayed, so a new one is requested on close.
        RequestRewardBasedVideo();//Запросили рекламу заново
    }

    // Called when the user should be rewarded for watching a video.
        public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("Ad HandleRewardBasedVideoRewarded");
        print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
        // A second request is also made on reward; with both events one ad view requests two
        // loads.
        RequestRewardBasedVideo();//Запросили рекламу заново
    }

    // Called when the ad click caused the user to leave the application.
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
        Debug.Log("Ad HandleRewardBasedVideoLeftApplication");
    }

    





}
