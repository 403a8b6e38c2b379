/*
 * Drives the player skin's visual feedback from game events delivered by the notification system.
 * Bonus, hit, shield, invincibility and curve-swap events set animator parameters, spawn particles
 * and toggle the collider. A trail is created under m_trailRoot. It is detached when a bonus
 * starts, when the player is killed or when a swap happens. It is created again after a bonus
 * ends, or after a swap finishes while no bonus is running. Each frame the main texture scrolls
 * with game speed, and the speed coefficient is passed to the animator.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinAnimation : MonoBehaviour
{
	public Animation m_impactAnimation;
	public GameObject m_impact;
	public GameObject m_impactSprite;

	public GameObject m_shield;

	public GameObject m_hitParticle;
	public GameObject m_bonusParticle;

	public MeshRenderer m_bonusBackground;

	public Animation m_bonusAnimation;
	public MeshRenderer m_meshRenderer;

	public Animator m_animator;

	public float m_offsetSpeed = 1.0f;

	public List<Transform> m_transforms;
	public GameObject m_collider;
	public GameObject m_bonus;

	private Vector2 _offset;

	public Transform m_trailRoot;
	public GameObject m_trail;
	private GameObject _trail;

	// Use this for initialization
	void Start()
	{
		NotificationSystem.Subscribe(this);
		// Invoke finds NewTrail by its name as a string, so renaming that method silently stops
		// the first trail from appearing a quarter second after start.
		Invoke("NewTrail", 0.25f);
	}


	public void HandleEvent(UpdateBonusEvent p_event)
	{
		if (p_event.m_enabled)
		{
			// Play particle fx.
			GameObject tmpBonusParticle = PoolManager.SpawnObject(m_bonusParticle, m_bonus.transform.position, Quaternion.identity);
			// Parenting the particle to the skin makes it follow the player instead of staying
			// where the bonus began.
			tmpBonusParticle.transform.parent = transform;

			m_bonusBackground.enabled = true;

			StopTrail();
		}


		m_animator.SetBool("Bonus", p_event.m_enabled);
		// The collider stays off for the whole bonus and is turned back on when the event reports
		// the bonus disabled.
		m_collider.SetActive(!p_event.m_enabled);
	}
	public void HandleEvent(BonusWillEndEvent p_event)
	{
		m_animator.SetBool("Bonus", false);
	}

	public void HandleEvent(KillEvent p_event)
	{
		// Kill the trail.
		StopTrail();
	}
	public void HandleEvent(BonusEndEvent p_event)
	{
		m_bonusAnimation.Play();

		// Particle fx.
		GameObject tmpBonusParticle = PoolManager.SpawnObject(m_bonusParticle, m_bonus.transform.position, Quaternion.identity);
		tmpBonusParticle.transform.parent = transform;

		AudioSystem.PlaySFX("BonusEnd");

		NewTrail();
	}
	public void HandleEvent(HitEvent p_event)
	{
		// Damages feedbacks
		PoolManager.SpawnObject(m_hitParticle, transform.position, Quaternion.identity);
		m_impactAnimation.Play();
	}
	public void HandleEvent(UpdateInvincibleEvent p_event)
	{
		m_animator.SetBool("Invincible", p_event.m_invincible);
	}
	public void HandleEvent(UpdateShieldEvent p_event)
	{
		m_shield.SetActive(!p_event.m_removeShield);

		if (p_event.m_removeShield)
		{
			PoolManager.SpawnObject(m_impactSprite, m_shield.transform.position, Quaternion.identity);
			PoolManager.SpawnObject(m_impact, m_shield.transform.position, Quaternion.identity);
		}
	}

	public void HandleEvent(CurveSwapStartEvent p_event)
	{
		m_animator.CrossFade("SwapStart",0,1,0);
	}
	public void HandleEvent(CurveSwapEvent p_event)
	{
		m_animator.CrossFade("Swap", 0, 1, 0);
		StopTrail();
	}

	void NewTrail()
	{
		if (m_trail != null && m_trailRoot != null)
			_trail = GameObject.Instantiate(m_trail, m_trailRoot,false);
	}

	void StopTrail()
	{
		if(_trail != null)
		{
			// The current trail gets a DestroyAfterDelay component and is unparented, so it stays
			// behind in the world. Clearing _trail lets NewTrail make a fresh one, and a second
			// StopTrail call then does nothing.
			_trail.AddComponent<DestroyAfterDelay>();
			_trail.transform.SetParent(null);
			_trail = null;
		}
	}

	public void HandleEvent(CurveSwapEndEvent p_event)
	{
		for (int i = 0; i < m_transforms.Count; ++i)
		{
			// Reverse Y position.
			Transform tmpTransform = m_transforms[i];
			Vector3 tmpPosition = tmpTransform.localPosition;

			// Negating both Y position and Y scale mirrors each listed transform; the next swap
			// end flips it back.
			tmpPosition.y *= -1;
			tmpTransform.localPosition = tmpPosition;

			// Reverse Y Scale.
			Vector3 tmpScale = tmpTransform.localScale;
			tmpScale.y *= -1;
			tmpTransform.localScale = tmpScale;
		}

		// The trail is only recreated when no bonus time remains, because a bonus start already
		// stopped it.
		if (PlayerController.BonusTime <= 0.0f)
		{
			NewTrail();
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Move the texture and loop when needed.
		_offset.x += m_offsetSpeed * Time.deltaTime * GameController.SpeedCoef;

		// Wraps the offset by dropping its whole part; for example, 1.3 becomes 0.3.
		if (_offset.x > 1.0f)
			_offset.x -= (int)_offset.x;

		// This writes to sharedMaterial, so every renderer using that material scrolls with it.
		m_meshRenderer.sharedMaterial.SetTextureOffset("_MainTex", _offset);

		m_animator.SetFloat("SpeedCoef", GameController.SpeedCoef);
	}
}
