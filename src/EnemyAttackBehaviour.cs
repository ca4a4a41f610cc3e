using UnityEngine;

/// <summary>
/// Attached to the enemy attack state in the animator controller.
/// </summary>
public class EnemyAttackBehaviour : StateMachineBehaviour {
   
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // reset the attacking bool here to make room for other animations to play and for other states to activate
        animator.SetBool("IsAttacking", false);
    }
}
