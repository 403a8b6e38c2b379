/*
 * Sets the start animation's offset from the curve object's block index: 1 minus an eighth per
 * block, modulo 8, giving 1 down to 0.125. For example, block 3 gives 0.625. It runs at Start and
 * again from CurveObject.SetIndex.
 */
using UnityEngine;

public class CurveOffsetAnimation : MonoBehaviour
{
    public OffsetStartAnimation m_startAnimation;
    public CurveObject m_curveObject;

    float _offset;

    public void Start()
    {
        UpdateOffsetAnimation();
    }

    public void UpdateOffsetAnimation()
    {
        if(m_curveObject != null && m_startAnimation != null)
        {
            _offset = 1f - (m_curveObject.IndexBlock % 8) * 0.125f;

            m_startAnimation.SetOffset(_offset);
        }
    }
}
