/*
 * Swaps a ring object's mesh, and its collider mesh when it has one, according to a level. It also
 * offers a static switch for the ring's rotation and an effect object, using references that Awake
 * captures.
 */
using UnityEngine;

public class ResearchEffect : MonoBehaviour 
{
	public GameObject ring;
	public  GameObject goloRing;
	static GameObject ring_stat;
	public  GameObject effect;
	static GameObject effect_static;
	
	public  Mesh[] ringMeshes;
	public int[] changeLevels;
	/// <summary>
	/// Copies the ring and the effect into statics so Show can be called without an instance. If
	/// several instances exist, the last one to wake sets them.
	/// </summary>
	void Awake()
	{
		ring_stat = ring;
		effect_static = effect;
	}
	public void SetRingMesh(int level, bool golo)
	{
		if(ringMeshes != null && ringMeshes.Length > 0)
		{
			int currentMeshNum = 0;
			// Counts the thresholds that have been reached. For example, with changeLevels {3, 6}
			// and level 5, one entry is at or below 5, so mesh index 1 is used. The clamp keeps
			// the index inside ringMeshes.
			for(int i = 0; i < changeLevels.Length; i++)
			{
				if(changeLevels[i] <= level)
				{
					currentMeshNum ++;
				}
			}
			currentMeshNum = Mathf.Clamp(currentMeshNum, 0, ringMeshes.Length - 1);
			
			GameObject tRing = null;
			if (golo)
			{
				tRing = goloRing;
			} else {
				tRing = ring;
			}
			tRing.GetComponent<MeshFilter>().mesh = ringMeshes[currentMeshNum];
			if(tRing.GetComponent<MeshCollider>() != null)
			{
				tRing.GetComponent<MeshCollider>().sharedMesh = ringMeshes[currentMeshNum];
			}
		}
	}
	
	public  static void Show(bool flag)
	{
		if(ring_stat != null)
		{
			ring_stat.GetComponent<Rotation>().enabled = flag;
			effect_static.SetActive(flag);
		}
	}
}
