// Stand-in for GooglePlayGames.PlayGamesPlatform: a sign-in platform whose user never authenticates.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
    public class PlayGamesPlatform : Local {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        // Makes Play Games the platform behind UnityEngine.Social.
        public static PlayGamesPlatform Activate() {
            Social.Active = Instance;
            return Instance;
        }
    }
}
