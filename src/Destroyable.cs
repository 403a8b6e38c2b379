/*
 * Breaks an object when the player touches it, once per enable. The first player trigger, or a
 * bonus-end notification, hides its child objects and sprite, spawns impact effects from the pool,
 * shakes the main camera and publishes a destroy event. That event carries the position, whether
 * bonus time was running, and the bug flag. OnEnable restores the visuals and clears the flag, so
 * the object can be hit again after being re-enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class Destroyable : MonoBehaviour {

    /// <summary>
    /// Set on the first destroy and blocks repeats until OnEnable clears it.
    /// </summary>
    private bool _destroy;
    public bool IsDestroy { get { return _destroy; } }

    public string m_audio;

    public List<GameObject> m_gameObjects;
    public SpriteRenderer m_spriteRenderer;

    public GameObject m_impact;
    public GameObject m_impactSprite; 

    public bool m_bug;

    public void Awake () {
        NotificationSystem.Subscribe (this);
    }

    public void OnEnable() {
        _destroy = false;
        for (int i = 0; i < m_gameObjects.Count; i++) {
            GameObject go = m_gameObjects[i];
            go.SetActive (true);
        }
        if (m_spriteRenderer != null) {
            m_spriteRenderer.enabled = true;
        }
    }

    public void OnTriggerEnter2D (Collider2D p_other) {
        if (p_other.tag == "Player" && !_destroy) {
            AudioSystem.PlaySFX (m_audio);
            // Points are credited only while bonus time is above zero.
            bool score = PlayerController.BonusTime > 0f;
            Destroy(score);
        }
    }

    /// <summary>
    /// When bonus time ends, every subscribed object still standing is cleared without scoring.
    /// </summary>
    public void HandleEvent (BonusEndEvent p_event) {
        Destroy(false);
    }

    private void Destroy(bool p_score) {
        // The isActiveAndEnabled check means disabled objects ignore the bonus-end event and spawn
        // no effects.
        if (!_destroy && isActiveAndEnabled) {
            _destroy = true;
            for (int i = 0; i < m_gameObjects.Count; i++) {
                GameObject go = m_gameObjects[i];
                go.SetActive (false);
            }
            if (m_spriteRenderer != null) {
                m_spriteRenderer.enabled = false;
            }
            PoolManager.SpawnObject (m_impact, transform.position, Quaternion.identity);
            if (m_impactSprite != null) {
                PoolManager.SpawnObject(m_impactSprite, transform.position, Quaternion.identity);
            }
            System.Collections.Hashtable ht = new System.Collections.Hashtable();
            ht.Add("x", 0.25f);
            ht.Add("y", 0.25f);
            ht.Add("time", 0.25f);
            ht.Add("islocal", true);
            // Shakes the camera 0.25 units on x and y for 0.25 seconds, in local space.
            iTween.ShakePosition (Camera.main.gameObject, ht);
            NotificationSystem.Publish(new DestroyEvent(transform.position, p_score, m_bug));
        }
        
    }
}
