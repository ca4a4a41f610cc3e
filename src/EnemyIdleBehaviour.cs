/*
 * Near the end of each idle loop, sets IdleState to a random value from 1 to 3 that differs from
 * the current one.
 */
using UnityEngine;

public class EnemyIdleBehaviour : StateMachineBehaviour {

    private bool isTransiting;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        isTransiting = false;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // The fraction is progress within the current loop; dropping below 0.9 rearms the switch
        // so it fires once per loop.
        if (stateInfo.normalizedTime % 1 < 0.9f)
        {
            isTransiting = false;
        }

        if (stateInfo.normalizedTime % 1 >= 0.9f && !isTransiting)
        {
            isTransiting = true;
            int prevIdleState = -1;

            // Draws from 1 to 3 until the value differs, e.g. a current value of 2 yields 1 or 3.
            while (prevIdleState == animator.GetInteger("IdleState") || prevIdleState == -1)
            {
                prevIdleState = UnityEngine.Random.Range(1, 4);
            }

            animator.SetInteger("IdleState", prevIdleState);
        }
    }


}
