using UnityEngine;

public class PlayerEatBehaviour : StateMachineBehaviour
{
    // the enemy the player will eat
    public GameObject enemyBeingEaten;

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // reset the eating bool here to make room for other animations to play and for other states to activate

        animator.SetBool("IsEating", false);

        // Collider goes off first so the eaten enemy stops interacting while RemoveSelf runs on
        // its own object.
        enemyBeingEaten.GetComponent<BoxCollider>().enabled = false;

        enemyBeingEaten.GetComponent<Enemy>().StartCoroutine("RemoveSelf");
    }

}
