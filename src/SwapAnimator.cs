using UnityEngine;


public class SwapAnimator : StateMachineBehaviour
{

	public bool m_swap;
	public bool m_swapEnd;

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (m_swapEnd)
		{
			NotificationSystem.Publish(new CurveSwapEndEvent());
		}
	}

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Once the clip has completed, this publishes on every update until the state is left.
		if (m_swap && stateInfo.normalizedTime >= 1.0f)
		{
			NotificationSystem.Publish(new CurveSwapEvent());
		}
	}
}
