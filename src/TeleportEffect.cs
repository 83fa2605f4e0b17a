/*
 * Plays a teleport. A glowing mesh copy of an object flies through this transform's position to
 * the mirrored point while the original is hidden, with particles and a sound. Teleport starts two
 * coroutines that share the clone's material instance. center is assigned in Start, so Teleport
 * has to run after Start. SetParticlesLevel separately lengthens the constant particles and
 * toggles the membrane.
 */
using UnityEngine;
using System.Collections;

public class TeleportEffect : MonoBehaviour 
{
	public GameObject originalObject;
	[SerializeField] private ParticleSystem particles;
	[SerializeField] private ParticleSystem constParticle;
	[SerializeField] private GameObject portalMembrane;
	public Material goloMaterial;
	GameObject clone;
	public float timeDelay = 1;
	public float timeFly = 5;
	Transform center;
	public AnimationCurve movementCurve;
	
	void Start () 
	{
		center = transform;
	}
	
	void Update ()
	{

	}
	
	public void Stop()
	{
		particles.Stop();
	}
	
	public void Teleport(GameObject original, float flyTime, bool once)
	{
		
		clone = new GameObject("teleport clone");
		clone.transform.position = original.transform.position;
		clone.transform.rotation = original.transform.rotation;
		// The clone's scale combines the original's world scale with this effect's x scale.
		clone.transform.localScale = original.transform.lossyScale * center.localScale.x;
		clone.AddComponent<MeshFilter>().mesh = original.GetComponent<MeshFilter>().mesh;
		clone.AddComponent<MeshRenderer>().material = goloMaterial;
		// Glow starts at zero so GlowIncrease can fade it in.
		clone.GetComponent<Renderer>().material.SetFloat("_IllumIntension", 0);
		StartCoroutine(Move(clone.transform, flyTime, once));

		// The glow ramps over half the flight time and ends at intensity 5.
		StartCoroutine(GlowIncrease(clone.GetComponent<Renderer>().material, timeDelay, flyTime / 2, 5, original));
	}
	
	IEnumerator Move(Transform obj, float flyTime, bool once)
	{
		float dt = 0;
		Vector3 startPos = obj.position;
		// The target is the start point reflected through the center. For example, a start of
		// (1,0,0) with the center at the origin gives (-1,0,0).
		Vector3 targetPos = 2 * center.position - obj.position;
		yield return new WaitForSeconds(timeDelay);
		particles.Play();
		float curveVal = 0;
		while(dt < flyTime)
		{
			dt += Time.deltaTime;
			// The curve maps the elapsed fraction to a lerp factor. At the end the clone is
			// deactivated, not destroyed.
			curveVal = movementCurve.Evaluate(dt / flyTime);
			obj.position = Vector3.Lerp(startPos, targetPos, curveVal);
			yield return new WaitForEndOfFrame();
		}
		obj.gameObject.SetActive(false);
	}
	
	IEnumerator GlowIncrease(Material mat, float delay, float timeEf, float cap, GameObject original)
	{
		float dt = 0;
		float startCol = mat.GetFloat("_IllumIntension");
		while(dt < delay)
		{
			dt += Time.deltaTime;
			mat.SetFloat("_IllumIntension", Mathf.Lerp(startCol, 2, dt / delay));
			yield return new WaitForEndOfFrame();
		}
		// After the first ramp to 2, the original is hidden. The material then waits timeEf/2 and
		// ramps to cap over another timeEf/2. With flyTime 4, timeEf is 2, so it waits 1 s and
		// then ramps for 1 s.
		original.SetActive(false);
		yield return new WaitForSeconds(timeEf / 2);
		dt = 0;
		startCol = mat.GetFloat("_IllumIntension");
		while(dt < timeEf / 2)
		{
			dt += Time.deltaTime;
			mat.SetFloat("_IllumIntension", Mathf.Lerp(startCol, cap, dt / timeEf * 2));
			yield return new WaitForEndOfFrame();
		}
		// The sound plays only while the battle main camera or the cutscene camera is enabled.
		if (BattleController.GetInstance().menu.mainCamera.enabled || 
			(EffectManager.GetInstance().CutSceneCamObj != null && EffectManager.GetInstance().CutSceneCamObj.GetComponent<Camera>().enabled))
		{
			AudioListSystem.container.Play(AudioListSystem.container.teleport);
		}
	}
	
	public void SetParticlesLevel(int portalLevel)
	{
		if(portalLevel > 0)
		{
			// Level 5 gives a lifetime of 6 + 3 = 9 seconds. Level 0 or below leaves the lifetime
			// unchanged.
			constParticle.startLifetime = 6f + portalLevel * 0.6f;
		}
		
		Build_Upgrade buildControl = this.GetComponentInChildren<Build_Upgrade>();
		if(buildControl.Gol.activeSelf || buildControl.notGol.activeSelf)
		{
			portalMembrane.SetActive(true);
			constParticle.Play();
		}
		else
		{
			portalMembrane.SetActive(false);
			constParticle.Stop();
			constParticle.Clear();
		}
	}
}
