/// <summary>
/// The battle's fixed random table, one row per unit random number (UniverseSystemInfo.globalRandoms,
/// 0..19): Damage is the roll between a unit's minimum and maximum damage in percent, FavorChance
/// the roll against its favourite-target chance and the pick among the candidates, in percent below
/// 100. Fixed, so a replay with the same numbers fights the same battle.
/// </summary>
public static class BattleTable
{
    public static BattleParameter[] battleParam;

    static BattleTable()
    {
        battleParam = new BattleParameter[20];
        for (int i = 0; i < battleParam.Length; i++)
        {
            battleParam[i] = new BattleParameter();
            battleParam[i].Damage = (byte)(i * 100 / (battleParam.Length - 1));
            battleParam[i].FavorChance = (byte)(i * 13 % battleParam.Length * 5);
        }
    }
}
