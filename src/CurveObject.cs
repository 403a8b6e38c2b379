/*
 * Holds an obstacle or pickup at a fixed percentage on one side of the track and keeps it in step
 * with recycling. SetIndex stores its segment index, block index, percent, controller and side,
 * places and rotates it, and staggers attached timing components by block. On CurveRecycleEvent it
 * shifts back one Step, is placed again if it sits at the tail of the track, and releases itself
 * once its index reaches 0. Update matches animation speed to SpeedCoef and publishes a single
 * DodgeEvent when the player passes it in segment 2 without colliding. Swap moves it to the other
 * side.
 */
using UnityEngine;

public class DodgeEvent
{
    public bool m_bug;

    public DodgeEvent(bool p_bug)
    {
        m_bug = p_bug;
    }
}

public class CurveObject : MonoBehaviour
{
    public Obstacle m_obstacle;
    public Destroyable m_destroyable;
    public CurveFollower m_follower;
    public AudioSource m_audioSource;
    public string m_audio;
    public AudioSource m_audioSourceSwap;
    public string m_audioSwap;
    public Animator m_animator;
    public Animation m_animation;


    int _index;
    int _indexBlock;
    public TimeTrigger _timeTrigger;
    public CurveOffsetAnimation _curveOffsetAnimation;

    CurveController _controller;

    float _percent;

    Vector3 _currentPos;
    Vector3 _nextPos;
    Vector3 _scale;

    public float Percent { get { return _percent; } }

    CurvePosType _type;

    public CurvePosType Type { get { return _type; } }
    public int IndexBlock { get { return _indexBlock; } }

    float _angle;

    public int Index { get { return _index; } }

    public void SetIndex(int p_index, int p_indexBlock, float p_percent, CurveController p_controller, CurvePosType p_type)
    {
        _index = p_index;
        _indexBlock = p_indexBlock;
        _controller = p_controller;

        _percent = p_percent;
        _type = p_type;
        UpdatePos();
        UpdateRot();

        if(_timeTrigger != null)
        {
            // Block modulo 8 gives offsets from -0.25 to 1.5 in quarter steps. For example, block
            // 10 gives 10 % 8 = 2, so the offset is 0.25.
            _timeTrigger.SetOffset(-0.25f + (_indexBlock % 8) * 0.25f);
        }

        if(_curveOffsetAnimation != null)
        {
            _curveOffsetAnimation.UpdateOffsetAnimation();
        }
    }

    void Start()
    {
        NotificationSystem.Subscribe(this);
    }    

    public void OnEnable()
    {
        if (GameController.IsGameOver)
        {
            return;
        }

        // Pooled objects are enabled again when reused, so the dodge flag and the destroyable
        // child are reset here. This reset is skipped after game over.
        _dodge = false;

        if (m_destroyable != null)
        {
            m_destroyable.gameObject.SetActive(true);
        }

        if(m_audioSource != null)
        {
            AudioSystem.PlaySFXLoop(m_audio, m_audioSource);
        }
    }

    public void HandleEvent(GameOverEvent p_event)
    {
        if (m_audioSource != null)
        {
            m_audioSource.Stop();
        }
    }

    public void HandleEvent(PauseEvent p_event)
    {
        // Game (play goes on) resumes the loop sound; every other state pauses it.
        if(p_event.m_state == PauseState.Game)
        {
            if (m_audioSource != null)
            {
                m_audioSource.UnPause();
            }
        }
        else
        {
            if (m_audioSource != null)
            {
                m_audioSource.Pause();
            }
        }
    }

    public void HandleEvent(CurveRecycleEvent p_event)
    {
        // Same shift as the followers, so the object keeps its place while the node list moves by
        // one.
        _percent -= _controller.Step;

        // Objects at or past Count-2 are placed again because their segment's control points now
        // reach the newly appended node. Earlier objects land on the same spot after the shift, so
        // they are left as they are.
        if (_index >= _controller.NodeObjects.Count - 2)
        {
            UpdatePos();
            UpdateRot();
        }

        // Index 0 lay on the segment whose first node was just released.
        if (_index == 0)
        {
            PoolManager.ReleaseObject(gameObject);
        }
        else
        {
            _index--;
        }
    }

    public bool m_bug;
    bool _dodge;

    void Update()
    {
        if (m_destroyable != null && m_audioSource != null && m_destroyable.IsDestroy && m_audioSource.isPlaying)
        {
            m_audioSource.Stop();
        }

        if(m_animation != null)
        {
            m_animation[m_animation.clip.name].speed = GameController.SpeedCoef;
        }

        if (m_animator != null)
        {
            m_animator.speed = GameController.SpeedCoef;
        }

        if (m_obstacle != null)
        {
            if (m_obstacle.m_collision == false)
            {
                // The dodge is judged only while the object is in segment 2. _dodge keeps it to
                // one event per enable.
                if(_index == 2)
                {
                    if (_dodge == false)
                    {
                        if (m_destroyable == null || !m_destroyable.IsDestroy)
                        {
                            float _compare = _percent;

                            if (m_follower != null)
                            {
                                // A moving object is compared by its follower's percent rather
                                // than its stored percent.
                                _compare = m_follower.m_percent;
                            }

                            if (GameController.Player.m_percent > _compare)
                            {
                                _dodge = true;
                                NotificationSystem.Publish(new DodgeEvent(m_bug));
                            }
                        }
                    }
                }
            }
        }
    }

    public void UpdatePos()
    {
        // Only x and y are taken from the track; z is kept.
        _angle = _controller.Pos(_percent, out _nextPos, _type);

        _currentPos = transform.position;
        _currentPos.x = _nextPos.x;
        _currentPos.y = _nextPos.y;

        transform.position = _currentPos;

        // Auto-flip makes x scale negative on Left and positive on Right.
        if (m_autoFlip)
        {
            _scale = transform.localScale;
            if((_type == CurvePosType.Left && _scale.x > 0) || (_type == CurvePosType.Right && _scale.x < 0))
            {
                _scale.x *= -1;
                transform.localScale = _scale;
            }
        }
    }

    public bool m_autoFlip;

    public void UpdateRot()
    {
        // This uses the _angle from the last UpdatePos, so it must run after UpdatePos each time.
        // Calling it again without UpdatePos would add another 180.
        if(_type == CurvePosType.Left)
        {
            _angle += 180;
        }

        transform.rotation = Quaternion.Euler(0, 0, _angle);
    }

    public void Swap()
    {
        // Swapping is ignored during game over, while paused, or once destroyed. A Center object
        // keeps its side but is still placed again.
        if (GameController.IsGameOver)
        {
            return;
        }
        if (GameController.IsPaused)
        {
            return;
        }

        if (m_destroyable != null && m_destroyable.IsDestroy)
        {
            return;
        }

        if (m_audioSourceSwap != null)
        {
            AudioSystem.PlaySFX(m_audioSwap, m_audioSourceSwap, true);
        }

        if (_type == CurvePosType.Left)
        {
            _type = CurvePosType.Right;
        }
        else if (_type == CurvePosType.Right)
        {
            _type = CurvePosType.Left;
        }

        UpdatePos();
        UpdateRot();
    }
}
