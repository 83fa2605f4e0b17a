/*
 * Covers three small pieces: the new-item badge kept in PlayerPrefs, how a unit row's attack and
 * armor types index its damage ratios, and loading the research tables from a JSON bundle built in
 * memory. The constructor resets the engine host and points all its folders at one fixed temp
 * folder, which is shared by every test and every run.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Assets.Scripts.PublicEnum;
using UnityEngine;
using Xunit;

public class EnumsTests
{
    public EnumsTests()
    {
        EngineHost.Reset();
        string folder = Path.Combine(Path.GetTempPath(), "enums-tests");
        EngineHost.SetFolders(folder, folder, folder);
    }

    [Fact]
    public void BuildingBadgeFollowsTheStoredNewItemMark()
    {
        UniverseSystemInfo.visit = false;
        // Deleting the key first keeps a mark left by an earlier run from failing the first
        // assertion.
        PlayerPrefs.DeleteKey("Storage1Controller");
        Storage1Controller storage = new GameObject("Storage1").AddComponent<Storage1Controller>();

        Assert.False(NewItemManager.CheckBuildings(storage));
        // The mark is keyed by the controller's type name, which is how `CheckBuildings` finds it
        // for this component.
        NewItemManager.SetNewItem("Storage1Controller");
        Assert.True(NewItemManager.CheckBuildings(storage));
        NewItemManager.ItemChecked("Storage1Controller");
        Assert.False(NewItemManager.CheckBuildings(storage));
    }

    [Fact]
    public void UnitTableColumnsMeetTheArmorTheAttackFavours()
    {
        // Attack type 2 favours armor H, and the ratio array is indexed by armor type:
        // `attackToArmor[2]` is H, and `ratio[H]` is 200.
        UnitTables.Param row = new UnitTables.Param { attackType = 2, armorType = 0, ratio = new[] { 50, 100, 200 } };

        AllParamForUnit unit = new AllParamForUnit(row);

        Assert.Equal(ArmorType.L, unit.armorType);
        Assert.Equal(ArmorType.H, AttackArmorType.attackToArmor[unit.attackType]);
        Assert.Equal(200, unit.damageRatio[AttackArmorType.attackToArmor[unit.attackType]]);
    }

    [Fact]
    public void ResearchTablesMeetTheBundleAssetNames()
    {
        List<string> assets = new List<string>();
        // The bundle names are built from the asset list: 8 "Common" names, 6 each for three
        // groups, and two "Captain" names, 28 in all, each with one single-row param table.
        for (int i = 1; i <= 8; i++)
        {
            assets.Add("\"Common" + i + "\"");
        }
        foreach (string group in new[] { "Attack", "Defence", "Warfare" })
        {
            for (int i = 1; i <= 6; i++)
            {
                assets.Add("\"" + group + i + "\"");
            }
        }
        assets.Add("\"Captain1\"");
        assets.Add("\"Captain2\"");
        string row = ": {\"param\": [{\"Res\": 10, \"Restriction\": 1, \"Time\": 60, \"Bonus\": 125}]}";
        string json = "{" + string.Join(", ", assets.ConvertAll(name => name + row)) + "}";
        // Cleared so that a value stored by an earlier run does not change how the manager sets
        // up.
        PlayerPrefs.DeleteKey("canSkipRolik");
        AdaptersManager adapters = new GameObject("AdaptersManager").AddComponent<AdaptersManager>();
        adapters.bundle = AssetBundle.LoadFromMemory(Encoding.UTF8.GetBytes(json));

        ResearchTable.InitResearchTable();

        // The 28 assets yield 52 tables, so loading also builds tables that are not read one to
        // one from the bundle, such as Defence6_2 with 12 rows.
        Assert.Equal(52, ResearchTable.tables.Count);
        Assert.Equal(125, ResearchTable.tables[ResearchType.Defence6][0].bonus);
        Assert.Equal(125, ResearchTable.tables[ResearchType.Captain2][0].bonus);
        Assert.Equal(12, ResearchTable.tables[ResearchType.Defence6_2].Count);
    }
}
