using System.Collections;
using System.Runtime.CompilerServices;
using LitJson;
using UnityEngine;


/// <summary>
/// Persistent singleton that loads battle info or reports over HTTP and exposes the parsed result.
/// </summary>
public class BattleAdapter : MonoBehaviour
{
    /// <summary>
    /// One flag shared by both loaders, so only one request runs at a time and overlapping calls
    /// are dropped.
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
    /// Creates a holder object on first use; Awake then sets _instance and marks it persistent.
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

    /// <summary>
    /// Ignored while a load is running; callers poll battleInfo, which stays null until parsing
    /// ends.
    /// </summary>
    public void GetBattleInfo(string url)
    {
        if (!coroutineGo)
        {
            base.StartCoroutine(LoadBattleInfo(url));
        }
    }

    private IEnumerator LoadBattleInfo(string url)
    {
        coroutineGo = true;
        // Cleared first so a poller never reads the previous battle while the new one loads.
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
            // On any request error, a fixed sample battle is parsed instead, so battleInfo is
            // still filled.
            string json = "{\"rounds\":[{\"atackerShots\":[{\"numberOfTarget\":8,\"killCount\":85},null,null,null,{\"numberOfTarget\":0,\"killCount\":241},null,null,null,{\"numberOfTarget\":21,\"killCount\":1},{\"numberOfTarget\":11,\"killCount\":3},{\"numberOfTarget\":9,\"killCount\":69},{\"numberOfTarget\":20,\"killCount\":0},{\"numberOfTarget\":12,\"killCount\":9},null,null,null,null,null,null,null,null,null],\"defenderShots\":[{\"numberOfTarget\":8,\"killCount\":39},null,null,null,{\"numberOfTarget\":8,\"killCount\":9},null,null,null,{\"numberOfTarget\":4,\"killCount\":26},{\"numberOfTarget\":9,\"killCount\":33},null,{\"numberOfTarget\":8,\"killCount\":3},{\"numberOfTarget\":12,\"killCount\":1},null,{\"numberOfTarget\":4,\"killCount\":1},null,{\"numberOfTarget\":8,\"killCount\":1},{\"numberOfTarget\":0,\"killCount\":2},{\"numberOfTarget\":8,\"killCount\":1},null,{\"numberOfTarget\":0,\"killCount\":6},{\"numberOfTarget\":10,\"killCount\":1}]},{\"atackerShots\":[{\"numberOfTarget\":8,\"killCount\":15},null,null,null,{\"numberOfTarget\":0,\"killCount\":225},null,null,null,{\"numberOfTarget\":14,\"killCount\":0},{\"numberOfTarget\":11,\"killCount\":1},{\"numberOfTarget\":9,\"killCount\":31},{\"numberOfTarget\":20,\"killCount\":0},{\"numberOfTarget\":12,\"killCount\":1},null,null,null,null,null,null,null,null,null],\"defenderShots\":[{\"numberOfTarget\":8,\"killCount\":22},null,null,null,{\"numberOfTarget\":8,\"killCount\":9},null,null,null,{\"numberOfTarget\":4,\"killCount\":4},{\"numberOfTarget\":9,\"killCount\":11},null,{\"numberOfTarget\":8,\"killCount\":2},{\"numberOfTarget\":12,\"killCount\":0},null,{\"numberOfTarget\":4,\"killCount\":0},null,{\"numberOfTarget\":8,\"killCount\":0},{\"numberOfTarget\":0,\"killCount\":2},{\"numberOfTarget\":8,\"killCount\":1},null,{\"numberOfTarget\":0,\"killCount\":6},null]},{\"atackerShots\":[{\"numberOfTarget\":0,\"killCount\":0},null,null,null,{\"numberOfTarget\":0,\"killCount\":34},null,null,null,{\"numberOfTarget\":14,\"killCount\":10},{\"numberOfTarget\":11,\"killCount\":1},{\"numberOfTarget\":11,\"killCount\":0},{\"numberOfTarget\":20,\"killCount\":0},{\"numberOfTarget\":4,\"killCount\":0},null,null,null,null,null,null,null,null,null],\"defenderShots\":[{\"numberOfTarget\":8,\"killCount\":3},null,null,null,{\"numberOfTarget\":8,\"killCount\":8},null,null,null,null,null,null,{\"numberOfTarget\":8,\"killCount\":3},null,null,{\"numberOfTarget\":4,\"killCount\":0},null,{\"numberOfTarget\":8,\"killCount\":0},{\"numberOfTarget\":0,\"killCount\":2},{\"numberOfTarget\":8,\"killCount\":1},null,{\"numberOfTarget\":0,\"killCount\":6},null]},{\"atackerShots\":[{\"numberOfTarget\":20,\"killCount\":0},null,null,null,{\"numberOfTarget\":18,\"killCount\":0},null,null,null,{\"numberOfTarget\":11,\"killCount\":0},{\"numberOfTarget\":11,\"killCount\":0},{\"numberOfTarget\":11,\"killCount\":5},{\"numberOfTarget\":20,\"killCount\":0},{\"numberOfTarget\":4,\"killCount\":100},null,null,null,null,null,null,null,null,null],\"defenderShots\":[null,null,null,null,{\"numberOfTarget\":8,\"killCount\":8},null,null,null,null,null,null,{\"numberOfTarget\":8,\"killCount\":2},null,null,null,null,{\"numberOfTarget\":8,\"killCount\":1},{\"numberOfTarget\":0,\"killCount\":2},{\"numberOfTarget\":8,\"killCount\":1},null,{\"numberOfTarget\":0,\"killCount\":6},null]},{\"atackerShots\":[{\"numberOfTarget\":20,\"killCount\":0},null,null,null,{\"numberOfTarget\":18,\"killCount\":2},null,null,null,{\"numberOfTarget\":17,\"killCount\":0},{\"numberOfTarget\":17,\"killCount\":0},{\"numberOfTarget\":20,\"killCount\":0},{\"numberOfTarget\":20,\"killCount\":0},{\"numberOfTarget\":20,\"killCount\":0},null,null,null,null,null,null,null,null,null],\"defenderShots\":[null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,{\"numberOfTarget\":8,\"killCount\":0},{\"numberOfTarget\":0,\"killCount\":1},{\"numberOfTarget\":8,\"killCount\":1},null,{\"numberOfTarget\":0,\"killCount\":6},null]},{\"atackerShots\":[{\"numberOfTarget\":20,\"killCount\":0},null,null,null,{\"numberOfTarget\":20,\"killCount\":0},null,null,null,{\"numberOfTarget\":17,\"killCount\":2},{\"numberOfTarget\":20,\"killCount\":0},{\"numberOfTarget\":20,\"killCount\":2},{\"numberOfTarget\":20,\"killCount\":0},{\"numberOfTarget\":16,\"killCount\":0},null,null,null,null,null,null,null,null,null],\"defenderShots\":[null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,{\"numberOfTarget\":8,\"killCount\":0},{\"numberOfTarget\":0,\"killCount\":2},null,null,{\"numberOfTarget\":0,\"killCount\":6},null]},{\"atackerShots\":[{\"numberOfTarget\":16,\"killCount\":0},null,null,null,{\"numberOfTarget\":16,\"killCount\":0},null,null,null,{\"numberOfTarget\":16,\"killCount\":0},{\"numberOfTarget\":16,\"killCount\":0},{\"numberOfTarget\":16,\"killCount\":0},{\"numberOfTarget\":16,\"killCount\":0},{\"numberOfTarget\":16,\"killCount\":5},null,null,null,null,null,null,null,null,null],\"defenderShots\":[null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,{\"numberOfTarget\":8,\"killCount\":1},null,null,null,null,null]},null,null,null]}";
            battleInfo = JsonMapper.ToObject<BattleInfoAdapter>(json);
        }
        // The short wait keeps coroutineGo set a little longer after the result is assigned.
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
