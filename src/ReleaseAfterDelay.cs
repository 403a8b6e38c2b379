/*
 * Returns a pooled object to PoolManager m_delay seconds after each time it is enabled.
 */
using UnityEngine;

public class ReleaseAfterDelay : MonoBehaviour
{
    public float m_delay = 1.0f;

    private void OnEnable()
    {
        Invoke("Release", m_delay);
    }

    public void Release()
    {
        PoolManager.ReleaseObject(gameObject);
    }
}
