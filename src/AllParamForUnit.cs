/*
 * Holds one row of unit stats. The parameterless constructor leaves every field at its default,
 * while the other copies a UnitTables.Param row field by field. CannonInfo keeps these rows as its
 * cannon table and scales them by research level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Assets.Scripts.PublicEnum;

// init cannon params
[Serializable]
public class AllParamForUnit
{
    public int HP;
    public ArmorType armorType;
    public int MinDamage;
    public int MaxDamage;
    /// <summary>
    /// Neither constructor sets this field, and CannonInfo computes damage per second itself
    /// instead of reading it.
    /// </summary>
    public int DPS;
    public long AttackSpeed;
    public AttackType attackType;
    public byte favoriteChance;
    public long rocketFlyTime;
    public Dictionary<ArmorType, int> damageRatio;
    public int rocketVolleyRate;
    public int rocketCount;
    public int cost;
    public int space;
    public int time;
    public int level;

    //Json
    public AllParamForUnit()
    {
    }

    /// <summary>
    /// Casts the row's integer codes to enums. favoriteChance keeps only the low eight bits when
    /// cast to byte, so 300 would become 44.
    /// </summary>
    public AllParamForUnit(UnitTables.Param param)
    {
        attackType = (AttackType)param.attackType;
        armorType = (ArmorType)param.armorType;
        HP = param.hp;
        MinDamage = param.minD;
        MaxDamage = param.maxD;
        AttackSpeed = param.attackSpeed;
        favoriteChance = (byte)param.favoriteChance;
        rocketFlyTime = param.rocketFlyTime;
        rocketVolleyRate = param.rocketVolleyRate;
        rocketCount = param.rocketCount;
        damageRatio = new Dictionary<ArmorType, int>();
        // Each ratio entry is keyed by its index cast to ArmorType, so ratio[2] becomes the entry
        // for the ArmorType whose value is 2.
        for (int i = 0; i < param.ratio.Length; i++)
        {
            damageRatio.Add((ArmorType)i, param.ratio[i]);
        }
        cost = param.cost;
        space = param.space;
        time = param.time;
        level = param.level;
    }
}
