/*
 * Shows GameController.Score as text. It refreshes on ScoreUpdateEvent or, when m_autoUpdate is
 * set, whenever polling sees the score change.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScoreDisplay : MonoBehaviour
{
    public Animator m_animator;
    public Text m_text;
    public GameObject m_newRecord;

    public bool m_autoUpdate;

    /// <summary>
    /// Starts at 0, so with auto update a nonzero score refreshes the display on the first frame.
    /// </summary>
    private int _previousScore;

    private void Start()
    {
        NotificationSystem.Subscribe(this);
        m_text.text = GameController.Score.ToString();
    }

    private void Update()
    {
        if(m_autoUpdate)
        {
            if (_previousScore != GameController.Score)
            {
                _previousScore = GameController.Score;
                UpdateDisplay();
            }
        }
    }

    public void HandleEvent(ScoreUpdateEvent p_event)
    {
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        if (m_animator != null)
        {
            // A zero-length crossfade restarts the Score Up state at once on every refresh.
            m_animator.CrossFade("Score Up", 0.0f);
        }

        if(m_newRecord != null)
        {
            // The new-record marker shows only while the score strictly exceeds the previous best.
            m_newRecord.SetActive(GameController.Score > GameController.PreviousBestScore);
        }

        m_text.text = GameController.Score.ToString();
    }
}
