/*
 * Clears IsHurting when the hurt state exits, so a later hit can set it again.
 */
using UnityEngine;

public class EnemyHurtBehaviour : StateMachineBehaviour {
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // reset the hurting bool
        animator.SetBool("IsHurting", false);
    }


}
