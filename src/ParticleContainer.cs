/*
 * Instantiates one shared particle system per effect prefab at Start and exposes them through
 * static fields. Other code then shows effects by repositioning particles of these shared systems
 * instead of spawning new objects. The AddParticleEffect overloads chain into the six-argument
 * version, which emits particles, reads all live particles back, rewrites the newest ones, and
 * writes the array back. AddDynamicParticleEffect and AddParticleEffectOnMesh follow the same
 * emit, read, edit and write path. The clean methods clear the shot systems.
 */
using UnityEngine;

public class ParticleContainer : MonoBehaviour
{

    public GameObject prefabShipExplosion;
    public GameObject prefabCannonExplosion;
    public GameObject prefabGlow;
    public GameObject prefabWave;
    public GameObject prefabFireWave;
    public GameObject prefabShotLight;
    public GameObject prefabDebris;
    public GameObject prefabSmallSparkle;
    public GameObject prefabSparkle;
    public GameObject prefabSparkleGlow;
    public GameObject prefabEnergySphere;
    public GameObject prefabShock;

    /// <summary>
    /// The array has six slots, but Start instantiates only some of them.
    /// </summary>
    public GameObject[] prefabShipShots = new GameObject[6];    //there are 6 particles


    public GameObject[] prefabCannonShots = new GameObject[6]; //there are 6 particles

    public GameObject[] prefabCapShot = new GameObject[2]; //there are 2 particles

    public static ParticleSystem particleShipExplosion;
    public static ParticleSystem particleCannonExplosion;
    public static ParticleSystem particleGlow;
    public static ParticleSystem particleWave;
    public static ParticleSystem particleFireWave;
    public static ParticleSystem particleShotLight;
    public static ParticleSystem particleDebris;
    public static ParticleSystem particleSmallSparkle;
    public static ParticleSystem particleSparkle;
    public static ParticleSystem particleSparkleGlow;
    public static ParticleSystem particleEnergySphere;
    public static ParticleSystem particleShock;

    public GameObject prefabDebrisMap;
    public GameObject prefabAsteroidMap;
    public static GameObject debrisMap;
    public static ParticleSystem particleAsteroidMap;



    public static ParticleSystem[] particleShipShots = new ParticleSystem[6];    //there are 6 particles
    public static ParticleSystem[] particleCannonShots = new ParticleSystem[6]; //there are 6 particles
    public static ParticleSystem[] particleCapShot = new ParticleSystem[2]; //there are 2 particles

    void Start()
    {
        // Only ship shot indices 0, 1, 2 and 5 are instantiated. The other entries of
        // particleShipShots stay null, which is why the clean methods check for null.
        InitShipShot(0);
        InitShipShot(1);
        InitShipShot(2);
        InitShipShot(5);

        // Only cannon shot indices 1, 2, 4 and 5 are instantiated.
        InitCannonShot(1);
        InitCannonShot(2);
        InitCannonShot(4);
        InitCannonShot(5);

        particleCapShot[0] = InitParticleSystem(prefabCapShot[0]);
        particleCapShot[1] = InitParticleSystem(prefabCapShot[1]);

        particleShipExplosion = InitParticleSystem(prefabShipExplosion);
        particleCannonExplosion = InitParticleSystem(prefabCannonExplosion);
        particleWave = InitParticleSystem(prefabWave);
        particleFireWave = InitParticleSystem(prefabFireWave);
        particleGlow = InitParticleSystem(prefabGlow);
        particleShotLight = InitParticleSystem(prefabShotLight);
        particleDebris = InitParticleSystem(prefabDebris);
        particleSmallSparkle = InitParticleSystem(prefabSmallSparkle);
        particleSparkle = InitParticleSystem(prefabSparkle);
        particleSparkleGlow = InitParticleSystem(prefabSparkleGlow);
        particleEnergySphere = InitParticleSystem(prefabEnergySphere);
        particleShock = InitParticleSystem(prefabShock);
        particleAsteroidMap = InitParticleSystem(prefabAsteroidMap);
        // debrisMap stores the prefab itself, not an instance.
        debrisMap = prefabDebrisMap;
    }

    private void InitShipShot(int num)
    {
        GameObject go = Instantiate(prefabShipShots[num]) as GameObject;
        particleShipShots[num] = go.GetComponent<ParticleSystem>();
    }

    private void InitCannonShot(int num)
    {
        GameObject go = Instantiate(prefabCannonShots[num]) as GameObject;
        particleCannonShots[num] = go.GetComponent<ParticleSystem>();
    }

