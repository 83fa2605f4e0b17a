/*
 * Spins the object about its local up axis at speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float speed = 30f;

    void Update()
    {
        transform.Rotate(Vector3.up, speed * Time.deltaTime);
    }
}
