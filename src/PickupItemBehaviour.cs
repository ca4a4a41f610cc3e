using UnityEngine;

public class PickupItemBehaviour : StateMachineBehaviour
{
    // reference to the item the player have picked up
    public GameObject itemInRange;

    /// <summary>
    /// Destroying on exit keeps the item visible until the pickup animation ends.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reset the picking up bool
        animator.SetBool("IsPickedUp", false);

        // Destroy the item the player picked up
        Destroy(itemInRange);
    }
    
}
