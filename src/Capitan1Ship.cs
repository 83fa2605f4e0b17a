/*
 * Commander unit that loads its stats for its side's research levels in Awake. Defenders face a
 * fixed point at Start, then turn each frame toward their main target until the battle ends.
 * Target search goes through BattleController's commander-specific routine before the inherited
 * step runs. On destruction it bursts particles over its model mesh, plays its explosion sound and
 * removes its game object at once.
 */
using UnityEngine;

/// <summary>
/// Скрипт Коммандира 1
/// </summary>
public class Capitan1Ship : AbstractCap
{
    protected override void Awake()
    {
        // Set in Awake so the parameters exist by Start, where the base unit reads the rocket
        // fields and the starting HP for its bar.
        unitParam = CapitanInfo.GetCapitanParam(shipType, attacker ? UniverseSystemInfo.attackerResearchLevels : UniverseSystemInfo.defendersResearchLevels);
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
                    // The blend factor is speed times frame time, so each frame covers a fixed
                    // share of the remaining angle. With speed 5 and 0.02 s frames, 10% of the gap
                    // closes per frame, which eases in rather than snapping.
                    _myTransform.rotation = Quaternion.Lerp(_myTransform.rotation, Quaternion.LookRotation(targetMain.position - _myTransform.position), defenderRotationSpeed * Time.deltaTime);
                }
            }
        }
    }

    protected override void Delete(SimpleUnit unit)
    {
        base.Delete(unit);
    }

    public override void DestroyEffect()
    {
        base.DestroyEffect();
        EmitExplosion();
        // Here the sound is picked by indexing shipExplosions directly with the ship type's
        // integer value.
        AudioListBattle.container.PlayUnitExplosion(AudioListBattle.container.shipExplosions[(int)shipType], false);

        // This comes last because the particle calls above still read this object's mesh and
        // transform.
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
        // The commander-specific search runs first, so the inherited step acts on whatever target
        // it chose.
        BattleController.GetInstance().FindTarget_Capitan1(globalNumber, unitParam, this, attacker);
        base.FindTargetAndGo();
    }
}
