/*
 * Animator state behaviour that shows the story menu when its state exits.
 */
using UnityEngine; 

public class AcivateMenu : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        StoryController.GetInstance().ShowMenu();
    }
}
