/*
 * Keeps a child particle system aimed at a target. Shoot restarts the loop for a new target. Every
 * 0.2 s the loop sets particle lifetime to distance divided by start speed, so particles expire at
 * the target, until the battle ends and the object destroys itself.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShootScript : MonoBehaviour
{
	private Transform targetShip;

	private void Start()
	{
	}

	public void Shoot(Transform target)
	{
		// Stopping by name works because the coroutine is also started by name.
		base.StopCoroutine("ShootParticle");
		this.targetShip = target;
		base.StartCoroutine("ShootParticle");
	}

	private IEnumerator ShootParticle()
	{
		while (!BattleController.battleEnd)
		{
			if (this.targetShip != null)
			{
				base.GetComponentInChildren<ParticleSystem>().startLifetime = 1f / base.GetComponentInChildren<ParticleSystem>().startSpeed * Vector3.Distance(base.transform.position, this.targetShip.position);
				base.transform.LookAt(this.targetShip);
			}
			yield return new WaitForSeconds(0.2f);
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}
}
