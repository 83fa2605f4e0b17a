/*
 * Plays the object's Animation whenever it is enabled and stops it when disabled; without an
 * Animation component it does nothing.
 */
using UnityEngine;

public class Initiate : MonoBehaviour
{
    void OnEnable()
    {
        Animation animation = GetComponent<Animation>();
        if (animation != null)
        {
            animation.Play();
        }
    }

    void OnDisable()
    {
        Animation animation = GetComponent<Animation>();
        if (animation != null)
        {
            animation.Stop();
        }
    }
}
