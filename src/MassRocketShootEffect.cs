/*
 * Shot effect that, after the base SimpleShootEffect call, draws a line from the first attack
 * point toward the target over the rocket's flight time and then spawns impact effects. Start adds
 * a hidden LineRenderer and attaches an energy-sphere particle system to attackPoints[0].
 * StartShoot then runs LaunchRocket, which requests the shot and delayed explosion sounds from
 * AudioListBattle, emits two charge particles, and moves the line's far end each frame. After the
 * flight it emits a fire wave at the last target position, plus explosion and debris on every
 * attacking unit.
 */
using UnityEngine;
using System;
using System.Collections;
using Assets.Scripts.PublicEnum;

public class MassRocketShootEffect : SimpleShootEffect
{
    private bool pause = false;
    public Material lineMaterial;
    public int prefabNumber;
    
    ParticleContainer shotsCont;
    LineRenderer line;

    private ParticleSystem chargingSystem;
    [SerializeField]
    private System.Collections.Generic.List<ParticleSystem> ListParticleSys = new System.Collections.Generic.List<ParticleSystem>();

    void Start()
    {
        line = gameObject.AddComponent<LineRenderer>();
        line.sharedMaterial = lineMaterial;
        line.enabled = false;
        shotsCont = FindObjectOfType<ParticleContainer>();
        // The sphere prefab comes from the first ParticleContainer found, so one must exist in the
        // scene before Start runs.
        GameObject go = Instantiate(shotsCont.prefabEnergySphere, attackPoints[0].position, Quaternion.identity) as GameObject;
        go.transform.parent = attackPoints[0];
        chargingSystem = go.GetComponent<ParticleSystem>();
    }

    public override void StartShoot(SimpleUnit owner, Transform target, AttackType attackType, float rocketFlyTime)
    {
        base.StartShoot(owner, target, attackType, rocketFlyTime);
        StartCoroutine(LaunchRocket(target, rocketFlyTime));
    }


    IEnumerator LaunchRocket(Transform target, float flyTime)
    {
        // The random attack point sets only where the line's far end starts moving from. The near
        // end always stays on attackPoints[0].
        int n = UnityEngine.Random.Range(0, attackPoints.Length);
        Vector3 startPos = attackPoints[n].position;
        Vector3 targetPos = target.position;
        float rand = 0f;
        if (isCannon)
        {
            // prefabNumber must be a valid index into cannonShots or shipShots.
            AudioListBattle.container.PlayShotExp(AudioListBattle.container.cannonShots[prefabNumber], flyTime, isCannon);
            rand = UnityEngine.Random.Range(2f, 5f);
        }
        else
        {
            AudioListBattle.container.PlayShotExp(AudioListBattle.container.shipShots[prefabNumber], flyTime, isCannon);
            rand = UnityEngine.Random.Range(0f, 2f);
        }

        float dt = 0.0f;
        float dtNorm = 0f;
        

        chargingSystem.startColor = currentDamageColor;
        // Charge particles live exactly as long as the flight.
        chargingSystem.startLifetime = flyTime;
        chargingSystem.Emit(2);


        line.SetPosition(0, attackPoints[0].position);
        line.SetPosition(1, attackPoints[0].position);

        line.SetColors(currentDamageColor, Color.white);

        line.enabled = true;
        while (dt < flyTime)
        {
            if (!pause)
            {
                line.SetPosition(0, attackPoints[0].position);
                dt += Time.deltaTime;
                // Example: with flyTime 2 and dt 1, dtNorm is 0.5, so the line's end sits halfway
                // between startPos and the target.
                dtNorm = dt / flyTime;
                if (target != null)
                {
                    // If the target is destroyed, targetPos keeps its last known position, and the
                    // impact effects appear there.
                    targetPos = target.position;
                }
                line.SetPosition(1, Vector3.Lerp(startPos, targetPos, dtNorm));
            }
            else if (BattleController.battleReallyEnd)
            {
                // While paused, the timer stops unless the battle has really ended. In that case
                // dt jumps to flyTime and the loop exits.
                dt = flyTime;
            }
            yield return new WaitForEndOfFrame();
        }
        line.enabled = false;

        // This overload sets size 20 and lifetime 1 for the fire wave.
        ParticleContainer.AddParticleEffect(targetPos, ParticleContainer.particleFireWave, 1, 20f, 1f, ParticleContainer.particleFireWave.startColor);
        foreach (SimpleUnit unit in BattleController.GetInstance().unitControllsAttacker) {
            // Each attacker gets 15 explosion particles scattered over its mesh and 15 debris
            // particles at its position.
            ParticleContainer.AddParticleEffectOnMesh(unit.realModelTransform, unit.realModelTransform.GetComponent<MeshFilter>().mesh, ParticleContainer.particleShipExplosion, 15);
            ParticleContainer.AddParticleEffect(unit._myTransform.position, ParticleContainer.particleDebris, 15);
        }
    }

    public override void Play()
    {
        base.Play();
    }

    public override void Pause()
    {
        base.Pause();
    }

    public override void Clear()
    {
        base.Clear();
    }
}
