using UnityEngine;

/// <summary>
/// On entering the state, clears "BoxSelected" on the assigned child animator so it starts
/// unselected.
/// </summary>
public class DisableChildAnimation : StateMachineBehaviour {

	[SerializeField]private Animator childAnim;


    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
			// childAnim has to be set in the Inspector for this call to work.
			childAnim.SetBool("BoxSelected", false);
	}
}
