/*
 * Fires rockets as instantiated particle prefabs. Each flies from a random attack point to a
 * random vertex of the target mesh along a raised arc and leaves a glow on arrival. The volley
 * overload launches rocketCount rockets rocketDelay apart, picks each target through
 * BattleController, and steps targetIndex unless a focus target applies. ListParticleSys and the
 * pause flag let Pause, Play and Clear act on every rocket still flying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class RocketShootEffect : SimpleShootEffect
{
	private bool pause;

	public int prefabNumber;

	private ParticleContainer shotsCont;

	[SerializeField]
	private List<ParticleSystem> ListParticleSys = new List<ParticleSystem>();

	private void Start()
	{
		this.shotsCont = FindObjectOfType<ParticleContainer>();
	}

	private void Update()
	{
	}

	public override void StartShoot(SimpleUnit owner, Transform target, AttackType attackType, float rocketFlyTime)
	{
		base.StartShoot(owner, target, attackType, rocketFlyTime);
		base.StartCoroutine(this.LaunchRocket(target, rocketFlyTime));
	}

	public override void StartShoot(SimpleUnit owner, int targetIndex, AttackType attackType, float rocketFlyTime, int rocketCount, float rocketDelay)
	{
		base.StartShoot(owner, targetIndex, attackType, rocketFlyTime, rocketCount, rocketDelay);
		base.StartCoroutine(this.LaunchRocketVolley(owner, targetIndex, rocketFlyTime, rocketCount, rocketDelay));
	}

	private IEnumerator LaunchRocketVolley(SimpleUnit owner, int targetIndex, float rocketFlyTime, int rocketCount, float rocketDelay)
	{
		// The firing unit's side is read once, before the launch loop.
		bool attacker = owner.attacker;
		for (int i = 0; i < rocketCount; i++)
		{
			// The volley stops as soon as the owner is destroyed or its HP reaches zero, and the
			// remaining rockets are not fired.
			if (!(owner == null) && owner.unitParam.HP > 0)
			{
				// A rocket is only launched while both sides still have units, but the delay and
				// the index step still happen.
				if (BattleController.GetInstance().unitControllsAttacker.Count > 0 && BattleController.GetInstance().unitControllsDefender.Count > 0)
				{
					Transform target = null;
					target = BattleController.GetInstance().SelectRocketValueTarget(owner, attacker, targetIndex).realModelTransform;
					base.StartCoroutine(this.LaunchRocket(target, rocketFlyTime));
				}
				// While focus is active on a living target and the owner is an attacker,
				// targetIndex stays the same for every rocket; otherwise each rocket moves on to
				// the next index.
				if (BattleController.focusActive && BattleController.focusTarget != null && attacker && BattleController.focusTarget.unitParam.HP > 0)
				{
				}
				else
				{
					targetIndex++;
				}
				yield return new WaitForSeconds(rocketDelay);
				continue;
			}
			yield break;
		}
		yield break;
	}

	private IEnumerator LaunchRocket(Transform target, float flyTime)
	{
		GameObject targetPointObject = new GameObject("targetPoint");
		Mesh targetMesh = target.GetComponent<MeshFilter>().mesh;
		targetPointObject.transform.parent = target;
		targetPointObject.transform.position = target.TransformPoint(targetMesh.vertices[UnityEngine.Random.Range(0, targetMesh.vertexCount)]);
		target = targetPointObject.transform;
		// The start point is random among the attack points, but the prefab's rotation always
		// comes from the first one.
		int startPoint = UnityEngine.Random.Range(0, this.attackPoints.Length);
		Vector3 startPos = this.attackPoints[startPoint].position;
		Vector3 targetPos = target.position;
		GameObject curRocketObj = null;
		float rand = 0f;
		if (this.isCannon)
		{
			curRocketObj = (UnityEngine.Object.Instantiate(this.shotsCont.prefabCannonShots[this.prefabNumber], startPos, this.attackPoints[0].rotation) as GameObject);
			AudioListBattle.container.PlayShotExp(AudioListBattle.container.cannonShots[this.prefabNumber], flyTime, this.isCannon);
			// Cannon rockets arc 2 to 5 units high, ship rockets 0 to 2.
			rand = UnityEngine.Random.Range(2f, 5f);
		}
		else
		{
			curRocketObj = (UnityEngine.Object.Instantiate(this.shotsCont.prefabShipShots[this.prefabNumber], startPos, this.attackPoints[0].rotation) as GameObject);
			AudioListBattle.container.PlayShotExp(AudioListBattle.container.shipShots[this.prefabNumber], flyTime, this.isCannon);
			rand = UnityEngine.Random.Range(0f, 2f);
		}
		ParticleSystem particle = curRocketObj.GetComponent<ParticleSystem>();
		particle.startLifetime = flyTime;
		particle.startColor = this.currentDamageColor;
		particle.Emit(1);
		Transform transObj = curRocketObj.transform;
		transObj.parent = base.transform.parent;
		this.ListParticleSys.Add(particle);
		float dt = 0f;
		float dtNorm = 0f;
		while (dt < flyTime)
		{
			if (!this.pause)
			{
				dt += Time.deltaTime;
				dtNorm = dt / flyTime;
				if (target != null)
				{
					targetPos = target.position;
				}
				// Vector3.Slerp interpolates the two positions as vectors from the world origin.
				// The sine term adds a lift that is zero at both ends and peaks mid-flight: at
				// dtNorm 0.5 the lift is about rand units upward.
				transObj.position = Vector3.Slerp(startPos, targetPos, dtNorm) + Mathf.Sin(dtNorm * 3.14f) * rand * Vector3.up;
			}
			else if (BattleController.battleReallyEnd)
			{
				// While paused the flight timer stands still; only the real end of the battle
				// forces the rocket to finish.
				dt = flyTime;
			}
			yield return new WaitForEndOfFrame();
		}
		// The glow is placed wherever the rocket ended, even if its target was lost.
		ParticleContainer.AddParticleEffect(transObj.position, ParticleContainer.particleGlow, 2, 3f, this.currentDamageColor);
		this.ListParticleSys.Remove(particle);
		// Removed from the list before destruction, so Pause and Play no longer touch it.
		UnityEngine.Object.Destroy(curRocketObj, 1f);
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
