/*
 * Drives an Animator's Facebook and Blink flags from two fields, pushing them each time the object
 * is enabled or SetEnable is called; because Awake sets the flag first, a button blinks until told
 * otherwise.
 */
using UnityEngine;

public class ButtonBlink : MonoBehaviour {
    public bool m_isFacebook = false;
    private bool _enable = false;

    // Awake
    private void Awake() {
        _enable = true;
    }

    // OnEnable
    private void OnEnable() {
        UpdateDisplay();
    }

    // UpdateDisplay
    private void UpdateDisplay() {
        Animator anim = GetComponent<Animator>();

        if(anim)
        {
            anim.SetBool("Facebook", m_isFacebook);
            anim.SetBool("Blink", _enable);
        }
    }

    // SetEnable
    public void SetEnable(bool p_enable) {
        _enable = p_enable;
        UpdateDisplay();
    }

}
