/*
 * Turns toward target in LateUpdate, after that frame's Update movement, whenever a target is set.
 */
using UnityEngine;

public class FacingToObject : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null)
        {
            transform.LookAt(target);
        }
    }
}
