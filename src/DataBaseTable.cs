/*
 * Holds static lookup tables for unit stats, build costs and localized names of fleet ships and
 * captain ships, plus fixed tables for credit packs, debris and hangar sets. FleetInfo and
 * CapitanInfo must be initialized through their Init methods before any getter runs, because the
 * getters index the research dictionaries and the parameter list those methods fill. Those lists
 * take their rows from the asset bundle held by AdaptersManager. Stat getters scale base HP and
 * damage by a research bonus percentage. Cost getters add a surcharge for the current research
 * level read from UniverseSystemInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

#region Tables
//Таблица характеристик юнитов
public static class FleetInfo
{
	//id исследования цивилизации
	public static Dictionary<ShipType, ResearchType> shipResearchIdentificator;
	/// <summary>
	/// Reverse of shipResearchIdentificator, without ShipType.Null: Null shares Attack1 with
	/// Light1, so Attack1 resolves to Light1 here.
	/// </summary>
	public static Dictionary<ResearchType, ShipType> researchShipIdentificator;

	//value – значения характеристик
	//HP – жизни аппарата
	//shield– величина поглощаемого урона аппарата
	//armor – тип бронирования аппарата 
	//minDamage – минимальный базовый урон аппарата
	//maxDamage – максимальный базовый урон аппарата
	//attackSpeed – скорость атаки аппарата, мощность урона в сек = avgDamage * 1000 / attackTime
	//attackType – тип урона аппарата
	//bonusDamageChance – шанс бонусного урона
	//rocketFlyTime – время полета ракет
	//rocketVolleyRate – период пуска ракет
	//rocketCount – количество пускаемых ракет за раз

	static List<AllParamForUnit> paramsTables;

	#endregion


	#region Functions
	/// <summary>
	/// Builds new dictionaries on every call, so calling it again does not hit duplicate keys in
	/// Add. Row i of the "Ships" table serves the ship whose enum value is i + 1, because the
	/// getters subtract one before indexing.
	/// </summary>
	public static void InitFleetInfo()
	{
		//Шип
		shipResearchIdentificator = new Dictionary<ShipType, ResearchType>();
		shipResearchIdentificator.Add(ShipType.Light1, ResearchType.Attack1);
		shipResearchIdentificator.Add(ShipType.Light2, ResearchType.Attack2);
		shipResearchIdentificator.Add(ShipType.Light3, ResearchType.Attack3);
		shipResearchIdentificator.Add(ShipType.Heavy1, ResearchType.Attack4);
		shipResearchIdentificator.Add(ShipType.Heavy2, ResearchType.Attack5);
		shipResearchIdentificator.Add(ShipType.Heavy3, ResearchType.Attack6);
		// Gives Null a research key so that Null lookups in GetShipParam and GetShipCosts find an
		// entry in this dictionary.
		shipResearchIdentificator.Add(ShipType.Null, ResearchType.Attack1);

		//Аналогично, только наоборот
		researchShipIdentificator = new Dictionary<ResearchType, ShipType>();
		researchShipIdentificator.Add(ResearchType.Attack1, ShipType.Light1);
		researchShipIdentificator.Add(ResearchType.Attack2, ShipType.Light2);
		researchShipIdentificator.Add(ResearchType.Attack3, ShipType.Light3);
		researchShipIdentificator.Add(ResearchType.Attack4, ShipType.Heavy1);
		researchShipIdentificator.Add(ResearchType.Attack5, ShipType.Heavy2);
		researchShipIdentificator.Add(ResearchType.Attack6, ShipType.Heavy3);

		paramsTables = new List<AllParamForUnit>();
		// Without a bundle, paramsTables stays empty, and any later getter that indexes it throws
		// ArgumentOutOfRangeException.
		if (AdaptersManager.Instance().bundle != null) {
			UnitTables table = AdaptersManager.Instance().bundle.LoadAsset("Ships", typeof(UnitTables)) as UnitTables;
			AllParamForUnit allParamForUnit = null;

			for (int i = 0; i < table.param.Count; ++i) {
				allParamForUnit = new AllParamForUnit(table.param[i]);
				paramsTables.Add(allParamForUnit);
			}
		}
	}
	/// <summary>
	/// researchsLevels must contain the research mapped to shipType, or its indexer throws
	/// KeyNotFoundException. The result combines table values with that research's bonus.
	/// </summary>
	public static UnitParam GetShipParam(ShipType shipType, Dictionary<ResearchType, int> researchsLevels)
	{
		int hp = 0;
		int shield = 0;
		ArmorType armor = ArmorType.L;

		int minDamage = 0;
		int maxDamage = 0;
		long attackSpeed = 1;
		AttackType attackType = AttackType.L;
		byte bonusDamageChance = 99;

		long rocketFlyTime = 0;
		int rocketVolleyRate = 0;
		int rocketCount = 1;
		Dictionary<ArmorType, int> damageRatio = new Dictionary<ArmorType, int>();

		float perecnt = 1f;

		int attack = 0;

		// The bonus is read as a percentage, where 100 leaves stats unchanged. For example, a base
		// HP of 200 with a bonus of 150 gives 200 * 150 / 100 = 300.
		perecnt = AdaptersManager.Instance().UpgradePriceForResearchLevel(shipResearchIdentificator[shipType], researchsLevels[shipResearchIdentificator[shipType]]).bonus;

		// Maps the enum onto rows 0 to 5. Values below 1 use row 0 and values above 6 use row 5.
		int id = Mathf.Clamp((int)shipType - 1, 0, 5);

		AllParamForUnit allParam = paramsTables[id];
		// The cast to int truncates, so 199 * 101 / 100 = 200.99 becomes 200.
		hp = (int)(allParam.HP * perecnt / 100f);
		shield = 0;
		armor = allParam.armorType;

		minDamage = (int)(allParam.MinDamage * perecnt  / 100f);
		maxDamage = (int)(allParam.MaxDamage * perecnt / 100f);
		attackSpeed = allParam.AttackSpeed;
		attackType = allParam.attackType;
		bonusDamageChance = allParam.favoriteChance;

		rocketFlyTime = allParam.rocketFlyTime;
		rocketVolleyRate = allParam.rocketVolleyRate;
		rocketCount = allParam.rocketCount;
		// Copies the table's ratio dictionary, so changes the caller makes to the returned
		// UnitParam's dictionary do not reach paramsTables.
		damageRatio = new Dictionary<ArmorType, int>(allParam.damageRatio);
		// Average damage times 1000 over attackSpeed gives damage per second. The result is
		// truncated to int before being multiplied by rocketCount. For example, min 10, max 20,
		// attackSpeed 500 and 2 rockets give 15 * 1000 / 500 = 30, then 60.
		attack = (int)(((maxDamage + minDamage) / 2f) * 1000f / attackSpeed) * rocketCount;

		return new UnitParam(hp, shield, armor, minDamage, maxDamage, attackSpeed, attackType, bonusDamageChance, rocketFlyTime, damageRatio, rocketVolleyRate, rocketCount, attack);
	}

	/// <summary>
	/// Returns the level column of the ship's row, or 100 for Null. Unlike the other getters, it
	/// indexes without clamping.
	/// </summary>
	public static int GetShipRequeredLevel(ShipType shipType)
	{
		if(shipType != ShipType.Null) {
			AllParamForUnit allParam = paramsTables[(int)shipType - 1];

			return allParam.level;
		}

		return 100;
	}

	/// <summary>
	/// Returns build time, cost and space from the ship's row. The cost is raised by the current
	/// research level, which counts as 0 when UniverseSystemInfo has no entry for that research.
	/// </summary>
	internal static UnitCosts GetShipCosts(ShipType shipType)
	{
		int id = Mathf.Clamp((int)shipType - 1, 0, 5);

		AllParamForUnit costParams = paramsTables[id];

		int level = 0;
		if(UniverseSystemInfo.researchsLevels.ContainsKey(shipResearchIdentificator[shipType])) {
			level = UniverseSystemInfo.researchsLevels[shipResearchIdentificator[shipType]];
		}


		int updateCost = 0;
		switch (shipType)
		{
			case ShipType.Light1 :
				{
					updateCost = 5;

					int costLevel = 0;

					// The first five levels cost 5 each, and each level after that costs 10. Level
					// 7 gives 5 * 5 + 5 * 2 * 2 = 45.
					if(level <= 5) {
						costLevel = updateCost * level;
					} else {
						costLevel = updateCost * 5 + updateCost * (level - 5) * 2;
					}

					return new UnitCosts(costParams.time, costParams.cost + costLevel, costParams.space);
				}
			case ShipType.Light2 :
				{
					updateCost = 10;
					// Linear surcharge: 10 per research level.
					return new UnitCosts(costParams.time, costParams.cost + updateCost * level, costParams.space);
				}
			case ShipType.Light3:
				{
					updateCost = 20;
					return new UnitCosts(costParams.time, costParams.cost + updateCost * level, costParams.space);
				}
			case ShipType.Heavy1:
				{
					updateCost = 40;
					return new UnitCosts(costParams.time, costParams.cost + updateCost * level, costParams.space);
				}
			case ShipType.Heavy2:
				{
					updateCost = 100;
					return new UnitCosts(costParams.time, costParams.cost + updateCost * level, costParams.space);
				}
			case ShipType.Heavy3:
				{
					updateCost = 200;
					return new UnitCosts(costParams.time, costParams.cost + updateCost * level, costParams.space);
				}
		}

		// Reached only for types outside the switch, such as Null. updateCost is still 0 there, so
		// the base cost is returned.
		return new UnitCosts(costParams.time, costParams.cost + updateCost * level, costParams.space);
	}

	#endregion

	/// <summary>
	/// Null gives an empty string, and any value not listed gives the literal "Ship".
	/// </summary>
	public static string GetNames(ShipType shipType)
	{
		string name=string.Empty;
		switch (shipType)
		{
			case ShipType.Null: 
				name = string.Empty;
				break;
			case ShipType.Light1:
				name = I2.Loc.ScriptLocalization.Names_Infos.Ship1_name;
				break;
			case ShipType.Light2:
				name = I2.Loc.ScriptLocalization.Names_Infos.Ship2_name;
                break;
			case ShipType.Light3:
				name = I2.Loc.ScriptLocalization.Names_Infos.Ship3_name;
				break;
			case ShipType.Heavy1:
				name = I2.Loc.ScriptLocalization.Names_Infos.Ship4_name;
				break;
			case ShipType.Heavy2:
				name = I2.Loc.ScriptLocalization.Names_Infos.Ship5_name; 
				break;
			case ShipType.Heavy3:
				name = I2.Loc.ScriptLocalization.Names_Infos.Ship6_name;
				break;
			default:
				name = "Ship";
				break;
		}
		return name;
	}
}

//Таблица характеристик  платных кораблей
public static class CapitanInfo
{
		//id исследования цивилизации

		public static Dictionary<CapitanType, ResearchType> shipResearchIdentificator;

		/// <summary>
		/// Reverse of shipResearchIdentificator for the two captain types.
		/// </summary>
		public static Dictionary<ResearchType, CapitanType> researchShipIdentificator;


		#region ParamTables

		/// <summary>
		/// Filled from the "Capitans" table. Unlike FleetInfo, rows are indexed by the raw
		/// CapitanType value.
		/// </summary>
		static List<AllParamForUnit> paramsTables;
		#endregion

		#region Functions
		/// <summary>
		/// Same loading path as InitFleetInfo, using the "Capitans" asset. It must run before
		/// GetCapitanParam and GetCapitanCosts.
		/// </summary>
		public static void InitCapitanInfo()
		{
			shipResearchIdentificator = new Dictionary<CapitanType, ResearchType>();
		shipResearchIdentificator.Add(CapitanType.Captain1, ResearchType.Captain1);
		shipResearchIdentificator.Add(CapitanType.Captain2, ResearchType.Captain2);

			researchShipIdentificator = new Dictionary<ResearchType, CapitanType>();
		researchShipIdentificator.Add(ResearchType.Captain1, CapitanType.Captain1);
		researchShipIdentificator.Add(ResearchType.Captain2, CapitanType.Captain2);


			paramsTables = new List<AllParamForUnit>();
			if (AdaptersManager.Instance().bundle != null) {
				UnitTables table = AdaptersManager.Instance().bundle.LoadAsset("Capitans", typeof(UnitTables)) as UnitTables;
			AllParamForUnit allParamForUnit = null;
				for (int i = 0; i < table.param.Count; ++i) {
					allParamForUnit = new AllParamForUnit(table.param[i]); 
					paramsTables.Add(allParamForUnit);
				}
			}
		}

		/// <summary>
		/// Uses the same formulas as FleetInfo.GetShipParam: HP and damage are scaled by the
		/// research bonus percentage, and attack is truncated average damage per second times
		/// rocketCount.
		/// </summary>
		public static UnitParam GetCapitanParam(CapitanType capitanType, Dictionary<ResearchType, int> researchsLevels)
		{
			int hp = 0;
			int shield = 0;
			ArmorType armor = ArmorType.L;

			int minDamage = 0;
			int maxDamage = 0;
			long attackSpeed = 1;
			AttackType attackType = AttackType.L;
			byte bonusDamageChance = 99;

			long rocketFlyTime = 0;
			int rocketVolleyRate = 0;
			int rocketCount = 1;
			Dictionary<ArmorType, int> damageRatio = new Dictionary<ArmorType, int>();

			float perecnt = 1f;

			int attack = 0;

			perecnt = AdaptersManager.Instance().UpgradePriceForResearchLevel(shipResearchIdentificator[capitanType], researchsLevels[shipResearchIdentificator[capitanType]]).bonus;

		// No offset or clamp is applied, so the CapitanType integer value must be a valid row
		// index in paramsTables.
		int id = (int)capitanType;

		AllParamForUnit allParam = paramsTables[id];

			hp = (int)(allParam.HP * perecnt / 100f);
			shield = 0;
			armor = allParam.armorType;

			minDamage = (int)(allParam.MinDamage * perecnt / 100f);
			maxDamage = (int)(allParam.MaxDamage * perecnt / 100f);
			attackSpeed = allParam.AttackSpeed;
			attackType = allParam.attackType;
			bonusDamageChance = allParam.favoriteChance;

			rocketFlyTime = allParam.rocketFlyTime;
			rocketVolleyRate = allParam.rocketVolleyRate;
			rocketCount = allParam.rocketCount;
			damageRatio = new Dictionary<ArmorType, int>(allParam.damageRatio);
			attack = (int)(((maxDamage + minDamage) / 2f) * 1000f / attackSpeed) * rocketCount;

			return new UnitParam(hp, shield, armor, minDamage, maxDamage, attackSpeed, attackType, bonusDamageChance, rocketFlyTime, damageRatio, rocketVolleyRate, rocketCount, attack);
		}
	#endregion

	/// <summary>
	/// The level is still looked up, but the surcharge per level is 0. Every captain type therefore
	/// pays the base cost from its row.
	/// </summary>
	internal static UnitCosts GetCapitanCosts(CapitanType capitanType)
	{
		int id = (int)capitanType;

		AllParamForUnit costParams = paramsTables[id];

		int level = 0;
		if (UniverseSystemInfo.researchsLevels.ContainsKey(shipResearchIdentificator[capitanType])) {
			level = UniverseSystemInfo.researchsLevels[shipResearchIdentificator[capitanType]];
		}


		int updateCost = 0;
		switch (capitanType){
			default:
					{
						updateCost = 0;
						return new UnitCosts(costParams.time, costParams.cost + updateCost * level, costParams.space);
					}
		}
	}

	#region Names
	/// <summary>
	/// Any value other than the two captains gives an empty string.
	/// </summary>
	public static string GetNames(CapitanType capitanType)
	{
		string name = string.Empty;
		switch (capitanType)
		{
			case CapitanType.Captain1: 
				name = I2.Loc.ScriptLocalization.Names_Infos.Captain1_name;
				break;
			case CapitanType.Captain2: 
				name = I2.Loc.ScriptLocalization.Names_Infos.Captain2_name; 
				break;
			default:
				break;
		}
		return name;
	}
}
	#endregion



public class CreditInfo : MonoBehaviour
{
	#region Names
	/// <summary>
	/// Pack types not listed return an empty string.
	/// </summary>
	public static string GetName(CreditPackType type)
	{
		string name = string.Empty;
		switch (type)
		{
			case CreditPackType.Credits1:
				name = I2.Loc.ScriptLocalization.Interface.credits_pack1; 
				break;
			case CreditPackType.Credits2:
				name = I2.Loc.ScriptLocalization.Interface.credits_pack2; 
				break;
			case CreditPackType.Credits3:
				name = I2.Loc.ScriptLocalization.Interface.credits_pack3; 
				break;
			case CreditPackType.Credits4:
				name = I2.Loc.ScriptLocalization.Interface.credits_pack4; 
				break;
			case CreditPackType.Credits5:
				name = I2.Loc.ScriptLocalization.Interface.credits_pack5;
                break;
			case CreditPackType.Credits6:
				name = I2.Loc.ScriptLocalization.Interface.credits_pack6;
                break;
		}
		return name;
	}
	#endregion
}

public class DebrisParam : MonoBehaviour
{
	#region Functions
	/// <summary>
	/// Debris types 0, 1 and 2 have fixed costs, and any other value returns 0.
	/// </summary>
	public static int GetDebrisCost(int debrisType)
	{
		int cost = 0;
		switch (debrisType)
		{
			case 0:
				cost = 250;
				break;
			case 1:
				cost = 750;
				break;
			case 2:
				cost = 1500;
				break;
		}
		return cost;
	}
	/// <summary>
	/// Same type numbering as GetDebrisCost. Unknown types return 0.
	/// </summary>
	public static int GetDebrisTime(int debrisType)
	{
		int time = 0;
		switch (debrisType)
		{
			case 0:
				time = 120;
				break;
			case 1:
				time = 300;
				break;
			case 2:
				time = 600;
				break;
		}
		return time;
	}
	/// <summary>
	/// Reward grows with type: 1, 2 or 3. Unknown types return 0.
	/// </summary>
	public static int GetDebrisReward(int debrisType)
	{
		int reward = 0;
		switch (debrisType)
		{
			case 0:
				reward = 1;
				break;
			case 1:
				reward = 2;
				break;
			case 2:
				reward = 3;
				break;
		}
		return reward;
	}
	#endregion

	#region Names
	/// <summary>
	/// Unknown types return an empty string.
	/// </summary>
	internal static string GetDebrisName(int debrisType)
	{
		string name = string.Empty;
		switch (debrisType)
		{
			case 0:
				name = I2.Loc.ScriptLocalization.Interface.debris_name_1;
				break;
			case 1:
				name = I2.Loc.ScriptLocalization.Interface.debris_name_2;
				break;
			case 2:
				name = I2.Loc.ScriptLocalization.Interface.debris_name_3;
				break;
		}
		return name;
	} 
	#endregion
}

public static class HangarSets
{
	/// <summary>
	/// Fills the table once, on first access, with a single entry under key 1 that holds an
	/// eight-element array.
	/// </summary>
	static HangarSets()
	{
		table = new List<KeyValuePair<int, int[]>>();
		int[] loh = {10,0,0,0,0,0,0,0};
		table.Add(new KeyValuePair<int, int[]>(1, loh));
	}
	/// <summary>
	/// Public and mutable, so other code can add entries after the static constructor has run.
	/// </summary>
	public static List<KeyValuePair<int, int[]>> table;
}

/// <summary>
/// Object resolves to UnityEngine.Object, since only UnityEngine and non-System namespaces are
/// imported.
/// </summary>
public class Price : Object
{
	/// <summary>
	/// Both values are set only in the constructor, so a Price stays fixed once it is created.
	/// </summary>
	public int ResAmount { get; private set; }
	public float Time { get; private set; }

	public Price(int r1Amount, float time)
	{
		this.ResAmount = r1Amount;
		this.Time = time;
	}
} 
