/*
 * Exit hook for the sleep state that changes no Animator parameters.
 */
using UnityEngine;

public class PlayerSleepBehaviour : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
