/*
 * Runs a screen fade over a persistent overlay and loads scenes behind it. Load wraps the scene
 * change in StartFadeInOut, which covers the screen with an In fade when needed, runs the
 * transition and then uncovers with an Out fade. StartFade only records the mode, duration and
 * callback. Update animates the canvas alpha along m_animationCurve and calls the callback when
 * the fade completes. The static methods use the first instance, which DontDestroyOnLoad keeps
 * across scenes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSystem : MonoBehaviour
{
    private static SceneSystem Instance = null;

    public AnimationCurve m_animationCurve;
    public float m_time;
    public GameObject m_root;
    public CanvasGroup m_canvasGroup;

    private float _currentTime;
    private FadeMode _fade;
    private Action _onFadeFinish;

    private void Awake()
    {
        // Only the first instance registers; a later copy stays idle because no fade is ever
        // started on it.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public static void Load(string p_sceneName)
    {
        StartFadeInOut(() =>
        {
            // Pools are cleared before the new scene loads, while the overlay covers the screen.
            PoolManager.ClearAll();
            SceneManager.LoadScene(p_sceneName);
        });
    }

    public static void StartFadeInOut(Action p_onTransition)
    {
        // If the last fade was Out (the overlay is hidden), an In fade covers the screen first and
        // the transition waits for it. Otherwise the transition runs at once. Either way an Out
        // fade follows and uncovers the new scene.
        if(Instance._fade == FadeMode.Out)
        {
            StartFade(FadeMode.In, () =>
            {
                p_onTransition();
                StartFade(FadeMode.Out);
            });
        }
        else
        {
            p_onTransition();
            StartFade(FadeMode.Out);
        }
    }

    public static void StartFade(FadeMode p_fade, Action p_onFadeFinish = null)
    {

        if (Instance != null)
        {
            // The overlay root is switched on for both modes; only a finished Out fade switches it
            // off.
            Instance.m_root.SetActive(true);

            Instance._fade = p_fade;
            // Restarting the countdown from m_time overrides a fade still running and replaces its
            // callback.
            Instance._currentTime = Instance.m_time;

            Instance._onFadeFinish = p_onFadeFinish;
        }
    }

   
    private void Update()
    {
        if(_currentTime > 0.0f)
        {
            // smoothDeltaTime averages frame times, so one long frame shortens the fade less than
            // deltaTime would.
            _currentTime -= Time.smoothDeltaTime;

            if(_currentTime < 0.0f)
            {
                _currentTime = 0.0f;
            }

            // value runs from 0 to 1 over the fade. With m_time 0.5 and 0.2 left it is 0.6: an In
            // fade sets alpha to curve(0.6), an Out fade to 1 minus that.
            var value = 1.0f - (_currentTime / m_time);

            if (_fade == FadeMode.Out)
            {
                m_canvasGroup.alpha = 1.0f - m_animationCurve.Evaluate(value);
            }
            else
            {
                m_canvasGroup.alpha = m_animationCurve.Evaluate(value);
            }

            // The clamp to 0 makes value reach exactly 1, so the callback fires once. A callback
            // that starts a new fade, as StartFadeInOut's does, resets the countdown so the new
            // fade runs from the next frame.
            if (value >= 1.0f)
            {
                if(_fade == FadeMode.Out)
                {
                    m_root.SetActive(false);
                }

                if(_onFadeFinish != null)
                {
                    _onFadeFinish();
                }
            }
        }
    }
}
