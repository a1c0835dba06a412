using System.Linq;
using UnityEngine;

/// <summary>
/// On entering the state, clears "BoxSelected" on the child animator under the state's animator so
/// it starts unselected.
/// </summary>
public class DisableChildAnimation : StateMachineBehaviour {

	[SerializeField]private Animator childAnim;


    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
			// A state behaviour cannot hold a scene object, so the child is found on first entry.
			if (childAnim == null) {
				childAnim = animator.GetComponentsInChildren<Animator>().First(child => child != animator);
			}
			childAnim.SetBool("BoxSelected", false);
	}
}
