/*
 * Sets a flag and publishes an empty obstacle event when the player touches it, unless the linked
 * destroyable is already destroyed. The flag resets on enable.
 */
using UnityEngine;

public class ObstacleEvent {
}

public class Obstacle : MonoBehaviour {

    public Destroyable m_destroyable;
    public bool m_collision;

    public void OnEnable() {
        m_collision = false;
    }

    public void OnTriggerEnter2D (Collider2D p_other) {
        if (m_destroyable == null || !m_destroyable.IsDestroy) {
            if (p_other.tag == "Player") {
                m_collision = true;
                NotificationSystem.Publish (new ObstacleEvent());
            }
        }
    }
}
