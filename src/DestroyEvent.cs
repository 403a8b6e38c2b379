/*
 * A message holding a position and two flags, score and bug, each set once by the constructor.
 */
using UnityEngine;

public class DestroyEvent
{
    public Vector3 m_pos;
    public bool m_score;
    public bool m_bug;

    public DestroyEvent(Vector3 p_pos, bool p_score, bool p_bug)
    {
        m_pos = p_pos;
        m_score = p_score;
        m_bug = p_bug;
    }
}
