/*
 * Launches one instantiated plasma prefab per shot and moves it in a straight line from the first
 * attack point to a random vertex of the target mesh over the fly time. A child "targetPoint"
 * object is attached to the target, so the hit spot follows the target as it moves.
 * ListParticleSys tracks the systems in flight so Pause, Play and Clear reach every shot, and the
 * pause flag freezes the flight timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class PlasmaShootEffect : SimpleShootEffect
{
	private bool pause;

	public int particleCount = 2;

	public int prefabNumber;

	private ParticleContainer shotsCont;

	[SerializeField]
	private List<ParticleSystem> ListParticleSys = new List<ParticleSystem>();

	private void Start()
	{
		// LaunchPlasma reads its prefab arrays from shotsCont.
		this.shotsCont = FindObjectOfType<ParticleContainer>();
	}

	private void Update()
	{
	}

	public override void StartShoot(SimpleUnit owner, Transform target, AttackType attackType, float rocketFlyTime)
	{
		base.StartShoot(owner, target, attackType, rocketFlyTime);
		base.StartCoroutine(this.LaunchPlasma(target, rocketFlyTime));
	}

	private IEnumerator LaunchPlasma(Transform target, float flyTime)
	{
		GameObject targetPointObject = new GameObject("targetPoint");
		Mesh targetMesh = target.GetComponent<MeshFilter>().mesh;
		targetPointObject.transform.parent = target;
		targetPointObject.transform.position = target.TransformPoint(targetMesh.vertices[UnityEngine.Random.Range(0, targetMesh.vertexCount)]);
		// From here on, target is the hit-point child, not the unit itself.
		target = targetPointObject.transform;
		Vector3 startPos = this.attackPoints[0].position;
		Vector3 targetPos = target.position;
		GameObject curParticleSysObj = null;
		if (this.isCannon)
		{
			curParticleSysObj = (UnityEngine.Object.Instantiate(this.shotsCont.prefabCannonShots[this.prefabNumber], startPos, this.attackPoints[0].rotation) as GameObject);
			AudioListBattle.container.PlayShotExp(AudioListBattle.container.cannonShots[this.prefabNumber], flyTime, this.isCannon);
			// Cannon shots also add a glow at the muzzle.
			ParticleContainer.AddParticleEffect(startPos, ParticleContainer.particleGlow, 1, 3f, 0.2f, this.currentDamageColor);
		}
		else
		{
			curParticleSysObj = (UnityEngine.Object.Instantiate(this.shotsCont.prefabShipShots[this.prefabNumber], startPos, this.attackPoints[0].rotation) as GameObject);
			AudioListBattle.container.PlayShotExp(AudioListBattle.container.shipShots[this.prefabNumber], flyTime, this.isCannon);
		}
		Transform transObj = curParticleSysObj.transform;
		transObj.parent = base.transform.parent;
		ParticleSystem particle = curParticleSysObj.GetComponent<ParticleSystem>();
		particle.startColor = this.currentDamageColor;
		// Particle lifetime equals the flight time, so emitted particles last for the whole
		// flight.
		particle.startLifetime = 1f * flyTime;
		particle.Emit(this.particleCount);
		this.ListParticleSys.Add(particle);
		float dt = 0f;
		while (dt < flyTime)
		{
			if (!this.pause)
			{
				dt += Time.deltaTime;
				// If the hit point is destroyed mid-flight, the shot keeps heading for the last
				// known position.
				if (target != null)
				{
					targetPos = target.position;
				}
				// Example: 0.25 s into a 1 s flight, the shot is a quarter of the way from
				// startPos to the current target position.
				transObj.position = Vector3.Lerp(startPos, targetPos, dt / flyTime);
			}
			else if (BattleController.battleReallyEnd)
			{
				dt = flyTime;
			}
			yield return new WaitForEndOfFrame();
		}
		this.ListParticleSys.Remove(particle);
		// The 5 s delay lets particles already emitted fade out before the object is removed.
		UnityEngine.Object.Destroy(curParticleSysObj, 5f);
		yield break;
	}

	public override void Pause()
	{
		base.Pause();
		this.pause = true;
		foreach (ParticleSystem particleSystem in this.ListParticleSys)
		{
			particleSystem.Pause(false);
		}
	}

	public override void Play()
	{
		base.Play();
		this.pause = false;
		foreach (ParticleSystem particleSystem in this.ListParticleSys)
		{
			particleSystem.Play();
		}
	}

	public override void Clear()
	{
		base.Clear();
		foreach (ParticleSystem particleSystem in this.ListParticleSys)
		{
			particleSystem.Clear();
		}
	}
}
