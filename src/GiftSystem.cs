using Obdevel;
using UnityEngine;

/// <summary>
/// Gifts: the wait before the next one, and skins given for visiting a promoted page.
/// </summary>
public static class GiftSystem
{
    /// <summary>
    /// Seconds until the next gift; zero or less when it is ready or none is scheduled (-1).
    /// </summary>
    public static int RemainingTime
    {
        get { return Game.User.m_nextGiftTimestamp - Utils.Timestamp(); }
    }

    /// <summary>
    /// Opens the skin's page (the Android URL on Android) and gives the skin.
    /// </summary>
    public static void UnlockPromoteSkin(SkinSetting p_skin)
    {
        Application.OpenURL(Application.platform == RuntimePlatform.Android ? p_skin.m_urlAndroid : p_skin.m_url);
        if (!Game.User.m_skins.Contains(p_skin.m_id))
        {
            Game.AddSkin(p_skin);
            NotificationSystem.Publish(new NewSkinEvent(SkinUnlockType.Promotion, p_skin.m_id));
        }
    }
}

public class ReminderGiftEvent
{
}
