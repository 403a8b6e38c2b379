/*
 * Shows the time left until the next mission and lets the player skip the wait with a video ad.
 * The label is rebuilt every frame from Game.User.m_nextMissionTimestamp. A completed ad requested
 * by this instance sets that timestamp to now, which MissionSystem.Update then treats as expired
 * and draws a mission.
 */
using Obdevel;
using UnityEngine;
using UnityEngine.UI;

public class NextMissionTimer : MonoBehaviour
{
    public Text m_text;
    void Start()
    {
        NotificationSystem.Subscribe(this);
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        int timestamp = Utils.Timestamp();
        int rest = Game.User.m_nextMissionTimestamp - timestamp;

        if (m_text != null)
        {
            // The "[T]" placeholder in the localized text is replaced with the formatted remaining
            // time.
            m_text.text = LanguageManager.GetStringForKey("mission.next").Replace("[T]", Utils.FormatTime(rest));
        }
    }

    void Update()
    {
        UpdateDisplay();       
    }

    public void WatchAd()
    {
        AdSystem.DisplayAdVideo(this);
    }

    public void HandleEvent(VideoAdCompleteEvent p_event)
    {
        // Only an ad this instance requested, and only one watched to the end, clears the wait.
        if (p_event.m_sender == this && p_event.m_complete)
        {
            Game.User.m_nextMissionTimestamp = Utils.Timestamp();
            NotificationSystem.Publish(new MissionStackUpdateEvent());
            NotificationSystem.Publish(new WatchAdEvent(AdType.NewMission, 0, 0));
        }
    }
}
