/*
 * Plain data holder of byte-sized battle values, each limited to 0 through 255.
 */
using UnityEngine;

public class BattleParameter
{
    public byte Damage;
    public byte FavorChance;
    public byte Ability_1;
    public byte Ability_2;
    public byte Ability_3;
    public byte Ability_Time_1;
    public byte Ability_Time_2;
    public byte Ability_Time_3;
}
