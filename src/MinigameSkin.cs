/*
 * A minigame item that moves left and right across the screen, turning 1 unit inside each edge,
 * until Catch attaches it to a hook. After the catch it stops moving and its detached shadow fades
 * out. A separate "new" marker follows the item while the skin is unowned and uncaught.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MinigameSkin : MonoBehaviour {
	public GameObject m_new;
	public Transform m_transform;
	public Transform m_root;
	[HideInInspector]
	public SkinSetting m_setting;
	[HideInInspector]
	public bool m_catched;
	public Animator m_animator;
	public SkinDisplay m_skinDisplay;
	public SpriteRenderer m_shadow;
	public List<ParticleSystem> m_particles;

	private GameObject _new;
	private float _coef;
	private float _speed;
	private bool _snapped;
	private Vector3 _pos;
	private Vector3 _scale;
	private Bounds _bounds;

	/// <summary>
	/// Snaps the item onto the hook by zeroing its local position and rotation. The shadow stays in
	/// the world at x 0, and the "new" marker is removed because m_catched is now true.
	/// </summary>
	public void Catch(Transform p_hook) {
		m_catched = true;
		m_transform.SetParent (p_hook);

		if (m_shadow != null) {
			m_shadow.transform.SetParent (null);
			Vector3 shadowPos = m_shadow.transform.position;
			shadowPos.x = 0f;
			m_shadow.transform.position = shadowPos;
		}

		m_transform.localPosition = Vector3.zero;
		m_root.localPosition = Vector3.zero;
		m_transform.localRotation = Quaternion.identity;

		if (m_animator != null) {
			m_animator.CrossFade ("Catched", 0f);
		}

		UpdateNew ();

		for (int i = 0; i < m_particles.Count; i++) {
			ParticleSystem particle = m_particles [i];
			particle.Stop ();
		}
	}

	public void SetSetting(SkinSetting p_setting) {
		m_setting = p_setting;
		m_skinDisplay.SetSkin (m_setting);

		UpdateNew ();
	}

	private void UpdateNew() {
		if (m_new != null && m_setting != null) {
			if (m_catched == false && Obdevel.Game.User.m_skins.Contains (m_setting.m_id) == false) {
				if (_new == null) {
					_new = Instantiate (m_new);
					_new.GetComponent<FollowTarget> ().SetTarget (m_root);
				}
			} else {
				if (_new != null) {
					Destroy (_new);
				}
			}
		}
	}

	private void Start() {
		_bounds = CameraExtensions.OrthographicBounds (Camera.main);

		NotificationSystem.Subscribe (this);

		// Starts at a random x within the turning range.
		m_transform.position = new Vector3 (Random.Range (-_bounds.extents.x + 1f, _bounds.extents.x - 1f), m_transform.position.y, m_transform.position.z);

		// Integer Random.Range excludes the max, so this picks 0 or 1, and about half of the items
		// start facing left.
		if (Random.Range (0, 2) > 0) {
			_coef = -1f;
			_scale = m_transform.localScale;
			_scale.x = -1f;
			m_transform.localScale = _scale;
		} else {
			_coef = 1f;
		}

		_speed = Random.Range (MinigameSystem.MinigameItemSpeedMin, MinigameSystem.MinigameItemSpeedMax);

		UpdateNew ();
	}

	private void Update() {
		if (m_catched == false) {
			_pos = m_transform.position;
			_pos.x += _coef * Time.deltaTime * _speed;
			m_transform.position = _pos;

			// The direction test stops a repeat flip while the item is still past the edge; e.g.
			// extents.x 3 gives turns at x 2 and -2.
			if ((m_transform.position.x >= (_bounds.extents.x - 1f) && _coef > 0f) ||
				(m_transform.position.x <= (-_bounds.extents.x + 1f) && _coef < 0f)) {
				_coef *= -1f;
				_scale = m_transform.localScale;
				_scale.x = _coef;
				m_transform.localScale = _scale;
			}
		} else {
			if (m_shadow != null) {
				if (m_shadow.color.a > 0f) {
					Color c = m_shadow.color;
					// Alpha drops by 2 per second, so a fully opaque shadow fades in half a
					// second.
					c.a -= Time.deltaTime * 2f;
					m_shadow.color = c;
				}
			}
		}
	}
}
