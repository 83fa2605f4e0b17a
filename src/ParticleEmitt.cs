/*
 * Test harness for a particle system. OnGUI draws a play/pause toggle and an Emit button, and Emit
 * fires two bursts of two particles 0.2 s apart. Each burst is moved onto one randomly chosen
 * transform from trans, travels along its forward axis at the system's start speed and is coloured
 * red.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleEmitt : MonoBehaviour
{
	public Transform[] trans;

	public int hh;

	public int oldCol;

	public ParticleSystem particleSys;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Pause()
	{
		this.particleSys.Pause(false);
	}

	private void Play()
	{
		this.particleSys.Play();
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect((float)(Screen.width / 2 - 300), (float)(Screen.height / 2 - 200), 200f, 100f), "play/pause"))
		{
			if (this.particleSys.isPlaying)
			{
				this.Pause();
			}
			else
			{
				this.Play();
			}
		}
		if (GUI.Button(new Rect((float)(Screen.width / 2 - 100), (float)(Screen.height / 2 - 200), 200f, 100f), "Emit"))
		{
			this.StartEmit();
		}
	}

	private void StartEmit()
	{
		base.StartCoroutine(this.Emit());
	}

	private IEnumerator Emit()
	{
		for (int i = 0; i < 2; i++)
		{
			this.EmitParticle(2);
			yield return new WaitForSeconds(0.2f);
		}
		yield break;
	}

	private void EmitParticle(int col)
	{
		// One spawn transform is picked per burst, so all particles of that burst share it.
		int num = UnityEngine.Random.Range(0, this.trans.Length);
		this.particleSys.Emit(col);
		ParticleSystem.Particle[] array = new ParticleSystem.Particle[this.particleSys.particleCount];
		float startSpeed = this.particleSys.startSpeed;
		this.particleSys.GetParticles(array);
		// Treats the last col entries of the buffer as the ones just emitted and overwrites only
		// those.
		for (int i = array.Length - 1; i >= array.Length - col; i--)
		{
			this.SetParticlePosition(ref array[i], this.trans[num], startSpeed);
		}
		// Writes the whole buffer back, so earlier particles keep their state.
		this.particleSys.SetParticles(array, this.particleSys.particleCount);
		this.oldCol = col;
	}

	private void SetParticlePosition(ref ParticleSystem.Particle particle, Transform transObj, float speed)
	{
		particle.position = transObj.position;
		particle.velocity = transObj.forward * speed;
		particle.color = Color.red;
	}
}
