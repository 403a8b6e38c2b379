/*
 * Moves an object along the track by percentage each frame, places it on its side with Pos, and
 * rotates it to the returned angle. Movement is scaled by GameController.SpeedCoef and stops while
 * paused. The player instance starts at 20 percent and calls Recycle once it reaches 60. On each
 * CurveRecycleEvent every follower subtracts one Step, so its place on the world track is kept
 * while the node list shifts. Any follower that drops below 0 percent is released to the pool.
 */
using UnityEngine;

public class CurveFollower : MonoBehaviour
{
    public CurvePosType m_type;
    public CurveController m_controller;
    public bool m_isPlayer;
    public float m_speed;
    public float m_offset;
    public float m_percent;

    private int _index;

    Vector3 _currentPos;
    Vector3 _nextPos;

    float _angle;

    void Start()
    {
        NotificationSystem.Subscribe(this);

        if(m_isPlayer)
        {
            m_percent = 20;
        }
    }

    void Update()
    {
        if(GameController.IsGameOver && m_isPlayer)
        {
            return;
        }

        if (!GameController.IsPaused)
        {
            // Only progress stops while paused; placement below still runs every frame.
            m_percent += m_speed * Time.deltaTime * GameController.SpeedCoef;
        }

        _angle = m_controller.Pos(m_percent + m_offset, out _nextPos, m_type);

        // A non-player on the left side is turned 180 degrees so that it faces the other way from
        // the right-side pose.
        if(!m_isPlayer && m_type == CurvePosType.Left)
        {
            _angle += 180;
        }

        transform.rotation = Quaternion.Euler(0, 0, _angle);

        _currentPos = transform.position;
        _currentPos.x = _nextPos.x;
        _currentPos.y = _nextPos.y;

        transform.position = _currentPos;

        if (m_isPlayer)
        {
            // Recycle leads to CurveRecycleEvent, which pulls m_percent back by Step. With Step
            // 50, 60 becomes 10.
            if (m_percent >= 60)
            {
                m_controller.Recycle();
            }
        }

        if(m_percent < 0)
        {
            PoolManager.ReleaseObject(gameObject);
        }
    }

    public void HandleEvent(CurveRecycleEvent p_event)
    {
        m_percent -= m_controller.Step;
    }
}
