/*
 * Writes analytics calls to the Unity console instead of sending them. LogEvent logs a name with
 * optional values. LogTimedEvent stores a start time by name in timedEvents so that a later
 * EndTimedEvent for the same name can log the whole seconds since; a duration appears only if the
 * start came first. SetUserID logs the current user id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Analytics wrapper. No analytics service is here, so every event goes to the log.
/// </summary>
public static class Statistic
{
    /// <summary>
    /// Names for callers to pass as an event name; each value spells its constant's own identifier,
    /// so the log shows exactly these strings.
    /// </summary>
    public static class EventNames
    {
        public const string AllBattleInfo = "AllBattleInfo";
        public const string AttackPlanet = "AttackPlanet";
        public const string CollectDebris = "CollectDebris";
        public const string FinishBuilding = "FinishBuilding";
        public const string FinishFleet = "FinishFleet";
        public const string FinishResearch = "FinishResearch";
        public const string QuickUpgradeBuildings = "QuickUpgradeBuildings";
        public const string QuickUpgradeResearch = "QuickUpgradeResearch";
        public const string StartTimerForTutorial_Time = "StartTimerForTutorial_Time";
        public const string UpgradeBuildings = "UpgradeBuildings";
        public const string UpgradeResearch = "UpgradeResearch";
        public const string WormHoles = "WormHoles";
        public const string WormHolesBattleInfo = "WormHolesBattleInfo";
        public const string allTutor = "allTutor";
        public const string attackFleetInfo = "attackFleetInfo";
        public const string attackSpellsInfo = "attackSpellsInfo";
        public const string captainUse = "captainUse";
        public const string changeOpponent = "changeOpponent";
        public const string market_cred = "market_cred";
        public const string market_res = "market_res";
        public const string packCredits = "packCredits";
        public const string packResource = "packResource";
        public const string popUP_OverDebrisPrew_open = "popUP_OverDebrisPrew_open";
        public const string popUP_buyCredit = "popUP_buyCredit";
        public const string popUP_buyCredit_open = "popUP_buyCredit_open";
        public const string popUP_buyResource1 = "popUP_buyResource1";
        public const string popUP_buyResource1_open = "popUP_buyResource1_open";
        public const string popUP_buyResource2 = "popUP_buyResource2";
        public const string popUP_buyResource2_open = "popUP_buyResource2_open";
        public const string popUP_cancel = "popUP_cancel";
        public const string popUP_finishPrew = "popUP_finishPrew";
        public const string popUP_finishPrew_open = "popUP_finishPrew_open";
        public const string scoutInfo = "scoutInfo";
        public const string totemInfo = "totemInfo";
        public const string totemUse = "totemUse";
    }

    /// <summary>
    /// Start times by event name, shared by all timed events; an entry leaves only through
    /// EndTimedEvent, so an event started and never ended stays here.
    /// </summary>
    private static Dictionary<string, DateTime> timedEvents = new Dictionary<string, DateTime>();

    public static void LogEvent(string name, params string[] args)
    {
        // With no extra args only the name is logged; otherwise they follow after a space,
        // comma-separated. For example, LogEvent("AttackPlanet", "3", "win") logs "Statistic:
        // AttackPlanet 3, win".
        Debug.Log("Statistic: " + name + (args.Length > 0 ? " " + string.Join(", ", args) : string.Empty));
    }

    public static void LogEvent(string name, int value)
    {
        Debug.Log("Statistic: " + name + " " + value);
    }

    public static void LogTimedEvent(string name)
    {
        // The indexer assignment lets a second start of the same name replace the earlier time
        // instead of throwing, so the measurement restarts.
        timedEvents[name] = DateTime.UtcNow;
        Debug.Log("Statistic: " + name + " started");
    }

    public static void EndTimedEvent(string name)
    {
        DateTime start;
        if (timedEvents.TryGetValue(name, out start))
        {
            // Removing the entry sends a repeated EndTimedEvent for the name to the branch without
            // a duration. The elapsed time is cut to whole seconds: a start 90.7 s earlier logs
            // "ended after 90 s".
            timedEvents.Remove(name);
            Debug.Log("Statistic: " + name + " ended after " + (int)(DateTime.UtcNow - start).TotalSeconds + " s");
        }
        else
        {
            // An end with no matching start, or a repeated end, is still logged, only without a
            // duration.
            Debug.Log("Statistic: " + name + " ended");
        }
    }

    public static void SetUserID()
    {
        // Takes no id argument; it logs whatever UniverseSystemInfo.UID holds at the time of the
        // call.
        Debug.Log("Statistic: user " + UniverseSystemInfo.UID);
    }
}
