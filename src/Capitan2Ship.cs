/*
 * Second commander unit that behaves like the first but shows battle damage. It records its full
 * HP in Awake. Each frame it compares current HP with that value and swaps the model mesh once on
 * entering each lower third, releasing a burst of explosion, debris and wave particles each time.
 * Regen puts HP back to the recorded full value. Targeting uses the general nearest-enemy search.
 */
using UnityEngine;

/// <summary>
/// Скрипт Коммандира 2
/// </summary>
public class Capitan2Ship : AbstractCap
{
    /// <summary>
    /// Indexed by capState. Only indices 1 and 2 are ever written to the model, so the array needs
    /// at least three entries.
    /// </summary>
    public Mesh[] meshState;
    private int capState;
    /// <summary>
    /// Full HP captured once in Awake, before any damage. It is the reference for the damage
    /// thresholds and for Regen.
    /// </summary>
    private float maxHP;

    protected override void Awake()
    {
        unitParam = CapitanInfo.GetCapitanParam(shipType, attacker ? UniverseSystemInfo.attackerResearchLevels : UniverseSystemInfo.defendersResearchLevels);
        maxHP = unitParam.HP;
        capState = 0;
        base.Awake();


    }

    protected override void Start()
    {
        if (!attacker)
        {
            _myTransform.LookAt(new Vector3(6015, 0, 15));
        }
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
        if (!attacker)
        {
            if (!BattleController.battleEnd)
            {
                if (targetMain != null)
                {
                    _myTransform.rotation = Quaternion.Lerp(_myTransform.rotation, Quaternion.LookRotation(targetMain.position - _myTransform.position), defenderRotationSpeed * Time.deltaTime);
                }
            }
        }
        // With maxHP 300, state 1 applies while HP is strictly between 100 and 200. The capState
        // check keeps the swap and its particles from repeating every frame.
        if (unitParam.HP < maxHP * 2f / 3f && unitParam.HP > maxHP / 3f && capState != 1)
        {
            ChangeMesh(1);
        }

        // At HP 100 or below with maxHP 300, this moves to state 2. A single hit from above 200 to
        // below 100 skips state 1 entirely.
        if (unitParam.HP <= maxHP / 3f && capState != 2)
        {
            ChangeMesh(2);

        }
    }

    /// <summary>
    /// Particles are emitted over the current mesh before it is replaced, so the burst follows the
    /// old shape.
    /// </summary>
    private void ChangeMesh(int state)
    {
        capState = state;
        Mesh mesh = realModelTransform.GetComponent<MeshFilter>().mesh;
        ParticleContainer.AddParticleEffectOnMesh(realModelTransform, mesh, ParticleContainer.particleShipExplosion, particleExplosionCount);
        ParticleContainer.AddParticleEffectOnMesh(realModelTransform, mesh, ParticleContainer.particleDebris, particleExplosionCount / 2);
        ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleWave, 1, 30, 1f, ParticleContainer.particleWave.startColor);
        realModelTransform.GetComponent<MeshFilter>().mesh = meshState[capState];


    }

    protected override void Delete(SimpleUnit unit)
    {
        base.Delete(unit);
    }

    public override void DestroyEffect()
    {
        base.DestroyEffect();
        EmitExplosion();
        AudioListBattle.container.PlayUnitExplosion(AudioListBattle.container.shipExplosions[(int)shipType], false);
        DestroyImmediate(gameObject);
    }

    private void EmitExplosion()
    {
        Mesh mesh = realModelTransform.GetComponent<MeshFilter>().mesh;
        ParticleContainer.AddParticleEffectOnMesh(realModelTransform, mesh, ParticleContainer.particleShipExplosion, particleExplosionCount);
        ParticleContainer.AddParticleEffectOnMesh(realModelTransform, mesh, ParticleContainer.particleDebris, particleExplosionCount / 2);
        ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleGlow, 1, 10);
        ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleWave, 1, 20, 1f, ParticleContainer.particleWave.startColor);
    }

    protected override void FindTargetAndGo()
    {
        // Looking For Closest Enemy
        BattleController.GetInstance().FindTarget_New(globalNumber, unitParam, this, attacker);// Выбираем целевой объект-корабль ракета самонаведения

        base.FindTargetAndGo();
    }

    /// <summary>
    /// Добавляет ХП
    /// </summary>
    internal void Regen()
    {
        // Restores HP to the stored full value, truncated to an integer. It does not touch
        // capState or the mesh.
        unitParam.HP = (int)maxHP;
    }
}
