// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): activation is plain,
// and the leaderboard shows the scores that Social.ReportScore kept.
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        public static bool DebugLogEnabled;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static PlayGamesPlatform Activate() { return Instance; }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long score;
            Social.scores.TryGetValue(leaderboardId, out score);
            Debug.Log("Leaderboard " + leaderboardId + ": " + score);
        }
    }
}
