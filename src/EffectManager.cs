/*
 * Drives a scene's visual state. On Awake it records itself as the shared instance and builds two
 * lookup tables keyed by the mesh names "Sphere1" to "Sphere16". InitAllEffects then brings the
 * research, portal, carrier and totem visuals and the planet's look in line with loaded game data.
 * Cut-scene starters spawn prefabs from Resources/CutScenes and keep the current scene and camera
 * in fields, so the next starter can destroy them. A two-phase screen fade runs as a coroutine
 * that reads parameters StartFade stores in fields, and sound toggles persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EffectManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so GetInstance returns null until this component has awoken, and returns the
	/// most recently awoken one if several exist.
	/// </summary>
	static private EffectManager instance;
	public GameObject planet;
	public Texture mainPlanet;
	public Color32 mainColor;
	public Color32[] planetColors;
	
	/// <summary>
	/// Filled in Awake; the getters below use the dictionary indexer, so an unknown mesh name
	/// throws KeyNotFoundException rather than returning a default.
	/// </summary>
	Dictionary<string, Color> nameColor;
	Dictionary<string, int> nameTextureIndex;
	
	public GameObject CurCutSceneObject;
	public GameObject CutSceneCamObj;
	public CutSceneType CurCutScene = CutSceneType.Empty;
	
	public GameObject[] secondaryPlanets;
	// effect
	private GameObject FadeObj;
	private GameObject skipObj;
	private Color startFadeColor;
	private Color middleFadeColor;
	private Color endFadeColor;
	private float timeFade1;
	private float timeFade2;
	
	/// <summary>
	/// Reads default to 1, so sound counts as on until a value is saved; the setter stores
	/// true/false as 1/0 and also mutes AudioListFon.container with the inverse flag.
	/// </summary>
	public static bool soundBG
	{
		get{return Convert.ToBoolean(PlayerPrefs.GetInt("soundBG",1));}
		set{AudioListFon.container.Mute(!value); PlayerPrefs.SetInt("soundBG",Convert.ToInt32(value));}
	}
	public static bool soundEffects
	{
		get{return Convert.ToBoolean(PlayerPrefs.GetInt("soundEff",1));}
		set{PlayerPrefs.SetInt("soundEff",Convert.ToInt32(value));}
	}
	
	void Awake ()
	{
		instance = this;
		nameColor = new Dictionary<string, Color>();
		// Reads planetColors[0..15], so the inspector array needs at least 16 entries or Awake
		// throws IndexOutOfRangeException.
		for (int i = 0; i < 16; i++)
		{
			nameColor.Add("Sphere" + (i+1), planetColors[i]);	
		}
		nameTextureIndex = new Dictionary<string, int>();
		nameTextureIndex.Add("Sphere1", 5);
		nameTextureIndex.Add("Sphere2", 5);
		nameTextureIndex.Add("Sphere3", 3);
		nameTextureIndex.Add("Sphere4", 4);
		nameTextureIndex.Add("Sphere5", 5);
		nameTextureIndex.Add("Sphere6", 4);
		nameTextureIndex.Add("Sphere7", 0);
		nameTextureIndex.Add("Sphere8", 4);
		nameTextureIndex.Add("Sphere9", 0);
		nameTextureIndex.Add("Sphere10", 1);
		nameTextureIndex.Add("Sphere11", 1);
		nameTextureIndex.Add("Sphere12", 3);
		nameTextureIndex.Add("Sphere13", 3);
		nameTextureIndex.Add("Sphere14", 2);
		nameTextureIndex.Add("Sphere15", 2);
		nameTextureIndex.Add("Sphere16", 3);
	}
	
	static public EffectManager GetInstance()
	{
		return instance;
	}
	
	
	/// <summary>
	/// The called methods look up controllers in BuildManager.buildingObjectControllList, so that
	/// list must already hold the portal, both storages, the totem slot and the main ship.
	/// </summary>
	public void InitAllEffects()
	{
		InitResearchEffect();
		InitPortalEffect();
		InitCarrierState();
		ChangePlanet();
		ShowBGPlanets(!UniverseSystemInfo.visit);
		ActivateTotem();
	}
	void InitResearchEffect()
	{
		if(EntityManager.GetInstance().TaskQueue._researchQueue.Count == 0)
		{
			ResearchEffect.Show(false);
			return;
		}
		
		ResearchEffect.Show(true);
	}	
	
	void InitPortalEffect()
	{
		// Matches the exact runtime type through GetType().Equals, so a subclass of
		// PortalStationController would not be found; if none is found, Find returns null and the
		// next line throws.
		AbstractEconomicsObjectController model = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(PortalStationController)));
		model.GetComponent<TeleportEffect>().SetParticlesLevel(model.Model.Level);
	}
	
	void InitCarrierState()
	{
		AbstractEconomicsObjectController model = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Storage1Controller)));
		model.GetComponent<ResourceFromMapCarrier>().InitCarrierState();
		
		model = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Storage2Controller)));
		model.GetComponent<ResourceFromMapCarrier>().InitCarrierState();
	}
	
	
	void ChangePlanet()
	{
		// int.Parse throws if inAppId is not numeric; the parsed id seeds the scale, texture and
		// colour of a visited planet.
		int id = int.Parse(AdaptersManager.Instance().InitialInfo.inAppId);
		// This is the shared material, so these edits show on every renderer that uses it.
		Material mat = planet.GetComponent<Renderer>().sharedMaterial;
		if(!UniverseSystemInfo.visit)
		{
			planet.transform.localScale = new Vector3(2000,2000,2000);
			mat.SetTexture("_MainTex", mainPlanet);
			mat.SetColor("_Color", mainColor);
			
		}
		else
		{
			// Example: id 1234 gives 34/100 = 0.34, adds 204 to the base 900 for a scale of 1104
			// on each axis, picks texture 1234 % 6 = 4, and with 16 colours picks colour 1234 % 16
			// = 2.
			Vector3 addScale = new Vector3(600,600,600) * ((float)(id%100) / 100);
			planet.transform.localScale = new Vector3(900,900,900) + addScale;
			planet.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", BattleController.GetInstance().menu.environmentController.textures[id%6]);
			mat.SetColor("_Color", planetColors[id%planetColors.Length]);
		}
	}
	
	public Color GetPlanetColor(string meshName)
	{
		Color col = Color.white;
		col = nameColor[meshName];
		return col;
	}
	public int GetPlanetTextureNumber(string meshName)
	{
		int number = 0;
		number = nameTextureIndex[meshName];
		return number;
	}
	public void ShowBGPlanets(bool flag)
	{
		for (int i = 0; i < secondaryPlanets.Length; i++)
		{
			secondaryPlanets[i].SetActive(flag);	
		}
	}
	
	public enum CutSceneType
	{
		Empty,
		Portal,
		Debris,
		System,
		Wormhole
	}
	/// <summary>
	/// Unlike the other starters, this one reuses an existing cut-scene camera and does not store
	/// the spawned scene in CurCutSceneObject.
	/// </summary>
	public void StartPortalAnimation()
	{
		CurCutScene = CutSceneType.Portal;
		if(CutSceneCamObj == null)
		{
			CutSceneCamObj = Instantiate(Resources.Load("CutScenes/" + "CutSceneCamera")) as GameObject;
		}
		GameObject obj = Instantiate(Resources.Load("CutScenes/" + "PortalCutScene")) as GameObject;
		
		obj.GetComponent<Animation>().Play("mosqitosWarpInPortal");
		CutSceneCamObj.GetComponent<Animation>().Play("CameraWarpInPortal");
	}	
	
	public void StartDebrisAnimation()
	{
		CurCutScene = CutSceneType.Debris;
		
		// Destroys the previous scene and camera first, so the fields never point at more than one
		// live cut scene.
		if(CurCutSceneObject != null)
		{
			Destroy(CurCutSceneObject);
		}
		if(CutSceneCamObj != null)
		{
			Destroy(CutSceneCamObj);
		}
		
		CutSceneCamObj = Instantiate(Resources.Load("CutScenes/" + "CutSceneCamera")) as GameObject;
		GameObject mosq = (GameObject) Instantiate(Resources.Load("CutScenes/" + "DebrisCutScene"), new Vector3(-8000,0,0), Quaternion.identity);
		CurCutSceneObject = mosq;
		// Parenting at zero local position and rotation puts the camera at the scene's origin, so
		// the camera clip plays relative to the scene spawned at x = -8000.
		CutSceneCamObj.transform.parent = mosq.transform;
		CutSceneCamObj.transform.localPosition = Vector3.zero;
		CutSceneCamObj.transform.localEulerAngles = Vector3.zero;
		
		CutSceneCamObj.GetComponent<Animation>().Play("CameraDebris");
	}	
	
	public void StartOpenSystemAnimation()
	{
		CurCutScene = CutSceneType.System;
		
		if(CurCutSceneObject != null)
		{
			Destroy(CurCutSceneObject);
		}
		if(CutSceneCamObj != null)
		{
			Destroy(CutSceneCamObj);
		}
	
		CutSceneCamObj = Instantiate(Resources.Load("CutScenes/" + "CutSceneCamera")) as GameObject;
		GameObject mosq = (GameObject) Instantiate(Resources.Load("CutScenes/" + "OpenSystemCutScene"), new Vector3(-8000,0,0), Quaternion.identity);
		CurCutSceneObject = mosq;
		CutSceneCamObj.transform.parent = mosq.transform;
		CutSceneCamObj.transform.localPosition = Vector3.zero;
		CutSceneCamObj.transform.localEulerAngles = Vector3.zero;
		
		CutSceneCamObj.GetComponent<Animation>().Play("CameraOpenSystemPart1");
	}	
	
	public void StartWormeholeAnimation()
	{
		CurCutScene = CutSceneType.Wormhole;
		
		if(CurCutSceneObject != null)
		{
			Destroy(CurCutSceneObject);
		}
		if(CutSceneCamObj != null)
		{
			Destroy(CutSceneCamObj);
		}
		
		CutSceneCamObj = Instantiate(Resources.Load("CutScenes/" + "CutSceneCamera")) as GameObject;
		GameObject mosq = (GameObject) Instantiate(Resources.Load("CutScenes/" + "WormholeCutScene"), new Vector3(-8000,0,0), Quaternion.identity);
		CurCutSceneObject = mosq;
		CutSceneCamObj.transform.parent = mosq.transform;
		CutSceneCamObj.transform.localPosition = Vector3.zero;
		CutSceneCamObj.transform.localEulerAngles = Vector3.zero;
		
		CutSceneCamObj.GetComponent<Animation>().Play("CameraWormhole");
	}	
	
	public void AddStory(int number)
	{
		Debug.LogError("number story " + number);
		GameObject story = Instantiate(Resources.Load("CutScenes/"+"Story")) as GameObject;
		story.GetComponent<StoryController>().Start(0);
		
	}
	
	public void ActivateTotem()
	{
		UserBoostsAdapter userBoosts = AdaptersManager.Instance().InitialInfo.userBoosts;
		
		TotemSlot1Controller controller = BuildManager.buildingObjectControllList.Find( item => item.GetType().Equals(typeof(TotemSlot1Controller))) as TotemSlot1Controller;
		
		// The totem is only activated, with the saved defence boost state, once the main ship
		// reaches level 4; below that, its upgrade widget is hidden.
		if(BuildManager.buildingObjectControllList.Find( item => item.GetType().Equals(typeof(MainShipController))).Model.Level >= 4)
		{
			controller.GetComponentInChildren<Build_Upgrade>().setLevel(1);
            controller.ActivateTotem(userBoosts.activeDefBoost, userBoosts.defBoostEnd);	
		}
		else
		{
			controller.GetComponentInChildren<Build_Upgrade>().Hide();
		}
	}
	
	
	
	// эфекты на затухание и появление
	public void StartFade(Color startColor, Color middleColor, Color endColor, float time1, float time2)
	{
		// Stopping by name and restarting by name lets a new fade replace a running one; the
		// coroutine takes no arguments, so its inputs go through these fields.
		StopCoroutine("StartFadeC");
		startFadeColor = startColor;
		middleFadeColor = middleColor;
		endFadeColor = endColor;
		timeFade1 = time1;
		timeFade2 = time2;
		StartCoroutine("StartFadeC");
	}
	
	IEnumerator StartFadeC()
	{
		if(FadeObj == null)
		{
			FadeObj = Instantiate(Resources.Load("CutScenes/Fade")) as GameObject;
		}
		GUITexture guiTex = FadeObj.GetComponent<GUITexture>();
		guiTex.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		
		float timer = 0;
		Color curColor = startFadeColor;
		// Forces the middle colour to half alpha, so the overlay never becomes fully opaque.
		middleFadeColor.a = 0.5f;
		
		// A zero time skips that phase: time1 = 0 shows the middle colour at once, and time2 = 0
		// leaves it on screen.
		if(timeFade1 != 0)
		{
			// Phase one goes from the start colour at alpha 0 to the half-alpha middle colour;
			// with time1 = 1 and frames of about 0.02 s this takes about 50 steps, and Color.Lerp
			// clamps a ratio just past 1.
			startFadeColor.a = 0;
			guiTex.color = startFadeColor;
			while(timer <= timeFade1)
			 {
				yield return new WaitForEndOfFrame();
				timer += Time.deltaTime;
				curColor = Color.Lerp(startFadeColor,middleFadeColor, timer / timeFade1);
				guiTex.color = curColor;
			}	
		}
		timer = 0;
		curColor = middleFadeColor;
		guiTex.color = middleFadeColor;
		if(timeFade2 != 0)
		{
			endFadeColor.a = 0;
			while(timer <= timeFade2)
			 {
				yield return new WaitForEndOfFrame();
				timer += Time.deltaTime;
				curColor = Color.Lerp(middleFadeColor,endFadeColor, timer / timeFade2);
				guiTex.color = curColor;
			}
			// Once phase two ends, alpha is set to 0 so the overlay ends fully transparent
			// whatever the end colour.
			curColor.a = 0;
			guiTex.color = curColor;
		}
	}
	
	public void DestroyFadeObject()
	{
		if(FadeObj != null)
		{
			// The coroutine is stopped only when the overlay exists, so a running fade never
			// touches a destroyed GUITexture.
			StopCoroutine("StartFadeC");
			Destroy(FadeObj);
		}
	}
	
	
	//=============================== s  k  i p  ==============================
	public void ShowSkip()
	{
		// Each call spawns a new Skip object and overwrites the reference, so DestroySkip only
		// removes the latest one.
		skipObj =  Instantiate(Resources.Load("CutScenes/Skip")) as GameObject;
	}
	
	
	public void DestroySkip()
	{
		if(skipObj != null)
		{
			Destroy(skipObj);
		}
	}
}
