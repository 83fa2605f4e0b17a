/*
 * Collects unit stats for sending to a server: one snapshot per ship and per cannon, plus a list
 * of spell factors. Each Blablabla copies the fields of a single UnitParam.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.PublicEnum;

public class UnitParamTableToServ
{


    public List<Blablabla> ships = new List<Blablabla>();
    public List<Blablabla> cannons = new List<Blablabla>();
    public List<int> spellActionFactors = new List<int>();
}
public class Blablabla
{
    public int hp;
    public int armor;
    public ArmorType armorType;
    public int minDamage;
    public int maxDamage;
    public long attackSpeed;
    public AttackType attackType;
    public byte favoriteChance;
    public long rocketFlyTime;
    public int rocketVolleyRate;
    public int rocketCount;
    public List<int> damageRatio;

    public Blablabla(UnitParam unitParam)
    {
        hp = unitParam.HP;
        armor = unitParam.Armor;
        armorType = unitParam.armorType;
        minDamage = unitParam.MinDamage;
        maxDamage = unitParam.MaxDamage;
        attackSpeed = unitParam.AttackSpeed;
        attackType = unitParam.attackType;
        favoriteChance = unitParam.favoriteChance;
        rocketFlyTime = unitParam.rocketFlyTime;
        rocketVolleyRate = unitParam.rocketVolleyRate;
        rocketCount = unitParam.rocketCount;
        // Only the dictionary's values are kept, in its enumeration order, without the armor-type
        // keys. They go into a new list.
        damageRatio = new List<int>(unitParam.damageRatio.Values);
    }
}
