using Assets.Scripts.PublicEnum;
using UnityEngine;
using Xunit;

public class EnumsTests
{
    [Fact]
    public void BuildingBadgeFollowsTheStoredNewItemMark()
    {
        UniverseSystemInfo.visit = false;
        PlayerPrefs.DeleteKey("Storage1Controller");
        Storage1Controller storage = new GameObject("Storage1").AddComponent<Storage1Controller>();

        Assert.False(NewItemManager.CheckBuildings(storage));
        NewItemManager.SetNewItem("Storage1Controller");
        Assert.True(NewItemManager.CheckBuildings(storage));
        NewItemManager.ItemChecked("Storage1Controller");
        Assert.False(NewItemManager.CheckBuildings(storage));
    }

    [Fact]
    public void UnitTableColumnsMeetTheArmorTheAttackFavours()
    {
        UnitTables.Param row = new UnitTables.Param { attackType = 2, armorType = 0, ratio = new[] { 50, 100, 200 } };

        AllParamForUnit unit = new AllParamForUnit(row);

        Assert.Equal(ArmorType.L, unit.armorType);
        Assert.Equal(ArmorType.H, AttackArmorType.attackToArmor[unit.attackType]);
        Assert.Equal(200, unit.damageRatio[AttackArmorType.attackToArmor[unit.attackType]]);
    }
}
