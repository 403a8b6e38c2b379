/*
 * Shows a button as enabled or disabled by setting the Animator's Disable flag and swapping the
 * background to one of four Game.Data sprites, chosen by size and state.
 */
using UnityEngine;
using UnityEngine.UI;

using Obdevel;

public class ButtonDisplay : MonoBehaviour {
    public Image m_background;
    public bool m_large;
    private Animator _animator;
    private bool _enabled;

    // Enable
    public void SetEnable(bool p_enable) {
        _enabled = p_enable;
        // SetEnable may run before Start; the animator is still null then, so only the sprite
        // changes, and Start applies both later.
        UpdateDisplay();
    }

    // Start
    private void Start() {
        _animator = GetComponent<Animator>();
        UpdateDisplay();
    }

    // Update display
    private void UpdateDisplay() {
        if(_animator != null) {
            _animator.SetBool("Disable", !_enabled);
        }

        if(_enabled) {
            if(m_background != null) 
                m_background.sprite = m_large ? Game.Data.m_buttonLarge : Game.Data.m_button;
        } else {
            if(m_background != null) 
                m_background.sprite = m_large ? Game.Data.m_buttonLargeDisabled : Game.Data.m_buttonDisabled;
        }
    }
}
