/*
 * Invokes m_event each time a timer scaled by game speed exceeds m_timer, either once or
 * repeatedly.
 */
using UnityEngine;
using UnityEngine.Events;



public class TimeTrigger : MonoBehaviour
{
	public bool m_loop;
	public float m_timer;

	public UnityEvent m_event;

	private float _currentTime;
	private bool _canceled;

	public void SetOffset(float p_offset)
	{
		_currentTime = 0.0f;
		_canceled = false;
		// The offset is a fraction of m_timer: 0.5 with m_timer 2 starts the timer at -1.
		_currentTime -= p_offset * m_timer;
	}

	// Update is called once per frame
	void Update()
	{
		if (!_canceled)
		{
			_currentTime += Time.deltaTime * GameController.SpeedCoef;

			if (_currentTime > m_timer)
			{
				// Subtracting m_timer keeps the overshoot for the next cycle.
				_currentTime -= m_timer;

				m_event.Invoke();

				if (!m_loop)
				{
					_canceled = true;
				}
			}
		}
	}
}
