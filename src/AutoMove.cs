using UnityEngine;

/// <summary>
/// Moves its object up (the way the run goes) at m_speed units per second.
/// </summary>
public class AutoMove : MonoBehaviour
{
    public float m_speed;

    void Update()
    {
        transform.position += Vector3.up * (m_speed * Time.deltaTime);
    }
}
