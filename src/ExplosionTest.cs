/*
 * Scatters a burst of particles across random vertices of this object's mesh when an on-screen
 * button is pressed, then hides the mesh.
 */
using System;
using UnityEngine;

public class ExplosionTest : MonoBehaviour
{
	public ParticleSystem particleSys;
	int n;
	public int particleCount = 50;

	void Start()
	{

	}

	void Update()
	{

	}



	void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 200, 200, 100), "Emit"))
		{
			StartEmit();
		}

	}

	void StartEmit()
	{
		particleSys.Emit(particleCount);
		// The array is sized after emitting, so it holds both the older and the newly emitted
		// particles.
		ParticleSystem.Particle[] particleArray = new ParticleSystem.Particle[particleSys.particleCount];
		particleSys.GetParticles(particleArray);


		int i = particleArray.Length - 1;
		// The newest particles are taken to be the last particleCount entries; with 120 live and
		// 50 emitted, indices 119 down to 70 are moved.
		while (i >= particleArray.Length - particleCount)
		{
			SetParticlePosition(ref particleArray[i], GetComponent<MeshFilter>().mesh);
			i--;
		}

		particleSys.SetParticles(particleArray, particleSys.particleCount);
		//Disable the mesh image
		GetComponent<MeshRenderer>().enabled = false;
	}

	void SetParticlePosition(ref ParticleSystem.Particle particle, Mesh meshObject)
	{
		// Get a random vertex index
		n = UnityEngine.Random.Range(0, meshObject.vertexCount);

		particle.position = transform.TransformPoint(meshObject.vertices[n]);
	}
}
