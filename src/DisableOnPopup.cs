/*
 * Hides its object while a popup is displayed and shows it again when the popup hides, subscribing
 * once in Awake.
 */
using UnityEngine;

public class DisableOnPopup : MonoBehaviour {
    // Awake
    private void Awake() {
        NotificationSystem.Subscribe(this);
    }

    // Event
    public void HandleEvent(PopupDisplayEvent p_event) {
        gameObject.SetActive(false);
    }

    // Event
    public void HandleEvent(PopupHideEvent p_event) {
        gameObject.SetActive(true);
    }
}
