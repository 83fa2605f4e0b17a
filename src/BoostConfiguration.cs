/*
 * Builds a fixed catalogue of boosts keyed by BoostType, each with a name, description, price
 * array, currency type and server type, and reports whether a boost can currently be bought. The
 * static constructor runs on first access to BoostInfo and takes prices from ShieldInfo and
 * CapitanInfo, so the shield table must already be loaded by then. Localized strings are read once
 * at that moment and are not refreshed afterwards.
 */
using System;
using UnityEngine;
using Assets.Scripts.PublicEnum;
using System.Collections.Generic;

// boost and predmets configuration 
public static class BoostInfo
{
    

    /// <summary>
    /// Holds an entry for every BoostType added below, including Null. A key that was not added
    /// throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<BoostType, BoostParam> info;

    static BoostInfo()
    {
       
        info = new Dictionary<BoostType, BoostParam>();
        string nays = I2.Loc.ScriptLocalization.Interface.add_worker_name;
        string infos = I2.Loc.ScriptLocalization.Interface.add_worker_info;
        // The Engineer is the only entry with several prices. CheckBoostState never reads its
        // Price[0] because it handles Engineer separately.
        float[] price = new float[] { 0, 500, 1000, 2000 };
        var type = ResourseType.res3;
        var serverType = BoostServerType.Empty;

        info.Add(BoostType.Engineer, new BoostParam(nays, infos, price, type, serverType));
        nays = I2.Loc.ScriptLocalization.Interface.boost_Defence1_name;
        infos = I2.Loc.ScriptLocalization.Interface.boost_Defence1_info;
        // Shield boost prices come from the Totems table rows for AntiDamage and AntiFreeze.
        price = new float[] { ShieldInfo.GetAuraPrice(ShieldType.AntiDamage) };
        type = ResourseType.resBoost;
        serverType = BoostServerType.DefenceBoost1;
        info.Add(BoostType.Boost1, new BoostParam(nays, infos, price, type, serverType));
        nays = I2.Loc.ScriptLocalization.Interface.boost_Defence2_name;
        infos = I2.Loc.ScriptLocalization.Interface.boost_Defence2_info;
        price = new float[] { ShieldInfo.GetAuraPrice(ShieldType.AntiFreeze) };
        type = ResourseType.resBoost;
        serverType = BoostServerType.DefenceBoost2;
        info.Add(BoostType.Boost2, new BoostParam(nays, infos, price, type, serverType));
        nays = I2.Loc.ScriptLocalization.Interface.boost_Attack1_name;
        infos = I2.Loc.ScriptLocalization.Interface.boost_Attack1_info;
        // Attack boost prices come from the captain cost table for Captain1 and Captain2.
        price = new float[] { CapitanInfo.GetCapitanCosts(CapitanType.Captain1).Cost };
        type = ResourseType.resBoost;
        serverType = BoostServerType.AttackBoost1;
        info.Add(BoostType.Boost3, new BoostParam(nays, infos, price, type, serverType));
        nays = I2.Loc.ScriptLocalization.Interface.boost_Attack2_name;
        infos = I2.Loc.ScriptLocalization.Interface.boost_Attack2_info;
        price = new float[] { CapitanInfo.GetCapitanCosts(CapitanType.Captain2).Cost };
        type = ResourseType.resBoost;
        serverType = BoostServerType.AttackBoost2;
        info.Add(BoostType.Boost4, new BoostParam(nays, infos, price, type, serverType));


       #region Not Implemented

       // These placeholder entries use fixed English text, an empty price array and the res3
       // currency. serverType keeps the Empty value set here for all five entries.
       nays = "Attack Boost 7d";
       infos = "- This is " + nays;
       price = new float[0];
       type = ResourseType.res3;
       serverType = BoostServerType.Empty;
       info.Add(BoostType.Boost5, new BoostParam(nays, infos, price, type, serverType));

       nays = "Defence Boost 1d";
       infos = "- This is " + nays;
       price = new float[0];
       type = ResourseType.res3;
       info.Add(BoostType.Boost6, new BoostParam(nays, infos, price, type, serverType));

       nays = "Defence Boost 7d";
       infos = "- This is " + nays;
       price = new float[0];
       type = ResourseType.res3;
       info.Add(BoostType.Boost7, new BoostParam(nays, infos, price, type, serverType));


       nays = "Premium Boost 1d";
       infos = "- This is " + nays;
       price = new float[0];
       type = ResourseType.res3;
       info.Add(BoostType.Boost8, new BoostParam(nays, infos, price, type, serverType));

       nays = "Premium Boost 7d";
       infos = "- This is " + nays;
       price = new float[0];
       type = ResourseType.res3;
       info.Add(BoostType.Boost9, new BoostParam(nays, infos, price, type, serverType));

       #endregion // not implemented

       // Built with the single-argument constructor, so this entry has an empty price array and
       // the res3 currency.
       info.Add(BoostType.Null, new BoostParam("Null")); // оставил последний элемент для безошибочной работы клонера окошек


    }

    /// <summary>
    /// Engineer is available while the user has fewer than 4 workers, with no price check. Any
    /// other boost needs the resBoost currency and a first price no higher than the token total, so
    /// a price of 300 with 300 tokens passes. Checking Type first means Price[0] is never read on
    /// the empty price arrays, since those entries use res3.
    /// </summary>
    public static bool CheckBoostState(BoostType type)
    {
        bool state = false;
        if (type == BoostType.Engineer)
        {
            if (AdaptersManager.Instance().InitialInfo.userResources.workers < 4)
                state = true;
        }
        else if (info[type].Type == ResourseType.resBoost && info[type].Price[0] <= EntityManager.GetInstance().TotalToken)
        {
            state = true;
        }

        return state;
    }
}

/// <summary>
/// Plain data for one catalogue entry, read by index into BoostInfo.info.
/// </summary>
public class BoostParam
{

    public string Name;
    public string Info;
    public float[] Price;
    public ResourseType Type;
    public BoostServerType ServerType;

    /// <summary>
    /// Placeholder entry: the info text is the name after a dash, with no prices, res3 currency and
    /// an Empty server type.
    /// </summary>
    public BoostParam(string name)
    {
        Name = name;
        Info = "- " + name;
        Price = new float[0];
        Type = ResourseType.res3;
        ServerType = BoostServerType.Empty;
    }

    /// <summary>
    /// Stores the passed price array itself, not a copy.
    /// </summary>
    public BoostParam(string name, string info, float[] price, ResourseType type, BoostServerType servType)
    {
        Name = name;
        Info = info;
        Price = price;
        Type = type;
        ServerType = servType;
    }

    /// <summary>
    /// Uses the same defaults as the single-argument constructor, with the literal name "name".
    /// </summary>
    public BoostParam()
    {
        Name = "name";
        Info = "- " + Name;
        Price = new float[0];
        Type = ResourseType.res3;
        ServerType = BoostServerType.Empty;
    }
}
