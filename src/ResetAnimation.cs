/*
 * Rewinds the default animation clip to its start every time the object is enabled.
 */
using UnityEngine;

public class ResetAnimation : MonoBehaviour
{
	public Animation m_animation;

	private void OnEnable()
	{
		m_animation[m_animation.clip.name].normalizedTime = 0.0f;
	}

}
