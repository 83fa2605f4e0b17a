/*
 * Each frame, turns the object about its local up axis by the Horizontal input value, in degrees.
 */
using UnityEngine;

public class Rotest : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.Rotate(Vector3.up, Input.GetAxis("Horizontal"));
	}
}
