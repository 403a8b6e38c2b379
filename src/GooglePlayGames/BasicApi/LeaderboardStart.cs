/*
 * Picks whether leaderboard results start at the top scores or center on the player.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1 /* ConstantsVersion.CORE_VALUE */,
        PlayerCentered = 2
    }
}
