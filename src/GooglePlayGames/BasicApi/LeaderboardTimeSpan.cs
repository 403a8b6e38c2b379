/*
 * Picks the leaderboard period: daily, weekly or all-time scores.
 */
namespace GooglePlayGames.BasicApi
{

    public enum LeaderboardTimeSpan
    {
        Daily = 1 /* ConstantsVersion.CORE_VALUE */, Weekly = 2, AllTime = 3
    }
}
