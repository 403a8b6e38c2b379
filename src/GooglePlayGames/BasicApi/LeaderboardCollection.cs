/*
 * Picks which leaderboard collection to query: public or social.
 */
namespace GooglePlayGames.BasicApi
{

    public enum LeaderboardCollection
    {
        Public = 1 /* ConstantsVersion.CORE_VALUE */, Social = 2
    }
}