    private ParticleSystem InitParticleSystem(GameObject pref)
    {
        GameObject go = Instantiate(pref) as GameObject;
        // The prefab must carry a ParticleSystem, or the static field ends up null.
        return go.GetComponent<ParticleSystem>();
    }

    public static void AddParticleEffect(Vector3 position, ParticleSystem particleSys, int particleAmount)
    {
        // A size of -1 tells the full overload to keep each particle's emitted size.
        AddParticleEffect(position, particleSys, particleAmount, -1f, particleSys.startColor);
    }

    public static void AddParticleEffect(Vector3 position, ParticleSystem particleSys, int particleAmount, float size)
    {
        AddParticleEffect(position, particleSys, particleAmount, size, particleSys.startColor);
    }

    public static void AddParticleEffect(Vector3 position, ParticleSystem particleSys, int particleAmount, float size, Color color)
    {
        // A lifetime of -1 keeps the emitted lifetime.
        AddParticleEffect(position, particleSys, particleAmount, size, -1f, color);
    }

    public static void AddParticleEffect(Vector3 position, ParticleSystem particleSys, int particleAmount, float size, float lifeTime, Color color)
    {
        particleSys.Emit(particleAmount);
        // The array is sized after Emit, so it includes the particles just emitted.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSys.particleCount];
        particleSys.GetParticles(particles);

        // Only the last particleAmount entries are edited. For example, a count of 50 with an
        // amount of 10 touches indices 49 down to 40. Mathf.Max stops at 0 when fewer particles
        // exist than were requested.
        for (int i = particles.Length - 1; i >= Mathf.Max(0, particles.Length - particleAmount); i--)
        {
            // Size and lifetime are overwritten only when positive, which is why the shorter
            // overloads pass -1.
            if (size > 0f)
            {
                particles[i].size = size;
            }
            if (lifeTime > 0f)
            {
                particles[i].startLifetime = lifeTime;
            }
            particles[i].position = position;
            particles[i].color = color;
        }
        // The whole array is written back, so older particles keep the state read above.
        particleSys.SetParticles(particles, particleSys.particleCount);

    }

    public static void AddDynamicParticleEffect(Vector3 position, ParticleSystem particleSys, int particleAmount, Vector3 velocity)
    {
        particleSys.Emit(particleAmount);
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSys.particleCount];
        particleSys.GetParticles(particles);

        for (int i = particles.Length - 1; i >= Mathf.Max(0, particles.Length - particleAmount); i--)
        {
            particles[i].position = position;
            // Unlike AddParticleEffect, this keeps size and color and sets only position and
            // velocity.
            particles[i].velocity = velocity;
        }
        particleSys.SetParticles(particles, particleSys.particleCount);
    }

    public static void AddParticleEffectOnMesh(Transform transModel, Mesh mesh, ParticleSystem particleSys, int particleCount)
    {
        particleSys.Emit(particleCount);
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSys.particleCount];
        int vertex = 0;
        particleSys.GetParticles(particles);
        for (int i = particles.Length - 1; i >= Mathf.Max(0, particles.Length - particleCount); i--)
        {
            // The int overload excludes its upper bound, so vertex is always a valid index from 0
            // to vertexCount - 1.
            vertex = UnityEngine.Random.Range(0, mesh.vertexCount);
            // TransformPoint turns the mesh-local vertex into a world position on the model.
            particles[i].position = transModel.TransformPoint(mesh.vertices[vertex]);
        }

        particleSys.SetParticles(particles, particleSys.particleCount);
    }

    public static void CleanAllShots()
    {
        foreach (ParticleSystem ps in particleShipShots)
        {
            // The null check skips the shot slots that Start never filled.
            if (ps != null)
            {
                ps.Clear();
            }
        }
        foreach (ParticleSystem ps in particleCannonShots)
        {
            if (ps != null)
            {
                ps.Clear();
            }
        }
        foreach (ParticleSystem ps in particleCapShot)
        {
            if (ps != null)
            {
                ps.Clear();
            }
        }
    }

    /// <summary>
    /// Same as CleanAllShots, but also clears the cannon explosion system.
    /// </summary>
    public static void CleanAllParticle()
    {
        foreach (ParticleSystem ps in particleShipShots)
        {
            if (ps != null)
            {
                ps.Clear();
            }
        }
        foreach (ParticleSystem ps in particleCannonShots)
        {
            if (ps != null)
            {
                ps.Clear();
            }
        }
        foreach (ParticleSystem ps in particleCapShot)
        {
            if (ps != null)
            {
                ps.Clear();
            }
        }
        // This has no null check, so Start must have run before it is called.
        particleCannonExplosion.Clear();
    }

}
