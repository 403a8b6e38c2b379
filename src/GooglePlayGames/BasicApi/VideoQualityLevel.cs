namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The video quality level used when capturing video.
    /// 
    /// <p>Note: Quality requirements will vary from device to device.
    /// The actual quality level setting may vary based on the device's capabilities.
    /// </p>
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// default(VideoQualityLevel) is SD, not Unknown; values rise with quality from 0 to 3.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Standard definition video.
        /// </summary>
        SD = 0,

        /// <summary>
        /// High definition video.
        /// </summary>
        HD = 1,

        /// <summary>
        /// Extra high definition video.
        /// </summary>
        XHD = 2,

        /// <summary>
        /// Full high definition video.
        /// </summary>
        FullHD = 3,
    }
}
