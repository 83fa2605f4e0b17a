/*
 * Spins this object about its local forward axis at speed degrees per second.
 */
using UnityEngine;

public class RotationResBase : MonoBehaviour 
{
	public float speed = 0;
	
	void Update () 
	{
		transform.Rotate (Vector3.forward, speed * Time.deltaTime);
	}
}
