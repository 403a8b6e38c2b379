/*
 * Handles the player's lane swap, the one-hit shield and the timed bonus and invincibility
 * windows. A pointer press starts the game and publishes a swap-start event. The swap arrives back
 * as a CurveSwapEvent, which flips the follower between Left and Right, and a CurveSwapEndEvent
 * allows the next press. Obstacle hits are ignored while either timer runs. Otherwise the first
 * hit removes the shield and grants two seconds of invincibility, and a hit with no shield kills
 * the player. Update counts both timers down only while the game is neither paused nor resuming,
 * and publishes events as they run out.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Set in Start so the static BonusTime and InvincibleTime properties read the last started
    /// instance; both return 0 when there is none.
    /// </summary>
    private static PlayerController _instance;

    public CurveFollower m_player;
    public GameObject m_impact;

    /// <summary>
    /// The shield flag: true means one more hit can be survived.
    /// </summary>
    private bool _life;
    private float _bonusTime;
    private float _invincibleTime;

    private bool _swapping;
    private BonusState _bonusState;

    public static float BonusTime
    {
        get
        {
			if(_instance != null)
			{
                return _instance._bonusTime;
			}

            return 0.0f;
        }
    }
    public static float InvincibleTime
    {
        get
        {
            if (_instance != null)
            {
                return _instance._invincibleTime;
            }
            return 0.0f;
        }
    }

    private void Start()
    {
        _instance = this;
        _life = true;
        NotificationSystem.Subscribe(this);
    }

    private void Update()
    {
        if(m_player != null)
        {
            // Space toggles the lane directly and skips the swap events that a pointer press goes
            // through.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if(m_player.m_type == CurvePosType.Left)
                {
                    m_player.m_type = CurvePosType.Right;
                }
                else
                {
                    m_player.m_type = CurvePosType.Left;
                }
            }

            if (_bonusTime > 0.0f && !GameController.IsPaused && !GameController.IsResuming)
            {
                _bonusTime -= Time.deltaTime;

                // The bonus ends in three stages, each published once: below 1 second
                // BonusWillEnd, below 0.1 BonusEnd, then at or below 0 NoBonus. The checks run in
                // sequence, so one long frame can pass through all three. With 8 seconds, the
                // warning comes after about 7.
                if (_bonusTime < 1.0f && _bonusState == BonusState.Bonus)
                {
                    _bonusState = BonusState.BonusWillEnd;
                    NotificationSystem.Publish(new BonusWillEndEvent());
                }

                if (_bonusTime < 0.1f && _bonusState == BonusState.BonusWillEnd)
                {
                    _bonusState = BonusState.BonusEnd;
                    NotificationSystem.Publish(new BonusEndEvent());
                }

                if (_bonusTime <= 0.0f && _bonusState == BonusState.BonusEnd)
                {
                    _bonusState = BonusState.NoBonus;
                    NotificationSystem.Publish(new UpdateBonusEvent(false));
                }
            }

            // Invincibility publishes a single event when it runs out, on the frame the timer
            // reaches zero or below.
            if (_invincibleTime > 0.0f && !GameController.IsPaused && !GameController.IsResuming)
            {
                _invincibleTime -= Time.deltaTime;

                if (_invincibleTime <= 0.0f)
                {
                    NotificationSystem.Publish(new UpdateInvincibleEvent(false));
                }
            }
        }
    }

    public void HandleEvent(ObstacleEvent p_event)
    {
        // Hits count only when both timers have run out.
        if (BonusTime <= 0.0f && InvincibleTime <= 0.0f)
        {
            NotificationSystem.Publish(new HitEvent());

            if (!_life)
            {
                AudioSystem.PlaySFX("Hit2");
                NotificationSystem.Publish(new KillEvent());

                if (m_impact != null)
                {
                    var impact = PoolManager.SpawnObject(m_impact, m_player.transform.position, Quaternion.identity);
                    impact.GetComponent<AutoMove>().m_speed = 6.0f * GameController.SpeedCoef;
                }

                // After the destroy, m_player compares equal to null, which stops Update's input
                // and timers and blocks OnPointerDown.
                Destroy(m_player.gameObject);
            }
            else
            {
                AudioSystem.PlaySFX("Hit");
                _life = false;
                _invincibleTime = 2.0f;

                NotificationSystem.Publish(new UpdateInvincibleEvent(true));
				NotificationSystem.Publish(new UpdateShieldEvent(true));
            }
        }
    }

    public void HandleEvent(BonusEvent p_event)
    {
        // A bonus restores a lost shield and restarts the bonus at 8 seconds, even when one is
        // already running.
        if(_life == false)
        {
            _life = true;
            NotificationSystem.Publish(new UpdateShieldEvent(false));
        }

        _bonusState = BonusState.Bonus;
        _bonusTime = 8.0f;
        NotificationSystem.Publish(new UpdateBonusEvent(true));
    }

    public void OnPointerDown(PointerEventData ped)
    {
        if(m_player != null && !_swapping && !GameController.IsPaused && !GameController.IsResuming)
        {
            GameController.StartGame();

            // Further presses are blocked until CurveSwapEndEvent clears this flag.
            _swapping = true;
            // The upper bound of the integer Random.Range is excluded, so Swap1, Swap2 or Swap3 is
            // played.
            AudioSystem.PlaySFX("Swap" + Random.Range(1, 4));
            NotificationSystem.Publish(new CurveSwapStartEvent());
        }
    }

    public void HandleEvent(CurveSwapEvent p_event)
    {
        if(m_player.m_type == CurvePosType.Left)
        {
            m_player.m_type = CurvePosType.Right;
        }
        else
        {
            m_player.m_type = CurvePosType.Left;
        }
    }

    public void HandleEvent(CurveSwapEndEvent p_event)
    {
        _swapping = false;
    }
}
