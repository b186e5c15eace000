/// <summary>
/// Exposes leaderboard identifiers as constants for the timed and survival modes.
/// </summary>
public static class GPGSIds {
    public const string leaderboard_30_seconds = "LEADERBOARD_30_SECONDS_ID";
    public const string leaderboard_survival = "LEADERBOARD_SURVIVAL_ID";
}
