using UnityEngine;

public class PlayerAttackBehaviour : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // reset the attacking bool here to make room for other animations to play and for other states to activate
        animator.SetBool("IsAttacking", false);
        // Keeps FightManager's flag in step with the animator bool.
        Singleton<FightManager>.Instance.isAttacking = false;
    }
}
