using UnityEngine.Advertisements;

/// <summary>
/// Shows ads and publishes their result: the skippable one (forced ads) and the rewarded one,
/// whose result goes back to the sender that asked for it.
/// </summary>
public static class AdSystem
{
    const string Skippable = "video";
    const string Rewarded = "rewardedVideo";

    public static bool IsReadySkippableVideo()
    {
        return Advertisement.IsReady(Skippable);
    }

    public static void DisplayAdSkippableVideo()
    {
        Advertisement.Show(Skippable, new ShowOptions {
            resultCallback = r => NotificationSystem.Publish(new VideoAdSkippableCompleteEvent(r == ShowResult.Finished))
        });
    }

    public static void DisplayAdVideo(object p_sender)
    {
        Advertisement.Show(Rewarded, new ShowOptions {
            resultCallback = r => NotificationSystem.Publish(new VideoAdCompleteEvent(p_sender, r == ShowResult.Finished))
        });
    }
}

public class VideoAdCompleteEvent
{
    public object m_sender;
    /// <summary>
    /// True only when the ad was watched to the end.
    /// </summary>
    public bool m_complete;
    public VideoAdCompleteEvent(object p_sender, bool p_complete)
    {
        m_sender = p_sender;
        m_complete = p_complete;
    }
}

public class VideoAdSkippableCompleteEvent
{
    public bool m_complete;
    public VideoAdSkippableCompleteEvent(bool p_complete)
    {
        m_complete = p_complete;
    }
}

/// <summary>
/// An ad offered for a reward (m_currency and m_value describe it).
/// </summary>
public class DisplayAdEvent
{
    public AdType m_type;
    public int m_currency;
    public int m_value;
}

/// <summary>
/// A rewarded ad watched to the end.
/// </summary>
public class WatchAdEvent
{
    public AdType m_type;
    public int m_currency;
    public int m_value;
    public WatchAdEvent(AdType p_type, int p_currency, int p_value)
    {
        m_type = p_type;
        m_currency = p_currency;
        m_value = p_value;
    }
}
