using UnityEngine;

public class PlayerDrinkBehaviour : StateMachineBehaviour {


    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // reset the drinking bool here to make room for other animations to play and for other states to activate

        animator.SetBool("IsDrinking", false);
        // Stops sound effects when drinking ends so audio does not outlast the animation.
        Singleton<GameManager>.Instance._soundManager.StopSFX();
        Debug.Log("exit");
    }
}
