using UnityEngine;

/// <summary>
/// Battle trace: the client's own lines and, for a problem battle, the server's log beside them.
/// </summary>
public class BattleLogger
{
    private static BattleLogger _instance;

    public static BattleLogger GetInstance()
    {
        if (_instance == null)
        {
            _instance = new BattleLogger();
        }
        return _instance;
    }

    public void Writer(string line)
    {
        Debug.Log("Battle: " + line);
    }

    public void WriteServerLog(string serverLog)
    {
        Debug.Log("Battle (server): " + serverLog);
    }
}
