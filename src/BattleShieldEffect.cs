/*
 * Flashes a shield mesh. Activate starts a coroutine that shows the object and randomises both
 * texture offsets. It fades the tint alpha from 0 up to maxAlpha over the first third of
 * timeEffect, back to 0 over the remaining two thirds, and then hides the object.
 */
using UnityEngine;
using System.Collections;

public class BattleShieldEffect : MonoBehaviour 
{
	public GameObject shieldObj;
	public Material shieldMat;

	public float maxAlpha = 0.4f;
	public float timeEffect = 2f;

	void Start()
	{
		// Changes go to the shared material, so every renderer using it fades too.
		shieldMat = shieldObj.GetComponent<Renderer>().sharedMaterial;
		shieldObj.SetActive(false);
	}

	void Update () 
	{
	}

	public void Activate()
	{
		StartCoroutine(ActivateCor());
	}

	IEnumerator ActivateCor()
	{
		shieldObj.SetActive(true);
		
		float timer=0f;
		Color col = shieldMat.GetColor("_TintColor");
		col.a = 0f;
		shieldMat.SetTextureOffset("_MainTex",new Vector2(Random.Range(0f,1f),Random.Range(0f,1f)));
		shieldMat.SetTextureOffset("_AnimTex",new Vector2(Random.Range(0f,1f),Random.Range(0f,1f)));
		shieldMat.SetColor("_TintColor", col);
		while (timer < timeEffect/3f)
		{
			yield return new WaitForEndOfFrame();
			timer += Time.deltaTime;
			// Linear ramp: with timeEffect 2 and maxAlpha 0.4, alpha reaches 0.4 after about 0.67
			// s.
			col.a =  (maxAlpha/(timeEffect/3f))*timer;
			shieldMat.SetColor("_TintColor", col);
		}
		
		
		// Snaps to the exact peak, because the last frame's time step can overshoot the ramp.
		col.a = maxAlpha;
		shieldMat.SetColor("_TintColor", col);
		timer = 0;
		while (timer < timeEffect*2f/3f)
		{
			yield return new WaitForEndOfFrame();
			timer += Time.deltaTime;
			col.a =  maxAlpha - (maxAlpha/(timeEffect*2f/3f))* timer;
			shieldMat.SetColor("_TintColor", col);
		}
		
		col.a = 0f;
		shieldObj.SetActive(false);
	}
}
