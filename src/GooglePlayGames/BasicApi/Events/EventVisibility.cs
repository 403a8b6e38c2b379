namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// The visibility state of the event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is hidden.
        /// </summary>
        Hidden = 1,
        /// <summary>
        /// The event is revealed.
        /// </summary>
        Revealed = 2,
    }
}
