/*
 * Holds small timer records for queued economics objects, debris, ships and research, plus three
 * scene singletons. ResearchManager builds or reuses one controller per research type, gives it a
 * fresh model at the level read from the initial-info adapter, and copies that level into the
 * universe research table. ShopManager checks the credit balance locally, then posts purchase
 * requests from coroutines and copies the server's storage and coin totals into EntityManager. The
 * shared coroutineGo flag makes most purchase calls start nothing while a request is pending.
 * StoryController plays a cut-scene dialogue between a pirate and an assistant, counting lines per
 * emotion block and per speaker until both speakers reach their totals.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using LitJson;
using UnityEngine;

/// <summary>
/// Pairs an economics model with a current and a total time; the constructor takes the total as an
/// int and stores it widened to float.
/// </summary>
[Serializable]
public class QueueNode
{
	[SerializeField]public AbstractEconomicsObjectModel NodeObject;
	public float Time;
	public float AllTime;

	public QueueNode(AbstractEconomicsObjectModel model,float time,int allTime)
	{
		NodeObject = model;
		Time = time;
		AllTime = allTime;
	}
}

/// <summary>
/// Same timer pair as QueueNode, attached to a debris record instead of a model.
/// </summary>
public class DebrisNode
{
	public DebrisInfo DebrisInfo;
	public float Time;
	public float AllTime;

	public DebrisNode(DebrisInfo debrisInfo, float time, int allTime)
	{
		DebrisInfo = debrisInfo;
		Time = time;
		AllTime = allTime;
	}
}

/// <summary>
/// Records a ship type with a count and a long time value; unlike the float nodes, time here is
/// integral.
/// </summary>
public class ShipNode
{
	public ShipType shipType;
	public long Time;
	public int amount;

	public ShipNode(ShipType Ship, long time, int am)
	{
		shipType = Ship;
		Time = time;
		amount = am;
	}
}

/// <summary>
/// Stores a research type with two long values, the time and the time it needs.
/// </summary>
public class ResearchNode
{
	public ResearchType researchType;
	public long Time;
	public long needTime;

	public ResearchNode(ResearchType ResearchType, long time, long NeedTime)
	{
		researchType = ResearchType;
		Time = time;
		needTime = NeedTime;
	}
}

/// <summary>
/// Scene singleton that keeps at most one controller per research type, parented under the scene
/// object named Research.
/// </summary>
public class ResearchManager : MonoBehaviour
{
	public Dictionary<ResearchType, AbstractEconomicsObjectController> controlls = new Dictionary<ResearchType, AbstractEconomicsObjectController>();
	public static ResearchManager researchManager;
	private Transform parent;

	/// <summary>
	/// The dictionary is recreated here, so any controllers added before Awake are discarded.
	/// </summary>
	private void Awake()
	{
		researchManager = this;
		controlls = new Dictionary<ResearchType, AbstractEconomicsObjectController>();
		parent = GameObject.Find("Research").transform;
	}
	internal void InstantiateResearch(ResearchType researchType)
	{
		// Research type names that contain an underscore are skipped entirely, and the method then
		// does nothing.
		bool isSimpleResearch = CheckForSimpleResearch(researchType.ToString());

		if (isSimpleResearch)
		{
			AbstractEconomicsObjectController resController;

			// First request for a type creates a GameObject named after the display name, with a
			// SimpleResearchController that remembers the type.
			if (controlls.ContainsKey(researchType) == false)
			{
				var buf = new GameObject(ResearchInfo.Names[researchType]);
				buf.transform.parent = parent;
				buf.AddComponent<SimpleResearchController>();
				resController = buf.GetComponent<SimpleResearchController>() as AbstractEconomicsObjectController;
				((SimpleResearchController)resController).researchType = researchType;
			}
			else
			{
				// Later requests reuse the stored controller; its metadata and model are
				// overwritten below.
				resController = controlls[researchType];
			}

			#region model
			resController.requestType = RequestType.Research;
			resController.Name = ResearchInfo.Names[researchType];
			resController.Description = ResearchInfo.Descriptions[researchType];
			resController.resType = ResearchInfo.resType[researchType];

			// Each call builds a new model, so a reused controller loses its previous model
			// object.
			var newResearch = Activator.CreateInstance(typeof (AbstractCivilUpgrades)) as AbstractEconomicsObjectModel;
			// The enum value is clamped into the levels array as an index; for example, with 5
			// stored levels, research value 7 reads index 4 and a negative value reads index 0.
			int t = Mathf.Clamp((int)researchType, 0, AdaptersManager.Instance().InitialInfo.researchLevelAdapter.researchesLevels.Length - 1);
			newResearch.Level = AdaptersManager.Instance().InitialInfo.researchLevelAdapter.researchesLevels[t];
			// maxLevel is the last index of this research's table, so a table with 6 rows gives a
			// maximum level of 5.
			newResearch.maxLevel = ResearchTable.tables[researchType].Count - 1;

			// Applies the blueprint row for the current level onto the new model itself.
			newResearch.ApplyUpgrade(
				AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(researchType,ResearchInfo.ModelType[researchType], newResearch.Level),
				newResearch);

			// Level is written again after the upgrade, so the model keeps the adapter's level
			// whatever ApplyUpgrade left in it.
			newResearch.Level = AdaptersManager.Instance().InitialInfo.researchLevelAdapter.researchesLevels[t];
			UniverseSystemInfo.researchsLevels[researchType] = ((AbstractCivilUpgrades)newResearch).Level;

			resController.Model = newResearch;
			// Only newly created controllers are added; reused ones are already in the dictionary.
			if (!controlls.ContainsKey(researchType)) controlls.Add(researchType, resController);

			#endregion model
		}
	}

	/// <summary>
	/// Returns false when the name has an underscore, so "A_B" is not simple while "AB" is.
	/// </summary>
	public bool CheckForSimpleResearch(string researchType)
	{
		bool isSimpleResearch = true;
		if (researchType.IndexOf('_') != -1)
		{
			isSimpleResearch = false;
		} 
		return isSimpleResearch;
	}
}

/// <summary>
/// Purchase front end; the static instance is set in Start, not Awake, so it is unset before the
/// first frame.
/// </summary>
public class ShopManager : MonoBehaviour
{
	/// <summary>
	/// Set true at the start of each request coroutine and false once the response arrives; while
	/// true, most Buy methods start no new request.
	/// </summary>
	public bool coroutineGo;
	public static ShopManager staticManager;

	void Start()
	{
		coroutineGo = false;
		staticManager = this;
	}

	void Update()
	{

	}

	/// <summary>
	/// Maps each pack to a resource and fill level for the server; a pack outside the switch leaves
	/// resType empty and sends nothing.
	/// </summary>
	public void BuyResource(ResourcePackType type)
	{
		string url;
		string resType = String.Empty;
		string fillType = String.Empty;
		string userId = Uri.EscapeUriString(UniverseSystemInfo.UID);
		switch (type)
		{
			case ResourcePackType.Res1Pack1: resType = "Metall"; fillType = "TenPercent"; break;
			case ResourcePackType.Res1Pack2: resType = "Metall"; fillType = "FiftyPercent"; break;
			case ResourcePackType.Res1Pack3: resType = "Metall"; fillType = "HundredPercent"; break;
			case ResourcePackType.Res2Pack1: resType = "Crystall"; fillType = "TenPercent"; break;
			case ResourcePackType.Res2Pack2: resType = "Crystall"; fillType = "FiftyPercent"; break;
			case ResourcePackType.Res2Pack3: resType = "Crystall"; fillType = "HundredPercent"; break;
		}
		url = UniverseSystemInfo.server + "common/fillStorages";

		ResourcePackParam resParams = ResourcePackInfo.GetResourcePackInfo(type);

		// The event is logged before the credit check, so refused purchases are logged too.
		Statistic.LogEvent(Statistic.EventNames.packResource,
			"type:" + type.ToString(), "amount:" + resParams.Amount, "player_level:" + UniverseSystemInfo.userLevel);
		// The pack amount is converted to credits and checked against res3; if short,
		// ProcessRequest is called with -1 instead of sending.
		var context = ConditionsChecker.CheckAvailableResources(ResourseType.res3,
			Converter.ResourceToCredit(resParams.Amount));
		if (context.mAnswer)
		{
			if (!coroutineGo)
			{
				if (resType != String.Empty)
					StartCoroutine(RequestPackResources(url, resType, fillType));
			}
		}
		else
		{
			ConditionsChecker.ProcessRequest(ResourseType.res3, -1);
		}
	}

	/// <summary>
	/// Only res1 and res2 map to an endpoint; any other type still runs the credit check but sends
	/// nothing.
	/// </summary>
	public void BuyResource(int amount, ResourseType type)
	{
		print("want " + amount + " " + type.ToString());
		string url = String.Empty;
		switch (type)
		{
			case ResourseType.res1: url = "buyMetallPack"; break;
			case ResourseType.res2: url = "buyCrystallPack"; break;
		}

		var context = ConditionsChecker.CheckAvailableResources(ResourseType.res3,
			Converter.ResourceToCredit(amount));
		if (context.mAnswer)
		{
			if (!coroutineGo)
			{
				if (url != String.Empty)
					StartCoroutine(RequestResourcesWithAmount(url, amount));
			}
		}
		else
		{
			ConditionsChecker.ProcessRequest(ResourseType.res3, -1);
		}
	}

	/// <summary>
	/// On Android and iPhone the purchase goes to the store plugin by product name (quantity 1 on
	/// Apple); other platforms post addCoins with the amount directly.
	/// </summary>
	public void BuyCredits(string name, int realAmount)
	{
		string url = String.Empty, userId = Uri.EscapeUriString(UniverseSystemInfo.UID);
		string item = "addCoins";
		url = UniverseSystemInfo.server + "common/addCoins/" + userId + "/" + realAmount;
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				Statistic.LogEvent(Statistic.EventNames.packCredits, realAmount);
				GoogleIAB.Instance().Purchase(name);
				break;
			case RuntimePlatform.IPhonePlayer:
				Statistic.LogEvent(Statistic.EventNames.packCredits, realAmount);
				AppleIAP.Instance().Purchase(name, 1);
				break;
			default:
				if (!coroutineGo)
				{
					StartCoroutine(RequestResourcesWithAmount(item, realAmount));
				}
				break;
		}
	}

	/// <summary>
	/// Unlike the resource purchases, the price is checked as credits directly, and only names
	/// containing "Engineer" produce a request.
	/// </summary>
	public void buyEngineer(string name, int price)
	{
		print("want " + name);
		string url = String.Empty;
		if (name.Contains("Engineer"))
		{
			url = "buyEngineer";
		}
		var context = ConditionsChecker.CheckAvailableResources(ResourseType.res3, price);
		if (context.mAnswer)
		{
			if (!coroutineGo)
			{
				if (url != String.Empty)
					StartCoroutine(requestEngineer(url));
			}
		}
		else
		{
			ConditionsChecker.ProcessRequest(ResourseType.res3, -1);
		}
	}

	/// <summary>
	/// No local balance check is done; the request is sent only when the boost has a nonzero server
	/// type.
	/// </summary>
	public void buyBoost(BoostType name)
	{
		string url = String.Empty;
		print("want " + name);
        url = "buyBoost";
		if (!coroutineGo)
		{
			if ((int)BoostInfo.info[name].ServerType != 0)
			{
				StartCoroutine(RequestBoost(url, name));
			}
		}
	}

	/// <summary>
	/// Posts only the user id to common/ plus the item; a null WWW error counts as success and the
	/// server totals overwrite the local ones.
	/// </summary>
	private IEnumerator RequestResources(string item)
	{
		coroutineGo = true;
		string url = UniverseSystemInfo.server + "common/" + item;
		WWWForm form = new WWWForm();
		form.AddField("userId", UniverseSystemInfo.UID);

		WWW w = new WWW(url, form);
		yield return w;
		coroutineGo = false;
		print(w.text);
		if (w.error == null)
		{
			DonateActionAdapter answer = JsonMapper.ToObject<DonateActionAdapter>(w.text);
			EntityManager.GetInstance().TotalR1InStorages = answer.r1_Amount;
			EntityManager.GetInstance().TotalR2InStorages = answer.r2_Amount;
			EntityManager.GetInstance().TotalCoins = answer.coinsAmount;
		}
		else
		{
			if (Debug.isDebugBuild)
				Debug.LogError("Can't buy resources");
		}
	}

	/// <summary>
	/// Same as RequestResources but also posts the amount as a string field.
	/// </summary>
	private IEnumerator RequestResourcesWithAmount(string item, int amount)
	{
		coroutineGo = true;
		string url = UniverseSystemInfo.server + "common/" + item;
		WWWForm form = new WWWForm();
		form.AddField("userId", UniverseSystemInfo.UID);
		form.AddField("amount", amount.ToString());

		WWW w = new WWW(url, form);
		yield return w;
		coroutineGo = false;
		print(w.text);
		if (w.error == null)
		{
			DonateActionAdapter answer = JsonMapper.ToObject<DonateActionAdapter>(w.text);
			EntityManager.GetInstance().TotalR1InStorages = answer.r1_Amount;
			EntityManager.GetInstance().TotalR2InStorages = answer.r2_Amount;
			EntityManager.GetInstance().TotalCoins = answer.coinsAmount;
		}
		else
		{
			if (Debug.isDebugBuild)
				Debug.LogError("Can't buy resources");
		}
	}

	/// <summary>
	/// Posts the resource and fill level to the full URL given by the caller, then refreshes the
	/// shop menu on success.
	/// </summary>
	private IEnumerator RequestPackResources(string url, string resType, string fillType)
	{
		coroutineGo = true;
		WWWForm form = new WWWForm();
		form.AddField("userId", UniverseSystemInfo.UID);
		form.AddField("resourceType", resType);
		form.AddField("fillType", fillType);

		WWW w = new WWW(url, form);
		yield return w;
		coroutineGo = false;
		print(w.text);
		if (w.error == null)
		{
			DonateActionAdapter answer = JsonMapper.ToObject<DonateActionAdapter>(w.text);
			// Gains are computed before the totals are overwritten to pick the sound; if metal
			// rose 100 and crystal 0, resource1Collect plays, and a tie plays resource2Collect.
			if (answer.r1_Amount - EntityManager.GetInstance().TotalR1InStorages >
			    answer.r2_Amount - EntityManager.GetInstance().TotalR2InStorages)
				AudioListSystem.container.Play(AudioListSystem.container.resource1Collect);
			else
				AudioListSystem.container.Play(AudioListSystem.container.resource2Collect);
			EntityManager.GetInstance().TotalR1InStorages = answer.r1_Amount;
			EntityManager.GetInstance().TotalR2InStorages = answer.r2_Amount;
			EntityManager.GetInstance().TotalCoins = answer.coinsAmount;
			GameObject.FindObjectOfType<MainShopMenu>().UpdateRes();
		}
		else
		{
			if (Debug.isDebugBuild)
				Debug.LogError("Can't buy Pack resources");
		}
	}

	private IEnumerator requestEngineer(string item)
	{
		coroutineGo = true;
		string url = UniverseSystemInfo.server + "common/" + item;
		WWWForm form = new WWWForm();
		form.AddField("userId", UniverseSystemInfo.UID);

		WWW w = new WWW(url, form);
		yield return w;
		coroutineGo = false;
		print(w.text);
		if (w.error == null)
		{
			// Only the literal reply "true" counts as a purchase; any other text changes nothing.
			if (w.text.Equals("true"))
			{
				AdaptersManager.Instance().InitialInfo.userResources.workers++;
				QuickMenuHandlerScript.quickMenu.setWorkerPanel();

				// The price is indexed by the new worker count minus one, so going from 2 to 3
				// workers charges Price[2].
				EntityManager.GetInstance().TotalCoins -=
					BoostInfo.info[BoostType.Engineer]
						.Price[AdaptersManager.Instance().InitialInfo.userResources.workers - 1];
				GameObject.FindObjectOfType<MainShopMenu>().RefreshBoost();
			}
		}
		else
		{
			if (Debug.isDebugBuild)
				Debug.LogError("Can't buy resources");
		}
	}

	/// <summary>
	/// Boosts post to the fleet/ path with the boost's server type.
	/// </summary>
	private IEnumerator RequestBoost(string item, BoostType bType)
	{
		coroutineGo = true;
		string url = UniverseSystemInfo.server + "fleet/" + item;
		WWWForm form = new WWWForm();
		form.AddField("userId", UniverseSystemInfo.UID);
		form.AddField("boost", BoostInfo.info[bType].ServerType.ToString());

		WWW w = new WWW(url, form);
		yield return w;
		coroutineGo = false;
		if (Debug.isDebugBuild)
			Debug.Log(w.text);

		if (w.error == null)
		{
			// A reply that maps to null leaves tokens and boosts unchanged; otherwise Price[0] is
			// taken from tokens locally and the server's boost set replaces the stored one.
			UserBoostsAdapter userBoost = JsonMapper.ToObject<UserBoostsAdapter>(w.text);
			if (userBoost != null)
			{
				EntityManager.GetInstance().TotalToken -= (int)BoostInfo.info[bType].Price[0];
				AdaptersManager.Instance().InitialInfo.userBoosts = userBoost;
				GameObject.FindObjectOfType<MainShopMenu>().RefreshBoost();
                NewItemManager.SetTotemCondition();
            }
		}
		else
		{
			if (Debug.isDebugBuild)
				Debug.LogError("Can't buy boost");
		}
	}
}

/// <summary>
/// Dialogue driver: each story lists emotion blocks per speaker, each with a line count, and clicks
/// advance through them.
/// </summary>
public class StoryController : MonoBehaviour
{
	public Camera curCamera;
	public GameObject pirate;
	public GameObject assistant;

	/// <summary>
	/// One entry per story; Start(int) indexes this array, so the number must be within its length.
	/// </summary>
	[SerializeField]private StoryInfo[] storyInfoMass;

	/// <summary>
	/// Show numbers index the current emotion block, speech numbers count lines within that block,
	/// and total numbers count lines across the whole story.
	/// </summary>
	private int storyNumber;
	private int pirateShowNumber;
	private int assistantShowNumber;
	private int totalSpeechPirateNumber;
	private int totalSpeechAssistantNumber;
	private int speechPirateNumber;
	private int speechAssistantNumber;
	/// <summary>
	/// True after a line has been counted; the next click clears it and advances.
	/// </summary>
	private bool isCanShowMenu;

	public bool isPirateTurn;

	[System.Serializable]
	private class StoryInfo
	{
		public PirateInfo[] pirateInfoMass;
		public AssistantInfo[] assistantInfoMass;
		/// <summary>
		/// Chooses which speaker shows first when the story starts.
		/// </summary>
		public bool isPirateFirst = true;
	}

	[System.Serializable]
	private class PirateInfo
	{
		public PirateEmotions CurPirateEmotion;
		public int pirateSpeechAmount;
	}

	[System.Serializable]
	private class AssistantInfo
	{
		public AssistantEmotions CurAssistantEmotion;
		public int assistantSpeechAmount;
	}

	public enum PirateEmotions
	{
		None,
		CutThroat,
		Laugh,
		Rage,
		WatchYou,
		Injured,
	}

	public enum AssistantEmotions
	{
		None,
		CutThroat,
		Laugh,
		Rage,
		WatchYou,
		Injured,
	}

	/// <summary>
	/// Returns the instance that ran Awake most recently.
	/// </summary>
	public static StoryController GetInstance()
	{
		return _storyController;
	}

	private static StoryController _storyController;

	private void Awake()
	{
		_storyController = this;
	}

	void Start()
	{
	}

	/// <summary>
	/// Overload called by code, not by Unity; it resets every counter before showing the first
	/// speaker.
	/// </summary>
	public void Start(int StoryNumber)
	{
		storyNumber = StoryNumber;
		pirateShowNumber = 0;
		assistantShowNumber = 0;
		speechPirateNumber = 0;
		speechAssistantNumber = 0;
		totalSpeechPirateNumber = 0;
		totalSpeechAssistantNumber = 0;
		isCanShowMenu = false;

		isPirateTurn = storyInfoMass[storyNumber].isPirateFirst;

		ShowCharacter();
	}

	public void EndStory(bool isEnded)
	{
		Debug.LogError("end story");
		if (assistant != null)
		{
			Destroy(assistant);
		}

		if (pirate != null)
		{
			Destroy(pirate);
		}
	}

	public void ShowCharacter()
	{
		if (isPirateTurn)
		{
			// The character prefab is loaded from Resources on first use and reused afterwards.
			if (pirate == null)
			{
				pirate = Instantiate(Resources.Load("CutScenes/Pirate")) as GameObject;
			}
			pirate.transform.parent = transform;
			pirate.SetActive(true);
			var animator = pirate.GetComponent<Animator>();
			animator.Play("show");
			// The trigger is the current block's emotion name, so pirateShowNumber must still
			// index a block in pirateInfoMass.
			animator.SetTrigger(storyInfoMass[storyNumber].pirateInfoMass[pirateShowNumber].CurPirateEmotion.ToString());
			animator.SetTrigger("Start");
			animator.SetBool("Loop", true);
		}
		else
		{
			if (assistant == null)
			{
				assistant = Instantiate(Resources.Load("CutScenes/Assistant")) as GameObject;
			}
			assistant.transform.parent = transform;
			assistant.SetActive(true);
			var animator = assistant.GetComponent<Animator>();
			animator.Play("show");
			animator.SetTrigger(storyInfoMass[storyNumber].assistantInfoMass[assistantShowNumber].CurAssistantEmotion.ToString());
			animator.SetTrigger("Start");
			animator.SetBool("Loop", true);
		}
	}

	/// <summary>
	/// Turning Loop off only releases the animator loop; the object stays active.
	/// </summary>
	public void HideCharacter()
	{
		if (isPirateTurn)
		{
			pirate.GetComponent<Animator>().SetBool("Loop", false);
		}
		else
		{
			assistant.GetComponent<Animator>().SetBool("Loop", false);
		}
	}

	/// <summary>
	/// Hides the current speaker before flipping the turn, so the hide applies to the one that was
	/// speaking.
	/// </summary>
	public void ChangeCharacter()
	{
		Debug.LogError("CHANGE pirate" + isPirateTurn);
		HideCharacter();
		isPirateTurn = !isPirateTurn;
		ShowCharacter();
	}

	//шаг вперед
	public void NextStep()
	{
		// Totals are recomputed from the story data on every step.
		int totalPirateSpeechAmount = 0; //кол-во реплик у пирата
		int totalAssistantSpeechAmount = 0;
		for (int i = 0; i < storyInfoMass[storyNumber].pirateInfoMass.Length; i++)
		{
			totalPirateSpeechAmount += storyInfoMass[storyNumber].pirateInfoMass[i].pirateSpeechAmount;
		}
		for (int i = 0; i < storyInfoMass[storyNumber].assistantInfoMass.Length; i++)
		{
			totalAssistantSpeechAmount += storyInfoMass[storyNumber].assistantInfoMass[i].assistantSpeechAmount;
		}
		// The story ends only when both speakers have reached their totals.
		if (totalSpeechPirateNumber >= totalPirateSpeechAmount && totalSpeechAssistantNumber >= totalAssistantSpeechAmount)
		{
			EndStory(true);
		}
		else if (isPirateTurn)
		{
			// A speech count of 0 after the first block means a block just finished, so the turn
			// passes; for pirate blocks of 2 and 1 lines, after two lines pirateShowNumber is 1
			// and the assistant takes over.
			if (speechPirateNumber == 0 && pirateShowNumber > 0)
			{
				ChangeCharacter();
			}
			else
			{
				StartCoroutine(ShowMenuPiratC());
			}
		}
		else
		{
			if (speechAssistantNumber == 0 && assistantShowNumber > 0)
			{
				ChangeCharacter();
			}
			else
			{
				StartCoroutine(ShowMenuAssistantC());
			}
		}
	}

	/// <summary>
	/// Starts a line only if none is waiting for a click.
	/// </summary>
	public void ShowMenu()
	{
		if (!isCanShowMenu)
		{
			if (isPirateTurn)
			{
				StartCoroutine(ShowMenuPiratC());
			}
			else
			{
				StartCoroutine(ShowMenuAssistantC());
			}
		}
	}

	/// <summary>
	/// After a one second wait the line is counted and clicks are accepted again.
	/// </summary>
	private IEnumerator ShowMenuPiratC()
	{
		//showing pirate menu
		yield return new WaitForSeconds(1f);
		Debug.LogError("print this bitch: total " + totalSpeechPirateNumber + " current " + speechPirateNumber);

		isCanShowMenu = true;

		SpeechCounter(true);
	}

	private IEnumerator ShowMenuAssistantC()
	{
		yield return new WaitForSeconds(1f);
		Debug.LogError("print please: total " + totalSpeechAssistantNumber + " current " + speechAssistantNumber);

		isCanShowMenu = true;

		SpeechCounter(false);
	}

	/// <summary>
	/// Counts one line for the given speaker; reaching the block's line count moves to the next
	/// block and restarts the block count at 0.
	/// </summary>
	public void SpeechCounter(bool isPirate)
	{
		if (isPirate)
		{
			totalSpeechPirateNumber++;
			speechPirateNumber++;
			if (speechPirateNumber >= storyInfoMass[storyNumber].pirateInfoMass[pirateShowNumber].pirateSpeechAmount)
			{
				pirateShowNumber++;
				speechPirateNumber = 0;
			}
		}
		else
		{
			totalSpeechAssistantNumber++;
			speechAssistantNumber++;
			if (speechAssistantNumber >= storyInfoMass[storyNumber].assistantInfoMass[assistantShowNumber].assistantSpeechAmount)
			{
				assistantShowNumber++;
				speechAssistantNumber = 0;
			}
		}
	}

	/// <summary>
	/// A 100 by 100 button at the top-left restarts story 0.
	/// </summary>
	private void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 100, 100), "play"))
		{
			Start(0);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// The flag is cleared before NextStep, so each click advances one step at most.
		if (Input.GetMouseButtonDown(0) && isCanShowMenu)
		{
			isCanShowMenu = false;
			NextStep();
		}
	}
}
