// Stands in for the end of the tutor box's timeline in the missing SWF art: MainTutor plays on from "init" to its last
// label "end", where the tutorial's step handlers (TutorFlashMenu) wait for it.
using UnityEngine;

namespace Host
{
    public class TutorBoxTimeline : MonoBehaviour
    {
        void Start()
        {
            GetComponent<TutorFlashMenu>().MenuTutor.addFrameScript("end", e => { });
        }
    }
}
