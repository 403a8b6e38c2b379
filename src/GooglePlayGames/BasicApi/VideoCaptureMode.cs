namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The capture mode used by a <see cref="VideoRecorder"/>.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// default(VideoCaptureMode) is 0, which is File; Unknown must be set explicitly.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Video is captured and written to a file at a specified location.
        /// </summary>
        File = 0,

        /// <summary>
        /// Video is captured as a buffer of data.
        /// </summary>
        Stream = 1,
    }
}
