/*
 * Serializable bundle of a unit's combat stats, including rocket settings and a table of damage
 * ratios per armor type. The full constructor and the copy constructor each give the instance its
 * own new damageRatio dictionary, so editing one unit's table leaves the source unchanged. The
 * parameterless constructor sets only the armor and attack types to Null and leaves damageRatio
 * null.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

[Serializable]
public class UnitParam
{
	public int HP;
	public int Armor;
	public ArmorType armorType;
	public int MinDamage;
	public int MaxDamage;
	public int DPS;
	public int AttackSpeed;
	public AttackType attackType;
	public byte favoriteChance;
	public int rocketFlyTime;
	public Dictionary<ArmorType, int> damageRatio;
	public int rocketVolleyRate;
	public int rocketCount;
	
	public UnitParam (int hp, int armor, ArmorType armortype, int minD, int maxD, long attackspeed, AttackType attacktype, byte favChance, long FlyTime, Dictionary<ArmorType, int> ratio, int rocketLaunchRate, int rocketNum,int dps)
	{
		this.HP = hp;
		this.Armor = armor;
		this.armorType = armortype;
		this.MinDamage = minD;
		this.MaxDamage = maxD;
		// Attack speed and rocket fly time arrive as long and are cast to int, which wraps values
		// outside the int range.
		this.AttackSpeed = (int)attackspeed;
		this.attackType = attacktype;
		this.favoriteChance = favChance;
		this.rocketFlyTime = (int)FlyTime;
		this.rocketVolleyRate = rocketLaunchRate;
		this.rocketCount = rocketNum;
		this.DPS = dps;
		damageRatio = new Dictionary<ArmorType, int> (ratio);
	}

	public UnitParam ()
	{
		armorType = ArmorType.Null;
		attackType = AttackType.Null;
	}

	public UnitParam (UnitParam unitParam)
	{
		attackType = unitParam.attackType;
		armorType = unitParam.armorType;
		HP = unitParam.HP;
		Armor = unitParam.Armor;
		DPS = unitParam.DPS;
		MinDamage = unitParam.MinDamage;
		MaxDamage = unitParam.MaxDamage;
		AttackSpeed = unitParam.AttackSpeed;
		this.favoriteChance = unitParam.favoriteChance;
		this.rocketFlyTime = unitParam.rocketFlyTime;
		this.rocketVolleyRate = unitParam.rocketVolleyRate;
		this.rocketCount = unitParam.rocketCount;
		// This throws ArgumentNullException when the source's damageRatio is null, as it is for a
		// source built by the parameterless constructor.
		damageRatio = new Dictionary<ArmorType, int> (unitParam.damageRatio);
	}
}
