/*
 * Shows and hides a worker with a flare-and-fade sequence. Showing brightens a flare, reveals
 * particles and a holographic copy, dims the flare, then fades the worker in with an alpha shader
 * before switching to the plain shader. Hiding fades the worker out first, then runs the flare and
 * particles. The W and E keys also trigger them.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class workerAnimation : MonoBehaviour
{
	public GameObject obj;
	public GameObject golo;
	public GameObject particleObj;
	public LensFlare flareObj;
	float alpha;
	float alphaGolo;
	public Shader alphaShader;
	public Shader simplyShader;
	public float speedFlare = 0.1f;
	public float maxBrightness = 3;
	public LaserBuild laser;
	public workerFly worker;
	public LookAtTarget [] lookAt;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.W)) 
		{
			showWorker();
		}
		if (Input.GetKeyDown (KeyCode.E)) 
		{
			hideWorker();
		}
	}

	public void showWorker()
	{		
		// Starting the coroutine by name is what lets StopCoroutine(string) stop it. Stopping the
		// opposite sequence first keeps two sequences from fighting over alpha and the flare.
		StopCoroutine("hideWorkerC");
		StartCoroutine("showWorkerC");
	}
	
	public void hideWorker()
	{
		StopCoroutine("showWorkerC");
		StartCoroutine("hideWorkerC");
	}
	
	public IEnumerator showWorkerC()
	{
		flareObj.gameObject.SetActive(true);
		flareObj.brightness = 0;
		
		// The flare steps once per frame. With speedFlare 0.1 and maxBrightness 3, it rises in
		// about 30 frames and falls at half speed in about 60.
		while (flareObj.brightness < maxBrightness)
		{
			flareObj.brightness += speedFlare;
			yield return new WaitForEndOfFrame();
		}
		particleObj.GetComponent<ParticleSystem>().Clear();
		particleObj.SetActive (true);
		golo.SetActive(true);
		while (flareObj.brightness > 0)
		{
			flareObj.brightness -= speedFlare*0.5f;
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(0.2f);
		flareObj.gameObject.SetActive(false);
		alpha = 0;
		Material objMat = obj.GetComponent<Renderer>().material;
		objMat.shader = alphaShader;
		objMat.SetFloat ("_Alpha", alpha);
		obj.SetActive (true);
		
		// Alpha changes by 0.1 per frame, so the fade takes about ten frames. Float steps may stop
		// slightly past 1 or 0.
		while (alpha < 1)
		{
			alpha += 0.1f;
			objMat.SetFloat ("_Alpha", alpha);
			yield return new WaitForEndOfFrame();
		}
		
		objMat.shader = simplyShader;
		
		golo.SetActive(false);
	}
	
	public IEnumerator hideWorkerC()
	{
		golo.SetActive(true);
		alpha = 1;
		Material objMat = obj.GetComponent<Renderer>().material;
		objMat.shader = alphaShader;
		objMat.SetFloat ("_Alpha", alpha);		
		
		
		while (alpha > 0)
		{
			alpha -= 0.1f;
			objMat.SetFloat ("_Alpha", alpha);
			yield return new WaitForEndOfFrame();
		}
		obj.SetActive (false);
		
		flareObj.gameObject.SetActive(true);
		flareObj.brightness = 0;
		
		while (flareObj.brightness < maxBrightness)
		{
			flareObj.brightness += speedFlare;

			yield return new WaitForEndOfFrame();
		}
		particleObj.GetComponent<ParticleSystem>().Clear();
		particleObj.GetComponent<ParticleSystem>().Play();
		golo.SetActive(false);
		while (flareObj.brightness > 0)
		{
			flareObj.brightness-= speedFlare*0.5f;
			yield return new WaitForEndOfFrame();
		}
		
		flareObj.gameObject.SetActive(false);
	}
	
	private void TeleportSound()
	{
		AudioListCamera.container.Play(AudioListSystem.container.warp);
	}
	
	private IEnumerator Emotion()
	{
		Material objMat = obj.GetComponent<Renderer>().material;
		
		AudioListCamera.container.Play(TutorialBuildingManager.manager.tutorMenuShowSounds.ToList());
		for(int i = 0;i < 10;i++)
		{
			// Alternates intensity between 0 and 1.7 ten times, 0.01 s apart, to make a flicker.
			float lightKoef = (i % 2 == 0) ? 0.0f : 1.7f;
			objMat.SetFloat("_Intensity", lightKoef);
			
			yield return new WaitForSeconds(0.01f);
		}
	}
}
