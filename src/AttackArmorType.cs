/*
 * Maps each of the attack types L, M and H to the armor type with the same letter, built once in
 * the static constructor. No other key exists, so looking up AttackType.Null throws.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;
using System.Collections.Generic;


// search disvantage general
public static class AttackArmorType
{
    public static Dictionary<AttackType, ArmorType> attackToArmor;

    static AttackArmorType()
    {
        attackToArmor = new Dictionary<AttackType, ArmorType>();
        attackToArmor.Add(AttackType.L, ArmorType.L);
        attackToArmor.Add(AttackType.M, ArmorType.M);
        attackToArmor.Add(AttackType.H, ArmorType.H);
    }
}
