/*
 * Downloads battle info and battle reports as JSON over WWW and exposes the parsed objects through
 * two properties on a singleton that survives scene loads. Callers start a load with GetBattleInfo
 * or GetBattleReport and then poll the matching property. The property is null while loading and
 * stays null if the request or the LitJson parse fails. One static flag covers both loaders, so
 * while either is running, calls to either are ignored without notice.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using LitJson;
using UnityEngine;


public class BattleAdapter : MonoBehaviour
{
    /// <summary>
    /// Set when a load starts and cleared 0.1 seconds after it ends; Awake also resets it.
    /// </summary>
    private static bool coroutineGo;

    public static BattleAdapter _instance;

    public BattleInfoAdapter battleInfo
    {
        get;
        set;
    }

    public BattleReportAdapter battleReport
    {
        get;
        set;
    }

    /// <summary>
    /// Creates a GameObject named BA on first use. Awake runs inside AddComponent, so it stores the
    /// instance and marks it to survive scene loads before this method returns.
    /// </summary>
    public static BattleAdapter Instance()
    {
        if (_instance == null)
        {
            GameObject holder = new GameObject("BA");
            holder.AddComponent<BattleAdapter>();
            _instance = holder.GetComponent<BattleAdapter>();
        }
        return _instance;
    }

    public void Awake()
    {
        DontDestroyOnLoad(base.gameObject);
        _instance = base.GetComponent<BattleAdapter>();
        coroutineGo = false;
        battleInfo = null;
    }

    public void GetBattleInfo(string url)
    {
        if (!coroutineGo)
        {
            base.StartCoroutine(LoadBattleInfo(url));
        }
    }

    /// <summary>
    /// Clearing battleInfo first means a poller sees null until this request ends, not the previous
    /// result.
    /// </summary>
    private IEnumerator LoadBattleInfo(string url)
    {
        coroutineGo = true;
        battleInfo = null;
        UnityEngine.Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;
        UnityEngine.Debug.Log(www.text);
        if (www.error == null)
        {
            try
            {
                battleInfo = JsonMapper.ToObject<BattleInfoAdapter>(www.text);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.Log(e.Message);
            }
        }
        else
        {
            UnityEngine.Debug.Log(www.error);
        }
        // The flag stays set for another 0.1 seconds, so a request made right after a result
        // arrives is still dropped.
        yield return new WaitForSeconds(0.1f);
        coroutineGo = false;
    }

    public void GetBattleReport(string url)
    {
        if (!coroutineGo)
        {
            base.StartCoroutine(LoadBattleReport(url));
        }
    }

    private IEnumerator LoadBattleReport(string url)
    {
        coroutineGo = true;
        // Cleared first so a poller never reads the previous report while the new one loads.
        battleReport = null;
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            try
            {
                battleReport = JsonMapper.ToObject<BattleReportAdapter>(www.text);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.Log(e.Message);
            }
        }
        else
        {
            UnityEngine.Debug.Log(www.error);
        }
        yield return new WaitForSeconds(0.1f);
        coroutineGo = false;
    }
}
