/*
 * Runs the game's startup handshake with the server and then acts as the shared component through
 * which most gameplay requests go. Awake uses the once and onceCheckUpdate flags to choose what to
 * start. NeedUpdateCheck asks the balancer for a server and checks the client version. It then
 * either starts loadJSON, which downloads the asset bundle and user state, builds price tables and
 * loads the Base scene, or, inside Base, runs loadUpdateOnResumeJSON to refresh state in place.
 * Failed steps loop back through Awake. Most other coroutines post a form carrying
 * UniverseSystemInfo.UID, parse the JSON reply with LitJson and push the values into
 * EntityManager, BattleController, the map or the achievement manager. Flags such as
 * processingRes1 and loadingOpponent mark requests in flight, and InitialInfo holds the parsed
 * user state that many methods read and update.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using DataLayer;
using GlobalMap;
using I2.Loc;
using LitJson;
using MyClasses;
using NetworkLayer;
using pumpkin.events;
using UnityEngine;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.DataModel;

using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using Assets.Scripts.UI;
using Assets.Scripts.Managers;


public class AdaptersManager : MonoBehaviour
{
    #region Properties

    /// <summary>
    /// User state parsed from common/getUserAdapter, or from another player's data while visiting a
    /// base. It is null until the first successful load, a case InitialObjectsLevel handles. Later
    /// requests replace parts of it in place: achievements, userShips, userBoosts, newsId,
    /// activeBonus, loyaltyReward and nick.
    /// </summary>
    public InitialInfoAdapter InitialInfo { get; set; }

    public InitialInfoAdapter tempUserInfo { get; set; }

    /// <summary>
    /// Opponent used by SendAttackPlanetRequest_C when the fensanix switch and local are both set
    /// and BattleGenerator has not generated an opponent.
    /// </summary>
    public OpponentInfoAdapter fensanixOpponent;

    /// <summary>
    /// Debris fields parsed during loading. The position of an entry in Debris.debrisInfo selects
    /// the matching marker in GMController.debrisPos when debris is gathered or cancelled. The
    /// field keeps its old value when the debris request fails.
    /// </summary>
    public Assets.Scripts.ScriptFor3Dmap.GMUIControllers.DebrisInfoAdapter Debris { get; set; }

    public static List<string> HistoryLeagueNumber = new List<string> { "0", "1", "2", "3", "4", "5" };
    #endregion

    #region Private Members
    /// <summary>
    /// Set in Awake to this component and returned by Instance(). It is null until the first Awake
    /// runs.
    /// </summary>
    private static AdaptersManager _instance;

	private System.Collections.Generic.Dictionary<string, Type> _dependencyTypes;

	/// <summary>
	/// Maps a building model type to its list of price rows, indexed by building level. It is
	/// rebuilt from scratch on each InitPrices call. SlotModel and TotemSlotModel share the same
	/// SlotTable.table list.
	/// </summary>
	private System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.List<PriseAndTime>> _baseTable;
	#endregion

	#region Public Members

	/// <summary>
	/// When true, the next Awake clears it and starts loadJSON. NeedUpdateCheck sets it once the
	/// version check passes outside the Base scene.
	/// </summary>
	public bool once = false;
	/// <summary>
	/// When true, the next Awake clears it and starts NeedUpdateCheck. Awake forces it to false
	/// while the canSkipRolik preference is not positive.
	/// </summary>
	public bool onceCheckUpdate = true;

	/// <summary>
	/// Set for the whole metal-collector gather request and for a further 0.65 s after the reply
	/// arrives, whether the request succeeded or not.
	/// </summary>
	public bool processingRes1 = false;
	/// <summary>
	/// Same as processingRes1, but for the crystal-collector gather request.
	/// </summary>
	public bool processingRes2 = false;
    public bool processingFirstInQueue = false;

	/// <summary>
	/// Same pattern as processingRes1, but for gathering metal from the map.
	/// </summary>
	public bool processingRes1Map = false;
	/// <summary>
	/// Same pattern as processingRes1, but for gathering crystal from the map.
	/// </summary>
	public bool processingRes2Map = false;

	/// <summary>
	/// PasteDefFleet starts no new hangar request while this is set. It is cleared once the reply
	/// has been handled.
	/// </summary>
	private bool processingHangarFleet= false;

	public UnityEngine.AsyncOperation async;
	/// <summary>
	/// Asset bundle from common/getFile. Each load calls Unload(false) on it before downloading
	/// again, and OnDisable calls Unload(true).
	/// </summary>
	public AssetBundle bundle;
	private int bundleVersion;

	/// <summary>
	/// Inspector toggle. When set, the bundle is read from Bundle/BundleLocal.unity3d under
	/// Application.dataPath instead of the server. With fensanix on, it also lets attacks use
	/// fensanixOpponent.
	/// </summary>
	[SerializeField]
	private bool local = false;

	/// <summary>
	/// FixedUpdate keeps trying to send the push token until the server answers exactly "true".
	/// Awake resets this flag, so every pass through Awake sends the token again.
	/// </summary>
	private bool tokenSent = false;
	private bool trySentToken = false;

    /// <summary>
    /// Handle to the running NeedUpdateCheck coroutine. It lets a new check stop the old one first,
    /// and lets the loading coroutines stop it.
    /// </summary>
    private IEnumerator checkUpdateCoroutine;

    public MapInfoAdapter mapInfo_AA;

    /// <summary>
    /// Local time when InitialInfo was last parsed by loadJSON or loadUpdateOnResumeJSON.
    /// LoadPlayerInfo_C does not update it.
    /// </summary>
    public DateTime getInitialInfoTime;

    /// <summary>
    /// Headers returned by GetProblemFightingHeaders_C. Each one can be passed to
    /// GetProblemFightingReplayAndLog.
    /// </summary>
    public List<string> buggyFights;

    /// <summary>
    /// Debug switch. It shows the OnGUI generator panel and lets attacks use a generated or preset
    /// opponent instead of the server's reply.
    /// </summary>
    public bool fensanix;
    #endregion

    /// <summary>
    /// Base pause after each loading-screen text. The real wait adds a random offset of -0.2 to
    /// +0.4 s. For example, with textPause 0.5 each step waits between 0.3 and 0.9 s.
    /// </summary>
    public float textPause;

    /// <summary>
    /// randomNumber from the last wormhole opponent loaded by SendWormHoleScoutRequest_C.
    /// </summary>
    public int tempRandomForHole;

    /// <summary>
    /// Map event from the most recent revenge request. The next "Attack" revenge clears the revenge
    /// flag of this stored event, not of the new one.
    /// </summary>
    public MapEvent _revengeEvent;

    /// <summary>
    /// Fixed-step time gathered while tokenSent is false. It is reset to zero after each 30 s
    /// interval.
    /// </summary>
    private float tokenTimer;


    /// <summary>
    /// Text-field values for the debug opponent generator in OnGUI. They are parsed with int.Parse
    /// only when the button is pressed.
    /// </summary>
    private string capacity = "50";
    private string userCup = "5";

    /// <summary>
    /// Unity calls this with p true when the app goes to the background and false when it returns.
    /// Pausing records the time. Resuming restarts the server check, or restarts the whole game
    /// from the GCenter scene while the user is visiting another player's base.
    /// </summary>
    public void OnApplicationPause(bool p)
    {
        if (p)
        {
            DateTime timeNow = System.DateTime.Now;

            // DateTime ticks are 100 ns each, so dividing by TicksPerMillisecond (10,000) gives
            // whole milliseconds since year 1.
            long milliseconds = timeNow.Ticks / TimeSpan.TicksPerMillisecond;

            PlayerPrefs.SetString("PauseTime", milliseconds.ToString());
            PlayerPrefs.Save();
        }
        else
        {
            // Stops a check that is still running, so two NeedUpdateCheck coroutines never run
            // side by side after repeated pause/resume cycles.
            if (checkUpdateCoroutine != null)
            {
                StopCoroutine(checkUpdateCoroutine);
            }

            DateTime timeNow = System.DateTime.Now;

            long millisecondsNow = timeNow.Ticks / TimeSpan.TicksPerMillisecond;

            string savedTimeString = PlayerPrefs.GetString("PauseTime", "1");
            long saved = long.Parse(savedTimeString);

            // UniverseSystemInfo.visit means the Base scene shows someone else's base. Instead of
            // refreshing in place, the game is reloaded from GCenter.
            if (Application.loadedLevelName.Equals("Base") && UniverseSystemInfo.visit)
            {
                ReloadGameScene();
            }
            else
            {
                checkUpdateCoroutine = NeedUpdateCheck();
                StartCoroutine(checkUpdateCoroutine);
            }
        }
    }

    /// <summary>
    /// Destroys the object named SoundForAll and loads the GCenter scene. It is used on resume
    /// during a visit and when the server reports maintenance while in Base.
    /// </summary>
    private static void ReloadGameScene()
    {
        GameObject forReset = GameObject.Find("SoundForAll");
        MonoBehaviour.Destroy(forReset);
        Application.LoadLevel("GCenter");
    }

    /// <summary>
    /// On Android, the Escape key moves the activity to the background through
    /// UnityPlayer.currentActivity.moveTaskToBack(true) instead of quitting.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                bool success = jo.Call<bool>("moveTaskToBack", true);
            }
        }
    }
    /// <summary>
    /// Called by Unity at start, and called again directly by CheckVersionAgain,
    /// loadUpdateOnResume, NeedUpdateCheck and the failure paths of both loading coroutines. Each
    /// call reads once and onceCheckUpdate, clears whichever is set and starts the matching
    /// coroutine. The flags therefore pick what a manual Awake call does.
    /// </summary>
    public void Awake()
    {
        tokenSent = false;
        Debug.Log(UniverseSystemInfo.UID);

        // Caps rendering at 30 frames per second and stops the screen from dimming while the game
        // runs.
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        UniverseSystemInfo.android = Application.platform == RuntimePlatform.Android;

        // A positive canSkipRolik preference turns Demo off, which the loading coroutines need
        // before they do any work. Otherwise both flags are cleared, so this call starts nothing,
        // even when CheckVersionAgain has just set onceCheckUpdate.
        int canSkipRolik = PlayerPrefs.GetInt("canSkipRolik", 0);
        if (canSkipRolik > 0)
        {
            UniverseSystemInfo.Demo = false;
        }
        else
        {
            onceCheckUpdate = false;
            once = false;
        }

        // Keeps this component alive across Application.LoadLevel calls, so coroutines and state
        // survive the switch to Base or GCenter.
        DontDestroyOnLoad(gameObject);

        _instance = GetComponent<AdaptersManager>();
        if (onceCheckUpdate)
        {
            // The flag is cleared before the coroutine starts, so a nested Awake call from inside
            // the check does not start a second check.
            onceCheckUpdate = false;
            if (checkUpdateCoroutine != null)
            {
                StopCoroutine(checkUpdateCoroutine);
            }
            checkUpdateCoroutine = NeedUpdateCheck();
            StartCoroutine(checkUpdateCoroutine);
        }
        if (once)
        {
            // Cleared before loadJSON starts, so any later Awake call from a failure path starts
            // only the version check.
            once = false;

            StartCoroutine(loadJSON());
        }
    }

	private IEnumerator sendJsonToServerTest()
	{
		int countOfOwners = 3;
		TestJsonFormat testJsonObject = new TestJsonFormat();
		testJsonObject.ownersList = new Owners[countOfOwners];
        if (Debug.isDebugBuild)
        {
            Debug.Log(testJsonObject.ownersList.Length);
        }
		for(int i=0;i<countOfOwners;i++)
		{
			testJsonObject.ownersList[i] = new Owners();
			testJsonObject.ownersList[i].age = UnityEngine.Random.Range(0,100);
			testJsonObject.ownersList[i].name = "vasia"+ UnityEngine.Random.Range(0,100);
			testJsonObject.ownersList[i].alive = (UnityEngine.Random.Range(0,2)<1)?true:false;
			testJsonObject.ownersList[i].pets = new Pets[2];
			for(int j=0;j<2;j++)
			{
				testJsonObject.ownersList[i].pets[j] = new Pets();
				testJsonObject.ownersList[i].pets[j].age =  UnityEngine.Random.Range(5,10);
				testJsonObject.ownersList[i].pets[j].nickname = (UnityEngine.Random.Range(0,2)<1)?"cat":"dog";
			}
		}
		string ourPostData = JsonMapper.ToJson(testJsonObject);

		var headers = new Hashtable();
		headers.Add("Content-Type", "application/json");
		headers.Add("Cookie","Our session cookie");
		byte[] pData = Encoding.ASCII.GetBytes(ourPostData.ToCharArray());
        if (Debug.isDebugBuild)
        {
            Debug.Log(ourPostData);
        }

        yield return 0;
	}

	/// <summary>
	/// Two-step server check. First it posts a BalanserParam JSON (UID, platform, version) to the
	/// balancer's checkServerDestination and takes the reply as the server address. Then it asks
	/// checkVersionConsistence for this platform and version. Success either continues loading or
	/// opens the store page. Every error shows a message, waits and calls CheckVersionAgain, so the
	/// check repeats until it succeeds.
	/// </summary>
	private IEnumerator NeedUpdateCheck()
	{

        string url = UniverseSystemInfo.balanser + "checkServerDestination";

        BalanserParam balanserParam = new BalanserParam(UniverseSystemInfo.UID, Application.platform.ToString(), UniverseSystemInfo.version);

        string json = JsonMapper.ToJson(balanserParam);

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        headers.Add("User-Agent", "Unity");
        // Encoding.ASCII turns every non-ASCII character of the JSON into '?'.
        byte[] pData = Encoding.ASCII.GetBytes(json.ToCharArray());


        // The request starts before the loading-text pause, so the network wait overlaps the pause
        // instead of adding to it.
        WWW wwwWithoutLoading = new WWW(url, pData, headers);

        if (!Application.loadedLevelName.Equals("Base"))
        {
            LoadingTextSet(LoadingPart.CheckServer);
            yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
        }

        yield return wwwWithoutLoading;

        if (Debug.isDebugBuild)
        {
            Debug.Log(wwwWithoutLoading.text);
        }


        if (wwwWithoutLoading.error == null)
        {
            // The interface language is chosen only after the balancer answers, just before any
            // localized text is shown.
            SelectAppLanguage();

            // Any reply whose text contains "maintenance" is treated as maintenance, not as a
            // server address.
            if (wwwWithoutLoading.text.Contains("maintenance"))
            {
                // Inside Base there is no loading screen for the message, so the game restarts
                // instead. Elsewhere the text is shown for 2 s and the check is retried.
                if (Application.loadedLevelName.Equals("Base"))
                {
                    ReloadGameScene();
                }
                else
                {
                    LogoAnim.GetInstance().SetTextMain(ScriptLocalization.Interface.ServerMaintenance, ScriptLocalization.Interface.ServerMaintenance_text, false);
                    yield return new WaitForSeconds(2.0f);
                    CheckVersionAgain();
                    yield return 0;
                }
            }
            else
            {
                // The whole reply text is stored as the server address. It is also escaped into
                // the payment-server URLs later.
                UniverseSystemInfo.serverIP = wwwWithoutLoading.text;

                WWW www = new WWW(UniverseSystemInfo.server + "common/checkVersionConsistence/" + Application.platform.ToString() + "/" + UniverseSystemInfo.version);

                if (!Application.loadedLevelName.Equals("Base"))
                {
                    LoadingTextSet(LoadingPart.CheckVersion);
                    yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
                }

                yield return www;
                if (Debug.isDebugBuild)
                {
                    Debug.Log(UniverseSystemInfo.server + "common/checkVersionConsistence/" + Application.platform.ToString() + "/" + UniverseSystemInfo.version);
                    Debug.Log(www.text);
                }

                if (www.error == null)
                {
                    // Clears the logo text. This removes any error or maintenance message left by
                    // an earlier failed attempt.
                    LogoAnim.GetInstance().SetTextMain(string.Empty, string.Empty, true);

                    ClientVersionConsistencyAdapter data = JsonMapper.ToObject<ClientVersionConsistencyAdapter>(www.text);

                    // Stored before loading starts, because loadJSON and loadUpdateOnResumeJSON
                    // pass it to LoadFromCacheOrDownload.
                    bundleVersion = data.bundleVersion;

                    if (!data.updateVersion) // NO UPDARTE!!!!
                    {
                        // Inside Base the state is refreshed without leaving the scene. Elsewhere,
                        // setting once and calling Awake starts loadJSON, which ends by loading
                        // Base.
                        if (Application.loadedLevelName.Equals("Base"))
                        {
                            StartCoroutine(loadUpdateOnResumeJSON());
                        }
                        else
                        {
                            once = true;
                            Awake();
                        }

                    }
                    else
                    {
                        if (Debug.isDebugBuild)
                        {
                            Debug.Log("Need Update");
                        }

                        // When an update is required, the store page for the platform is opened
                        // and the coroutine ends without loading anything.
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            Application.OpenURL("http://play.google.com/store/apps/details?id=com.brivodor.spacedominion");
                        }
                        else
                        {
                            Application.OpenURL("http://www.appstore.com/spacedominion");
                        }
                    }
                }
                else
                {
                    PrintErrorOnScreen();

                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("Can't check Update. Error in www Request");
                    }

                    // A failed version request waits 1 s before retrying. A failed balancer
                    // request waits 2 s.
                    yield return new WaitForSeconds(1.0f);
                    CheckVersionAgain();
                    yield return 0;
                }
            }
        }
        else
        {
            PrintErrorOnScreen();

            yield return new WaitForSeconds(2.0f);
            CheckVersionAgain();
            yield return 0;
        }

	}

    /// <summary>
    /// Shows the connection-error text on the loading logo. Nothing is shown while in Base.
    /// </summary>
    private void PrintErrorOnScreen()
    {
        if (!Application.loadedLevelName.Equals("Base"))
        {
            LogoAnim.GetInstance().SetTextMain(ScriptLocalization.Interface.ConnectionError, ScriptLocalization.Interface.Connection_error_text, false);
        }
    }

    /// <summary>
    /// Uses the system language name, as Unity reports it, when the localization manager has that
    /// language. Otherwise it falls back to English.
    /// </summary>
    private static void SelectAppLanguage()
    {
        if (LocalizationManager.HasLanguage(Application.systemLanguage.ToString(), true, true))
        {
            LocalizationManager.CurrentLanguage = Application.systemLanguage.ToString();
        }
        else
        {
            LocalizationManager.CurrentLanguage = "English";
        }
    }

	/// <summary>
	/// Sets the flags so the next Awake starts only NeedUpdateCheck. Whatever the check then
	/// decides, it starts the matching load itself.
	/// </summary>
	public void CheckVersionAgain()
	{
        onceCheckUpdate = true;
		once = false;
		Awake();
	}

    /// <summary>
    /// Full start-up load, which ends by loading the Base scene. It frees the old bundle, stops the
    /// check coroutine, waits for the cache and downloads the bundle. It then builds the static
    /// info tables and fetches the user adapter and debris info in turn. On success it parses
    /// everything, starts the in-app store, builds prices and loads Base. On failure it disposes
    /// the requests and re-runs the version check through Awake. In Demo mode it only waits 2 s.
    /// </summary>
    private IEnumerator loadJSON()
    {
        if (!UniverseSystemInfo.Demo)
        {
            // Unload(false) releases the bundle but leaves objects already loaded from it in
            // place, so the bundle can be loaded again.
            if (bundle != null)
            {
                bundle.Unload(false);
            }

            // Stops the check that led here and drops its handle, so a later resume has no stale
            // coroutine to stop.
            if (checkUpdateCoroutine != null)
            {
                StopCoroutine(checkUpdateCoroutine);
                checkUpdateCoroutine = null;
            }

            // LoadFromCacheOrDownload needs Unity's cache system to be ready, so this waits one
            // frame at a time until it is.
            while (!Caching.ready)
            {
                yield return null;
            }



            string filePath = UniverseSystemInfo.server + "common/getFile/" + Application.platform.ToString();

            if(Debug.isDebugBuild)
            {
                Debug.Log(filePath);
            }


            if (!Application.loadedLevelName.Equals("Base"))
            {
                LoadingTextSet(LoadingPart.LoadEconomics);
                yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
            }

            WWW wwwBundle;
            if (local)
            {
                string localPath = "file://" + Application.dataPath + "/Bundle/BundleLocal.unity3d";
                wwwBundle = new WWW(localPath);
            }
            else
            {
                // The cached copy is reused as long as bundleVersion matches the version it was
                // stored under.
                wwwBundle = WWW.LoadFromCacheOrDownload(filePath, bundleVersion);
            }

            yield return wwwBundle;

            if (wwwBundle.error == null)
            {
                // The static Shield, Fleet, Captain, Cannon, Research and Spells tables are built
                // only when the bundle arrived without error.
                bundle = wwwBundle.assetBundle;

                ShieldInfo.InitAuraInfo();

                FleetInfo.InitFleetInfo();

                CapitanInfo.InitCapitanInfo();

                CannonInfo.InitCannonInfo();

                ResearchTable.InitResearchTable();

                SpellsInfo.InitSpellsInfo();
            }



            string url = UniverseSystemInfo.server + "common/getUserAdapter/";
            WWWForm form = new WWWForm();
            form.AddField("userId", UniverseSystemInfo.UID);
            form.AddField("userLanguage", LocalizationManager.CurrentLanguage);
            form.AddField("platform", Application.platform.ToString());
            // On Android the "ifa" field is also sent, carrying the same value as userId.
            if (Application.platform == RuntimePlatform.Android)
            {
                form.AddField("ifa",UniverseSystemInfo.UID);
            }
            WWW www = new WWW(url, form);


            if (!Application.loadedLevelName.Equals("Base"))
            {
                LoadingTextSet(LoadingPart.LoadUserAdapter);
                yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
            }
            yield return www;

            // The debris request is sent only after the user-adapter reply has arrived, so the two
            // run one after the other.
            string url2 = UniverseSystemInfo.server + "map/getDebrisInfo/";
            WWWForm form2 = new WWWForm();
            form2.AddField("userId", UniverseSystemInfo.UID);

            WWW www2 = new WWW(url2, form2);

            if (!Application.loadedLevelName.Equals("Base"))
            {
                LoadingTextSet(LoadingPart.CollectDebris);
                yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
            }

            yield return www2;

            if (Debug.isDebugBuild)
            {
                Debug.Log(www.text);
                Debug.Log(www2.text);
            }

            // A load counts as successful only when the user adapter arrived without error, its
            // text is longer than 5 characters and the bundle loaded. A failed debris request does
            // not block success. It only leaves Debris unchanged.
            if (www.error == null && www.text.Length > 5 && wwwBundle.error == null)
            {
                // This load always shows the player's own base, so any visit state is cleared.
                UniverseSystemInfo.visit = false;

                #region Analytics 
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    MATSDK.MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
                    MATSDK.MATBinding.MeasureSession();


                }
                if (Application.platform == RuntimePlatform.Android)
                {
                    MATSDK.MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
                    MATSDK.MATBinding.SetUserId(UniverseSystemInfo.UID);
                    MATSDK.MATBinding.MeasureSession();
                }
                #endregion

                if (www2.error == null)
                {
                    Debris = JsonMapper.ToObject<Assets.Scripts.ScriptFor3Dmap.GMUIControllers.DebrisInfoAdapter>(www2.text);
                }
                InitialInfo = JsonMapper.ToObject<InitialInfoAdapter>(www.text);

                getInitialInfoTime = System.DateTime.Now;

                // inAppId must be numeric text, because long.Parse throws FormatException
                // otherwise. Only iPhone and Android start an in-app store.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    InAppTest.instanse.StartinApp(long.Parse(InitialInfo.inAppId));
                    
                }
                if (Application.platform == RuntimePlatform.Android)
                {
                    InAppTest_Google.instanse.StartinApp(long.Parse(InitialInfo.inAppId));
                }

                yield return new WaitForSeconds(0.2f);

                // The price tables must exist before Base loads, because building upgrades there
                // read _baseTable.
                InitPrices();
                Statistic.SetUserID();
                UISizeFixer.Init();

                if (!Application.loadedLevelName.Equals("Base"))
                {
                    LoadingTextSet(LoadingPart.LoadScene);
                    yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
                }
                Application.LoadLevel("Base");
                
            }
            else
            {
                // On failure both requests are disposed and the flags are set so that Awake starts
                // the version check again. The whole load is then retried from the start.
                if (Debug.isDebugBuild)
                {
                    Debug.Log(www.error + " " + www.text.Length + " " + wwwBundle.error);
                    Debug.Log("Reload");
                }
                www.Dispose();
                wwwBundle.Dispose();
                once = false;
                onceCheckUpdate = true;

                Awake();
            }

            www.Dispose();
            wwwBundle.Dispose();
        }
        else
        {
            yield return new WaitForSeconds(2.0f);
        }
    }

    /// <summary>
    /// Refreshes the player's state from the server by re-running the version check. Inside Base,
    /// that check ends in loadUpdateOnResumeJSON instead of loadJSON. LoadMyBaseInfo and a failed
    /// achievement-reward request call it.
    /// </summary>
    public void loadUpdateOnResume()
    {
        onceCheckUpdate = true;
        once = false;
        Awake();
    }

    /// <summary>
    /// Same downloads as loadJSON, but the current scene stays loaded. A failed bundle download
    /// does not stop the refresh. In Base, a successful refresh also ends any visit, restores the
    /// main UI, calls EntityManager.InitAfterResume and checks the tutorial phase. A failure
    /// outside Base retries from the version check. A failure inside Base leaves the current state
    /// as it is.
    /// </summary>
    private IEnumerator loadUpdateOnResumeJSON()
    {
        if (!UniverseSystemInfo.Demo)
        {
            if (bundle != null)
            {
                bundle.Unload(false);
            }

            if (checkUpdateCoroutine != null)
            {
                StopCoroutine(checkUpdateCoroutine);
                checkUpdateCoroutine = null;
            }

            while (!Caching.ready)
            {
                yield return null;
            }



            string filePath = UniverseSystemInfo.server + "common/getFile/" + Application.platform.ToString();

            if (Debug.isDebugBuild)
            {
                Debug.Log(filePath);
            }


            if (!Application.loadedLevelName.Equals("Base"))
            {
                LoadingTextSet(LoadingPart.LoadEconomics);
                yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
            }

            WWW wwwBundle;
            if (local)
            {
                string localPath = "file://" + Application.dataPath + "/Bundle/BundleLocal.unity3d";
                wwwBundle = new WWW(localPath);
            }
            else
            {
                wwwBundle = WWW.LoadFromCacheOrDownload(filePath, bundleVersion);
            }

            yield return wwwBundle;

            if (wwwBundle.error == null)
            {
                bundle = wwwBundle.assetBundle;
                // Unlike loadJSON, this disposes the bundle request straight after taking its
                // asset bundle.
                wwwBundle.Dispose();

                ShieldInfo.InitAuraInfo();

                FleetInfo.InitFleetInfo();

                CapitanInfo.InitCapitanInfo();

                CannonInfo.InitCannonInfo();

                ResearchTable.InitResearchTable();

                SpellsInfo.InitSpellsInfo();
            }



            string url = UniverseSystemInfo.server + "common/getUserAdapter/";
            WWWForm form = new WWWForm();
            form.AddField("userId", UniverseSystemInfo.UID);
            form.AddField("userLanguage", LocalizationManager.CurrentLanguage);
            form.AddField("platform", Application.platform.ToString());
            if (Application.platform == RuntimePlatform.Android)
            {
                form.AddField("ifa", UniverseSystemInfo.UID);
            }
            WWW www = new WWW(url, form);


            if (!Application.loadedLevelName.Equals("Base"))
            {
                LoadingTextSet(LoadingPart.LoadUserAdapter);
                yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
            }

            yield return www;

            string url2 = UniverseSystemInfo.server + "map/getDebrisInfo/";
            WWWForm form2 = new WWWForm();
            form2.AddField("userId", UniverseSystemInfo.UID);

            WWW www2 = new WWW(url2, form2);

            if (!Application.loadedLevelName.Equals("Base"))
            {
                LoadingTextSet(LoadingPart.CollectDebris);
                yield return new WaitForSeconds(textPause + UnityEngine.Random.Range(-0.20f, 0.4f));
            }

            yield return www2;

            if (Debug.isDebugBuild)
            {
                Debug.Log(www.text);
                Debug.Log(www2.text);
            }

            // Unlike loadJSON, success here does not require the bundle to have loaded.
            if (www.error == null && www.text.Length > 5)
            {
                #region Analytics 
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    MATSDK.MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
                    MATSDK.MATBinding.MeasureSession();


                }
                if (Application.platform == RuntimePlatform.Android)
                {
                    MATSDK.MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
                    MATSDK.MATBinding.SetUserId(UniverseSystemInfo.UID);
                    MATSDK.MATBinding.MeasureSession();
                }

                #endregion

                if (www2.error == null)
                {
                    Debris = JsonMapper.ToObject<Assets.Scripts.ScriptFor3Dmap.GMUIControllers.DebrisInfoAdapter>(www2.text);
                }

                InitialInfo = JsonMapper.ToObject<InitialInfoAdapter>(www.text);
                getInitialInfoTime = System.DateTime.Now;

                InitPrices();

                if (Application.loadedLevelName.Equals("Base"))
                {
                    // Returning from a visit to another player's base. The own-base panels and
                    // buttons are shown again. Then either the map is toggled back, when the visit
                    // started from the map, or the "visitCam" animation is played.
                    if (UniverseSystemInfo.visit)
                    {
                        UniverseSystemInfo.visit = false;
                        MapHandlerScript mapHandler = MonoBehaviour.FindObjectOfType<MapHandlerScript>();


                        QuickMenuHandlerScript.quickMenu.showResourcePanel();
                        QuickMenuHandlerScript.quickMenu.ShowMainButtons();
                        QuickMenuHandlerScript.quickMenu.mainMenu.ShowMainButtons();

                        if (UniverseSystemInfo.visitFromMap)
                        {
                            // A synthetic click is passed to MapButtonDispetcher, which toggles
                            // the map the same way the on-screen map button does.
                            mapHandler.MapButtonDispetcher(new MouseEvent(MouseEvent.CLICK));
                        }
                        else
                        {
                            MonoBehaviour.FindObjectOfType<CameraFly>().GetComponent<Animation>().Play("visitCam");
                        }
                    }

                    UISizeFixer.Init();

                    EntityManager.GetInstance().InitAfterResume();
                    // The building-tutorial check runs only while the tutorial phase has not
                    // reached TutorPhase.End.
                    if (TutorialBuildingManager.phase < TutorPhase.End)
                        TutorialBuildingManager.manager.CompareBuildingPhase();
                }
            }
            else
            {
                if (!Application.loadedLevelName.Equals("Base"))
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("Reload");
                    }
                    once = false;
                    onceCheckUpdate = true;

                    Awake();
                }
            }
        }
    }


    public void GatherResources1()
    {
        StartCoroutine(GatherResources1_C());
    }

    /// <summary>
    /// Posts to gatherMetallFromCollector. The reply holds the new storage total and what is left
    /// in the collector, and both overwrite EntityManager's values. The flag is held 0.65 s past
    /// the reply, whether the request succeeded or failed.
    /// </summary>
    private IEnumerator GatherResources1_C()
    {
        processingRes1 = true;

        string url = UniverseSystemInfo.server + "common/gatherMetallFromCollector/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            AudioListSystem.container.Play(AudioListSystem.container.resource1Collect);
            GatherRequestAnswer answer = JsonMapper.ToObject<GatherRequestAnswer>(www.text);
            EntityManager.GetInstance().TotalR1InStorages = answer.resourceInStorage;
            EntityManager.GetInstance().R1InMine = answer.resourceInCollector;
        }
        else if (Debug.isDebugBuild)
        {
            Debug.Log("Can't gather resources.");
        }
        yield return new WaitForSeconds(0.65f);
        processingRes1 = false;
    }

    public void GatherResources2()
    {
        StartCoroutine(GatherResources2_C());
    }

    /// <summary>
    /// Crystal version of GatherResources1_C. Unlike the others, it logs a failed request in
    /// release builds too.
    /// </summary>
    private IEnumerator GatherResources2_C()
    {
        processingRes2 = true;

        string url = UniverseSystemInfo.server + "common/gatherCrystallFromCollector/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            AudioListSystem.container.Play(AudioListSystem.container.resource2Collect);
            GatherRequestAnswer answer = JsonMapper.ToObject<GatherRequestAnswer>(www.text);
            EntityManager.GetInstance().TotalR2InStorages = answer.resourceInStorage;
            EntityManager.GetInstance().R2InMine = answer.resourceInCollector;
        }
        else
        {
            Debug.Log("Can't gather resources.");
        }
        yield return new WaitForSeconds(0.65f);
        processingRes2 = false;
    }

    public void GatherResources1Map()
    {
        StartCoroutine(GatherResources1Map_C());
    }

    /// <summary>
    /// Posts to gatherMetallFromMap and applies the reply like GatherResources1_C, but updates
    /// R1InMap. When map gathering is no longer possible, the carrier of the building whose exact
    /// type is Storage1Controller is hidden. GetType().Equals does not match subclasses.
    /// </summary>
    private IEnumerator GatherResources1Map_C()
    {
        processingRes1Map = true;

        string url = UniverseSystemInfo.server + "common/gatherMetallFromMap/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            AudioListSystem.container.Play(AudioListSystem.container.resource1Collect);
            GatherRequestAnswer answer = JsonMapper.ToObject<GatherRequestAnswer>(www.text);
            EntityManager.GetInstance().TotalR1InStorages = answer.resourceInStorage;
            EntityManager.GetInstance().R1InMap = answer.resourceInCollector;

            if (!EntityManager.GetInstance().CanGatherRes1Map)
            {
                BuildManager.buildingObjectControllList.Find(delegate(AbstractEconomicsObjectController element) { return element.GetType().Equals(typeof(Storage1Controller)); }).gameObject.GetComponent<ResourceFromMapCarrier>().carrierControll.hideCarrier();
            }
        }
        else if (Debug.isDebugBuild)
        {
            Debug.Log("Can't gather resources.");
        }
        yield return new WaitForSeconds(0.65f);
        processingRes1Map = false;
    }

    public void GatherResources2Map()
    {
        StartCoroutine(GatherResources2Map_C());
    }

    /// <summary>
    /// Crystal version of GatherResources1Map_C. It updates R2InMap and hides the carrier of the
    /// Storage2Controller building.
    /// </summary>
    private IEnumerator GatherResources2Map_C()
    {
        processingRes2Map = true;

        string url = UniverseSystemInfo.server + "common/gatherCrystallFromMap/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            AudioListSystem.container.Play(AudioListSystem.container.resource2Collect);

            GatherRequestAnswer answer = JsonMapper.ToObject<GatherRequestAnswer>(www.text);
            EntityManager.GetInstance().TotalR2InStorages = answer.resourceInStorage;
            EntityManager.GetInstance().R2InMap = answer.resourceInCollector;
            if (!EntityManager.GetInstance().CanGatherRes2Map)
            {
                BuildManager.buildingObjectControllList.Find(delegate(AbstractEconomicsObjectController element) { return element.GetType().Equals(typeof(Storage2Controller)); }).gameObject.GetComponent<ResourceFromMapCarrier>().carrierControll.hideCarrier();
            }
        }
        else if (Debug.isDebugBuild)
        {
            Debug.Log("Can't gather resources.");
        }
        yield return new WaitForSeconds(0.65f);
        processingRes2Map = false;
    }
    #region Static Methods
    /// <summary>
    /// Returns the component stored by Awake. Code that runs before the first Awake gets null.
    /// </summary>
    public static AdaptersManager Instance()
	{
		return _instance;
	}


	/// <summary>
	/// Builds the starting list of building controller types with their level and maximum level,
	/// taken from InitialInfo. Without InitialInfo, only the main ship at level 1 of 1 is returned.
	/// buildingsLevelAdapter.slots needs at least 8 entries. The two map resource controllers reuse
	/// the mother-ship level, and TotemSlot1Controller reuses slots[0].
	/// </summary>
	public List<KeyValuePair<Type,StateForObjects>> InitialObjectsLevel()
	{
		List<KeyValuePair<Type,StateForObjects>> initialConstructions = new List<KeyValuePair<Type,StateForObjects>>();
		if(InitialInfo == null)
		{
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(MainShipController), new StateForObjects(1,1)));
		}
		else
		{
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(ShipYardController), new StateForObjects(InitialInfo.buildingsLevelAdapter.shipYardLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.shipYardMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(MainShipController), new StateForObjects(InitialInfo.buildingsLevelAdapter.motherShipLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.motherShipMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(ResourceBase1Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.metallCollectorLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.metallCollectorMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(ResourceBase2Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.crystallCollectorLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.crystallCollectorMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Storage1Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.metallStorageLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.metallStorageMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Storage2Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.crystallStorageLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.crystallStorageMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(ResearchLabController), new StateForObjects(InitialInfo.buildingsLevelAdapter.researchLabLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.researchLabMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(WarfareCenterController), new StateForObjects(InitialInfo.buildingsLevelAdapter.warfareCenterLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.warfareCenterMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(DefencePlatformController), new StateForObjects(InitialInfo.buildingsLevelAdapter.defencePlatformLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.defencePlatformMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(PortalStationController), new StateForObjects(InitialInfo.buildingsLevelAdapter.portalStationLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.portalStationMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Slot1Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[0],InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Slot2Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[1],InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Slot3Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[2],InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Slot4Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[3],InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Slot5Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[4],InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Slot6Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[5],InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Slot7Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[6],InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Slot8Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[7],InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Resource1MapController), new StateForObjects(InitialInfo.buildingsLevelAdapter.motherShipLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.motherShipMaxLevel)));
			initialConstructions.Add(new KeyValuePair<System.Type, StateForObjects>(typeof(Resource2MapController), new StateForObjects(InitialInfo.buildingsLevelAdapter.motherShipLevel,InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.motherShipMaxLevel)));
            initialConstructions.Add(new KeyValuePair<Type, StateForObjects>(typeof(HangarController), new StateForObjects(InitialInfo.buildingsLevelAdapter.hangarLevel, InitialInfo.buildingsLevelAdapter.buildingsMaxLevels.hangarMaxLevel)));
            initialConstructions.Add(new KeyValuePair<Type, StateForObjects>(typeof(TotemSlot1Controller), new StateForObjects(InitialInfo.buildingsLevelAdapter.slots[0], InitialInfo.buildingsLevelAdapter.slotMaxLevel)));
		}
		return initialConstructions; 
	}

	/// <summary>
	/// Builds a fresh _baseTable on every call. Each table's InitTable runs first, then its list is
	/// registered under the matching model type. Dictionary.Add throws on a repeated key, so each
	/// model type appears only once. The comeback check runs last, after each successful user-state
	/// load.
	/// </summary>
	private void InitPrices()
	{
		_baseTable = new Dictionary<Type, List<PriseAndTime>>();

		ResourceBase1Table.InitTable();
		ResourceBase2Table.InitTable();
		ResourceStore1Table.InitTable();
		ResourceStore2Table.InitTable();
		MotherShipTable.InitTable();
		ShipYardTable.InitTable();
		ResearchLabTable.InitTable();
		WarfareCenterTable.InitTable();
		DefencePlatformTable.InitTable();
		PortalStationTable.InitTable();
		SlotTable.InitTable();
		Resource1MapTable.InitTable();
		Resource2MapTable.InitTable();
        HangarTable.InitTable();

		_baseTable.Add(typeof(ResourceBase1Model),ResourceBase1Table.table);
		_baseTable.Add(typeof(ResourceBase2Model),ResourceBase2Table.table);
		_baseTable.Add(typeof(Storage1Model),ResourceStore1Table.table);
		_baseTable.Add(typeof(Storage2Model),ResourceStore2Table.table);
		_baseTable.Add(typeof(MainShipModel),MotherShipTable.table);
		_baseTable.Add(typeof(ShipYardModel),ShipYardTable.table);
		_baseTable.Add(typeof(ResearchLabModel),ResearchLabTable.table);
		_baseTable.Add(typeof(WarfareCenterModel),WarfareCenterTable.table);
		_baseTable.Add(typeof(DefencePlatformModel),DefencePlatformTable.table);
		_baseTable.Add(typeof(PortalStationModel),PortalStationTable.table);
		_baseTable.Add(typeof(SlotModel),SlotTable.table);
		_baseTable.Add(typeof(Resource1MapModel),Resource1MapTable.table);
		_baseTable.Add(typeof(Resource2MapModel),Resource2MapTable.table);
        _baseTable.Add(typeof(HangarModel), HangarTable.table);
        _baseTable.Add(typeof(TotemSlotModel), SlotTable.table);
        CheckForComeback();
    }

    /// <summary>
    /// Runs on iPhone and Android only. FirstLaunchTime holds "1" when nothing has been stored yet,
    /// a millisecond timestamp while waiting, and "-1" once a comeback has been reported. The first
    /// call stores the current time. A later call more than 24 hours (86,400,000 ms) after that
    /// time sends a "comeback" event carrying the whole hours elapsed, and then writes "-1".
    /// </summary>
    private void CheckForComeback()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            DateTime timeNow = System.DateTime.Now;
            long millisecondsNow = timeNow.Ticks / TimeSpan.TicksPerMillisecond;

            string firstLaunchTimeString = PlayerPrefs.GetString("FirstLaunchTime", "1");
            long saved = long.Parse(firstLaunchTimeString);

            if (firstLaunchTimeString.Equals("1"))
            {
                PlayerPrefs.SetString("FirstLaunchTime", millisecondsNow.ToString());
                PlayerPrefs.Save();
            }
            else
            {
                // Integer division drops the fraction. A gap of 108,000,000 ms gives "30", and
                // 47.9 hours gives "47".
                if (!firstLaunchTimeString.Equals("-1") && millisecondsNow - saved > 24 * 60 * 60 * 1000)
                {
                    MATSDK.MATEvent eventRequest = new MATSDK.MATEvent("comeback");
                    eventRequest.attribute1 = ((millisecondsNow - saved)/(60 * 60 * 1000)).ToString();

                    MATSDK.MATBinding.MeasureEvent(eventRequest);
                    PlayerPrefs.SetString("FirstLaunchTime", "-1");
                    PlayerPrefs.Save();
                }
            }
        }    
    }
    /// <summary>
	/// Make Building by type of prise for objects level
	/// </summary>
	/// <returns>The building for object level.</returns> 
	/// <param name="objectType">building type</param>
	/// <param name="objectLevel">level of building</param>
	public AbstractEconomicsObjectModel UpgradeBlueprintForObjectLevel(System.Type objectType, int objectLevel)
	{
        if (Debug.isDebugBuild)
        {
            Debug.Log(objectType.ToString());
            Debug.LogError("old table try use");
        }
		AbstractEconomicsObjectModel baseBuilding = (AbstractEconomicsObjectModel)System.Activator.CreateInstance (objectType);

		return baseBuilding;
	}

    /// <summary>
    /// Make Building by type of prise for objects level
    /// </summary>
    /// <returns>The building for object level.</returns>
    /// <param name="objectType">building type</param>
    /// <param name="objectLevel">level of building</param>
    public AbstractEconomicsObjectModel UpgradeBlueprintForBuildingFromTable(System.Type objectType, int objectLevel)
    {
        // Indexing throws KeyNotFoundException for a type InitPrices did not register, and
        // ArgumentOutOfRangeException for a level past the table's end. Only subclasses of
        // AbstractBuilding get any fields filled. The name checks below use Type.ToString(), which
        // includes the namespace, so they match only types declared outside a namespace.
        // MainShipModel values are cast to byte, which cannot hold values above 255.
        List<PriseAndTime> priceForCurLvlTable = _baseTable[objectType];
        AbstractEconomicsObjectModel baseBuilding = (AbstractEconomicsObjectModel)System.Activator.CreateInstance(objectType);

        if (objectType.IsSubclassOf(typeof(AbstractBuilding)))
        {
            if (objectType.IsSubclassOf(typeof(AbstractResourceBaseModel)))
            {
                ((AbstractResourceBaseModel)baseBuilding).ProductionPerHour = priceForCurLvlTable[objectLevel].production;
                ((AbstractResourceBaseModel)baseBuilding).Capacity = priceForCurLvlTable[objectLevel].capacity;
            }
            if (objectType.IsSubclassOf(typeof(AbstractStorageModel)))
            {
                ((AbstractStorageModel)baseBuilding).Capacity = priceForCurLvlTable[objectLevel].capacity;
            }
            if (objectType.ToString().Equals("SlotModel"))
            {
                ((SlotModel)baseBuilding).AddHP = priceForCurLvlTable[objectLevel].capacity;
            }
            if (objectType.ToString().Equals("PortalStationModel"))
            {
                ((PortalStationModel)baseBuilding).Recharge = priceForCurLvlTable[objectLevel].production;
                ((PortalStationModel)baseBuilding).Capacity = priceForCurLvlTable[objectLevel].capacity;
            }
            if (objectType.ToString().Equals("WarfareCenterModel"))
            {
                ((WarfareCenterModel)baseBuilding).Capacity = priceForCurLvlTable[objectLevel].capacity;
            }
            if (objectType.ToString().Equals("ShipYardModel"))
            {
                ((ShipYardModel)baseBuilding).Capacity = priceForCurLvlTable[objectLevel].capacity;
            }
            if (objectType.ToString().Equals("MainShipModel"))
            {
                ((MainShipModel)baseBuilding).Slot = (byte)priceForCurLvlTable[objectLevel].production;
                ((MainShipModel)baseBuilding).Capacity = (byte)priceForCurLvlTable[objectLevel].capacity;
            }
            if (objectType.ToString().Equals("SlotModel"))
            {
                ((SlotModel)baseBuilding).AddHP = priceForCurLvlTable[objectLevel].capacity;
            }
            if (objectType.Equals(typeof (HangarModel)))
            {
                ((HangarModel)baseBuilding).Capacity = priceForCurLvlTable[objectLevel].capacity;
            }
        }

        return baseBuilding;
    }

    public AbstractEconomicsObjectModel UpgradeBlueprintForResearchFromTable(ResearchType researchType, System.Type type, int objectLevel)
    {
        // The created object must derive from AbstractCivilUpgrades, or the cast throws
        // InvalidCastException. ElementAt throws when objectLevel is past the end of the table for
        // researchType.
        AbstractEconomicsObjectModel baseResearch = (AbstractEconomicsObjectModel)System.Activator.CreateInstance(type);
        ((AbstractCivilUpgrades)baseResearch).BonusConstant = ResearchTable.tables[researchType].ElementAt(objectLevel).bonus;
        return baseResearch;
    }

	public Price UpgradePriceForShip (int number,int amount)
	{
        if (Debug.isDebugBuild)
        {
            Debug.LogError("Try building ships.... O_o");
        }
		return new Price(amount*0,0f);
	}
	/// <summary>
	/// Returns the resource cost and time of the table row at objectLevel. Types missing from
	/// _baseTable cost nothing (0, 0). An objectLevel outside the table throws.
	/// </summary>
	public Price UpgradePriceForObjectLevel(System.Type objectType, int objectLevel)
	{
        if (_baseTable.ContainsKey(objectType))
        {
            List<PriseAndTime> curTable = _baseTable[objectType];
            return new Price(curTable[objectLevel].res, curTable[objectLevel].time);
        }
        else
        {
            return new Price(0, 0f);
        }
	}
	/// <summary>
	/// Upgrades the prices.
	/// </summary>
	/// <returns>The prices.</returns>
	/// <param name="researchType">research type</param>
	/// <param name="researchLevel">research level</param>
	public PriseAndTime UpgradePriceForResearchLevel (ResearchType researchType, int researchLevel)
	{
		// Only research whose model type is exactly AbstractCivilUpgrades has a table. Subclasses
		// fail this Equals check, and those cases return an empty PriseAndTime.
		if (ResearchInfo.ModelType [researchType].Equals (typeof(AbstractCivilUpgrades))) {
            List<PriseAndTime> table = ResearchTable.tables[researchType];
            return table [researchLevel];
		}
		else
		{
        if (Debug.isDebugBuild)
        {
            Debug.LogError("Try build structure...without table");

        }
			return new PriseAndTime();
		}
	}
    public List<KeyValuePair<Type,int>> FormDependForShip (int numOfShipInFleet)
	{		
		
		List<KeyValuePair<Type,int>> dependencies = new List<KeyValuePair<Type,int>>();
       
		return dependencies;
	}
	
	/// <summary>
	/// Returns the restriction value of the table row at objectLevel. Types missing from _baseTable
	/// give 0, which logs an error in debug builds.
	/// </summary>
	internal int RequiredLevelForObject(System.Type objectType,int objectLevel)
	{
        if (_baseTable.ContainsKey(objectType))
        {
            List<PriseAndTime> curTable = _baseTable[objectType];
            return curTable[objectLevel].restriction;
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("Try build structure...without table");

            }
            return 0;
        }
	}

    #endregion

    /// <summary>
    /// Asks the server to finish the ship build queue at once. The coin cost is subtracted locally
    /// when the server reply arrives without error.
    /// </summary>
    internal void FinishShipQueue(int cost)
    {
        StartCoroutine(FinishShipQueue_C(cost));
    }

    /// <summary>
    /// Ship-yard editing is disabled until the request finishes, on success or failure. The reply
    /// gives per-type ship counts. If the server total differs from the local total, the build
    /// queue is treated as finished: an event is logged and both queues are cleared. Then
    /// achievement progress is added, and the ship data is replaced and rebuilt.
    /// </summary>
    private IEnumerator FinishShipQueue_C(int cost)
    {
        ShipYardMenu.CanAddOrCancelShips = false;

        string url = UniverseSystemInfo.server + "fleet/accelerateShipBuildQueue/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            UserShipsAmountAdapter answer = JsonMapper.ToObject<UserShipsAmountAdapter>(www.text);

            // Holds at most 6 per-type differences, so a reply with more than 6 ship counts throws
            // in the loop below.
            int[] shipsDiff = new int[6];
                EntityManager.GetInstance().TotalCoins -= cost;


                int sum = 0;
                foreach (var item in UniverseSystemInfo.Ships)
                {
                    sum += item.Value;
                }
                if (Debug.isDebugBuild)
                {
                    Debug.Log("All my Ships - " + sum);
                }

                int sum2 = 0;
                for (int i = 0; i < answer.shipsAmount.Length; i++)
                {
                    sum2 += answer.shipsAmount[i];
                    // shipsAmount[i] pairs with (ShipType)(i + 1), so index 0 is compared with
                    // ShipType value 1. Example: 12 on the server and 10 locally gives a
                    // difference of 2.
                    shipsDiff[i] = answer.shipsAmount[i] - UniverseSystemInfo.Ships[(ShipType)(i + 1)];
                }
                if (Debug.isDebugBuild)
                {
                    Debug.Log("All in answer - " + sum2);
                }

                // Equal totals mean nothing new arrived, so the queues are left alone. The coin
                // cost has still been subtracted above.
                if (sum != sum2)
                {
                    Statistic.LogEvent(Statistic.EventNames.FinishFleet, cost);

                    InitialInfo.shipActiveTask.shipBuildQueue.Clear();
                    EntityManager.GetInstance().TaskQueue._buildShipQueue.Clear();
                    EntityManager.GetInstance().TaskQueue.RemoveFirstInBuildShipQueue(ShipType.Null);
                }
                AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build20Mosquitos, shipsDiff[0]);
                AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build5Paladins, shipsDiff[1]);
                // The three total-ship achievements all get the change in total. For example, 10
                // ships locally and 14 on the server adds 4 to each.
                AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build100000Ships, sum2 - sum);
                AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build1000000Ships, sum2 - sum);
                AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.Build10000000Ships, sum2 - sum);

                InitialInfo.userShips = answer;
                // The order time is reset before the ships are rebuilt from the new userShips.
                EntityManager.GetInstance().TaskQueue.allShipOrderTime = 0;
                EntityManager.GetInstance().InitShipsFromAdapter();
            // In the first-fleet tutorial at step 4, enough Light1 ships move the tutorial on to
            // step 5.
            if (TutorialBuildingManager.phase == TutorPhase.FirstFleet && TutorialBuildingManager.curStepNumber == 4 && UniverseSystemInfo.Ships[ShipType.Light1] >= TutorialBuildingManager.firstFleetCount)
            {
                TutorialBuildingManager.manager.ScriptBuildFleetTutorial(5);
            }
        }
        else if (Debug.isDebugBuild)
        {
            Debug.Log("Can't finish shipQueue.");
        }

        ShipYardMenu.CanAddOrCancelShips = true;
    }
    internal void AchievementRewardRequest(AchievementType achieveType)
    {
        StartCoroutine(AchievementRewardRequest_C(achieveType));
    }

    /// <summary>
    /// On success, the achievement is marked collected, its RewardPoints are added to coins locally
    /// and the server's achievement progress replaces InitialInfo.achievements. The menu is then
    /// rebuilt and a sound plays. A failed request reloads the whole user state through
    /// loadUpdateOnResume.
    /// </summary>
    private IEnumerator AchievementRewardRequest_C(AchievementType achieveType)
    {
        string url = UniverseSystemInfo.server + "common/collectAchievementReward/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("achievementName", achieveType.ToString());
        WWW www = new WWW(url, form);

        yield return www;
        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            AchievementProgressAdapter newAchieve = JsonMapper.ToObject<AchievementProgressAdapter>(www.text);
            Achievement curAchieve = AchievementManager.achieveManager.GetAchievementByType(achieveType);

            curAchieve.rewardCollected = true;

            EntityManager.GetInstance().TotalCoins += curAchieve.RewardPoints;

            Instance().InitialInfo.achievements = newAchieve;
            EntityManager.GetInstance().InitAchievements();
            EntityManager.GetInstance()._achievementManager.achivMenu.UpdateAchieveMenu();
            AudioListSystem.container.Play(AudioListSystem.container.creditCollect);
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("Can't get reward.");
            }
            this.loadUpdateOnResume();
        }
    }

    /// <summary>
    /// Does nothing while another opponent request is in flight. The action type sent is the name
    /// of BattleController.BattleType.Scout or BattleType.Attack.
    /// </summary>
    public void SendAttackPlanetRequest(DBPlanet selectedPlanet, Action onlineCallBack, bool scout)
    {
        if (!loadingOpponent)
        {
            string url = NWAPIConstants.AttackPlanetAPI;
            StartCoroutine(SendAttackPlanetRequest_C(url, selectedPlanet, scout ? BattleController.BattleType.Scout.ToString() : BattleController.BattleType.Attack.ToString(), onlineCallBack, scout));
        }
    }
    private bool loadingOpponent=false;
	/// <summary>
	/// Loads the target's defence and opens the battle. With fensanix on, a generated or preset
	/// opponent replaces the parsed reply. A battle starts when scouting or when the target is
	/// offline. For an online target, only onlineCallBack runs. loadingOpponent is cleared at the
	/// end, even after an error.
	/// </summary>
	private IEnumerator SendAttackPlanetRequest_C(string url, DBPlanet selectedPlanet, string actionType, Action onlineCallBack, bool scout) 
	{
        loadingOpponent = true;
        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
        }

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID); 
        form.AddField("systemNumber", selectedPlanet.SolarSystemId);
        form.AddField("planetNumber", selectedPlanet.Id); 
        form.AddField("actionType", actionType);
        
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {

            OpponentInfoAdapter opponentInfo = null;
            if (Instance().fensanix && (BattleGenerator.opponent != null || Instance().local))
            {
                if (BattleGenerator.opponent != null)
                {
                    opponentInfo = BattleGenerator.opponent;
                }
                else
                {
                    opponentInfo = Instance().fensanixOpponent;
                }
            }
            else
            {
		        opponentInfo = JsonMapper.ToObject<OpponentInfoAdapter>(www.text);
            }
            if (scout || (!scout && !opponentInfo.online))
            {
                if (!scout)
                {
                    BattleController.battleType = BattleController.BattleType.Attack;
                    // An attack costs metal storage (TotalR1InStorages), not coins, by the amount
                    // from Converter.AttackToCoins.
                    EntityManager.GetInstance().TotalR1InStorages -= Converter.AttackToCoins();
                }
                else
                {
                    BattleController.battleType = BattleController.BattleType.Scout;
                    AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.ScoutEnemy, 1);

                }

                UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();

                // Research index layout: civil first, then attack units, then defence units, then
                // spells. Only the attack and defence ranges are read from the opponent, shifted
                // back by the civil count. With counts 6, 6, 6 and 4, indices 6 to 17 take
                // researcheslevels[0] to [11], and the other ten stay 0.
                int endResearchIndex = UniverseSystemInfo.civilResearchAmount +
                                                    UniverseSystemInfo.attackUnitResearchAmount +
                                                        UniverseSystemInfo.defenceUnitResearchAmount + 
                                                            UniverseSystemInfo.spellResearchAmount;
                int level = 0;
                for (int i = 0; i < endResearchIndex; i++)
                {
                    level = 0;
                    if (i >= UniverseSystemInfo.civilResearchAmount && i < UniverseSystemInfo.civilResearchAmount +
                                                    UniverseSystemInfo.attackUnitResearchAmount +
                                                        UniverseSystemInfo.defenceUnitResearchAmount)
                    {
                        level = opponentInfo.researcheslevels[i - UniverseSystemInfo.civilResearchAmount];
                    }
                    UniverseSystemInfo.defendersResearchLevels.Add((ResearchType)i, level);
                }

   				// The attacker's levels are a copy of the player's own research levels, so battle
   				// changes do not touch the original.
   				UniverseSystemInfo.attackerResearchLevels = new Dictionary<ResearchType, int>(UniverseSystemInfo.researchsLevels);

                // A fake battle skips loading the opponent's totem, cannons, rewards and defender
                // ship queue.
                if (!BattleController.BattleFake)
                {
                    BattleController.GetInstance().InitTotemFromAdapter(opponentInfo.totem);
                    BattleController.GetInstance().InitCannonsFromAdapter(opponentInfo.cannonsInSlots, opponentInfo.slotsLevels);
                    BattleController.battleRewards = opponentInfo.reward;
                    BattleController.GetInstance().waveDefender = new List<ShipType>(opponentInfo.defenderShipQueue);
                }
                
                // The planet's level and league are updated from the reply, and its map UI is
                // rebuilt before the map is hidden and the battle menu opens.
                selectedPlanet.setLevel(opponentInfo.opponentLevel);

				GMController globalMap = FindObjectOfType(typeof(GMController)) as GMController;
                globalMap._allSolarSystems[selectedPlanet.SolarSystemId].planets[selectedPlanet.Id].SetNewDataAndCreatePlanetUI(selectedPlanet);
				globalMap.Hide_Map();

				BattleMenu battleMenu = FindObjectOfType<BattleMenu>();
				selectedPlanet.setLeague(opponentInfo.league);
				battleMenu.OnBattle (true, selectedPlanet);

            }
            else
            {
                if (onlineCallBack != null)
                {
                    onlineCallBack();
                }
            }
        }
        loadingOpponent = false;
    }

    /// <summary>
    /// Ignored while another opponent request is in flight, the same as attacks.
    /// </summary>
    internal void SendWormHoleScoutRequest(WormHoleData _selectedWormHoleData)
    {
        if (!loadingOpponent)
        {
            StartCoroutine(SendWormHoleScoutRequest_C(_selectedWormHoleData));
        }
    }

    /// <summary>
    /// Works like SendAttackPlanetRequest_C, but a wormhole always starts the battle and there is
    /// no online check. The opponent is also kept on the wormhole data. The battle planet is built
    /// from the wormhole's number and name at the player's level as an NPC. A statistics event
    /// records the player's level, the wormhole capacity and the generated share of it.
    /// </summary>
    private IEnumerator SendWormHoleScoutRequest_C(WormHoleData _selectedWormHoleData)
    {
        loadingOpponent = true;
        string url = UniverseSystemInfo.server + "map/EnterHole";
        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
        }

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("wormHoleNumber", _selectedWormHoleData.wormHoleNumber);

        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            OpponentInfoAdapter opponentInfo = null;
            opponentInfo = JsonMapper.ToObject<OpponentInfoAdapter>(www.text);

            _selectedWormHoleData.opponent = opponentInfo;

            EntityManager.GetInstance().TotalR1InStorages -= Converter.AttackWormHoleToCoins();

            UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();

            int endResearchIndex = UniverseSystemInfo.civilResearchAmount +
                                                    UniverseSystemInfo.attackUnitResearchAmount +
                                                        UniverseSystemInfo.defenceUnitResearchAmount +
                                                            UniverseSystemInfo.spellResearchAmount;
            int level = 0;
            for (int i = 0; i < endResearchIndex; i++)
            {
                level = 0;
                if (i >= UniverseSystemInfo.civilResearchAmount && i < UniverseSystemInfo.civilResearchAmount +
                                                UniverseSystemInfo.attackUnitResearchAmount +
                                                    UniverseSystemInfo.defenceUnitResearchAmount)
                {
                    level = opponentInfo.researcheslevels[i - UniverseSystemInfo.civilResearchAmount];
                }
                UniverseSystemInfo.defendersResearchLevels.Add((ResearchType)i, level);
            }

            UniverseSystemInfo.attackerResearchLevels = new Dictionary<ResearchType, int>(UniverseSystemInfo.researchsLevels);


            BattleController.GetInstance().InitTotemFromAdapter(opponentInfo.totem);
            BattleController.GetInstance().InitCannonsFromAdapter(opponentInfo.cannonsInSlots, opponentInfo.slotsLevels);
            BattleController.battleRewards = opponentInfo.reward;
            tempRandomForHole = opponentInfo.randomNumber;
            BattleController.GetInstance().waveDefender = new List<ShipType>(opponentInfo.defenderShipQueue);



            GMController globalMap = FindObjectOfType(typeof(GMController)) as GMController;
            globalMap.Hide_Map();

            BattleMenu battleMenu = FindObjectOfType<BattleMenu>();
            DBPlanet selectedPlanet = new DBPlanet(_selectedWormHoleData.wormHoleNumber, 100, _selectedWormHoleData.holeName, UniverseSystemInfo.userLevel, PlanetType.NPC, 0, false, 0, 0);
            battleMenu.OnBattle(true, selectedPlanet);

            List<string> WormHoleInfo = new List<string>();
            int holeCapacity = BattleGenerator.CountWormholeNPCCapacity(UniverseSystemInfo.userLevel);
            float generatedCapacity = BattleGenerator.CountWormholeNPCCapacity_Generated(opponentInfo);
            // The share is rounded down to a multiple of 5 percent. A generated capacity of 730
            // against a hole capacity of 1000 gives 73, then 73 / 5 = 14.6, truncated to 14, times
            // 5 gives 70.
            int persent = (int)((generatedCapacity / holeCapacity * 100f) / 5f) * 5;
            WormHoleInfo.Add("MyLevel:" + UniverseSystemInfo.userLevel);
            WormHoleInfo.Add("Capacity:" + holeCapacity);
            WormHoleInfo.Add("Capacity_Persent_New:" + persent);
            Statistic.LogEvent(Statistic.EventNames.WormHoles, WormHoleInfo.ToArray());
            EffectManager.GetInstance().StartWormeholeAnimation();
        }
        loadingOpponent = false;
    }

    /// <summary>
    /// Asks for a new opponent on the selected planet. It has no busy guard, so repeated calls send
    /// repeated requests.
    /// </summary>
    internal void NewOpponentRequest(DBPlanet selectedPlanet)
	{
		string url = NWAPIConstants.NewOpponentAPI;

		StartCoroutine(NewOpponentRequest_C(url, selectedPlanet));
	}
	
	/// <summary>
	/// On success, a statistics event is logged and the raw reply text goes to NWManagerProxy's
	/// data unpacker to update the planets.
	/// </summary>
	private IEnumerator NewOpponentRequest_C(string url, DBPlanet selectedPlanet) 
	{
        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
        }

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID); 
        form.AddField("systemNumber", selectedPlanet.SolarSystemId);
        form.AddField("planetNumber", selectedPlanet.Id); 
        
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
		{
            Statistic.LogEvent(Statistic.EventNames.changeOpponent, new string[] { "player_level:" + UniverseSystemInfo.userLevel, "opponent_level:" + selectedPlanet.Level });
            MonoSingleton<NWManagerProxy>.Instance._networkManager._dataUnpacker.UnpackChangePlanetsData(www.text);
		}



    }

    /// <summary>
    /// Ignored while a hangar request is in flight. The fleet type is sent as the integer value of
    /// ShipType.
    /// </summary>
    public void PasteDefFleet(ShipType type)
    {
        string url = UniverseSystemInfo.server + "fleet/setHangarFleet/";
        if (!processingHangarFleet)
        {
            StartCoroutine(NewDefFleetRequest(url, type));
        }
    }

    /// <summary>
    /// On success, each fleet type except Null and Light1 adds 1 to its hangar achievement. The
    /// hangar building's current ship is then set and its hologram replaced. processingHangarFleet
    /// is cleared whatever the result.
    /// </summary>
    private IEnumerator NewDefFleetRequest(string url, ShipType type)
    {
        processingHangarFleet = true;
        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
        }

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("fleetType", ((int)type).ToString());

        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            switch (type)
            {
                case ShipType.Null:
                    break;
                case ShipType.Light1:
                    break;
                case ShipType.Light2:
                    AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.FillHangarWithPaladins, 1);
                    break;
                case ShipType.Light3:
                    AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.FillHangarWithFalcons, 1);
                    break;
                case ShipType.Heavy1:
                    AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.FillHangarWithRhinos, 1);
                    break;
                case ShipType.Heavy2:
                    AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.FillHangarWithHurricanes, 1);
                    break;
                case ShipType.Heavy3:
                    AchievementManager.achieveManager.AddProgressToAchievement(AchievementType.FillHangarWithGoliaths, 1);
                    break;
            }

            HangarController hangar = BuildManager.buildingObjectControllList.Find(delegate(AbstractEconomicsObjectController elemList) { return elemList.GetType().Equals(typeof(HangarController)); }) as HangarController;
            ShipGologramContainer goloCont = hangar.GetComponentInChildren<ShipGologramContainer>();
            hangar.currentShip = type;
            goloCont.HidePrevGolo();
            goloCont.ShowShip(type);
        }
        processingHangarFleet = false;
    }

    public void StartReplay(MapEvent mapEvent)
    {
        StartCoroutine(SendLogReplayRequest(mapEvent));
    }

    /// <summary>
    /// The replay is identified by the opponent name and event time. It is started against the
    /// planet data at the event's system and planet numbers on the global map.
    /// </summary>
    private IEnumerator SendLogReplayRequest(MapEvent mapEvent)
    {
        string url = UniverseSystemInfo.server + "fleet/getBattleReplay/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("opponentName", mapEvent.opponentName);
        form.AddField("eventTime", mapEvent.eventTime.ToString());

        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            GMController gmControll = FindObjectOfType(typeof(GMController)) as GMController;
            BattleController.GetInstance().InitAllReplayValues(JsonMapper.ToObject<BattleReplayLog>(www.text), gmControll._allSolarSystems[mapEvent.systemNumber].planets[mapEvent.planetNumber].PlanetData);
        }
    }

    public void StartRevenge(MapEvent mapEvent, string type)
    {
        StartCoroutine(SendRevengeRequest(mapEvent, type));
    }

    /// <summary>
    /// Starts a revenge battle for a map event. For an "Attack" action, the event stored by the
    /// previous revenge request has its revenge flag cleared and saved to file before this event is
    /// stored. The opponent is loaded as for wormholes, costs metal storage by
    /// Converter.AttackWormHoleToCoins and is fought on a planet of type Opponent.
    /// </summary>
    private IEnumerator SendRevengeRequest(MapEvent mapEvent, string actionType)
    {
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("opponentName", mapEvent.opponentName);
        form.AddField("eventTime", mapEvent.eventTime.ToString());
        form.AddField("actionType", actionType);

        string url = UniverseSystemInfo.server + "map/revenge/";
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            OpponentInfoAdapter opponentInfo = null;

            if (actionType.Equals("Attack") && Instance()._revengeEvent != null)
            {
                int index = UniverseSystemInfo.mapOpponentEvents.IndexOf(Instance()._revengeEvent);
                UniverseSystemInfo.mapOpponentEvents[index].revenge = false;
                LocalEventSaves.ReWriteBaseEventToFile(UniverseSystemInfo.mapOpponentEvents[index]);
            }

            opponentInfo = JsonMapper.ToObject<OpponentInfoAdapter>(www.text);
            _revengeEvent = mapEvent;

            EntityManager.GetInstance().TotalR1InStorages -= Converter.AttackWormHoleToCoins();

            UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();

            int endResearchIndex = UniverseSystemInfo.civilResearchAmount +
                                                    UniverseSystemInfo.attackUnitResearchAmount +
                                                        UniverseSystemInfo.defenceUnitResearchAmount +
                                                            UniverseSystemInfo.spellResearchAmount;
            int level = 0;
            for (int i = 0; i < endResearchIndex; i++)
            {
                level = 0;
                if (i >= UniverseSystemInfo.civilResearchAmount && i < UniverseSystemInfo.civilResearchAmount +
                                                UniverseSystemInfo.attackUnitResearchAmount +
                                                    UniverseSystemInfo.defenceUnitResearchAmount)
                {
                    level = opponentInfo.researcheslevels[i - UniverseSystemInfo.civilResearchAmount];
                }
                UniverseSystemInfo.defendersResearchLevels.Add((ResearchType)i, level);
            }

            UniverseSystemInfo.attackerResearchLevels = new Dictionary<ResearchType, int>(UniverseSystemInfo.researchsLevels);

            BattleController.GetInstance().InitTotemFromAdapter(opponentInfo.totem);
            BattleController.GetInstance().InitCannonsFromAdapter(opponentInfo.cannonsInSlots, opponentInfo.slotsLevels);
            BattleController.battleRewards = opponentInfo.reward;
            BattleController.GetInstance().waveDefender = new List<ShipType>(opponentInfo.defenderShipQueue);

            GMController globalMap = FindObjectOfType(typeof(GMController)) as GMController;
            globalMap.Hide_Map();

            BattleMenu battleMenu = FindObjectOfType<BattleMenu>();
            DBPlanet selectedPlanet = new DBPlanet(0, 0, mapEvent.opponentName, mapEvent.opponentLevel, PlanetType.Opponent, 0, false, 0, opponentInfo.league);
            battleMenu.OnBattle(true, selectedPlanet);
        }
    }

    /// <summary>
    /// Registers the device with the Google Cloud Messaging service. FixedUpdate later picks up the
    /// resulting registration id.
    /// </summary>
    internal void PushNotification_Init()
    {
        if (Debug.isDebugBuild)
        {
            Debug.LogError("Try init push");
        }
        SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();
        SA_Singleton<GoogleCloudMessageService>.instance.InitPushNotifications();
    }

    /// <summary>
    /// While the token is unsent, every 30 s of fixed time the registration id is read and sent if
    /// it is not empty. With a 0.02 s fixed step, that is one attempt about every 1,501 steps.
    /// </summary>
    private void FixedUpdate()
    {
        if (!tokenSent)
        {
            tokenTimer += Time.fixedDeltaTime;
            if (tokenTimer > 30f)
            {
                tokenTimer = 0f;
                string token = string.Empty;
                token = SA_Singleton<GoogleCloudMessageService>.instance.registrationId;
                if (!string.IsNullOrEmpty(token))
                {
                    StartCoroutine(SendToken_C(token));
                }
            }
        }
    }

    /// <summary>
    /// Only a reply of exactly "true" marks the token as sent. Any other reply leaves FixedUpdate
    /// retrying.
    /// </summary>
    private IEnumerator SendToken_C(string token)
    {
        string url = UniverseSystemInfo.server + "common/bindDeviceToken/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("deviceToken", token);
        WWW www = new WWW(url, form);

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
        }

        yield return www;

        if (www.error == null)
        {
            if (www.text.Equals("true"))
            {
                tokenSent = true;
            }
        }
    }

    internal void GatherDebris(DebrisInfo _selectedDebrisData)
    {
        StartCoroutine(GatherDebris_C(_selectedDebrisData));
    }

    /// <summary>
    /// The reply's mAnswer decides whether anything changes. If it is true, the debris marker
    /// starts gathering, the cost is taken from metal storage and the gather time is queued. The
    /// debris menu is refreshed if it is open, and a statistics event is logged. The gathering
    /// effect starts 0.5 s later.
    /// </summary>
    private IEnumerator GatherDebris_C(DebrisInfo _selectedDebrisData)
    {
        string url = UniverseSystemInfo.server + "map/gatherDebrisField/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("cellNumber", _selectedDebrisData.debrisNum);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            UpgradeAnswerAdapter answer = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answer.mAnswer)
            {
                AudioListSystem.container.Play(AudioListSystem.container.gatherDebris);

                GMController globalMap = FindObjectOfType(typeof(GMController)) as GMController;
                // The entry's position in Debris.debrisInfo picks the marker in debrisPos, so the
                // two lists must list debris in the same order.
                int debrisPosNum = Instance().Debris.debrisInfo.IndexOf(_selectedDebrisData);
                GMDebrisController debrisControll = globalMap.debrisPos[debrisPosNum].GetComponent<GMDebrisController>();
                debrisControll.StartGathering();

                EntityManager.GetInstance().TotalR1InStorages -= DebrisParam.GetDebrisCost(_selectedDebrisData.debrisType);
                int time = DebrisParam.GetDebrisTime(_selectedDebrisData.debrisType);
                debrisControll.info.remTime = time;
                EntityManager.GetInstance().TaskQueue.AddToDebrisQueue(_selectedDebrisData, time, time);

                PlanetMenu3D planetMenu = FindObjectOfType<PlanetMenu3D>();
                if (planetMenu.stage.contains(planetMenu.debrisMenu))
                {
                    planetMenu.SetDebrisMenu(true, _selectedDebrisData);
                }

                Statistic.LogEvent(Statistic.EventNames.CollectDebris, new string[] { "type:debris_Size_" + (_selectedDebrisData.debrisType + 1).ToString(), "player_level:" + UniverseSystemInfo.userLevel });

                yield return new WaitForSeconds(0.5f);
                EffectManager.GetInstance().StartDebrisAnimation();
            }
        }
    }

    internal void CancelGatheringDebris(DebrisInfo _selectedDebrisData)
    {
        StartCoroutine(CancelGatheringDebris_C(_selectedDebrisData));
    }

    /// <summary>
    /// Reverses GatherDebris_C when the server agrees: the marker stops gathering, the cost is
    /// refunded to metal storage, the remaining time is zeroed, the task is removed from the queue
    /// and the debris menu is closed.
    /// </summary>
    private IEnumerator CancelGatheringDebris_C(DebrisInfo _selectedDebrisData)
    {
        string url = UniverseSystemInfo.server + "map/cancelDebrisGathering/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("cellNumber", _selectedDebrisData.debrisNum);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            UpgradeAnswerAdapter answer = JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text);
            if (answer.mAnswer)
            {
                GMController globalMap = FindObjectOfType(typeof(GMController)) as GMController;
                int debrisPosNum = Instance().Debris.debrisInfo.IndexOf(_selectedDebrisData);
                GMDebrisController debrisControll = globalMap.debrisPos[debrisPosNum].GetComponent<GMDebrisController>();
                debrisControll.CancelGathering();

                EntityManager.GetInstance().TotalR1InStorages += DebrisParam.GetDebrisCost(_selectedDebrisData.debrisType);
                debrisControll.info.remTime = 0;
                EntityManager.GetInstance().TaskQueue.DeleteFromDebrisQueue(_selectedDebrisData);

                PlanetMenu3D planetMenu = FindObjectOfType<PlanetMenu3D>();
                planetMenu.SetDebrisMenu(false, null);
            }
        }
    }

    internal void SendSelectedReward_WormHole(int wormHoleNumber, int selectedReward)
    {
        StartCoroutine(SendSelectedReward_WormHole_C(wormHoleNumber, selectedReward));
    }

    /// <summary>
    /// Sends the chosen wormhole reward index. A reply of exactly "true" calls
    /// ShopManager.BuyResource(0, ResourseType.res1).
    /// </summary>
    private IEnumerator SendSelectedReward_WormHole_C(int wormHoleNumber, int selectedReward)
    {

        string url = UniverseSystemInfo.server + "map/claimWormholeReward/";

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("wormHoleNumber", wormHoleNumber);
        form.AddField("selectedReward", selectedReward);

        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log("Get Hole Reward - " + www.text);
        }

        if (www.error == null && www.text.Equals("true"))
        {
            ShopManager.staticManager.BuyResource(0, ResourseType.res1);
        }



    }



    internal void UpdateAchievements()
    {
        StartCoroutine(UpdateAchievements_C());
    }

    /// <summary>
    /// Replaces InitialInfo.achievements with the server's progress and rebuilds the achievements
    /// and their menu. Errors are ignored.
    /// </summary>
    private IEnumerator UpdateAchievements_C()
    {

        string url = UniverseSystemInfo.server + "common/getAchievementUpdate/";
        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
        }

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);

        WWW www = new WWW(url, form);


        yield return www;
        if (www.error == null)
        {
            AchievementProgressAdapter newAchieve = JsonMapper.ToObject<AchievementProgressAdapter>(www.text);

            Instance().InitialInfo.achievements = newAchieve;
            EntityManager.GetInstance().InitAchievements();
            EntityManager.GetInstance()._achievementManager.achivMenu.UpdateAchieveMenu();
        }

       
    }

    public void CollectRewardForDefence(MapEvent mapEvent)
    {
        StartCoroutine(CollectRewardForDefence_C(mapEvent));
    }

    /// <summary>
    /// Only a reply of exactly "true" adds the event's coins, marks the reward collected, saves the
    /// event to file and plays the credit sound.
    /// </summary>
    private IEnumerator CollectRewardForDefence_C(MapEvent mapEvent)
    {
        string url = UniverseSystemInfo.server + "map/claimDefenceReward/";

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("eventTime", mapEvent.eventTime.ToString());
        form.AddField("opponentName", mapEvent.opponentName);

        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
            UnityEngine.Debug.Log(url);
        }

        if (www.error == null)
        {
            if (www.text.Equals("true"))
            {
                EntityManager.GetInstance().TotalCoins += mapEvent.coinsAmount;
                mapEvent.rewardCollected = true;
                LocalEventSaves.ReWriteBaseEventToFile(mapEvent);
                AudioListSystem.container.Play(AudioListSystem.container.creditCollect);
            }
        }
    }

    internal void GetProblemFightingHeaders()
    {
        StartCoroutine(GetProblemFightingHeaders_C());
    }

    /// <summary>
    /// A plain GET with no user id. It fills buggyFights with the header list from the server.
    /// </summary>
    private IEnumerator GetProblemFightingHeaders_C()
    {

        string url = UniverseSystemInfo.server + "common/problemFightingHeaders/";

        WWW www = new WWW(url);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            buggyFights = JsonMapper.ToObject<List<string>>(www.text);
        }
    }

    internal void GetProblemFightingReplayAndLog(string header)
    {
        StartCoroutine(GetProblemFightingReplayAndLog_C(header));
    }

    /// <summary>
    /// Loads one stored fight by header. The server log goes to BattleLogger, and the replay starts
    /// against a fixed NPC planet named "Buggy".
    /// </summary>
    private IEnumerator GetProblemFightingReplayAndLog_C(string header)
    {
        string url = UniverseSystemInfo.server + "common/getBuggyFighting/";

        WWWForm form = new WWWForm();
        form.AddField("header", header);

        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            DBPlanet planetData = new DBPlanet(1, 1, "Buggy", 666, PlanetType.NPC, 4, false, 0, 0);
            ProblemBattlesAdapter problemBattle = JsonMapper.ToObject<ProblemBattlesAdapter>(www.text);
            BattleLogger.GetInstance().WriteServerLog(problemBattle.serverLog);
            BattleController.GetInstance().InitAllReplayValues(problemBattle.replay, planetData);


        }

    }

    #region UserInfo
    /// <summary>
    /// Visits the player behind a map event. The url argument is replaced by
    /// common/getUserInitialAdapter, and no leaderboard callbacks are passed.
    /// </summary>
    internal void LoadPlayerInfo(MapEvent mapEvent, string url)
    {
        
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("opponentName", mapEvent.opponentName);
        form.AddField("eventTime", mapEvent.eventTime.ToString());
        url = UniverseSystemInfo.server + "common/getUserInitialAdapter/";
        StartCoroutine(LoadPlayerInfo_C(mapEvent.opponentName, form, url, null, null));
    }
    /// <summary>
    /// Builds the URL from the host passed in url and posts the leaderboard position.
    /// </summary>
    internal void LoadPlayerInfo_Raitings(int playerPosition, string playerName, string url, Action closeLeadersMenu, Action showBackLeaderBoards)
    {
        WWWForm form = new WWWForm();
        form.AddField("position", playerPosition);
        url = "http://" + url + "/UniverseRush_Flax/rest/common/showUserFromRatings/";
        StartCoroutine(LoadPlayerInfo_C(playerName, form, url, closeLeadersMenu, showBackLeaderBoards));
    }
    /// <summary>
    /// Same as LoadPlayerInfo_Raitings, but also posts the player's league.
    /// </summary>
    internal void LoadPlayerInfo_Leagues(int playerPosition, string playerName, string url, Action closeLeadersMenu, Action showBackLeaderBoards)
    {
        WWWForm form = new WWWForm();
        form.AddField("position", playerPosition);
        form.AddField("league", UniverseSystemInfo.userLeague);
        url = "http://" + url + "/UniverseRush_Flax/rest/common/showUserFromLeagues/";
        StartCoroutine(LoadPlayerInfo_C(playerName, form, url, closeLeadersMenu, showBackLeaderBoards));
    }
    

    /// <summary>
    /// On success, enters visit mode. InitialInfo is replaced with the other player's data and
    /// EntityManager rebuilds from it. The map is closed if open, and visitFromMap remembers that.
    /// Menus are hidden, one of "visitCam0" to "visitCam2" plays (Random.Range excludes 3), and the
    /// enemy panel and a back button appear. On error, only showBackLeaderBoards runs.
    /// </summary>
    private IEnumerator LoadPlayerInfo_C(string playerName, WWWForm form, string url, Action closeLeadersMenu, Action showBackLeaderBoards)
    {
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            if (closeLeadersMenu != null)
            {
                closeLeadersMenu();
            }
            // visit is set before InitialInfo is replaced. The flag tells resume and refresh code
            // that the shown base is not the player's own.
            UniverseSystemInfo.visit = true;

            InitialInfo = JsonMapper.ToObject<InitialInfoAdapter>(www.text);

            EntityManager.GetInstance().InitAfterResume();


            MapHandlerScript mapHandler = MonoBehaviour.FindObjectOfType<MapHandlerScript>();


            if (GMController.instanse.moveContainer.activeSelf)
            {
                mapHandler.MapButtonDispetcher(new MouseEvent(MouseEvent.CLICK));
                UniverseSystemInfo.visitFromMap = true;
            }
            else
            {
                UniverseSystemInfo.visitFromMap = false;
            }

            MainMovieClipBehaviour mainMenu = MonoBehaviour.FindObjectOfType<MainMovieClipBehaviour>();
            mainMenu.HideAll();

            QuickMenuHandlerScript.quickMenu.hideResourcePanel();
            QuickMenuHandlerScript.quickMenu.HideMainButtons();
            mainMenu.HideMainButtons();
            QuickMenuHandlerScript.quickMenu.OverView(false);


            MonoBehaviour.FindObjectOfType<CameraFly>().GetComponent<Animation>().Play("visitCam" + UnityEngine.Random.Range(0, 3));
            
            BattleController.GetInstance().menu.InitAndShowEnemyPanel(new DBPlanet(0, 0, playerName, InitialInfo.level, PlanetType.Opponent, 0, false, 0, InitialInfo.league));
            mapHandler.AddVisitBackButton();
        }
        else
        {
            if (showBackLeaderBoards != null)
            {
                showBackLeaderBoards();
            }
        }
    }
    #endregion

    #region UserInfo
    /// <summary>
    /// Leaves visit mode: hides the menus, the enemy panel and the visit button, then reloads the
    /// player's own state through loadUpdateOnResume. loadUpdateOnResumeJSON clears visit and
    /// restores the main UI once the data arrives.
    /// </summary>
    internal void LoadMyBaseInfo()
    {
        MainMovieClipBehaviour mainMenu = MonoBehaviour.FindObjectOfType<MainMovieClipBehaviour>();
        mainMenu.HideAll();
        MapHandlerScript mapHandler = MonoBehaviour.FindObjectOfType<MapHandlerScript>();

        BattleController.GetInstance().menu.HideEnemyPanel();
        mapHandler.RemoveButton_Visit();
        loadUpdateOnResume();
    }
    #endregion


    public void GoToForum()
    {
        StartCoroutine(GetAndGoToForum());
    }
    /// <summary>
    /// Opens whatever URL text the server returns for the forum.
    /// </summary>
    private IEnumerator GetAndGoToForum()
    {
        string url = UniverseSystemInfo.server + "common/getForumPath/";
        WWW www = new WWW(url);
        yield return www;
        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            Application.OpenURL(www.text);
        }
    }

    #region Other Methods

    /// <summary>
    /// Unload(true) also destroys every object loaded from the bundle. Reloads use Unload(false)
    /// instead.
    /// </summary>
    private void OnDisable()
	{
		if (bundle != null)
		{
			bundle.Unload(true);
		}
	}
    #endregion


    /// <summary>
    /// Debug panel shown when fensanix is on. It lists the generated opponent's cannon types, slot
    /// levels and ship queue, researcheslevels 18 to 23 as defence and 0 to 5 as fleet. The button
    /// regenerates the opponent from the two text fields. int.Parse throws FormatException if
    /// either field is not a number.
    /// </summary>
    void OnGUI()
    {
        if (fensanix)
        {

            string info = "Generate new" + '\n';
            if (BattleGenerator.opponent != null)
            {
                info += " Cannon Types " + '\n';
                for (int i = 0; i < BattleGenerator.opponent.cannonsInSlots.Count; i++)
                {
                    info += " " + BattleGenerator.opponent.cannonsInSlots[i] + ",";
                }
                info += '\n';
                info += " Slot Levels " + '\n';
                for (int i = 0; i < BattleGenerator.opponent.slotsLevels.Count; i++)
                {
                    info += " " + BattleGenerator.opponent.slotsLevels[i] + ",";
                }
                info += '\n';
                info += " Ships Queue " + '\n';
                for (int i = 0; i < BattleGenerator.opponent.defenderShipQueue.Count; i++)
                {
                    info += " " + ((int)BattleGenerator.opponent.defenderShipQueue[i]) + ",";
                }
                info += '\n';
                info += " Def Research " + '\n';
                for (int i = 0; i < 6; i++)
                {
                    info += " " + BattleGenerator.opponent.researcheslevels[i + 18] + ",";
                }
                info += '\n';
                info += " Fleet Research " + '\n';
                for (int i = 0; i < 6; i++)
                {
                    info += " " + BattleGenerator.opponent.researcheslevels[i] + ",";
                }
                info += '\n';
            }

            // Each text field accepts at most 10 characters.
            capacity = GUILayout.TextField( capacity,10);
            userCup = GUILayout.TextField(userCup, 10);

            if (GUILayout.Button("" + info))
            {
                BattleGenerator.GenerateOpponent(int.Parse(capacity), int.Parse(userCup));
            }
        }
    }

    /// <summary>
    /// Sets the loading bar and its localized text for each loading step. The bar values rise from
    /// 30 to 250 in the order the steps run. Unknown parts leave the screen unchanged.
    /// </summary>
    private void LoadingTextSet(LoadingPart part)
    {
        switch (part)
        {
            case LoadingPart.CheckServer:
                LogoAnim.SetBar(30, ScriptLocalization.LoadingScreen.CheckServer);
                break;
            case LoadingPart.CheckVersion:
                LogoAnim.SetBar(70, ScriptLocalization.LoadingScreen.CheckVersion);
                break;
            case LoadingPart.LoadEconomics:
                LogoAnim.SetBar(110, ScriptLocalization.LoadingScreen.LoadEconomics);
                break;
            case LoadingPart.LoadUserAdapter:
                LogoAnim.SetBar(160, ScriptLocalization.LoadingScreen.LoadUserAdapter);
                break;
            case LoadingPart.CollectDebris:
                LogoAnim.SetBar(200, ScriptLocalization.LoadingScreen.CollectDebris);
                break;
            case LoadingPart.LoadScene:
                LogoAnim.SetBar(250, ScriptLocalization.LoadingScreen.LoadScene);
                break;
            default:
                break;
        }

    }

    internal void SendSawNewsRequest(Action hideMenu)
    {
        StartCoroutine(SendSawNewsRequest_C(hideMenu));
    }

    /// <summary>
    /// Clears InitialInfo.newsId and runs hideMenu whatever the reply, even when the request fails.
    /// </summary>
    private IEnumerator SendSawNewsRequest_C(Action hideMenu)
    {
        string url = UniverseSystemInfo.server + "common/markNewsViewed/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("newsId", AdaptersManager.Instance().InitialInfo.newsId);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        AdaptersManager.Instance().InitialInfo.newsId = string.Empty;

        if (hideMenu != null)
        {
            hideMenu();
        }
    }

    internal void SendLoyaltyRewardRequest(Action hideMenu)
    {
        StartCoroutine(SendLoyaltyRewardRequest_C(hideMenu));
    }

    /// <summary>
    /// On success, the loyalty flag is cleared and hideMenu runs; unlike the other callbacks here
    /// it is not checked for null. The credit sound plays only when the coin total goes up. All
    /// four totals are then overwritten with the server's values.
    /// </summary>
    private IEnumerator SendLoyaltyRewardRequest_C(Action hideMenu)
    {
        string url = UniverseSystemInfo.server + "common/getLoyaltyReward/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            DonateActionAdapter answer = JsonMapper.ToObject<DonateActionAdapter>(www.text);
            AdaptersManager.Instance().InitialInfo.loyaltyReward = false;
            hideMenu();

            if (EntityManager.GetInstance().TotalCoins < answer.coinsAmount)
            {
                AudioListSystem.container.Play(AudioListSystem.container.creditCollect);
            }

            EntityManager.GetInstance().TotalR1InStorages = answer.r1_Amount;
            EntityManager.GetInstance().TotalR2InStorages = answer.r2_Amount;
            EntityManager.GetInstance().TotalCoins = answer.coinsAmount;
            EntityManager.GetInstance().TotalToken = answer.tokens;
        }
    }

    internal void SendNameOnServer(string nick, Action Hide_NickNameDialog, Action ShowNickNameFailDialog, Action FailConnect)
    {
        StartCoroutine(SendNameOnServer_C(nick, Hide_NickNameDialog, ShowNickNameFailDialog, FailConnect));
    }
    /// <summary>
    /// Posts the nickname to the balancer, not the game server. A reply of exactly "true" stores
    /// the nick, calls AddRating(0) and hides the dialog. Any other reply shows the failure dialog.
    /// A network error calls FailConnect.
    /// </summary>
    private IEnumerator SendNameOnServer_C(string nick, Action Hide_NickNameDialog, Action ShowNickNameFailDialog, Action FailConnect)
    {
        string url = UniverseSystemInfo.balanser + "updateCustomName";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("nick", nick);
        form.AddField("version", UniverseSystemInfo.version);

        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            if (www.text.Equals("true"))
            {
                InitialInfo.nick = nick;
                UniverseSystemInfo.AddRating(0);
                if (Hide_NickNameDialog != null)
                {
                    Hide_NickNameDialog();
                }
            }
            else
            {
                if (ShowNickNameFailDialog != null)
                {
                    ShowNickNameFailDialog();
                }
            }
        }
        else
        {
            if (FailConnect != null)
            {
                FailConnect();
            }
        }

    }

    internal void LoadNews(Action InitNewsMenu, Action HideNewsMenu)
    {
        StartCoroutine(LoadNews_C(InitNewsMenu, HideNewsMenu));
    }

    /// <summary>
    /// Fetches the news item for InitialInfo.newsId into currentNews. A reply with a non-empty
    /// newsId opens the news menu. An empty one clears the stored id and hides the menu. A failed
    /// request also clears the id, but does not hide the menu.
    /// </summary>
    private IEnumerator LoadNews_C(Action InitNewsMenu, Action HideNewsMenu)
    {
        string url = UniverseSystemInfo.server + "common/getNews/";
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("newsId", AdaptersManager.Instance().InitialInfo.newsId);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            currentNews = JsonMapper.ToObject<NewsItem>(www.text);

            if (!string.IsNullOrEmpty(currentNews.newsId))
            {
                if (InitNewsMenu != null)
                {
                    InitNewsMenu();
                }
            }
            else
            {
                AdaptersManager.Instance().InitialInfo.newsId = string.Empty;
                if (HideNewsMenu != null)
                {
                    HideNewsMenu();
                }
            }
        }
        else
        {
            AdaptersManager.Instance().InitialInfo.newsId = string.Empty;
        }
    }

    /// <summary>
    /// Set by LoadNews_C before InitNewsMenu runs, so the menu can read the fetched item.
    /// </summary>
    public NewsItem currentNews;

    internal void SpendCaptainForBattle(CapitanType summonCaptainType)
    {
        StartCoroutine(SpendCaptainForBattle_C(summonCaptainType));
    }

    /// <summary>
    /// The boost name is "AttackBoost" followed by the captain type's value plus one, so value 0
    /// gives "AttackBoost1". A parsed result that is null leaves InitialInfo.userBoosts unchanged.
    /// </summary>
    private IEnumerator SpendCaptainForBattle_C(CapitanType summonCaptainType)
    {
        string url = UniverseSystemInfo.server + "fleet/activateBoost";

        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("boostName", "AttackBoost" + ((int)(summonCaptainType + 1)).ToString());
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            UserBoostsAdapter userBoosts = JsonMapper.ToObject<UserBoostsAdapter>(www.text);

            if (userBoosts != null)
            {
                Instance().InitialInfo.userBoosts = userBoosts;
            }

        }
    }

    internal void ResendReceiptJson(string receiptJson)
    {
        StartCoroutine(ResendReceiptJson_C(receiptJson));
    }

    /// <summary>
    /// Resends a stored purchase receipt to the payment server's restoreCoins path, built from
    /// inAppId and the escaped server address. Any reply without a network error clears the saved
    /// "lastReceipt". Totals and the active bonus are applied only in Base and only when the reply
    /// contains "r1_Amount".
    /// </summary>
    private IEnumerator ResendReceiptJson_C(string receiptJson)
    {
        string url = UniverseSystemInfo.PayServer + "/restoreCoins/" +
            Instance().InitialInfo.inAppId + "/" +
            WWW.EscapeURL(UniverseSystemInfo.serverIP) + "/";

        WWWForm form = new WWWForm();
        form.AddField("receipt", receiptJson);
        WWW www = new WWW(url, form);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            PlayerPrefs.SetString("lastReceipt", string.Empty);
            PlayerPrefs.Save();

            if (Application.loadedLevelName.Equals("Base") && www.text.Contains("r1_Amount"))
            {
                InAppAnswerAdapter answer = JsonMapper.ToObject<InAppAnswerAdapter>(www.text);

                if (EntityManager.GetInstance().TotalCoins < answer.coinsAmount)
                {
                    AudioListSystem.container.Play(AudioListSystem.container.creditCollect);
                }

                EntityManager.GetInstance().TotalR1InStorages = answer.r1_Amount;
                EntityManager.GetInstance().TotalR2InStorages = answer.r2_Amount;
                EntityManager.GetInstance().TotalCoins = answer.coinsAmount;

                Instance().InitialInfo.activeBonus = answer.activeBonus;
            }
        }
    }

    internal void CheckPayServerAvailability(Action ShowCreditTab, Action PayServerDown)
    {
        StartCoroutine(CheckPayServerAvailability_C(ShowCreditTab, PayServerDown));
    }

    /// <summary>
    /// A GET to the payment server's checkPurchaseAvailable path. A successful reply replaces
    /// InitialInfo.activeBonus and opens the credit tab. A network error calls PayServerDown
    /// instead.
    /// </summary>
    private IEnumerator CheckPayServerAvailability_C(Action ShowCreditTab, Action PayServerDown)
    {
        string url = UniverseSystemInfo.PayServer + "/checkPurchaseAvailable/" +
            Instance().InitialInfo.inAppId + "/" +
            WWW.EscapeURL(UniverseSystemInfo.serverIP) + "/";

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(url);
        }

        WWW www = new WWW(url);

        yield return www;

        if (Debug.isDebugBuild)
        {
            UnityEngine.Debug.Log(www.text);
        }

        if (www.error == null)
        {
            ActiveBonus activeBonus = JsonMapper.ToObject<ActiveBonus>(www.text);
            Instance().InitialInfo.activeBonus = activeBonus;

            if (ShowCreditTab != null)
            {
                ShowCreditTab();
            }
        }
        else
        {
            if (PayServerDown != null)
            {
                PayServerDown();
            }
        }
    }

}
