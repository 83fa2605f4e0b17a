/*
 * Marks one debris field on the map. While gathering it spawns an asteroid particle effect every
 * second, and finishing clears its remaining time and hides it.
 */
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using UnityEngine;

namespace GlobalMap
{
	public class GMDebrisController : MonoBehaviour
	{
		public DebrisInfo info;

		public void StartGathering()
		{
			InvokeRepeating("ShowGathering", 0f, 1f);
		}

		public void CancelGathering()
		{
			CancelInvoke("ShowGathering");
		}

		public void FinishGathering()
		{
			CancelGathering();
			info.remTime = 0;
			gameObject.SetActive(false);
		}

		void ShowGathering()
		{
			if (ParticleContainer.particleAsteroidMap != null)
			{
				ParticleContainer.AddParticleEffect(transform.position, ParticleContainer.particleAsteroidMap, 5);
			}
		}
	}
}
