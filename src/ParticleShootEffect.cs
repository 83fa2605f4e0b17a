/*
 * Fires projectile particles from a particle system held in ParticleContainer's static arrays,
 * picked by cap, cannon or ship type and prefabNumber. EmitParticle splits bulletCount into
 * volleyEffectCount volleys. Each volley gets a sound, a light flash at the attack points, and
 * particles placed on attack points aimed at a random vertex of the target mesh. Particle lifetime
 * and speed are derived so each particle covers the distance to that point within its life.
 */
using System;
using System.Collections;
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class ParticleShootEffect : SimpleShootEffect
{
	public int bulletCount = 2;

	public int volleyEffectCount = 1;

	public float volleyDelay = 0.1f;

	public int prefabNumber;

	[SerializeField]
	private ParticleSystem curParticleSys;

	[SerializeField]
	private float particleLife;

	private void Awake()
	{
	}

	public override void StartShoot(SimpleUnit owner, Transform target, AttackType attackType)
	{
		base.StartShoot(owner, target, attackType);
		// -1 tells EmitParticle to use the system's own start lifetime as the fly time.
		base.StartCoroutine(this.EmitParticle(target, -1f));
	}

	public override void StartShoot(SimpleUnit owner, Transform target, AttackType attackType, float rocketFlyTime)
	{
		base.StartShoot(owner, target, attackType, rocketFlyTime);
		base.StartCoroutine(this.EmitParticle(target, rocketFlyTime));
	}

	private IEnumerator EmitParticle(Transform target, float flyTime)
	{
		if (this.isCap)
		{
			this.curParticleSys = ParticleContainer.particleCapShot[this.prefabNumber];
		}
		else if (this.isCannon)
		{
			this.curParticleSys = ParticleContainer.particleCannonShots[this.prefabNumber];
		}
		else
		{
			this.curParticleSys = ParticleContainer.particleShipShots[this.prefabNumber];
		}
		if (this.curParticleSys == null)
		{
			yield break;
		}
		if (flyTime < 0f)
		{
			flyTime = this.curParticleSys.startLifetime;
		}
		// The clamp keeps all volley delays inside the fly time. It overwrites the field, so the
		// clamped value carries over to later shots.
		this.volleyDelay = Mathf.Clamp(this.volleyDelay, 0f, flyTime / (float)this.volleyEffectCount);
		if (this.volleyEffectCount > 1)
		{
			// Later volleys are emitted later with the same life, so the last one still ends at
			// flyTime. Example: flyTime 1, three volleys and delay 0.1 give a life of 1 − 0.2 =
			// 0.8.
			this.particleLife = flyTime - this.volleyDelay * (float)(this.volleyEffectCount - 1);
		}
		else
		{
			this.particleLife = flyTime - this.volleyDelay;
		}
		Mesh meshTarget = target.GetComponent<MeshFilter>().mesh;
		Vector3 targetPos = target.TransformPoint(meshTarget.vertices[UnityEngine.Random.Range(0, meshTarget.vertexCount)]);
		// Speed is distance over life, measured from the first attack point: with life 0.8 and a
		// distance of 16 units it is 20 per second.
		float speed = 1f / this.particleLife * Vector3.Distance(this.attackPoints[0].position, targetPos);
		int startBoint = 0;
		for (int j = 0; j < this.volleyEffectCount; j++)
		{
			if (this.isCap)
			{
				AudioListBattle.container.PlayCapShotExp(AudioListBattle.container.capShots[this.prefabNumber], this.particleLife);
			}
			else if (this.isCannon)
			{
				AudioListBattle.container.PlayShotExp(AudioListBattle.container.cannonShots[this.prefabNumber], this.particleLife, this.isCannon);
			}
			else
			{
				AudioListBattle.container.PlayShotExp(AudioListBattle.container.shipShots[this.prefabNumber], this.particleLife, this.isCannon);
			}
			if (this.volleyEffectCount > 0)
			{
				// Integer division drops the remainder: 5 bullets in 2 volleys emit 2 per volley.
				int col = this.bulletCount / this.volleyEffectCount;
				// The flash starts at the same attack point as this volley's first bullet.
				base.SetParticles(ParticleContainer.particleShotLight, col, startBoint, 0.1f, 1f);
				this.curParticleSys.Emit(col);
				ParticleSystem.Particle[] particles = new ParticleSystem.Particle[this.curParticleSys.particleCount];
				this.curParticleSys.GetParticles(particles);
				// Mathf.Max stops the loop at index 0 when the buffer holds fewer than col
				// particles.
				for (int i = particles.Length - 1; i >= Mathf.Max(0, particles.Length - col); i--)
				{
					if (this.attackPoints[startBoint] != null)
					{
						// Aiming the attack point at the target makes its forward axis the
						// particle's direction.
						this.attackPoints[startBoint].LookAt(targetPos);
						this.SetParticlePosition(ref particles[i], this.attackPoints[startBoint], speed, this.particleLife, -1f);
					}
					startBoint++;
					// startBoint cycles round-robin through attackPoints and carries over into the
					// next volley.
					startBoint %= this.attackPoints.Length;
				}
				this.curParticleSys.SetParticles(particles, this.curParticleSys.particleCount);
			}
			yield return new WaitForSeconds(this.volleyDelay);
		}
		yield break;
	}

	public override void Pause()
	{
		base.Pause();
		// curParticleSys is an entry of ParticleContainer's static array, so pausing it also
		// affects any other effect that reads the same entry.
		if (this.curParticleSys != null)
		{
			this.curParticleSys.Pause(false);
		}
	}

	public override void Play()
	{
		base.Play();
		if (this.curParticleSys != null)
		{
			this.curParticleSys.Play(false);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}
}
