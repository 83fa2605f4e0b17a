/*
 * Hides the tutorial's swipe, pinch and tap pictures one at a time on request, and all three
 * whenever this component is disabled.
 */
using UnityEngine;

public class TutorPictureController : MonoBehaviour
{
    public GameObject swipe;
    public GameObject pinch;
    public GameObject tap;

    public void HideSwipe()
    {
        Hide(swipe);
    }

    public void HidePinch()
    {
        Hide(pinch);
    }

    public void HideTap()
    {
        Hide(tap);
    }

    void Hide(GameObject picture)
    {
        // A picture left unassigned in the inspector is skipped rather than raising an error.
        if (picture != null)
        {
            picture.SetActive(false);
        }
    }

    void OnDisable()
    {
        Hide(swipe);
        Hide(pinch);
        Hide(tap);
    }
}
