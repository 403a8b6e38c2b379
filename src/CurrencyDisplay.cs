/*
 * Shows the user's currency as formatted text and replays a ScoreUp animation each time a currency
 * update is published. With m_disableInit set, the text keeps its scene value until the first
 * update.
 */
using UnityEngine;
using UnityEngine.UI;

using Obdevel;

public class CurrencyDisplay : MonoBehaviour {
    public Animator m_animator;
	public Text m_text;
    public bool m_disableInit = false;

    // Start
    private void Start() {
        if(!m_disableInit) {
            UpdateDisplay();
        }

        NotificationSystem.Subscribe(this);
    }

    // OnCurrencyUpdate
    public void HandleEvent(CurrencyUpdateEvent p_event) {
        UpdateDisplay();
        // Zero duration and start time 0 switch to the state at once, so rapid pickups replay it
        // from the beginning each time.
        m_animator.CrossFade("ScoreUp", 0.0f, -1, 0.0f);
    }

    // UpdateDisplay
    private void UpdateDisplay() {
        m_text.text = Utils.FormatNumber(Game.User.m_currency);
    }
}
