/*
 * Mutes this object's AudioSource when EffectManager.soundEffects is off, then destroys the object
 * timeDestroy seconds after Start.
 */
using System;
using UnityEngine;

public class autoDestroy : MonoBehaviour
{
	public float timeDestroy = 0.35f;

	private void Awake()
	{
		AudioSource component = base.GetComponent<AudioSource>();
		if (component != null)
		{
			component.mute = !EffectManager.soundEffects;
		}
	}

	private void Start()
	{
		base.Invoke("die", this.timeDestroy);
	}

	private void die()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
