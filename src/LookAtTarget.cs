/*
 * Turns the object toward Target every frame while a target is set.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
    public GameObject Target;

    void Update()
    {
        if (Target != null)
        {
            transform.LookAt(Target.transform);
        }
    }
}
