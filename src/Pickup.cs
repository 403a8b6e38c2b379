using UnityEngine;

/// <summary>
/// A currency or bonus pickup on the curve: touching the player publishes CollectEvent (or
/// BonusEvent) and the pickup goes back to its pool.
/// </summary>
public class Pickup : MonoBehaviour
{
    public bool m_bonus;

    public void OnTriggerEnter2D(Collider2D p_other)
    {
        if (p_other.tag == "Player")
        {
            if (m_bonus)
            {
                NotificationSystem.Publish(new BonusEvent());
            }
            else
            {
                NotificationSystem.Publish(new CollectEvent());
            }
            PoolManager.ReleaseObject(gameObject);
        }
    }
}
