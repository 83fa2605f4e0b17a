/*
 * Counts rapid clicks. Each click resets a shrinking timer (1.2, 1.0, 0.8 and 0.6 seconds), and
 * clicks 1 to 4 emit 1, 3, 20 and 100 particles.
 */
using System;
using UnityEngine;

public class TransformerComeBack : MonoBehaviour
{
	public ParticleSystem particle;

	private float timer;

	private int counter;

	private GameObject robo;

	private void Update()
	{
		// When the timer has run out, the combo count drops back to 0, so a slow click starts over
		// at the first step.
		if (this.timer > 0f)
		{
			this.timer -= Time.deltaTime;
		}
		else
		{
			this.timer = 0f;
			this.counter = 0;
		}
	}

	private void OnMouseDown()
	{
		// Clicks count only if AdaptersManager's InitialInfo.robot is set or the build is a debug
		// build.
		if (AdaptersManager.Instance().InitialInfo.robot || Debug.isDebugBuild)
		{
			this.timer = 1.2f - (float)this.counter * 0.2f;
			this.counter++;
			switch (this.counter)
			{
			case 1:
				if (this.robo == null)
				{
					this.particle.Emit(1);
				}
				break;
			case 2:
				if (this.robo == null)
				{
					this.particle.Emit(3);
				}
				break;
			case 3:
				if (this.robo == null)
				{
					this.particle.Emit(20);
				}
				break;
			case 4:
				if (this.robo == null)
				{
					this.particle.Emit(100);
					// The fourth click spawns the resource once, because robo stays non-null
					// afterwards; later clicks emit nothing.
					this.robo = (UnityEngine.Object.Instantiate(Resources.Load("Eggs/Transformer2")) as GameObject);
				}
				break;
			}
		}
	}
}
