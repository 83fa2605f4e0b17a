/*
 * Base class for shoot effects. Each StartShoot overload records whether the owner is exactly a
 * SimpleCannon and picks the damage colour from the attack type; subclasses call it before
 * starting their own launch coroutines. Play, Pause and Clear do nothing here and are overridden
 * by subclasses. SetParticles and SetParticlePosition let subclasses place freshly emitted
 * particles on the attack points.
 */
using Assets.Scripts.PublicEnum;
using UnityEngine;

public class SimpleShootEffect : MonoBehaviour
{
	public Transform[] attackPoints;

	public Color currentDamageColor;

	protected bool isCannon;

	public bool isCap;

	public Color lightDamageColor = Color.green;

	public Color middleDamageColor = Color.yellow;

	public Color heavyDamageColor = Color.red;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public virtual void StartShoot(SimpleUnit owner, Transform target, AttackType attackType)
	{
		this.InitType(owner);
		this.InitDamageColor(attackType);
	}

	public virtual void StartShoot(SimpleUnit owner, Transform target, AttackType attackType, float rocketFlyTime)
	{
		this.InitType(owner);
		this.InitDamageColor(attackType);
	}

	public virtual void StartShoot(SimpleUnit owner, int targetIndex, AttackType attackType, float rocketFlyTime, int rocketCount, float rocketDelay)
	{
		this.InitType(owner);
		this.InitDamageColor(attackType);
	}

	public virtual void Play()
	{
	}

	public virtual void Pause()
	{
	}

	public virtual void Clear()
	{
	}

	protected void SetParticles(ParticleSystem particleSys, int col, int startPointNumber, float timeLife, float size)
	{
		// Emits col particles and overwrites the last col buffer entries, assigning attack points
		// round-robin from startPointNumber: with three points, start 2 and col 4, they go to
		// points 2, 0, 1, 2.
		int num = startPointNumber;
		particleSys.Emit(col);
		ParticleSystem.Particle[] array = new ParticleSystem.Particle[particleSys.particleCount];
		particleSys.GetParticles(array);
		for (int i = array.Length - 1; i >= array.Length - col; i--)
		{
			if (this.attackPoints[num] != null)
			{
				// Zero speed gives these particles no velocity, so they stay where they were
				// placed.
				this.SetParticlePosition(ref array[i], this.attackPoints[num], 0f, timeLife, size);
			}
			num++;
			num %= this.attackPoints.Length;
		}
		particleSys.SetParticles(array, particleSys.particleCount);
	}

	protected void SetParticlePosition(ref ParticleSystem.Particle particle, Transform transObj, float speed, float startLifeTime, float particleSize)
	{
		particle.startLifetime = startLifeTime;
		particle.position = transObj.position;
		particle.color = this.currentDamageColor;
		particle.velocity = transObj.forward * speed;
		// A non-positive size, such as the -1 passed by ParticleShootEffect, keeps the size the
		// particle was emitted with.
		if (particleSize > 0f)
		{
			particle.size = particleSize;
		}
	}

	private void InitType(SimpleUnit unit)
	{
		// Exact type comparison, so subclasses of SimpleCannon are not treated as cannons.
		this.isCannon = (unit.GetType() == typeof(SimpleCannon));
	}

	private void InitDamageColor(AttackType attackType)
	{
		// Attack types other than L, M and H keep the previous colour.
		switch (attackType)
		{
		case AttackType.L:
			this.currentDamageColor = this.lightDamageColor;
			break;
		case AttackType.M:
			this.currentDamageColor = this.middleDamageColor;
			break;
		case AttackType.H:
			this.currentDamageColor = this.heavyDamageColor;
			break;
		}
	}
}
