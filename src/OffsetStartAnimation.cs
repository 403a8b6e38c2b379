/*
 * Starts an object's animation at a random point so copies of the same object are not in step.
 * Start fills any missing Animation or Animator reference from the same GameObject, picks an
 * offset between 0 and 1, and passes it to SetOffset. SetOffset restarts the legacy clip from that
 * normalized time and replays the Animator's current layer-0 state from it.
 */
using UnityEngine;

public class OffsetStartAnimation : MonoBehaviour
{
    public Animator m_animator;
    public Animation m_animation;
    void Start()
    {
        float offset = UnityEngine.Random.Range(0, 1f);

        if (m_animation == null)
        {
            m_animation = GetComponent<Animation>();
        }
        if (m_animator == null)
        {
            m_animator = GetComponent<Animator>();
        }
        SetOffset(offset);
    }

    public void SetOffset(float p_offset)
    {
        if (m_animation != null)
        {
            m_animation.Stop();
            // The legacy clip is stopped before its normalized time is set so that Play starts it
            // from the offset.
            m_animation[m_animation.clip.name].normalizedTime = p_offset;
            m_animation.Play();
        }
        if (m_animator != null)
        {
            AnimatorStateInfo animstate = m_animator.GetCurrentAnimatorStateInfo(0);
            // The current layer-0 state is replayed at the offset fraction of its length.
            m_animator.Play(animstate.fullPathHash, -1, p_offset);
        }
    }
}
