/*
 * Each frame, teleports every Transform in list to a random point inside the box x ±8.2, y ±5.2, z
 * ±10.2.
 */
using System;
using UnityEngine;

public class RandomMovingScript : MonoBehaviour
{
	public Transform[] list;

	private void Update()
	{
		foreach (Transform transform in this.list)
		{
			transform.position = new Vector3(UnityEngine.Random.Range(-8.2f, 8.2f), UnityEngine.Random.Range(-5.2f, 5.2f), UnityEngine.Random.Range(-10.2f, 10.2f));
		}
	}
}
