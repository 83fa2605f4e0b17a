/*
 * Loads cannon stats and turns them into combat parameters for a research level. InitCannonInfo
 * fills two maps between cannon types and defence research types and loads the "Cannons" table
 * from AdaptersManager's bundle; it must run before any other call here. GetCannonParam picks a
 * cannon's row, scales its HP and damage by the research bonus for that cannon's research level,
 * and derives damage per second. Names come from I2 localization.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;


// init cannon params
public static class CannonInfo
{
	/// <summary>
	/// CannonType.Null also maps to Defence1, so the reverse map has one entry fewer and is not a
	/// full inverse of this one.
	/// </summary>
	public static Dictionary<CannonType, ResearchType> cannosResearchIdentificator;
    public static Dictionary<ResearchType, CannonType> researchCannonIdentificator;

	//table of cannon types
    private static List<AllParamForUnit> paramsTables;

	// init table
	public static void InitCannonInfo()
	{
        #region Init Cannons
        cannosResearchIdentificator = new Dictionary<CannonType, ResearchType>();
        cannosResearchIdentificator.Add(CannonType.Cannon1, ResearchType.Defence1);
        cannosResearchIdentificator.Add(CannonType.Cannon2, ResearchType.Defence2);
        cannosResearchIdentificator.Add(CannonType.Cannon3, ResearchType.Defence3);
        cannosResearchIdentificator.Add(CannonType.Cannon4, ResearchType.Defence4);
        cannosResearchIdentificator.Add(CannonType.Cannon5, ResearchType.Defence5);
        cannosResearchIdentificator.Add(CannonType.Cannon6, ResearchType.Defence6);
		cannosResearchIdentificator.Add(CannonType.Null, ResearchType.Defence1);


        researchCannonIdentificator = new Dictionary<ResearchType, CannonType>();
        researchCannonIdentificator.Add(ResearchType.Defence1, CannonType.Cannon1);
        researchCannonIdentificator.Add(ResearchType.Defence2, CannonType.Cannon2);
        researchCannonIdentificator.Add(ResearchType.Defence3, CannonType.Cannon3);
        researchCannonIdentificator.Add(ResearchType.Defence4, CannonType.Cannon4);
        researchCannonIdentificator.Add(ResearchType.Defence5, CannonType.Cannon5);
        researchCannonIdentificator.Add(ResearchType.Defence6, CannonType.Cannon6);

        //Json configuration     
        paramsTables = new List<AllParamForUnit>();
        // If the bundle is missing, the table stays empty and the first table read below throws an
        // index error.
        if (AdaptersManager.Instance().bundle != null)
        {
            UnitTables json = AdaptersManager.Instance().bundle.LoadAsset("Cannons", typeof(UnitTables)) as UnitTables;
            AllParamForUnit param = null;
            // Row i holds the cannon whose enum value is i + 1, as both readers below assume.
            for (int i = 0; i < json.param.Count; i++)
            {
                param = new AllParamForUnit(json.param[i]);
                paramsTables.Add(param);
            }
        }

		#endregion

	}

	// return cannon params, using UpdatePriceConfig.cs
	public static UnitParam GetCannonParam(CannonType cannonType, Dictionary<ResearchType, int> researchsLevels)
	{
		// These defaults are all overwritten from the table row, except damageR, which always
		// stays 0.
		int hp = 0;
		int damageR = 0;
		ArmorType armT = ArmorType.Null;
		int minda = 0;
		int maxda = 0;
        long ats = 1;
		AttackType atT = AttackType.Null;
		byte fav = 70;
		long rfT = 2000;          
        Dictionary<ArmorType, int> rTable = new Dictionary<ArmorType, int>();
        int _rocketVolleyRate = 0;
        int _rocketCount = 1;
        float bonus = 1f;
        int _dps = 0;
        
        // Looks up the cannon's research type, then that type's level in researchsLevels, which
        // must contain the key. The returned bonus is treated as a percentage below.
        bonus = AdaptersManager.Instance().UpgradePriceForResearchLevel(cannosResearchIdentificator[cannonType], researchsLevels[cannosResearchIdentificator[cannonType]]).bonus;       

        // Clamping keeps the row index in 0..5. A type value of 0 or below reads the first row,
        // and anything above 6 reads the last row.
        int i = Mathf.Clamp((int)cannonType - 1, 0, 5);
        AllParamForUnit param = paramsTables[i];  
        // HP 200 with a bonus of 150 gives 300, and a bonus of 100 leaves the stats unchanged. The
        // int cast truncates toward zero.
        hp = (int)(param.HP * bonus / 100f);
        damageR = 0;
        armT = param.armorType;
        minda = (int)(param.MinDamage * bonus / 100f);
        maxda = (int)(param.MaxDamage * bonus / 100f);
        ats = param.AttackSpeed;
        atT = param.attackType;
        fav = param.favoriteChance;
        rfT = param.rocketFlyTime;
        _rocketVolleyRate = param.rocketVolleyRate;
        _rocketCount = param.rocketCount;
        // Copies the ratio table so callers can change the returned dictionary without touching
        // the shared row.
        rTable = new Dictionary<ArmorType, int>(param.damageRatio);

        //caclculating damage per sec:
        _dps = ((int)(((maxda + minda) / 2f) * 1000/ats)) * _rocketCount;

        


		// DPS is the average damage times 1000 divided by attack speed, truncated, then multiplied
		// by the rocket count. For example, min 10, max 20 and speed 500 give 15 * 1000 / 500 =
		// 30, and 2 rockets give 60.
		return new UnitParam(hp, damageR, armT, minda, maxda, ats, atT, fav, rfT, rTable,_rocketVolleyRate, _rocketCount, _dps);
	}

	// Started Level Of Cannon
	public static int GetCannonRequeredLevel(CannonType cannonType)
	{
        // Unlike GetCannonParam, this read is not clamped. A nonzero value reads row value - 1,
        // and value 0 returns 100.
        if ((int)cannonType != 0)
        {
            AllParamForUnit param = paramsTables[(int)cannonType - 1];        
            return param.level;
        }
        else return 100;
		
	}
    /// <summary>
    /// Maps each cannon type to its localized name. Null gets the empty-slot label, and any
    /// unlisted value gets the literal "WHAT".
    /// </summary>
    public static string GetNames(CannonType cannonType)
    {
        string text = string.Empty;

        switch (cannonType)
        {
            case CannonType.Null:
                text = I2.Loc.ScriptLocalization.Names_Infos.Cannon_empty_slot;
                break;

            case CannonType.Cannon1:
                text = I2.Loc.ScriptLocalization.Names_Infos.Cannon1_name;
                break;

            case CannonType.Cannon2:
                text = I2.Loc.ScriptLocalization.Names_Infos.Cannon2_name;
                break;

            case CannonType.Cannon3:
                text = I2.Loc.ScriptLocalization.Names_Infos.Cannon3_name;
                break;

            case CannonType.Cannon4:
                text = I2.Loc.ScriptLocalization.Names_Infos.Cannon4_name;
                break;

            case CannonType.Cannon5:
                text = I2.Loc.ScriptLocalization.Names_Infos.Cannon5_name;
                break;

            case CannonType.Cannon6:
                text = I2.Loc.ScriptLocalization.Names_Infos.Cannon6_name;
                break;
            default:
                text = "WHAT";
                break;

        }

        return text;
    }

}
