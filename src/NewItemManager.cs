/*
 * Tracks which buildings, ships, cannons, research entries and hangar ships should carry a "new"
 * marker, keeping each item's state in NewItemHandler under a string key built from a type name or
 * enum name. A delayed start collects the controllers from BuildManager, builds one tree of
 * ItemLeafInfo leaves under ItemBranchInfo parents per menu area, may wipe the stored states, and
 * then runs every SetAll pass. The SetAll methods mark items whose level or condition test now
 * passes. The Check methods copy the stored state into the leaves and then read a leaf's or
 * branch's showIcon. The Checked methods mark items as seen. While UniverseSystemInfo.visit is
 * set, nothing is written and the Check methods return false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Assets.Scripts.HandlerConditionItem;
using Assets.Scripts.PublicEnum;

public class NewItemManager : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance and every static method shares it. Building and totem checks read
	/// its Model.Level, so it must be found in myStart before they run.
	/// </summary>
	private static AbstractEconomicsObjectController mainShipControll;	
	private static AbstractEconomicsObjectController shipyardControll;
	private static AbstractEconomicsObjectController hangarControll;

    private AbstractEconomicsObjectController[] allControllers;

    /// <summary>
    /// These placeholder arrays hold only nulls until myStart replaces them with the BuildManager
    /// lists, which is why SetAllBuildingsConditions tests each entry for null.
    /// </summary>
    private static AbstractEconomicsObjectController[] buildings = new AbstractEconomicsObjectController[9];
    private static AbstractEconomicsObjectController[] slots = new AbstractEconomicsObjectController[8];	

	/// <summary>
	/// Root branch of the building tree: each building leaf below is built with it as parent, and
	/// CheckShop reads its showIcon after refreshing them.
	/// </summary>
	private static ItemBranchInfo shop = new ItemBranchInfo ();
    private static ItemLeafInfo ResBase1 = new ItemLeafInfo(shop);
    private static ItemLeafInfo ResBase2 = new ItemLeafInfo(shop);
    private static ItemLeafInfo Storage1 = new ItemLeafInfo(shop);
    private static ItemLeafInfo Storage2 = new ItemLeafInfo(shop);
    private static ItemLeafInfo ResLab = new ItemLeafInfo(shop);
    private static ItemLeafInfo Shipyard = new ItemLeafInfo(shop);
    private static ItemLeafInfo DefPlat = new ItemLeafInfo(shop);
    private static ItemLeafInfo WarfCenter = new ItemLeafInfo(shop);
    private static ItemLeafInfo Portal = new ItemLeafInfo(shop);
    private static ItemLeafInfo Hangar = new ItemLeafInfo(shop);

    /// <summary>
    /// Filled by InitShipsItemParent with one leaf per ShipType under shipYardSpecial; it is
    /// indexed by the enum's integer value.
    /// </summary>
    private static ItemLeafInfo[] shipItem;
    private static ItemLeafInfo[] shipInHangarItem;
    private static ItemBranchInfo[] slotItem;
    /// <summary>
    /// One row per slot, one leaf per CannonType; row i hangs under slotItem[i], and every slotItem
    /// hangs under defSpecial.
    /// </summary>
    private static ItemLeafInfo[][] cannonItem;
    private static int[] researchCountMass;
    private static ItemBranchInfo[] researchTopType;
    /// <summary>
    /// Maps each research to its leaf. Dictionary.Add throws on a duplicate key, so a ResearchType
    /// may appear in only one research tab.
    /// </summary>
    private static Dictionary<ResearchType, ItemLeafInfo> researchItem;

    private static ItemBranchInfo shipYardSpecial = new ItemBranchInfo();

	private static ItemBranchInfo hangarSpecial = new ItemBranchInfo();

    private static ItemBranchInfo defSpecial = new ItemBranchInfo();
    private static ItemBranchInfo researchSpecial = new ItemBranchInfo();

    /// <summary>
    /// Running total of the def boost counts, added to by SetTotemCondition and set to zero only by
    /// ShieldsChecked.
    /// </summary>
    private static int shieldItemCount;	

	

    void Start()
    {
        // Setup is put off by half a second. CancelInvoke removes any pending call first, so only
        // one myStart is queued.
        CancelInvoke("myStart");
        Invoke("myStart", 0.5f);
    }

    void myStart()
    {
        // ToArray copies the lists at this moment; controllers added to BuildManager later are not
        // seen by any method here.
        buildings = BuildManager.buildingObjectControllList.ToArray();
        slots = BuildManager.slotObjectControllList.ToArray();

		for (int i = 0; i < buildings.Length; i++)
		{
			// GetType().ToString() gives the full type name, and Contains also matches any type
			// whose name includes this text. The hangar lookup below uses an exact type match
			// instead.
			if (buildings[i].GetType().ToString().Contains("MainShipController"))
			{
				mainShipControll = buildings[i];
			}
			else if (buildings[i].GetType().ToString().Contains("ShipYardController"))
			{
				shipyardControll = buildings[i];
			}

		}

		hangarControll = BuildManager.buildingObjectControllList.Find(
		(AbstractEconomicsObjectController listElem) =>
		{
		return listElem.GetType().Equals(typeof(HangarController));
		}
		);
		
		
        // The trees must be built before ClearAll runs, since ClearAll walks cannonItem and
        // researchItem and would throw on a null array or dictionary.
        InitShipsItemParent();
        InitCannonItemParent();
        InitResearchItemParent();
        InitShipsHangarItemParent();

		// When the stored id differs from the current UID, every stored item state is wiped and
		// the new id is saved, so states from another account are not carried over.
		if (!UniverseSystemInfo.UID.Equals(PlayerPrefs.GetString("id")))
		{
			ClearAll ();
			Debug.LogWarning ("Item Clearing. Too Old User " + PlayerPrefs.GetString ("id"));
			PlayerPrefs.SetString ("id", UniverseSystemInfo.UID);
		}

		// Below level 2, the states are wiped on every start, not only once.
		if (UniverseSystemInfo.userLevel < 2)
        {
            ClearAll();
        }

        // Setting the conditions after any wipe lets items that qualify now get marked again.
        // PlayerPrefs.Save then writes both the deletions and the new id.
        SetAllConditions();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Runs each area's marking pass in order. SetTotemCondition adds to shieldItemCount rather
    /// than replacing it, so every call raises the total again.
    /// </summary>
    public static  void SetAllConditions()
    {        
        SetAllBuildingsConditions();
        SetAllShipsCondition();
        SetAllCannonCondition();
        SetAllResearchCondition();
        SetAllShipsHangarCondition();
        SetTotemCondition();
    }
    private void InitResearchItemParent()
    {
        researchCountMass = new int[] {UniverseSystemInfo.civilResearchAmount, 
                                                    UniverseSystemInfo.attackUnitResearchAmount,
                                                    UniverseSystemInfo.defenceUnitResearchAmount,
                                                    UniverseSystemInfo.spellResearchAmount,
                                                    UniverseSystemInfo.bonusResearchAmount};

        // researchTopType[i] lines up with ResearchLabMenu.researchInTab[i]; CheckResearchTopType
        // depends on this shared index.
        researchTopType = new ItemBranchInfo[ResearchLabMenu.researchInTab.Count];
        researchItem = new Dictionary<ResearchType, ItemLeafInfo>();

        for (int i = 0; i < ResearchLabMenu.researchInTab.Count; i++)
        {
            researchTopType[i] = new ItemBranchInfo(researchSpecial);
            for (int j = 0; j < ResearchLabMenu.researchInTab[i].researchList.Count; j++)
            {
                researchItem.Add(ResearchLabMenu.researchInTab[i].researchList[j], new ItemLeafInfo(researchTopType[i]));
            }
        }
    }
  
    public static void SetAllResearchCondition()
    {
        if (researchItem != null)
        {
            foreach (KeyValuePair<ResearchType, ItemLeafInfo> research in researchItem)
            {
                // Marks a research as new when its stored state is not Open and ConditionsChecker
                // passes it; a null dictionary, before myStart, skips the pass.
                if (NewItemHandler.CheckItem(research.Key.ToString()) != ItemCondition.Open
                    && ConditionsChecker.CheckLevelsForResearch(research.Key).mAnswer)
                {
                    SetNewItem(research.Key.ToString());
                }
            }
        }
    }

    public static bool CheckResearch(ResearchType type)
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            // The dictionary indexer throws KeyNotFoundException for a research that was not in
            // any tab at setup.
            researchItem[type].condition = NewItemHandler.CheckItem(type.ToString());
            answer = researchItem[type].showIcon;
        }
        return answer;
    }

    /// <summary>
    /// typeNumber is a tab index. Only the leaves in researchList are refreshed before the tab's
    /// branch icon is read, so researchList is expected to be that tab's list.
    /// </summary>
    public static bool CheckResearchTopType(List<ResearchType> researchList, int typeNumber)
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            for (int i = 0; i < researchList.Count; i++)
            {
                researchItem[researchList[i]].condition = NewItemHandler.CheckItem(researchList[i].ToString());
            }
            answer = researchTopType[typeNumber].showIcon;
        }
        return answer;
    }

    public static bool CheckResearchNewItem()
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            foreach (KeyValuePair<ResearchType, ItemLeafInfo> research in researchItem)
            {
                research.Value.condition = NewItemHandler.CheckItem(research.Key.ToString());
            }
            answer = researchSpecial.showIcon;
        }
        return answer;
    }

    /// <summary>
    /// Only items whose state is New are marked checked; other states are left as they are.
    /// </summary>
    public static void ResearchChecked(List<ResearchType> researchList)
    {
        for (int i = 0; i < researchList.Count; i++)
        {
            if (NewItemHandler.CheckItem(researchList[i].ToString()) == ItemCondition.New)
            {
                ItemChecked(researchList[i].ToString());
            }
        }
    }

    private void InitCannonItemParent()
    {
        slotItem = new ItemBranchInfo[slots.Length];
        cannonItem = new ItemLeafInfo[slots.Length][];


        for (int i = 0; i < slotItem.Length; i++)
        {
            slotItem[i] = new ItemBranchInfo(defSpecial);
            // Rows are sized by the count of CannonType names, and cannon j is addressed as
            // (CannonType)j, which assumes the enum values run 0, 1, 2 and so on without gaps.
            cannonItem[i] = new ItemLeafInfo[(Enum.GetNames(typeof(CannonType)).Length)];
            for (int j = 0; j < (Enum.GetNames(typeof(CannonType)).Length); j++)
            {
                cannonItem[i][j] = new ItemLeafInfo(slotItem[i]);
            }
       }
    }

    public static void SetAllCannonCondition()
    {
        if (cannonItem != null)
        {
            for (int i = 0; i < cannonItem.Length; i++)
            {
                // Each key joins the slot's full type name with the cannon's enum name. A cannon
                // is marked new when its state is not Open and its required level is at most the
                // slot model's level.
                for (int j = 0; j < cannonItem[i].Length; j++)
                    if (NewItemHandler.CheckItem(slots[i].GetType().ToString() + ((CannonType)j).ToString()) != ItemCondition.Open

                        && CannonInfo.GetCannonRequeredLevel((CannonType)j) <= slots[i].Model.Level)
                    {
                        SetNewItem(slots[i].GetType().ToString() + ((CannonType)j).ToString());
                    }
            }
        }

    }
    public static bool CheckCannon(AbstractEconomicsObjectController slotControll, CannonType cannonType)
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            // The row comes from the fifth character of the slot's type name, read as a single
            // digit, minus one: a '3' there gives row 2. A non-digit there makes int.Parse throw,
            // and the slot index must stay within 1–9.
            int index = int.Parse(slotControll.GetType().ToString().Substring(4, 1)) - 1;

            cannonItem[index][(int)cannonType].condition = NewItemHandler.CheckItem(slotControll.GetType().ToString() + cannonType.ToString());
            answer = cannonItem[index][(int)cannonType].showIcon;
        }
        return answer;
    }

    public static bool CheckSlot(AbstractEconomicsObjectController slotControll)
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            int index = int.Parse(slotControll.GetType().ToString().Substring(4, 1)) - 1;

            for (int i = 0; i < cannonItem[index].Length; i++)
            {
                // Refreshes through slots[index] rather than slotControll; CheckCannon takes its
                // row from the name of that slot, so the slot with digit n is expected at slots[n
                // - 1].
                CheckCannon(slots[index], (CannonType)i);

            }
            answer = slotItem[index].showIcon;
        }
        return answer;
    }

    public static bool CheckDefNewItem()
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            for (int i = 0; i < cannonItem.Length; i++)
            {
                for (int j = 0; j < cannonItem[i].Length; j++)
                {
                    // CheckCannon takes its row from the name digit of slots[i], not from i, so
                    // each leaf is refreshed only if the digits and the array order agree.
                    CheckCannon(slots[i], (CannonType)j);
                }
            }
            answer = defSpecial.showIcon;
        }
        return answer;
    }

    public static void CannonsChecked(AbstractEconomicsObjectController slotControll)
    {		
		// Uses the same name-digit index as CheckCannon, so it covers the same row that CheckSlot
		// reads.
		int slotIndex = int.Parse(slotControll.GetType().ToString().Substring(4, 1)) - 1;
        for (int j = 0; j < cannonItem[slotIndex].Length; j++)
        {
            if(NewItemHandler.CheckItem(slots[slotIndex].GetType().ToString() + ((CannonType)j).ToString()) == ItemCondition.New)
            {
                ItemChecked(slots[slotIndex].GetType().ToString() + ((CannonType)j).ToString());
            }
        }
    }

    private void InitShipsItemParent()
    {
        shipItem = new ItemLeafInfo[(Enum.GetNames(typeof(ShipType)).Length)];

        for (int i = 0; i < (Enum.GetNames(typeof(ShipType)).Length); i++)
        {
            shipItem[i] = new ItemLeafInfo(shipYardSpecial);
        }
    }

    public static void SetAllShipsCondition()
    {
        for (int i = 0; i < (Enum.GetNames(typeof(ShipType)).Length); i++)
        {
            // Without a shipyard controller, no ship is ever marked new. The required level is
            // compared with the shipyard model's level.
            if (NewItemHandler.CheckItem(((ShipType)i).ToString()) != ItemCondition.Open  && shipyardControll != null && FleetInfo.GetShipRequeredLevel((ShipType)i) <= shipyardControll.Model.Level)
            {
                SetNewItem(((ShipType)i).ToString());
            }
        }
    }

    public static bool CheckShip(ShipType type)
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            shipItem[(int)type].condition = NewItemHandler.CheckItem(type.ToString());
            answer = shipItem[(int)type].showIcon;
        } 
        return answer;
    }

    public static bool CheckShipyardNewItem()
    {
        bool answer = false;

        if (!UniverseSystemInfo.visit)
        {
            for (int i = 0; i < (Enum.GetNames(typeof(ShipType)).Length); i++)
            {
                CheckShip((ShipType)i);
            }
            answer = shipYardSpecial.showIcon;
        }
        return answer;
    }
    
    
    public static void ShipsChecked()
    {
        for (int i = 0; i <  Enum.GetNames(typeof(ShipType)).Length; i++)
        {
            // Unlike SetAllShipsCondition, this needs no shipyard; it only turns New states into
            // checked.
            if(NewItemHandler.CheckItem(((ShipType)i).ToString()) == ItemCondition.New)
            {
                ItemChecked(((ShipType)i).ToString());
            }
        }
    }

    /// <summary>
    /// Built buildings, level above 0, are marked checked first. Then a building is marked new if
    /// its stored state has underlying value zero and the level needed for its next level is at
    /// most the main ship's level. For example, a building at level 2 whose level 3 needs 4 passes
    /// when the main ship is at level 5.
    /// </summary>
    public static void SetAllBuildingsConditions()
    {	

        for (int i = 0; i < buildings.Length; i++)
        {
			if(buildings[i] != null && buildings[i].Model != null)
			{
	            if (buildings[i].Model.Level > 0)
	            {
	                ItemChecked(buildings[i].GetType().ToString());
	            }
	
				if ((int)NewItemHandler.CheckItem(buildings[i].GetType().ToString()) == 0
					&& AdaptersManager.Instance().RequiredLevelForObject(buildings[i].Model.GetType(), buildings[i].Model.Level + 1) <= mainShipControll.Model.Level)
	            {
	                SetNewItem(buildings[i].GetType().ToString());
	            }
			}
        }
    }

    public static bool CheckShop()
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            // Refreshes every building leaf before reading the root. CheckBuildings updates
            // nothing for a controller type outside its switch.
            for (int i = 0; i < buildings.Length; i++)
            {
                CheckBuildings(buildings[i]);
            }
            answer = shop.showIcon;
        }

        return answer;
    }

    public static bool CheckBuildings(AbstractEconomicsObjectController controll)
    {        
        bool answer = false;
        // ToString gives the namespace-qualified name, so these cases match only controller types
        // declared outside any namespace. An unmatched name returns false.
        string str = controll.GetType().ToString();        
        switch (str)
        {
            case "ResourceBase1Controller":
                ResBase1.condition = NewItemHandler.CheckItem(str);                
                answer = ResBase1.showIcon;
                break;
            case "ResourceBase2Controller":
                ResBase2.condition = NewItemHandler.CheckItem(str);                                
                answer = ResBase2.showIcon;
                break;
            case "Storage1Controller":
                Storage1.condition = NewItemHandler.CheckItem(str);
                answer = Storage1.showIcon;
                break;
            case "Storage2Controller":
                Storage2.condition = NewItemHandler.CheckItem(str);
                answer = Storage2.showIcon;
                break;
            case "ResearchLabController":
                ResLab.condition = NewItemHandler.CheckItem(str);
                answer = ResLab.showIcon;
                break;
            case "PortalStationController":
                Portal.condition = NewItemHandler.CheckItem(str);
                answer = Portal.showIcon;
                break;
            case "ShipYardController":
                Shipyard.condition = NewItemHandler.CheckItem(str);
                answer = Shipyard.showIcon;
                break;
            case "DefencePlatformController":
                DefPlat.condition = NewItemHandler.CheckItem(str);
                answer = DefPlat.showIcon;
                break;
            case "WarfareCenterController":
                WarfCenter.condition = NewItemHandler.CheckItem(str);
                answer = WarfCenter.showIcon;
                break;
            case "HangarController":
                Hangar.condition = NewItemHandler.CheckItem(str);
                answer = Hangar.showIcon;
                break;
        }
        return answer;
    }

    private void InitShipsHangarItemParent()
    {
        shipInHangarItem = new ItemLeafInfo[(Enum.GetNames(typeof(ShipType)).Length)];

        for (int i = 0; i < (Enum.GetNames(typeof(ShipType)).Length); i++)
        {
            shipInHangarItem[i] = new ItemLeafInfo(hangarSpecial);
        }
    }

    public static void SetAllShipsHangarCondition()
    {
        for (int i = 0; i < (Enum.GetNames(typeof(ShipType)).Length); i++)
        {
            // Hangar keys are the ship's enum name plus "Hangar", kept apart from the shipyard
            // keys that use the bare ship name.
            if (NewItemHandler.CheckItem(((ShipType)i).ToString() + "Hangar") != ItemCondition.Open 
                && ConditionsChecker.Check_AvaliableHangarShip((ShipType)i).mAnswer)
            {
                SetNewItem(((ShipType)i).ToString() + "Hangar");
            }
        }
    }

    public static bool CheckShipHangar(ShipType type)
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            shipInHangarItem[(int)type].condition = NewItemHandler.CheckItem(type.ToString() + "Hangar");
            answer = shipInHangarItem[(int)type].showIcon;          
        }
        return answer;
    }

    public static bool CheckHangarNewItem()
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            for (int i = 0; i < (Enum.GetNames(typeof(ShipType)).Length); i++)
            {
                CheckShipHangar((ShipType)i);
            }
            answer = hangarSpecial.showIcon;
		} 

		return answer;
    }

    public static void ShipsHangarChecked()
    {
        for (int i = 0; i <  Enum.GetNames(typeof(ShipType)).Length; i++)
        {
            if(NewItemHandler.CheckItem(((ShipType)i).ToString() + "Hangar") == ItemCondition.New)
            {
                ItemChecked(((ShipType)i).ToString() + "Hangar");
            }
        }
    }

    public static void SetTotemCondition()
    {
        if (!UniverseSystemInfo.visit)
        {
            // Adds up the counts in the def boost array; with visit set, the total stays where it
            // was.
            int[] shieldItem = AdaptersManager.Instance().InitialInfo.userBoosts.def;
            for(int i=0; i< shieldItem.Length; i++)
            {
                shieldItemCount += shieldItem[i];
            }
        }
    }

    public static bool CheckTotem()
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            // The totem shows only if the total is above zero, no def boost is active and the main
            // ship is at level 4 or higher.
            if (shieldItemCount > 0 && AdaptersManager.Instance().InitialInfo.userBoosts.activeDefBoost == 0 
                 && mainShipControll.Model.Level >= 4)
            {
                answer = true;
            }
        }
        return answer;
    }

    public static bool CheckCurShield(int type)
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            // type is 1-based: type 1 reads def[0], and type 0 throws IndexOutOfRangeException.
            if (AdaptersManager.Instance().InitialInfo.userBoosts.def[type-1] > 0 && AdaptersManager.Instance().InitialInfo.userBoosts.activeDefBoost == 0 &&
                shieldItemCount>0 && mainShipControll.Model.Level >= 4)
            {
                answer = true;
            }
        }
        return answer;
    }

    /// <summary>
    /// Zeroes the total, which hides the totem and every shield icon until SetTotemCondition adds
    /// counts again.
    /// </summary>
    public static void ShieldsChecked()
    {
        if (!UniverseSystemInfo.visit)
        {
            shieldItemCount = 0;            
        }
    }

    public static bool CheckNewBoosts()
    {
        bool answer = false;
        if (!UniverseSystemInfo.visit)
        {
            // "oldToken" defaults to 0 when absent. With 3 stored and a total of 5, this stays
            // true until NewBoostChecked stores 5.
            if (PlayerPrefs.GetInt("oldToken", 0) < EntityManager.GetInstance().TotalToken)
            {
                answer = true;
            }
        }
        return answer;
    }

    public static void NewBoostChecked()
    {
        if (!UniverseSystemInfo.visit)
        {
            PlayerPrefs.SetInt("oldToken", EntityManager.GetInstance().TotalToken);            
        }
    }

    /// <summary>
    /// Writes 1 under the key, and ItemChecked writes 2. The Set and Checked methods all go through
    /// these two, so visit mode blocks every write.
    /// </summary>
    public static void SetNewItem(string name)
    {
        if (!UniverseSystemInfo.visit)
        {
            NewItemHandler.SetItem(name, 1);
        }
    }

    public static void ItemChecked(string name)
    {
        if (!UniverseSystemInfo.visit)
        {
            NewItemHandler.SetItem(name, 2);
        }
    }

    /// <summary>
    /// Deletes the PlayerPrefs key for every item key built elsewhere here, plus "oldToken". It
    /// leaves shieldItemCount and "id" untouched and does not call Save itself.
    /// </summary>
    public static void ClearAll()
    {
        Debug.LogError("Clear New Item Manager");
        for (int i = 0; i < buildings.Length; i++)
        {
            // Unlike SetAllBuildingsConditions, this has no null test, so every entry in buildings
            // must be set.
            PlayerPrefs.DeleteKey(buildings[i].GetType().ToString());	
        }
        for (int i = 0; i < Enum.GetNames(typeof(ShipType)).Length ; i++)
        {
            PlayerPrefs.DeleteKey(((ShipType)i).ToString());          
        }
        for (int i = 0; i < cannonItem.Length; i++)
        {
            for (int j = 0; j < cannonItem[i].Length; j++)
            {
                PlayerPrefs.DeleteKey(slots[i].GetType().ToString() +((CannonType)j).ToString());
            }
        }
		
		foreach (KeyValuePair<ResearchType, ItemLeafInfo> research in researchItem)
        {
            PlayerPrefs.DeleteKey(research.Key.ToString());
        }
		
		for (int i = 0; i < Enum.GetNames(typeof(ShipType)).Length ; i++)
        {
            PlayerPrefs.DeleteKey(((ShipType)i).ToString() + "Hangar");          
        }

        PlayerPrefs.DeleteKey("oldToken");
    }
}
