namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// State of the Video Capture overlay, an embedded UI within games
    /// to control video capture through an intent or from anywhere within the game.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// No member has the value 0, so a default-initialized field is neither Unknown nor any
        /// real overlay state.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// The overlay is currently shown to the user.
        /// </summary>
        Shown = 1,

        /// <summary>
        /// The overlay has been started to capture video.
        /// </summary>
        Started = 2,

        /// <summary>
        /// The overlay has been stopped to capture video.
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// The overlay has been dismissed and is not being shown to the user.
        /// </summary>
        Dismissed = 4,
    }
}
