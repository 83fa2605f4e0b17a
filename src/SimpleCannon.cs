/*
 * Stationary cannon unit. It loads cannon stats for its side and turns its turret child toward the
 * main target each frame until it dies. On destruction it plays a sound and the camera wave
 * animation, and zeroes the intensity of the model and slot materials. It then starts two
 * coroutines: one swings the turret to a fixed angle while fading the aura over about a second,
 * the other releases particle bursts at 0.2 s intervals. The cannon's game object is not removed
 * here.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.PublicEnum;

/// <summary>
/// Скрипт корабля
/// </summary>
public class SimpleCannon : SimpleUnit
{
    public CannonType cannonType;
    /// <summary>
    /// Used both for live turret tracking and to pace the turret swing in the death animation.
    /// </summary>
    public float rotationSpeed = 5f;
    public Transform CannonObjectTrans;
    /// <summary>
    /// Set on destruction so Update stops steering the turret while the death swing runs.
    /// </summary>
    private bool dead;
    /// <summary>
    /// Random vertex index chosen for each delayed explosion burst.
    /// </summary>
    private int n;

    protected override void Awake()
    {
        unitParam = CannonInfo.GetCannonParam(cannonType, attacker ? UniverseSystemInfo.attackerResearchLevels : UniverseSystemInfo.defendersResearchLevels);
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
        if (!BattleController.battleEnd)
        {
            if ((targetMain != null) && !dead)
            {
                // Only the turret child rotates. The cannon's own transform stays put.
                CannonObjectTrans.rotation = Quaternion.Lerp(CannonObjectTrans.rotation, Quaternion.LookRotation(targetMain.position - CannonObjectTrans.position), rotationSpeed * Time.deltaTime);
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
        // The cannon type's integer value minus one gives the index into cannonExplosions.
        AudioListBattle.container.PlayUnitExplosion(AudioListBattle.container.cannonExplosions[(int)cannonType - 1], true);
        dead = true;

        // Every death effect below reads this model's material or mesh, so without it only the
        // sound and the error log happen.
        if (realModelTransform != null)
        {
            BattleController.GetInstance().menu.battleCamera.GetComponent<Animation>().Play("Wave Animation");
            FadeAway(realModelTransform.GetComponent<Renderer>().material);
            // Requires a SlotLevelRef in the children with a slot that has a Renderer.
            FadeAway(GetComponentInChildren<SlotLevelRef>().slot.GetComponent<Renderer>().material);

            StartCoroutine(DestroyAnim());
            StartCoroutine(EmitExplosion());

        }
        else
            Debug.LogError("Attach Cannon Model with material");

    }

    IEnumerator DestroyAnim()
    {
        // t adds up frame time, so the loop runs for roughly one second of frames.
        float t=0;
        if (CannonObjectTrans.GetComponent<Animation>() != null)
        {
            CannonObjectTrans.GetComponent<Animation>().Play(cannonType.ToString() + "Death");

        }
        ParticleContainer.AddParticleEffect(_myTransform.position, ParticleContainer.particleWave, 1, 30, 1f, ParticleContainer.particleWave.startColor);
        Quaternion startRotation = CannonObjectTrans.localRotation;
        Quaternion endRotation = Quaternion.Euler(0, 90, 0);
        // The aura comes from the same SlotLevelRef child, and its tint alpha is faded below.
        Material aura = GetComponentInChildren<SlotLevelRef>().aura.GetComponent<Renderer>().material;
        Color auraColor = aura.GetColor("_TintColor");
        while (t<=1)
        {
          
            // Each step waits for the end of a frame, so the first change shows only after the
            // current frame renders.
            yield return new WaitForEndOfFrame();
            // The alpha is lowered by the running total t each frame, not by the frame time, so it
            // falls faster as the loop goes on.
            auraColor.a -= t;
            aura.SetColor("_TintColor", auraColor);
            // The factor is rotationSpeed/4·t. With rotationSpeed 5 it reaches 1 at t = 0.8 and
            // the clamped Lerp then holds the end rotation of 90° about Y.
            CannonObjectTrans.localRotation = Quaternion.Lerp(startRotation,endRotation,rotationSpeed/4*t);
            t += Time.deltaTime;
        }

    }

    protected void FadeAway(Material mat)
    {
        // Zeroes two float properties by name on the given material.
        mat.SetFloat("_Intensity", 0);
        mat.SetFloat("_IntensityAnim", 0);
    }

    IEnumerator EmitExplosion()
    {
        // The mesh is read once and reused by every later burst, including those after the waits.
        Mesh mesh = realModelTransform.GetComponent<MeshFilter>().mesh;

        ParticleSystem particleSys = ParticleContainer.particleCannonExplosion;

        // A local that hides the inherited field of the same name.
        int particleExplosionCount = 1;


        particleSys.Emit(particleExplosionCount);
        // Sized from particleCount after Emit, so it holds every live particle including the new
        // one.
        ParticleSystem.Particle[] particlesCan = new ParticleSystem.Particle[particleSys.particleCount];

        particleSys.GetParticles(particlesCan);

        // Treats the last particleExplosionCount entries as the ones just emitted and moves only
        // those to the model's position.
        for (int i = particlesCan.Length - 1; i >= particlesCan.Length - particleExplosionCount; i--)
        {
            SetParticlePosition(ref particlesCan[i], realModelTransform.position);
        }

        // Writing the array back is what makes the position changes take effect on the particle
        // system.
        particleSys.SetParticles(particlesCan, particleSys.particleCount);
        

        particleSys = ParticleContainer.particleShipExplosion;
        particleExplosionCount = 10;
        // Needs shootEffect with at least one attack point, since index 0 is read.
        ParticleContainer.AddParticleEffect(shootEffect.attackPoints[0].position, ParticleContainer.particleShipExplosion, particleExplosionCount);

        ParticleContainer.AddParticleEffectOnMesh(_myTransform, mesh, ParticleContainer.particleSparkleGlow, 20);
        // With the extraExplosion flag set, heavier bursts fire now and again after the first 0.2
        // s wait.
        if (BattleController.extraExplosion)
        {
            ParticleContainer.AddParticleEffectOnMesh(realModelTransform, mesh, ParticleContainer.particleShipExplosion, 100);
            ParticleContainer.AddParticleEffectOnMesh(realModelTransform, mesh, ParticleContainer.particleDebris, 50);
            ParticleContainer.AddParticleEffect(realModelTransform.position, ParticleContainer.particleGlow,2, 10,2, Color.yellow);
        }
        yield return new WaitForSeconds(0.2f);

        if (BattleController.extraExplosion)
        {
            ParticleContainer.AddParticleEffectOnMesh(realModelTransform, mesh, ParticleContainer.particleShipExplosion, 100);
            ParticleContainer.AddParticleEffectOnMesh(realModelTransform, mesh, ParticleContainer.particleDebris, 50);
        }

        // Three bursts 0.2 s apart, each of 10 ship-explosion particles placed at one random
        // vertex converted to world space. The integer Range excludes vertexCount, so n is always
        // a valid index.
        for (int i = 0; i < 3; i++)
        {
            n = Random.Range(0, mesh.vertexCount);
            particleSys.Emit(particleExplosionCount);
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSys.particleCount];

            particleSys.GetParticles(particles);

            for (int j = particles.Length - 1; j >= particles.Length - particleExplosionCount; j--)
            {

                SetParticlePosition(ref particles[j], realModelTransform.TransformPoint(mesh.vertices[n]));
            }

            particleSys.SetParticles(particles, particleSys.particleCount);
            
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// The particle is passed by ref because it is a struct, so the write lands in the array
    /// element.
    /// </summary>
    private void SetParticlePosition(ref ParticleSystem.Particle particle, Vector3 pos)
    {
        particle.position = pos;
    }

    protected override void FindTargetAndGo()
    {
        // Looking For Closest Enemy
        BattleController.GetInstance().FindTarget_New(globalNumber, unitParam, this, attacker);// Выбираем целевой объект-корабль ракета самонаведения

        base.FindTargetAndGo();
    }
}
