using UnityEngine;

/// <summary>
/// Destroys its object m_delay seconds after it starts.
/// </summary>
public class DestroyAfterDelay : MonoBehaviour
{
    public float m_delay = 2f;

    void Update()
    {
        m_delay -= Time.deltaTime;
        if (m_delay <= 0)
        {
            Destroy(gameObject);
        }
    }
}
