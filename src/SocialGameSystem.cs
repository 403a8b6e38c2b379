/*
 * Keeps one persistent object that signs in to Google Play Games at start, and offers static calls
 * that report scores and show leaderboards once signed in.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialGameSystem : MonoBehaviour
{
    private static SocialGameSystem _instance;

    void Start()
    {
        // The first instance activates the platform and survives scene loads; any later copy
        // destroys itself.
        if (_instance == null)
        {
            _instance = this;
            
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate(ProcessAuthentication);

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void ProcessAuthentication(bool success)
    {
        if (!success)
        {
            Debug.Log("Failed to authenticate");
        }
    }

    public static void ReportScore(int p_score, string p_leaderboard)
    {
        // A null or empty leaderboard id falls back to the best-score board.
        if(string.IsNullOrEmpty(p_leaderboard))
        {
            p_leaderboard = GPGSIds.leaderboard_best_score;
        }

        // Scores are dropped without a message when the user is not signed in.
        if (Social.localUser.authenticated && p_leaderboard != null)
        {
            Social.ReportScore(p_score, p_leaderboard, success =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });
        }
    }

    public static void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }
}
