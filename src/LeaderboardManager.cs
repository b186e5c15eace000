/*
 * Reports scores to a leaderboard chosen by game mode through Unity's Social API, and opens the
 * leaderboard UI.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
public class LeaderboardManager : MonoBehaviour
{

    public static void PostScore(GameType highScoreType, int score)
    {
        // Only these four modes post a score; any other GameType sends nothing. Each report is
        // asynchronous, and only the Shadows callback logs the result.
        if (highScoreType == GameType.seconds30)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_30_SECONDS", (bool success) => {

            });
        }
        if (highScoreType == GameType.Survival)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_SURVIVAL", (bool success) => {

            });
        }
        if (highScoreType == GameType.Hardcore)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_HARDCORE", (bool success) => {

            });
        }
        if (highScoreType == GameType.Shadows)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_SHADOWS", (bool success) => {
                Debug.Log("Post " + highScoreType.ToString() + " success " + success);
            });
        }
    }

    public void ShowLeaderBoardUnity()
    {
        Social.ShowLeaderboardUI();
    }

    void ShowLeaderBoardGoogle()
    {
        // Opens the Shadows board directly through the Google Play Games platform rather than
        // through Social.
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_SHADOWS");
    }
}
