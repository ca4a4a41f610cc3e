/*
 * Near the end of each idle loop, picks the next IdleState from 1 to 5 with weights. It caps how
 * many non-default idles play in a row through a counter shared by every instance.
 */
using UnityEngine;

public class PlayerRandomIdleBehaviour : StateMachineBehaviour
{


    private bool isTransiting;
    /// <summary>
    /// Static, so all Animators using this behaviour share one count.
    /// </summary>
    public static int idleAnimCount = 0;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isTransiting = false;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Progress within the current loop; dropping below 0.9 rearms the pick so it happens once
        // per loop.
        if (stateInfo.normalizedTime % 1 < 0.9f)
        {
            isTransiting = false;
        }

        if (stateInfo.normalizedTime % 1 >= 0.9f && !isTransiting)
        {
            isTransiting = true;
            
            int prevIdleState = -1;
            // 20% chance to switch to idle_4
            prevIdleState = Random.Range(1, 21);
            // Example: draws 5 and 10 give idles 2 and 3 and a count of 2, so the next pick is
            // forced to 1 and the count resets.
            if (idleAnimCount >= 2)
            {
                prevIdleState = 1;
                idleAnimCount = 0;
            }

            if (prevIdleState >= 1 && prevIdleState <= 3 ){
                prevIdleState = 1;
                idleAnimCount = 0;
                }
            else if ( prevIdleState >= 4 && prevIdleState <= 7 ){  
                prevIdleState = 2;
                idleAnimCount += 1;}
           
            else if (prevIdleState >= 8 && prevIdleState <= 11 ){  
                prevIdleState = 3;
                idleAnimCount += 1;}

            else if (prevIdleState >= 12 && prevIdleState <= 15 ) {
                prevIdleState = 4;
                idleAnimCount += 1;}
            else if (prevIdleState >= 16 && prevIdleState <= 20 ) {
                prevIdleState = 5;
                idleAnimCount += 1;}

           animator.SetInteger("IdleState", prevIdleState);
        }
    }
    
    
}
