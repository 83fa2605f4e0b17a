using UnityEngine;

public class ParticleTrail : MonoBehaviour {

	public ParticleSystem particleSys;
	public float speed;
	private float _speed;
	public float koefSpeed = 1f;
	public ParticleSystem.Particle[] particles;

	Vector3 oldPos = Vector3.zero;
	Vector3 newPos = Vector3.zero;
	private int spawnCount;
	public Transform[] trans;
	private int n;
	void Start () {
	}
	
	void Update () {
		newPos = transform.position;
		_speed = Vector3.Distance(newPos, oldPos);
		speed = _speed * koefSpeed;
		particles = new ParticleSystem.Particle[particleSys.particleCount];
		particleSys.GetParticles(particles);
		// Only particles within one frame of their start lifetime, i.e. just born, are moved to a
		// spawn point and scaled by speed.
		for (int i = 0; i < particles.Length; i++) {
			if(particles[i].lifetime > particles[i].startLifetime - Time.deltaTime) {
				SetParticlePosition(ref particles[i]);
			}
		}
		particleSys.SetParticles(particles, particleSys.particleCount);

		oldPos = transform.position;
	}

	void SetParticlePosition (ref ParticleSystem.Particle particle) {
		// Spawn points are used round-robin across frames.
		n = spawnCount % trans.Length;
		// Velocity is multiplied by the distance moved since the last frame times koefSpeed; a
		// still object gives zero velocity.
		particle.velocity *=  speed;
		particle.position = trans[n].localPosition;
		spawnCount++;
	}
}
