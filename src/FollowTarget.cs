using UnityEngine;

/// <summary>
/// Keeps its object at the target's position plus m_offset, and goes when the target is gone.
/// </summary>
public class FollowTarget : MonoBehaviour
{
    public Vector3 m_offset;
    private Transform _target;

    public void SetTarget(Transform p_target)
    {
        _target = p_target;
    }

    void LateUpdate()
    {
        if (_target == null)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = _target.position + m_offset;
    }
}
