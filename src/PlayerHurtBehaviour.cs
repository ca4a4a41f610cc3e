using UnityEngine;

/// <summary>
/// Attached to the player hurt state in the animator controller.
/// </summary>
public class PlayerHurtBehaviour : StateMachineBehaviour {



    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // reset the hurting bool here to make room for other animations to play and for other states to activate
        animator.SetBool("IsHurting", false);

        Debug.Log("exit");
    }
}
