/*
 * Clears IsRoaring when the roar state exits, so it can trigger again.
 */
using UnityEngine;

public class PlayerRoarBehaviour : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("IsRoaring", false);
    }
}
