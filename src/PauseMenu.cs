/*
 * Pauses the game and resumes it through a three-step countdown that runs in real time while
 * Time.timeScale is 0. Pause blurs the screen, sets GameController.IsPaused and opens at most one
 * pause menu copy. Resume closes it, sets IsResuming and starts the Resuming coroutine, which
 * shows 3, 2 and 1 one real second apart and then restores time and publishes PauseState.Game. The
 * pause button is shown only during a running game that is neither paused nor over, and is
 * refreshed on start, delayed start and game over. The static Instance lets other code force a
 * resume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Obdevel;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Set by every Awake, so the most recent instance receives DisablePause calls.
    /// </summary>
    private static PauseMenu Instance;

    public GameObject m_pauseButton;
    public Text m_resume;

    /// <summary>
    /// Countdown digits still to show before play continues.
    /// </summary>
    int _count = 0;

    public GameObject m_pauseMenu;
    /// <summary>
    /// Spawned pause menu; non-null while open, which keeps Pause from opening a second copy.
    /// </summary>
    GameObject _pauseMenu;

    /// <summary>
    /// Starts the resume countdown through the current instance, and does nothing when none exists.
    /// </summary>
    public static void DisablePause()
    {
        if (Instance != null)
        {
            Instance.Resume();
        }
    }

    public void Awake()
    {
        Instance = this;
        NotificationSystem.Subscribe(this);
    }

    public void HandleEvent(StartGameEvent p_event)
    {
        if (p_event.m_delay)
        {
            UpdateDisplay();
        }
    }

    public void HandleEvent(GameOverEvent p_event)
    {
        UpdateDisplay();
    }

    public void Start()
    {
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        if (m_pauseButton != null)
        {
            m_pauseButton.SetActive((GameController.Started && !GameController.IsPaused && !GameController.IsGameOver));
        }
    }

    public void Pause()
    {
        if (!GameController.IsGameOver)
        {
            BlurSystem.BlurScreen(BlurMode.Normal);
            GameController.IsPaused = true;
            // A resume countdown still running stops here; Resume starts a new one.
            StopAllCoroutines();

            if (m_pauseMenu != null && _pauseMenu == null)
            {
                NotificationSystem.Publish(new PopupDisplayEvent());
                _pauseMenu = Instantiate(m_pauseMenu);
            }

            NotificationSystem.Publish(new PauseEvent(PauseState.Pause));
        }
    }

    public void Resume()
    {
        BlurSystem.BlurStop();
        NotificationSystem.Publish(new PopupHideEvent());
        GameController.IsPaused = false;
        GameController.IsResuming = true;
        if (_pauseMenu != null)
        {
            Destroy(_pauseMenu);
        }

        // Scaled time freezes during the countdown, which is why the waits use real time.
        Time.timeScale = 0;
        _count = 3;
        StartCoroutine(Resuming());

        NotificationSystem.Publish(new PauseEvent(PauseState.Resuming));
    }

    public IEnumerator Resuming()
    {
        // Each call shows one digit and starts the next call after a second, e.g. 3, 2, 1 and then
        // the zero case clears the text, about three seconds in all.
        if (_count == 0)
        {
            m_resume.text = string.Empty;
            Time.timeScale = 1;
            GameController.IsResuming = false;
            NotificationSystem.Publish(new PauseEvent(PauseState.Game));
        }
        else
        {
            AudioSystem.PlaySFX("TimerPause");
            m_resume.text = _count.ToString();
            _count--;

            yield return StartCoroutine(WaitForRealTime(1));

            // Each step starts the next as a new coroutine, so StopAllCoroutines in Pause cuts the
            // chain at any step.
            StartCoroutine(Resuming());
        }
    }

    public IEnumerator WaitForRealTime(float delay)
    {
        while (true)
        {
            // Real time keeps advancing while timeScale is 0, unlike the scaled time that
            // WaitForSeconds uses.
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            break;
        }
    }

    public void OnDestroy()
    {
        // Restores normal speed so that leaving during a countdown does not leave the game frozen.
        Time.timeScale = 1;
    }
}
