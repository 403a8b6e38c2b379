/*
 * Shows a short-lived "progress/total" popup whenever the current mission advances, and keeps a
 * second readout with the seconds or units still left. The component subscribes in Start, so
 * MissionUpdateEvent reaches Display, which shows the popup and sets a hide timer. Update counts
 * that timer down and hides the popup at zero. GameOverEvent hides it at once. Update also decides
 * each frame whether the countdown readout is visible and rewrites its text only when the
 * whole-number value changes.
 */
using Obdevel;
using UnityEngine;
using UnityEngine.UI;

public class MissionProgressionDisplay : MonoBehaviour
{
    public Text m_text;
    public GameObject m_root;
    public Animator m_animator;
    /// <summary>
    /// Seconds left before the popup hides; zero or below means no hide is pending.
    /// </summary>
    float _timer = 0;

    public Text m_textTimer;
    public GameObject m_rootTimer;
    /// <summary>
    /// Last value written to m_textTimer, so the string is rebuilt only when the whole number
    /// changes; -1 makes the first frame write.
    /// </summary>
    int _lastimer = -1;

    void Start()
    {
        NotificationSystem.Subscribe(this);

        m_root.SetActive(false);
    }

    public void Display(int p_progress, int p_total)
    {
        if (m_animator != null)
        {
            m_animator.CrossFade("Score Up", 0f);
        }

        // A finished count stays on screen for 2 seconds and an unfinished one for 3.
        if (p_progress >= p_total)
        {
            _timer = 2;
        }
        else
        {
            _timer = 3;
        }

        m_root.SetActive(true);
        m_text.text = p_progress + "/" + p_total;
    }

    public void HandleEvent(MissionUpdateEvent p_event)
    {
        // Per-frame travel and score updates set m_audio to false, so only discrete steps play the
        // sound.
        if (p_event.m_audio)
        {
            AudioSystem.PlaySFX("MissionPoint");
        }
        Display((int)p_event.m_mission.m_progression, p_event.m_mission.Data.m_goalValue);
    }

    public void HandleEvent(MissionResetEvent p_event)
    {
        if (Game.User.MissionCurrent != null)
        {
            Mission mission = Game.User.MissionCurrent;
            // A reset while the current mission is still unsuccessful shows the mission info bar.
            if (!mission.Success)
            {
                InfoBar.DisplayMission(4);
            }
        }
    }

    public void HandleEvent(GameOverEvent p_event)
    {
        m_root.SetActive(false);
    }

    void Update()
    {
        if (_timer > 0)
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                m_root.SetActive(false);
            }
        }

        // The countdown is visible only during a running game that is not over, with an unfinished
        // mission that is either timed or a survive mission that has already started counting.
        m_rootTimer.SetActive((
            Game.User.MissionCurrent != null &&
            !Game.User.MissionCurrent.Finished &&
            GameController.Started &&
            !GameController.IsGameOver &&
            (Game.User.MissionCurrent.Data.m_type == MissionType.SessionWithTimer ||
            (Game.User.MissionCurrent.Data.m_goal == MissionGoal.Survive && Game.User.MissionCurrent.m_progression > 0))));

        if (Game.User.MissionCurrent != null && !Game.User.MissionCurrent.Finished && GameController.Started)
        {
            int value = 0;

            if (Game.User.MissionCurrent.Data.m_type == MissionType.SessionWithTimer)
            {
                // Seconds left in a timed mission, e.g. m_timer 60 and CurrentTime 45.7 give 60 -
                // 45 = 15.
                value = (Game.User.MissionCurrent.Data.m_timer - (int)GameController.CurrentTime);
            }
            else
            {
                // Units left to the goal, e.g. goal 30 and progression 12.4 give (int)(1 + 30 -
                // 12.4) = 18.
                value = (int)(1 + Game.User.MissionCurrent.Data.m_goalValue - Game.User.MissionCurrent.m_progression);
            }

            if (_lastimer != value)
            {
                // "##0" prints at least one digit and no decimals, e.g. 15 becomes "15s".
                m_textTimer.text = string.Format("{0:##0}s", value);
                _lastimer = value;
            }
        }

    }
}
