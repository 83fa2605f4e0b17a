/*
 * Builds a random NPC defender: GenerateOpponent splits a weight budget between cannons and ships,
 * then spends each part squad by squad, where a unit's weight is its base weight scaled by a
 * research bonus table. The squad generators and the Min*Weight checks all read and change the
 * shared static weights, levels and unit lists, which GenerateOpponent resets first. They
 * therefore only make sense inside one GenerateOpponent run. The result is published in the static
 * opponent field, and CountWormholeNPCCapacity_Generated re-prices such an opponent from the same
 * weights and research-level layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


using Assets.Scripts.PublicEnum;

public static class BattleGenerator
{
		
		/// <summary>
		/// Replaced by each GenerateOpponent call; it holds the very lists built during that call.
		/// </summary>
		public static OpponentInfoAdapter opponent;

		private static int FLEET_CHANCE_FACTOR = 5;
		private static int MAX_ADDITIONAL_RATIO = 10;

		/// <summary>
		/// Base weight per ship type, indexed by ShipType value minus 1; multiplied by a research
		/// bonus / 100 to get the cost charged against capacity.
		/// </summary>
		private static float[] shipsStartWeight = new float[]{1f, 3f, 3f, 5f, 10f, 15f};

		/// <summary>
		/// Base weight per cannon type, indexed by CannonType value minus 1, scaled the same way.
		/// </summary>
		private static float[] cannonsStartWeight = new float[]{5f, 5f, 5f, 5f, 5f, 1000f};

		private static float[] slotWeight = new float[]{1f, 1.25f, 1.5f, 1.75f, 2f, 2.25f};

		/// <summary>
		/// Current per-unit weights: level-0 values at first, then the chosen level's weight once a
		/// type is placed.
		/// </summary>
		private static float[] cannonsWeight = new float[6];
		private static float[] shipsWeight = new float[6];

		/// <summary>
		/// Chosen research level per type, copied into researcheslevels at the end.
		/// </summary>
		private static int[] cannonsResearchLevels = new int[6];
		private static int[] shipsResearchLevels = new int[6];

		/// <summary>
		/// The cannons entries hold type numbers 1..6, and each has a matching level at the same
		/// index in slots.
		/// </summary>
		private static List<ShipType> defenderShips = new List<ShipType>();
		private static List<int> cannons = new List<int>();
		private static List<byte> slots = new List<byte>();
		
		/// <summary>
		/// Always returns 0; the defender is read from opponent. capacity is the total weight
		/// budget and userCup sets the slot levels.
		/// </summary>
		public static int GenerateOpponent (int capacity, int userCup)
		{
				// Resetting here drops the previous run's levels and weights, so the generators
				// start from level 0.
				cannonsWeight = new float[6];
				shipsWeight = new float[6];
				cannonsResearchLevels = new int[6];
				shipsResearchLevels = new int[6];

				for (int i = 0; i < 6; i++) {
						cannonsWeight [i] = cannonsStartWeight [i] * ResearchTable.tables [ResearchType.Defence1 + i] [0].bonus / 100f;
						shipsWeight [i] = shipsStartWeight [i] * ResearchTable.tables [ResearchType.Attack1 + i] [0].bonus / 100f;
				}

				// Random.Range(0, 5) yields 0..4, so a fleet appears unless 4 is rolled, a 4-in-5
				// chance.
				bool withFleet = UnityEngine.Random.Range (0, FLEET_CHANCE_FACTOR) < FLEET_CHANCE_FACTOR - 1;
				int shipsCapacity = 0;
				int cannonsCapacity = 0;
				if (withFleet) {
						Vs_Ratio ratio = new Vs_Ratio (withFleet);

						// Each side ends up with 1 plus 0..9. Example: additions 2 and 5 give
						// items [3, 6], so capacity 30 splits into 10 for cannons and 20 for
						// ships. The int casts truncate, so a remainder can be lost.
						int cannonsAddition = UnityEngine.Random.Range (0, MAX_ADDITIONAL_RATIO);
						int shipsAddition = UnityEngine.Random.Range (0, MAX_ADDITIONAL_RATIO);

						ratio.items [0] += cannonsAddition;
						ratio.items [1] += shipsAddition;

						cannonsCapacity = (int)(capacity * ratio.GetItemShare (0));
						shipsCapacity = (int)(capacity * ratio.GetItemShare (1));
				}
				else {
						// Without a fleet the ship budget stays 0.
						cannonsCapacity = capacity;
				}
				
				float rest = 0;
				
				defenderShips = new List<ShipType> ();



				rest = shipsCapacity;
				// One squad per iteration, until the rest drops below MinShipWeight or
				// GenerateShips returns 0 because no unused type fits.
				for (; rest>=MinShipWeight()&&defenderShips.Count<=60; rest = GenerateShips(userCup, rest)) {
						Debug.Log("CIRCLE. Capacity rest - " + rest);
				}
				
				cannons = new List<int> ();
				slots = new List<byte> ();
				rest = cannonsCapacity;
				// Same for the cannon budget; GenerateCannons itself stops adding at 8 cannons.
				for (; rest>=MinCannonWeight()&&cannons.Count<=8; rest = GenerateCannons(userCup, rest)) {
						Debug.Log("CIRCLE. Capacity rest - " + rest);
				}
				

				// Fallback so the defender always has a cannon: type 1..3 at slot level userCup-4
				// or userCup-3, since the upper bounds are exclusive.
				if (cannons.Count == 0) {
						cannons.Add (UnityEngine.Random.Range (1, 4));
						slots.Add ((byte)UnityEngine.Random.Range (userCup - 4, userCup - 2));
				}

				opponent=new OpponentInfoAdapter();
				opponent.cannonsInSlots=cannons;
				opponent.slotsLevels=slots;
				opponent.defenderShipQueue=defenderShips;
				// Layout: ship levels at 0..5 and cannon levels at 18..23, with every other entry
				// 0; CountWormholeNPCCapacity_Generated reads the same offsets.
				opponent.researcheslevels=new byte[36];
				for (int i = 0; i < 6; i++) {
						opponent.researcheslevels[i]=(byte)shipsResearchLevels[i];
						opponent.researcheslevels[i+18]=(byte)cannonsResearchLevels[i];
				}
				opponent.reward=new BattleRewardAdapter();
				opponent.opponentLevel=666;
				opponent.online=false;
				return 0;
		}

		/// <summary>
		/// Spends capacity on one squad of a single cannon type not yet placed and returns what
		/// remains; if no unused type is affordable, the input comes back unchanged.
		/// </summary>
		private static float GenerateCannons (int userCup, float cannonsCapacity)
		{		
				float rest = cannonsCapacity;

				List<int> randomSource = new List<int>();

				for (int i = 0; i < 6; i++) {
						if (rest >= cannonsWeight [i]&&!cannons.Contains(i+1)) {
								randomSource.Add (i);
						}
				}

				if (randomSource.Count > 0) {
						int randCannonType = randomSource [UnityEngine.Random.Range (0, randomSource.Count)];

						int maxCount = (int)Mathf.Clamp (rest / cannonsWeight [randCannonType], 1, 8);

						int count = UnityEngine.Random.Range (1, maxCount + 1);
						
						// squadWeight is the spare budget per unit after buying count units, and
						// maxBonus is the weight each unit could afford, as a percentage of the
						// current weight. Example: weight 5, rest 20, count 2 gives squadWeight 5
						// and maxBonus 200.
						float squadWeight = (rest - count * cannonsWeight [randCannonType]) / count;
						int maxBonus = (int)((cannonsWeight [randCannonType] + squadWeight) * 100 / cannonsWeight [randCannonType]);
						
						int researchType = (int)ResearchType.Defence1;
						// Takes the highest level whose bonus is below maxBonus, then picks a
						// random level from 0 up to it. A -1 from FindLastIndex gives Range(0, 0),
						// which is level 0.
						int researchLevel = ResearchTable.tables [(ResearchType)(researchType + randCannonType)].FindLastIndex (item => item.bonus < maxBonus);
						researchLevel = UnityEngine.Random.Range (0, researchLevel + 1);

						cannonsResearchLevels [randCannonType] = researchLevel;
						// The rest is charged at the weight of the chosen level, as CountWormholeNPCCapacity_Generated counts it.
						cannonsWeight [randCannonType] = CountWormholeCannonWeight ((CannonType)(randCannonType + 1), researchLevel);


						// Stops at 8 cannons overall, but the subtraction below still charges the
						// full count.
						for (int i = 0; i < count&&cannons.Count<8; i++) {
								cannons.Add (randCannonType + 1);
								// The upper bound is exclusive, so slot levels run from userCup-4
								// to userCup-2.
								slots.Add ((byte)UnityEngine.Random.Range (userCup - 4, userCup - 1));
								
						}
	
						rest -= count * cannonsWeight [randCannonType];
				}
				//End spawn squad

				return rest;
		}
		
		/// <summary>
		/// Ship counterpart of GenerateCannons with a 60-unit cap; returns 0 when no unused type
		/// fits, so the caller's loop ends.
		/// </summary>
		private static float GenerateShips (int userCup, float shipsCapacity)
		{
				float rest = shipsCapacity;
				
				List<int> randomSource = new List<int> ();
				for (int i = 0; i < 6; i++) {
						if (rest >= shipsWeight [i]&&!defenderShips.Contains((ShipType)(i+1))) {
								randomSource.Add (i);
						}
				}
				


				if (randomSource.Count > 0) {
						int randShip = randomSource [UnityEngine.Random.Range (0, randomSource.Count)];
						
						int maxCount = (int)Mathf.Clamp (rest / shipsWeight [randShip], 1, 60);
						
						int count = UnityEngine.Random.Range (1, maxCount + 1);
						// The first ship type gets half the rolled count, rounded up; for example,
						// 7 becomes 4.
						if(randShip == 0){
								count = Mathf.CeilToInt (count / 2f);
						}
						
						float squadWeight = (rest - count * shipsWeight [randShip]) / count;
						int maxBonus = (int)((shipsWeight [randShip] + squadWeight) * 100 / shipsWeight [randShip]);
						
						int researchType = (int)ResearchType.Attack1;
						int researchLevel = ResearchTable.tables [(ResearchType)(researchType + randShip)].FindLastIndex (item => item.bonus < maxBonus);
						researchLevel = UnityEngine.Random.Range (0, researchLevel + 1);

						shipsResearchLevels [randShip] = researchLevel;
						// From here this type is charged at its chosen level's weight, matching
						// CountWormholeNPCCapacity_Generated.
						shipsWeight [randShip] = CountWormholeShipWeight ((ShipType)(randShip + 1), researchLevel);

						for (int i = 0; i < count&&defenderShips.Count<60; i++) {
								defenderShips.Add ((ShipType)(randShip + 1));
						}
						
						rest -= count * shipsWeight [randShip];
				}
				else {
						rest = 0;
				}
				//End spawn squad

				return rest;
		}

		/// <summary>
		/// Breaks at the first type in index order that is unused and weighs under 3e6, and returns
		/// that weight. 3e6 comes back when no such type remains.
		/// </summary>
		private static float MinCannonWeight ()
		{
				float val = 3e+006f;
				for (int i = 0; i<6; i++) {
						if (val > cannonsWeight [i]&&!cannons.Contains(i+1)) {
								val = cannonsWeight[i];
								break;
						}
				}

				return val;
		}

		/// <summary>
		/// Same rule as MinCannonWeight, applied to ship types in defenderShips.
		/// </summary>
		private static float MinShipWeight ()
		{
				float val = 3e+006f;
				for (int i = 0; i<6; i++) {
						if (val > shipsWeight[i]&&!defenderShips.Contains((ShipType)(i+1))) {
								val = shipsWeight[i];
								break;
						}
				}
				
				return val;
		}
		
		/// <summary>
		/// Capacity is 15 up to level 5, 17 at level 6 and 19 at level 7. It then rises by 5 per
		/// level from 20 at level 8 to 60 at level 16, and by 10 per level from 70 at level 17;
		/// level 20 gives 100.
		/// </summary>
		public static int CountWormholeNPCCapacity (int level)
		{
				int capacity = 15;

				if (level > 5) {
						switch (level) {
						case 6:
								capacity = 17;
								break;
						case 7:
								capacity = 19;
								break;
						default:
								if (level >= 8 && level <= 16) {
										capacity = 20 + (level - 8) * 5;
								}
								if (level >= 17) {
										capacity = 70 + (level - 17) * 10;
								}
								break;
						}
				}

			
				return capacity;
		}

		/// <summary>
		/// Weight is the base weight times the given level's bonus / 100. cannonType must be 1..6
		/// and researchLevel a valid row of its table.
		/// </summary>
		public static float CountWormholeCannonWeight (CannonType cannonType, int researchLevel)
		{
				float weight = 0f;

				weight = cannonsStartWeight [(int)cannonType - 1] * ResearchTable.tables [ResearchType.Defence1 + ((int)cannonType - 1)] [researchLevel].bonus / 100f;

				return weight;
		}

		public static float CountWormholeShipWeight (ShipType shipType, int researchLevel)
		{
				float weight = 0f;
				
				weight = shipsStartWeight [(int)shipType - 1] * ResearchTable.tables [ResearchType.Attack1 + ((int)shipType - 1)] [researchLevel].bonus / 100f;
				
				return weight;
		}

	

		/// <summary>
		/// Sums the weight of every cannon and ship at the research level stored for its type. It
		/// uses the offsets GenerateOpponent writes: ships at type-1, cannons at 18 + type-1.
		/// </summary>
		internal static float CountWormholeNPCCapacity_Generated(OpponentInfoAdapter opponentInfo)
		{
				float capacity = 0f;
				for (int i = 0; i < opponentInfo.cannonsInSlots.Count; i++) {
						CannonType cannonType = (CannonType)opponentInfo.cannonsInSlots[i];
						int researchLevel = opponentInfo.researcheslevels [18 + opponentInfo.cannonsInSlots [i]-1];
						capacity += BattleGenerator.CountWormholeCannonWeight (cannonType, researchLevel);
				}

				for (int i = 0; i < opponentInfo.defenderShipQueue.Count; i++) {
						ShipType shipType = opponentInfo.defenderShipQueue [i];
						int researchLevel = opponentInfo.researcheslevels [(int)shipType-1];
						capacity += BattleGenerator.CountWormholeShipWeight (shipType, researchLevel);
				}
				return capacity;
		}

}

/// <summary>
/// Splits a total into shares proportional to integer parts.
/// </summary>
public class Vs_Ratio
{
		public List<int> items;

		/// <summary>
		/// The flag is not read. Starts with two equal parts of 1, cannons at index 0 and ships at
		/// index 1, as GenerateOpponent uses them.
		/// </summary>
		public Vs_Ratio (bool withFleet)
		{
				items = new List<int> ();
				items.Add (1);
				items.Add (1);
		}

		public Vs_Ratio (int[] parts)
		{
				items = new List<int> ();
				for (int i = 0; i < parts.Length; i++) {
						items.Add (parts [i]);
				}
		}

		/// <summary>
		/// The share is the part over the sum of all parts; for example, [3, 6] gives 1/3 for index
		/// 0.
		/// </summary>
		public float GetItemShare (int itemNum)
		{
				return (float)items [itemNum] / items.Sum ();
		}
}
