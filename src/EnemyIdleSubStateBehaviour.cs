/*
 * On entering the idle state, sets IdleState to a random 1, 2 or 3; the other hooks do nothing.
 */
using UnityEngine;

public class EnemyIdleSubStateBehaviour : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The upper bound of 4 is exclusive, so each value has a one-in-three chance and every
        // branch is reachable.
        int idleState = UnityEngine.Random.Range(1, 4);

        if (idleState == 1)
        {
            animator.SetInteger("IdleState", 1);
        }
        else if (idleState == 2)
        {
            animator.SetInteger("IdleState", 2);
        }
        else if (idleState == 3)
        {
            animator.SetInteger("IdleState", 3);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        
	}

	override public void OnStateMachineEnter(Animator animator, int stateMachinePathHash) {
 
	}

}
