using UnityEngine; 

public class IdleControll : StateMachineBehaviour
{
    /// <summary>
    /// Picks one of four idle variants on each entry to this state; transitions must test
    /// IdleRandom for values 0 through 3.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Generate random idle value (from 0 inclusive to 4 exclusive)
        animator.SetInteger("IdleRandom", Random.Range(0, 4));
    }


    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
