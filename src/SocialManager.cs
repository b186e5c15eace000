/*
 * Sets up and activates Google Play Games as Unity's Social backend on Awake, then starts signing
 * in the local user and logs only whether sign-in succeeded.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialManager : MonoBehaviour
{
    private static Action<bool> pi;

    public void Awake()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate comes after InitializeInstance, so Social.localUser calls go to Play Games.
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
            {
                Debug.Log("Success " + success);
            });
    }

    // Start is called before the first frame update
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}
