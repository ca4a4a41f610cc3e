using UnityEngine;

/// <summary>
/// Attached to the player jump state; clears IsJumping on exit.
/// </summary>
public class PlayerJumpBehaviour : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // reset the jumping bool here to make room for other animations to play and for other states to activate
        animator.SetBool("IsJumping", false);
        Debug.Log("exit");
    }
}
