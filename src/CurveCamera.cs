/*
 * Keeps the camera's x and y on the track's centre line a little ahead of a follower, and zooms
 * the orthographic view by how far the nearby track leans from vertical. Each frame, Update
 * measures that lean from two centre samples ten percent apart and eases the size between 10 and
 * 15. It then places the camera and eases the look-ahead offset toward m_offset, or toward half of
 * it while bonus time runs. A CurveInitEvent places the camera once the track exists.
 */
using UnityEngine;

public class CurveCamera : MonoBehaviour
{
    public CurveController m_controller;
    public CurveFollower m_follower;
    public float m_angle;

    public float m_speed;
    public float m_offset;
    float _currentOffset;

    Vector3 _currentPos;
    Vector3 _nextPos;

    float _angle;
    Vector3 _p2;
    Vector3 _p3;

    private void Awake()
    {
        NotificationSystem.Subscribe(this);
    }

    private void Update()
    {
        if(m_follower != null)
        {
            m_angle = Angle(m_follower.m_percent + m_follower.m_offset);
            // Angle is already folded into 0..90, so m_angle/90 maps a vertical stretch to size 10
            // and a horizontal one to 15. The outer Lerp, at twice deltaTime, smooths jumps
            // between frames.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, Mathf.Lerp(10, 15, m_angle / 90), Time.deltaTime * 2);

            UpdatePos(false);

            if (PlayerController.BonusTime > 0)
            {
                _currentOffset = Mathf.Lerp(_currentOffset, m_offset / 2, Time.deltaTime);
            }
            else
            {
                _currentOffset = Mathf.Lerp(_currentOffset, m_offset, Time.deltaTime);
            }
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(_p2, 1);
        Gizmos.DrawWireSphere(_p3, 1);
    }

    public float Angle(float p_percent)
    {
        // Both samples are clamped to 0..100, so near either end of the track the chord spans less
        // than ten percent.
        m_controller.Pos(Mathf.Max(0, p_percent - 5), out _p2, CurvePosType.Center);
        m_controller.Pos(Mathf.Min(100, p_percent + 5), out _p3, CurvePosType.Center);

        float _angle = Vector3.Angle(_p3 - _p2, Vector3.up);
        // Vector3.Angle gives 0..180, and PingPong folds that into 0..90. For example, 120 becomes
        // 60, so climbing or descending at the same slant gives the same zoom.
        _angle = Mathf.PingPong(_angle, 90);

        return _angle;
    }

    private void UpdatePos(bool p_immediate)
    {
        // After game over the camera stops following and stays where it is.
        if (GameController.IsGameOver)
        {
            return;
        }

        // The angle that Pos returns for Center is always 0, and only x and y are copied, so the
        // camera keeps its own z.
        _angle = m_controller.Pos(m_follower.m_percent + _currentOffset, out _nextPos, CurvePosType.Center);

        _currentPos = transform.position;
        _currentPos.x = _nextPos.x;
        _currentPos.y = _nextPos.y;

        transform.position = _currentPos;
    }

    public void HandleEvent(CurveInitEvent p_event)
    {
        UpdatePos(true);
    }
}
