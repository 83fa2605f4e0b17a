/*
 * Handles upgrades of an economy object. The request is checked locally, posted to the game server
 * by a coroutine, and a positive JSON answer updates the shared task queue, the model's state and
 * the global storage and coin totals held by EntityManager. Each public *Virt method has a Type
 * overload for buildings and a ResearchType overload for research, and subclasses route their
 * abstract actions into one of them. All request coroutines share the coroutineGo flag, so a
 * controller runs one request at a time and extra calls are dropped. The class also spawns and
 * removes a worker effect around the object.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.PublicEnum;
using System;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Subclasses must set requestType and resType, as the slot controller does in its Start, because
/// every server URL and every resource charge or refund below reads them.
/// </summary>
public abstract class AbstractEconomicsObjectController : BuildableObjectController {
    /// <summary>
    /// Subclasses may overwrite these display texts in Start, as the slot controller does with
    /// localized strings.
    /// </summary>
    public string Name = "SomeThing";
    public string Description = "A Titanium mine is a building that produces titanium. It is one of the 3 basic resources required  for the construction of structures and ships, and researching.";
    public string MiniInfo = "- Better\n- Faster\n- Stronger";
    /// <summary>
    /// Type of the controller whose model this object depends on; Start always sets it to
    /// MainShipController.
    /// </summary>
    public Type relationStructureReference = null;

    private AbstractEconomicsObjectModel _relationStructureModel = null;
    public AbstractEconomicsObjectModel relationStructureModel
    {
        // Finds the first active object of relationStructureReference's type and caches its Model.
        // While the reference is null or no such object exists, it returns null and searches again
        // on the next read.
        get
        {
          if(_relationStructureModel==null && relationStructureReference!=null){
            var k = FindObjectOfType(relationStructureReference) as AbstractEconomicsObjectController;
            if(k!=null){
                _relationStructureModel = k.Model;
              }
          }

          return _relationStructureModel;
        }
        // The dependency can't be assigned from outside: the value is ignored and only an error is
        // logged.
        set
        {
           Debug.LogError("You're try set depend...no no no"); 
        }
    }

    /// <summary>
    /// Taken from EntityManager in Start, so it is null before Start has run; the coroutines add to
    /// and remove from the build and research queues through it.
    /// </summary>
    protected Queue TaskQueue;
    /// <summary>
    /// Set at the start of every request coroutine and cleared 0.1 s after the response is handled;
    /// while it is true, the *Virt methods start no new request.
    /// </summary>
    public bool coroutineGo = false;
    /// <summary>
    /// Its lower-cased name is the first path segment of every server URL, e.g. Slots gives server
    /// + "slots/upgrade/".
    /// </summary>
    public RequestType requestType;
    /// <summary>
    /// Resource amount of the next level, set by Start and PriceRepeate.
    /// </summary>
    public int ResourseCount;
    /// <summary>
    /// Only PriceRepeate sets this; Start leaves it at its default.
    /// </summary>
    public int timeCost;
    /// <summary>
    /// Holds the last answer parsed from the server; Start resets it to a negative answer.
    /// </summary>
    public UpgradeAnswerAdapter answ;
    /// <summary>
    /// Live instance of the worker effect, or null when none is shown.
    /// </summary>
    public GameObject workersEffect;
    /// <summary>
    /// Chooses the storage total to charge or refund: res1 uses TotalR1InStorages, and any other
    /// value uses TotalR2InStorages.
    /// </summary>
    public ResourseType resType;
    // Use this for initialization

    protected virtual void Start () {
        // Resets the answer and the busy flag, then caches the cost of the next level, e.g. a
        // level 2 model shows the level 3 resource amount.
        answ = new UpgradeAnswerAdapter();
        answ.mAnswer = false;
        coroutineGo = false;
        relationStructureReference = typeof(MainShipController);
        TaskQueue = EntityManager.GetInstance().TaskQueue;
        Price cena = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), (Model.Level + 1));
        ResourseCount = cena.ResAmount;
    }
    /// <summary>
    /// Recomputes both the amount and the time for Model.Level + 1. Call it after the level
    /// changes, because Start computes the amount only once.
    /// </summary>
    public void PriceRepeate()
    {
        Price cena = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), (Model.Level + 1));
        ResourseCount = cena.ResAmount;
        timeCost = (int)cena.Time;
    }

    /// <summary>
    /// Normal building upgrade. The controller type is mapped to the server's building name and to
    /// its model type through the build manager's tables, and the level conditions are checked
    /// locally. Only then is the request posted to .../upgrade/. Nothing happens unless the model
    /// is in State.NORMAL, and a failed check goes to ConditionsChecker.ProcessRequest without
    /// contacting the server.
    /// </summary>
    public virtual void UpgradeVirt(Type type)
    {
        String typename = EntityManager.GetInstance()._buildManager._typeControllerPair[type];

        Type modelType = EntityManager.GetInstance()._buildManager._modelControllerPair[type];
        print("ddd - " + typename + " Corontina - " + coroutineGo);
        string url = string.Empty;
        // For model types derived from AbstractScienceEntity only an error is logged, and url
        // stays empty.
        if(modelType.IsSubclassOf(typeof(AbstractScienceEntity)))
        {
            Debug.LogError("Change server path");
        }
        else
        {
            url = UniverseSystemInfo.server + requestType.ToString().ToLower() + "/upgrade/";
        }
        if (Model.state == State.NORMAL)
        {
            UpgradeAnswerAdapter ans = ConditionsChecker.CheckAllConditions(Model, Model.Level);
            if (ans.mAnswer == true)
            {
                // A request already in flight makes this call a silent no-op.
                if (!coroutineGo)
                    StartCoroutine(UpgradeC(url, typename));
            }
            else
            {
                ConditionsChecker.ProcessRequest(ans.mAnswerDescription, this);
            }
        }
    }
    /// <summary>
    /// Research variant of the same flow. Conditions come from CheckConditionsForResearch, and the
    /// URL is always built from requestType.
    /// </summary>
    public virtual void UpgradeVirt(ResearchType researchType)
    {
        print("ddd - " + researchType + " Corontina - " + coroutineGo);
        string url = string.Empty;
        url = UniverseSystemInfo.server + requestType.ToString().ToLower() + "/upgrade/";
        if (Model.state == State.NORMAL)
        {
            UpgradeAnswerAdapter ans = ConditionsChecker.CheckConditionsForResearch(researchType);
            if (ans.mAnswer == true)
            {
                if (!coroutineGo)
                    StartCoroutine(UpgradeC_Research(url, researchType));
            }
            else
            {
                ConditionsChecker.ProcessRequest(ans.mAnswerDescription, researchType);
            }
        }
    }

    /// <summary>
    /// Upgrade that pays the missing resources with credits. The shortfall in resources is
    /// converted to credits and checked with CheckQuickGrade before anything is posted to
    /// .../upgradeForCredits/.
    /// </summary>
    public virtual void QuickUpgradeVirt(Type type)
    {
        print("FUUUU _ " + type);
        String typename = EntityManager.GetInstance()._buildManager._typeControllerPair[type];
        Type modelType = EntityManager.GetInstance()._buildManager._modelControllerPair[type];
        print("ddd - " + typename + " Corontina - " + coroutineGo);
        string url = string.Empty;
        if (modelType.IsSubclassOf(typeof(AbstractScienceEntity)))
        {
            Debug.LogError("Change server path");
        }
        else
        {
            url = UniverseSystemInfo.server + requestType.ToString().ToLower() + "/upgradeForCredits/";
        }
        if (Model.state == State.NORMAL)
        {
            // Shortfall = next level's resource price minus the storage total chosen by resType,
            // e.g. price 500 with 300 in storage gives 200, which is passed through
            // ResourceToCredit. When storage holds more than the price, the difference is negative
            // and is still passed on.
            int difference = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), (Model.Level + 1)).ResAmount - ((resType == ResourseType.res1) ? (int)EntityManager.GetInstance().TotalR1InStorages : (int)EntityManager.GetInstance().TotalR2InStorages);
            UpgradeAnswerAdapter ans = ConditionsChecker.CheckQuickGrade(Converter.ResourceToCredit(difference));
            if (ans.mAnswer == true)
            {
                if (!coroutineGo)
                    StartCoroutine(QuickUpgradeC(url, typename));
            }
            else
            {
                ConditionsChecker.ProcessRequest(ans.mAnswerDescription, this);
            }
        }
    }
    /// <summary>
    /// Research variant. The price comes from UpgradePriceForResearchLevel for Model.Level + 1 and
    /// uses its res field.
    /// </summary>
    public virtual void QuickUpgradeVirt(ResearchType researchType)
    {
        string url = string.Empty;
        url = UniverseSystemInfo.server + requestType.ToString().ToLower() + "/upgradeForCredits/";
        if (Model.state == State.NORMAL)
        {
            int difference = AdaptersManager.Instance().UpgradePriceForResearchLevel(researchType, (Model.Level + 1)).res - ((resType == ResourseType.res1) ? (int)EntityManager.GetInstance().TotalR1InStorages : (int)EntityManager.GetInstance().TotalR2InStorages);
            UpgradeAnswerAdapter ans = ConditionsChecker.CheckQuickGrade(Converter.ResourceToCredit(difference));
            if (ans.mAnswer == true)
            {
                if (!coroutineGo)
                    StartCoroutine(QuickUpgradeC_Research(url, researchType));
            }
            else
            {
                ConditionsChecker.ProcessRequest(ans.mAnswerDescription, researchType);
            }
        }
    }

    /// <summary>
    /// Finishes the running build at once for credits. The remaining time is read from the task
    /// queue for the model type, converted with TimeToCredit and checked against res3 only. A
    /// shortage is reported through ProcessRequest(res3, -1). This overload runs whatever
    /// Model.state is.
    /// </summary>
    public virtual void FinishUpgradeVirt(Type type)
    {
        String typename = EntityManager.GetInstance()._buildManager._typeControllerPair[type];
        Type modelType = EntityManager.GetInstance()._buildManager._modelControllerPair[type];
        string url = string.Empty;
        if (modelType.IsSubclassOf(typeof(AbstractScienceEntity)))
        {
            Debug.LogError("Change server path");
        }
        else
        {
            url = UniverseSystemInfo.server + requestType.ToString().ToLower() + "/accelerate/";
        }
        float time = EntityManager.GetInstance().TaskQueue.getTimeForTask(modelType);
        // The float time is truncated before conversion, e.g. 59.8 s is priced as 59.
        UpgradeAnswerAdapter ans = ConditionsChecker.CheckAvailableResources(ResourseType.res3, Converter.TimeToCredit((int)time));
        if (ans.mAnswer == true)
        {
            if (!coroutineGo)
            {
                print("time - " + time + " for " + modelType);
                StartCoroutine(FinishUpgradeC(url, time, typename));
            }
        }
        else
        {
            ConditionsChecker.ProcessRequest(ResourseType.res3, -1);
        }
    }
    public virtual void FinishUpgradeVirt(ResearchType researchType)
    {
        print("ddd - " + researchType + " Corontina - " + coroutineGo);
        string url = string.Empty;
        url = UniverseSystemInfo.server + requestType.ToString().ToLower() + "/accelerate/";

        // The research is looked up in the queue before the state check, so it is expected to be
        // queued whenever this is called.
        int index = (int)EntityManager.GetInstance().TaskQueue.FindIndexInResearchQueue(researchType);
        var r = EntityManager.GetInstance().TaskQueue._researchQueue[index];
        // Remaining time = the task's total Time minus the time since the current research
        // iteration started. For example, Time 300 started 120 s ago gives 180, truncated to int.
        int time = (int)(r.Time - (Time.time - EntityManager.GetInstance().TaskQueue._researchIterationStartTime));
        // Unlike the other research actions, this one needs the model to be in State.UPGRADING.
        if (Model.state == State.UPGRADING)
        {
            UpgradeAnswerAdapter ans = ConditionsChecker.CheckAvailableResources(ResourseType.res3, Converter.TimeToCredit(time));
            if (ans.mAnswer == true)
            {
                if (!coroutineGo)
                    StartCoroutine(FinishUpgradeC_Research(url, researchType, time));
            }
            else
            {
                ConditionsChecker.ProcessRequest(ResourseType.res3, -1);
            }
        }
    }

    /// <summary>
    /// Cancels a running building upgrade. Science models get a cancelResearch URL with the UID and
    /// type name in the path, and other types post to .../cancel/. No state check is made here.
    /// </summary>
    public virtual void CancelUpgradeVirt(Type type)
    {
        String typename = EntityManager.GetInstance()._buildManager._typeControllerPair[type];
        Type modelType = EntityManager.GetInstance()._buildManager._modelControllerPair[type];
       
        string url = string.Empty;
        if (modelType.IsSubclassOf(typeof(AbstractScienceEntity)))
        {
            Debug.LogError("Change server path");
            // EscapeUriString escapes characters in the UID that can't appear in a URL path.
            url = UniverseSystemInfo.server + "cancelResearch/" + System.Uri.EscapeUriString(UniverseSystemInfo.UID) + "/" + typename;
        }
        else
        {
            url = UniverseSystemInfo.server + requestType.ToString().ToLower() + "/cancel/";
        }

        if (!coroutineGo)
        {
            StartCoroutine(CancelUpgradeC(url, typename));
        }
    }
    /// <summary>
    /// Research cancel always posts to the requestType's .../cancel/ URL.
    /// </summary>
    public virtual void CancelUpgradeVirt(ResearchType researchType)
    {
        string url = string.Empty;
        url = UniverseSystemInfo.server + requestType.ToString().ToLower() + "/cancel/";
        if (!coroutineGo)
        {
            StartCoroutine(CancelUpgradeC_Research(url, researchType));
        }
    }


    /// <summary>
    /// Posts userId and buildingType and waits for the response. When the JSON answer has mAnswer
    /// true, it queues the build with the next level's time, marks the model UPGRADING, starts the
    /// worker visuals and subtracts the resource price from the matching storage total. The
    /// server's description is shown whether the answer is positive or not, while a transport error
    /// is only printed.
    /// </summary>
    IEnumerator UpgradeC(string url, string type)
    {
        // Set before the first yield, so StartCoroutine has already raised the flag when it
        // returns and a second call in the same frame is rejected.
        coroutineGo = true;

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("buildingType", type);
        WWW www = new WWW(url, form);

        yield return www;
        if (www.error == null)
        {
            print(www.text);
            answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answ.mAnswer)
            {
                // Model.Level is not raised here, so Level + 1 is the level being built. The time
                // is passed to the queue both as float and as int.
                float vremia = ((float)AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), (Model.Level + 1)).Time);

                TaskQueue.AddToBuildQueue(Model, vremia, (int)vremia);
                Statistic.LogEvent(Statistic.EventNames.UpgradeBuildings,
                   "type:" + type.ToString(),
                   "level:" + Model.Level,
                   "player_level:" + UniverseSystemInfo.userLevel);
                Model.state = State.UPGRADING;
                if (gameObject.GetComponentInChildren<Build_Upgrade>() != null)
                {
                    gameObject.GetComponentInChildren<Build_Upgrade>().Upgrade_and_InitWorkers(this, vremia, vremia);
                    
                }
                // Recomputed with the same Level + 1, so the amount charged equals the amount
                // shown in the price.
                Price cena = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), (Model.Level + 1));
                if (resType == ResourseType.res1)
                {
                    EntityManager.GetInstance().TotalR1InStorages -= cena.ResAmount;
                }
                else
                {
                    EntityManager.GetInstance().TotalR2InStorages -= cena.ResAmount;
                }
            }
            // Set in both answer cases so the GUI shows the server's reason on refusal as well.
            GUIMain.answerDescription = answ.mAnswerDescription.ToString();
        }
        else
        {
            print(www.error);
        }
        // Keeps the flag raised for another 0.1 s after handling, which also drops clicks that
        // arrive just after the response.
        yield return new WaitForSeconds(0.1f);

        coroutineGo = false;
    }
    /// <summary>
    /// Research counterpart of UpgradeC. It uses the research queue and the PriseAndTime price,
    /// reading time and res.
    /// </summary>
    IEnumerator UpgradeC_Research(string url, ResearchType researchType)
    {
        coroutineGo = true;
        print("Start load - " + coroutineGo);

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("buildingType", researchType.ToString());
        WWW www = new WWW(url, form);

        yield return www;
        print("End load - " + coroutineGo);
        if (www.error == null)
        {
            
            print(www.text);
            answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answ.mAnswer)
            {
                float vremia = ((float)AdaptersManager.Instance().UpgradePriceForResearchLevel(researchType, (Model.Level + 1)).time);

                TaskQueue.AddToResearchQueue(researchType, vremia, (int)vremia);
                print("Upgrade");
                Statistic.LogEvent(Statistic.EventNames.UpgradeResearch,
                    "type:" + researchType,
                    "level:" + Model.Level,
                    "player_level:" + UniverseSystemInfo.userLevel);
                Model.state = State.UPGRADING;
                if (gameObject.GetComponentInChildren<Build_Upgrade>() != null)
                {
                    gameObject.GetComponentInChildren<Build_Upgrade>().Upgrade_and_InitWorkers(this, vremia, vremia);
                    
                }
                PriseAndTime cena = AdaptersManager.Instance().UpgradePriceForResearchLevel(researchType, (Model.Level + 1));
                if (resType == ResourseType.res1)
                {
                    EntityManager.GetInstance().TotalR1InStorages -= cena.res;
                }
                else
                {
                    EntityManager.GetInstance().TotalR2InStorages -= cena.res;
                }
            }
            GUIMain.answerDescription = answ.mAnswerDescription.ToString();
        }
        else
        {
            print(www.error);
        }
        yield return new WaitForSeconds(0.1f);

        coroutineGo = false;
    }


    /// <summary>
    /// Same as UpgradeC, plus a second statistics event and a credit charge for the resources that
    /// storage lacks. An open popup menu is closed on success.
    /// </summary>
    IEnumerator QuickUpgradeC(string url, string type)
    {
        coroutineGo = true;

        print("Start load - " + coroutineGo);

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("buildingType", type);
        WWW www = new WWW(url, form);

        yield return www;

        print("End load - " + coroutineGo);
        if (www.error == null)
        {
            print(www.text);
            answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answ.mAnswer)
            {
                float vremia = ((float)AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), (Model.Level + 1)).Time);
                TaskQueue.AddToBuildQueue(Model, vremia, (int)vremia);
                print("QuickUpgrade");

                Statistic.LogEvent(Statistic.EventNames.UpgradeBuildings,
                    "type:" + type.ToString(),
                    "level:" + Model.Level,
                    "player_level:" + UniverseSystemInfo.userLevel);
                Statistic.LogEvent(Statistic.EventNames.QuickUpgradeBuildings,
                    "type:" + type.ToString(),
                    "level:" + Model.Level,
                    "player_level:" + UniverseSystemInfo.userLevel);

                Model.state = State.UPGRADING;
                if (gameObject.GetComponentInChildren<Build_Upgrade>() != null)
                    gameObject.GetComponentInChildren<Build_Upgrade>().Upgrade_and_InitWorkers(this, vremia, vremia);
                Price cena = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), (Model.Level + 1));
                if (resType == ResourseType.res1)
                {
                    // The coin charge reads the storage before it is reduced. For example, price
                    // 500 with 300 in storage charges ResourceToCredit(200), and then 500 is taken
                    // from the storage total.
                    EntityManager.GetInstance().TotalCoins -= Converter.ResourceToCredit((int)(cena.ResAmount - EntityManager.GetInstance().TotalR1InStorages));
                    EntityManager.GetInstance().TotalR1InStorages -= cena.ResAmount;
                }
                else
                {
                    EntityManager.GetInstance().TotalCoins -= Converter.ResourceToCredit((int)(cena.ResAmount - EntityManager.GetInstance().TotalR2InStorages));
                    EntityManager.GetInstance().TotalR2InStorages -= cena.ResAmount;
                }
                
                // The static menuOpen flag guards the scene search, so FindObjectOfType runs only
                // when a popup is shown.
                if (Assets.Scripts.PopupMenu.PopupMenu.menuOpen)
                    GameObject.FindObjectOfType<Assets.Scripts.PopupMenu.PopupMenu>().ClosePopup();
            }
            GUIMain.answerDescription = answ.mAnswerDescription.ToString();
        }
        else
        {
            print(www.error);
        }
        yield return new WaitForSeconds(0.1f);

        coroutineGo = false;
    }
    /// <summary>
    /// Research counterpart of QuickUpgradeC; the credit charge uses the res field of the research
    /// price.
    /// </summary>
    IEnumerator QuickUpgradeC_Research(string url, ResearchType researchType)
    {
        coroutineGo = true;

        print("Start load - " + coroutineGo);

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("buildingType", researchType.ToString());
        WWW www = new WWW(url, form);

        yield return www;
        print("End load - " + coroutineGo);
        if (www.error == null)
        {
            print(www.text);
            answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answ.mAnswer)
            {
                float vremia = ((float)AdaptersManager.Instance().UpgradePriceForResearchLevel(researchType, (Model.Level + 1)).time);
                TaskQueue.AddToResearchQueue(researchType, vremia, (int)vremia);
                print("Upgrade");

                Statistic.LogEvent(Statistic.EventNames.UpgradeResearch,
                    "type:" + researchType,
                    "level:" + Model.Level,
                    "player_level:" + UniverseSystemInfo.userLevel);
                Statistic.LogEvent(Statistic.EventNames.QuickUpgradeResearch,
                    "type:" + researchType,
                    "level:" + Model.Level,
                    "player_level:" + UniverseSystemInfo.userLevel);

                Model.state = State.UPGRADING;
                if (gameObject.GetComponentInChildren<Build_Upgrade>() != null)
                    gameObject.GetComponentInChildren<Build_Upgrade>().Upgrade_and_InitWorkers(this, vremia, vremia);
                PriseAndTime cena = AdaptersManager.Instance().UpgradePriceForResearchLevel(researchType, (Model.Level + 1));
                if (resType == ResourseType.res1)
                {
                    EntityManager.GetInstance().TotalCoins -= Converter.ResourceToCredit((int)(cena.res - EntityManager.GetInstance().TotalR1InStorages));
                    EntityManager.GetInstance().TotalR1InStorages -= cena.res;
                }
                else
                {
                    EntityManager.GetInstance().TotalCoins -= Converter.ResourceToCredit((int)(cena.res - EntityManager.GetInstance().TotalR2InStorages));
                    EntityManager.GetInstance().TotalR2InStorages -= cena.res;
                }
                if (Assets.Scripts.PopupMenu.PopupMenu.menuOpen)
                    GameObject.FindObjectOfType<Assets.Scripts.PopupMenu.PopupMenu>().ClosePopup();
            }
            GUIMain.answerDescription = answ.mAnswerDescription.ToString();
        }
        else
        {
            print(www.error);
        }
        yield return new WaitForSeconds(0.1f);
        coroutineGo = false;
    }


    /// <summary>
    /// On success it sets the model back to NORMAL and charges TimeToCredit of the time measured
    /// before the request, truncated to int. It then lets the queue complete the build through
    /// UpgradeFromBuildQueue.
    /// </summary>
    IEnumerator FinishUpgradeC(string url,float time, string type)
    {
        coroutineGo = true;
        print("Start load - " + coroutineGo);

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("buildingType", type);
        WWW www = new WWW(url, form);

        yield return www;
        print("End load - " + coroutineGo);
        if (www.error == null)
        {
            print(www.text);
            answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answ.mAnswer)
            {
                Model.state = State.NORMAL;
                EntityManager.GetInstance().TotalCoins -= Converter.TimeToCredit((int)time);
                var camQuick = FindObjectOfType(typeof(QuickMenuHandlerScript)) as QuickMenuHandlerScript;
                // The level is logged as Model.Level + 1 and is read before UpgradeFromBuildQueue
                // runs.
                Statistic.LogEvent(Statistic.EventNames.FinishBuilding,
                    "type:" + Model.GetType().ToString(),
                    "level:" + (Model.Level + 1),
                    "player_level:" + UniverseSystemInfo.userLevel,
                    "credits:" + Converter.TimeToCredit((int)time));
                TaskQueue.UpgradeFromBuildQueue(Model);
            }
            GUIMain.answerDescription = answ.mAnswerDescription.ToString();
        }
        else
        {
            print(www.error);
        }
        yield return new WaitForSeconds(0.1f);

        coroutineGo = false;
    }
    /// <summary>
    /// Research counterpart of FinishUpgradeC; time arrives already as an int, so it is charged as
    /// given.
    /// </summary>
    IEnumerator FinishUpgradeC_Research(string url, ResearchType researchType, int time)
    {
        coroutineGo = true;
        print("Start load - " + coroutineGo);

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("buildingType", researchType.ToString());
        WWW www = new WWW(url, form);

        yield return www;
        print("End load - " + coroutineGo);
        if (www.error == null)
        {
            print(www.text);
            answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answ.mAnswer)
            {
                Model.state = State.NORMAL;
                print("searching missing Ark");
                EntityManager.GetInstance().TotalCoins -= Converter.TimeToCredit(time);
                var camQuick = FindObjectOfType(typeof(QuickMenuHandlerScript)) as QuickMenuHandlerScript;
                Statistic.LogEvent(Statistic.EventNames.FinishResearch,
                    "type:" + researchType.ToString(),
                    "level:" + (Model.Level + 1),
                    "player_level:" + UniverseSystemInfo.userLevel,
                    "credits:" + Converter.TimeToCredit(time));
                TaskQueue.UpgradeFromResearchQueue(researchType);
            }
            GUIMain.answerDescription = answ.mAnswerDescription.ToString();
        }
        else
        {
            print(www.error);
        }
        yield return new WaitForSeconds(0.1f);

        coroutineGo = false;
    }

    /// <summary>
    /// On success it removes the build from the queue, refunds half the next level's resource price
    /// and returns the model to NORMAL. It also resets the Build_Upgrade visuals to the current
    /// level and closes an open popup.
    /// </summary>
    IEnumerator CancelUpgradeC(string url, string type)
    {
        coroutineGo = true;
        print("Start load - " + coroutineGo);

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("buildingType", type);
        WWW www = new WWW(url, form);

        yield return www;
        print("End load - " + coroutineGo);
        if (www.error == null)
        {
            print(www.text);
            answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answ.mAnswer)
            {
                TaskQueue.DeleteFromBuildQueue(Model);
                Price cena = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), (Model.Level + 1));
                if (resType == ResourseType.res1)
                {
                    // Integer division rounds the refund down, e.g. a price of 501 returns 250.
                    EntityManager.GetInstance().TotalR1InStorages += cena.ResAmount / 2;
                }
                else
                {
                    EntityManager.GetInstance().TotalR2InStorages += cena.ResAmount / 2;
                }
                Model.state = State.NORMAL;
                if (GetComponentInChildren<Build_Upgrade>() != null)
                {
                    GetComponentInChildren<Build_Upgrade>().cancel();
                    GetComponentInChildren<Build_Upgrade>().setLevel(Model.Level);
                }
                if (Assets.Scripts.PopupMenu.PopupMenu.menuOpen)
                    GameObject.FindObjectOfType<Assets.Scripts.PopupMenu.PopupMenu>().ClosePopup();
            }
            GUIMain.answerDescription = answ.mAnswerDescription.ToString();
        }
        else
        {
            print(www.error);
        }
        yield return new WaitForSeconds(0.1f);

        coroutineGo = false;
    }
    /// <summary>
    /// Research cancel: the model returns to NORMAL before the research is removed from the queue,
    /// and half of the research price is refunded, rounded down.
    /// </summary>
    IEnumerator CancelUpgradeC_Research(string url, ResearchType researchType)
    {
        coroutineGo = true;
        print("Start load - " + coroutineGo);

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("buildingType", researchType.ToString());
        WWW www = new WWW(url, form);

        yield return www;
        print("End load - " + coroutineGo);
        if (www.error == null)
        {
            print(www.text);
            answ = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answ.mAnswer)
            {
                
                Model.state = State.NORMAL;
                print("searching missing Ark");
                TaskQueue.DeleteFromResearchQueue(researchType);
                PriseAndTime cena = AdaptersManager.Instance().UpgradePriceForResearchLevel(researchType, (Model.Level + 1));
                if (resType == ResourseType.res1)
                {
                    EntityManager.GetInstance().TotalR1InStorages += cena.res / 2;
                }
                else
                {
                    EntityManager.GetInstance().TotalR2InStorages += cena.res / 2;
                }
                if (Assets.Scripts.PopupMenu.PopupMenu.menuOpen)
                    GameObject.FindObjectOfType<Assets.Scripts.PopupMenu.PopupMenu>().ClosePopup();
            }
            GUIMain.answerDescription = answ.mAnswerDescription.ToString();
        }
        else
        {
            print(www.error);
        }
        yield return new WaitForSeconds(0.1f);

        coroutineGo = false;
    }
    /// <summary>
    /// Passes through the model's list of upgrading properties.
    /// </summary>
    public string[] GetModelProperties()
    {
        return Model.UpgradingProperties;
    }
    /// <summary>
    /// Subclasses implement these actions; the slot controller forwards each one to the Type
    /// overload with its own runtime type.
    /// </summary>
    public abstract void Upgrade();
    public abstract void QuickUpgrade();
    public abstract void CancelUpgrade();
    public abstract void FinishUpgrade();
    public abstract void ShowInfo();
    /// <summary>
    /// Receives "ZoomOut" or "ZoomIn" from the zoom handlers below.
    /// </summary>
    protected abstract void animate(string type);
    /// <summary>
    /// Only built objects (Level above 0) animate, except the main ship, which animates at any
    /// level.
    /// </summary>
    public virtual void OnZoomOut()
    {
        if (Model.Level>0 || Model.GetType()==typeof(MainShipModel))
        {
            animate("ZoomOut");
        }
    }
    public virtual void OnZoomIn()
    {
        if (Model.Level > 0 || Model.GetType() == typeof(MainShipModel))
        {
            animate("ZoomIn");
        }
    }
    
    
    public void InstantiateWorkers()
    {
        StartCoroutine(InitWorkersFromGolo());
    }
    /// <summary>
    /// Replaces any existing effect, then loads the effect prefab from Resources at this object's
    /// position. Every worker's laser, orbit center and look-at targets are pointed at this object,
    /// and the workers are revealed one by one, 0.05–0.1 s apart.
    /// </summary>
    IEnumerator InitWorkersFromGolo()
    {
        if (workersEffect != null)
        { 
            // A removal still in progress is stopped first; otherwise it would later destroy the
            // effect created below, since it reads the workersEffect field. Stopping by name works
            // because DestroyWorkers starts that coroutine by name.
            StopCoroutine("DestroyWorkersCoroutine"); 
            Destroy(workersEffect);
            workersEffect = null;
        }


        workersEffect = Instantiate(Resources.Load("BuildEffect2"), transform.position, Quaternion.identity) as GameObject;

        workerAnimation[] controlls = workersEffect.GetComponentsInChildren<workerAnimation>();

        foreach (workerAnimation scr in controlls)
        {
            scr.laser.target = gameObject;

            scr.worker.center = gameObject;
            for (int i = 0; i < scr.lookAt.Length; i++ )
            scr.lookAt[i].Target = gameObject;

            scr.showWorker();
            yield return new WaitForSeconds(UnityEngine.Random.Range(.05f, .1f));
        }
    }
    /// <summary>
    /// Restarts the removal by name, so only one removal runs even when this is called repeatedly.
    /// </summary>
    public void DestroyWorkers()
    {
        
        if (workersEffect != null)
        { 
            StopCoroutine("DestroyWorkersCoroutine");
            StartCoroutine("DestroyWorkersCoroutine");
        }
    }
    /// <summary>
    /// Hides the workers one by one, then waits 2 s before destroying the effect and clearing the
    /// field.
    /// </summary>
    IEnumerator DestroyWorkersCoroutine()
    {
        workerAnimation[] controlls = workersEffect.GetComponentsInChildren<workerAnimation>();

        foreach (workerAnimation scr in controlls)
        {
            scr.hideWorker();
            yield return new WaitForSeconds(UnityEngine.Random.Range(.05f, .1f));
        }
        yield return new WaitForSeconds(2f);

        Destroy(workersEffect);
        workersEffect = null;
    }
}
