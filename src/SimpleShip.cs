/*
 * Ordinary ship unit whose stats come from fleet data for its type and side. Defenders face a
 * fixed point at Start and then turn toward their target each frame. Attackers without an assigned
 * _agent steer by hand each frame: they close in at a capped speed, drift sideways by a per-ship
 * random amount, and look at a point just above the target. On destruction the ship bursts
 * particles over its mesh, plays its explosion sound and is removed at once.
 */
using UnityEngine;

/// <summary>
/// Скрипт корабля
/// </summary>
public class SimpleShip : SimpleUnit
{
    public Assets.Scripts.PublicEnum.ShipType shipType;
    public float defenderRotationSpeed = 5f;
    /// <summary>
    /// When this is set, the hand steering in Update is skipped. GoToTarget looks up its own
    /// NavMeshAgent component rather than this field.
    /// </summary>
    public NavMeshAgent _agent;
    /// <summary>
    /// Number of explosion particles spread over the mesh on death. Half as many debris particles
    /// are emitted.
    /// </summary>
    public int particleExplosionCount = 50;
    private int n;
    private Vector3 targetPos = Vector3.zero;
    /// <summary>
    /// Signed per-ship offset chosen at Start. Its sign sets which side the ship drifts to, and its
    /// size sets how far off the target the ship stops.
    /// </summary>
    private float random;
    private float distance;

    protected override void Awake()
    {
        unitParam = FleetInfo.GetShipParam(shipType, attacker ? UniverseSystemInfo.attackerResearchLevels : UniverseSystemInfo.defendersResearchLevels);
        base.Awake();
    }

    protected override void Start()
    {
        // A value in -3..3 is pushed away from zero by 4, giving 4..7 or -7..-4. For example 1.5
        // becomes 5.5 and -0.5 becomes -4.5.
        random = Random.Range(-3f, 3f);
        random = random > 0 ? random + 4 : random - 4;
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
                    _myTransform.rotation = Quaternion.Lerp(_myTransform.rotation,
                        Quaternion.LookRotation(targetMain.position - _myTransform.position), defenderRotationSpeed * Time.deltaTime);
                }
            }
        }
        if (attacker && !BattleController.battleEnd)
        {
            if (_agent == null)
            {
                if (targetMain != null)
                {
                    distance = Vector3.Distance(_myTransform.position, targetMain.position);
                    // The ship looks at a point 2 units above the target's position.
                    targetPos = targetMain.position + new Vector3(0, 2, 0);
                    // Forward speed is distance minus |random|, clamped to 0..2. At distance 10
                    // with random 5.5 it is capped at 2, and at 5.5 or less it is 0, so the ship
                    // halts about |random| away. Sideways speed is random/distance, so the drift
                    // grows as the ship closes in.
                    _myTransform.Translate((Vector3.forward * (Mathf.Clamp(distance - Mathf.Abs(random), 0, 2))
                        + Vector3.right * (1 / distance) * random) * Time.deltaTime);
                    _myTransform.LookAt(targetPos);
                }
                else
                    _myTransform.Translate(Vector3.forward * Time.deltaTime);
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
        // The ship type's integer value minus one gives the index into shipExplosions.
        AudioListBattle.container.PlayUnitExplosion(AudioListBattle.container.shipExplosions[(int)shipType - 1], false);

        // This comes after the particles, because EmitExplosion reads the mesh and transform of
        // this object.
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
}
