/*
 * When the death state exits, clears IsDead and IsIdle and turns the Animator off.
 */
using UnityEngine;

public class EnemyDeathBehaviour : StateMachineBehaviour {

    public GameObject enemy;
    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetBool("IsDead", false);
        animator.SetBool("IsIdle", false);
        animator.enabled = false;
    }
}
