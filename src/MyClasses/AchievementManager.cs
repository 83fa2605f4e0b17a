/*
 * Holds the game's achievement table and routes progress into it. On Awake the component publishes
 * itself through the static achieveManager, fills Achievements from a fixed table of type, reward
 * points and optional target count, and caches the scene's AchievementMenu. Progress calls find an
 * entry by type and let Achievement apply the change. The cached menu refreshes only when
 * Achievement returns true, so Awake must run before any progress call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MyClasses
{
	public class AchievementManager : MonoBehaviour
	{
		/// <summary>
		/// Lookups return the first entry of a type, so list order decides which copy a duplicated
		/// type would use.
		/// </summary>
		public List<Achievement> Achievements;

		public Texture2D boxTexture;

		public GUIStyle GUIStyleAchievementEarned;

		public GUIStyle GUIStyleAchievementNotEarned;

		private Vector2 achievementScrollviewLocation = Vector2.zero;
				
		/// <summary>
		/// Sum of RewardPoints over earned entries; only UpdateRewardPointTotals sets it,
		/// recomputing from zero.
		/// </summary>
		private int currentRewardPoints;

		/// <summary>
		/// Sum of RewardPoints over every entry, earned or not, set in the same pass.
		/// </summary>
		private int potentialRewardPoints;

		/// <summary>
		/// Found by type in Awake. If the scene has no AchievementMenu it stays null, and any
		/// progress that returns true then throws a NullReferenceException in AchievementEarned.
		/// </summary>
		public AchievementMenu achivMenu;

		/// <summary>
		/// Static handle to the instance; each Awake overwrites it, so with several managers the
		/// last one to wake wins.
		/// </summary>
		public static AchievementManager achieveManager;

		private bool change = false;

		/// <summary>
		/// Sets the static handle first, then builds the list, and looks up the menu last.
		/// </summary>
		void Awake()
		{
			achieveManager = this;

			this.InitAchievements();

			achivMenu = (AchievementMenu)FindObjectOfType(typeof(AchievementMenu));
		}

		/// <summary>
		/// Replaces the list with a new one on every call, dropping any progress held by earlier
		/// entries. Each entry gets a type and reward points, plus a target count where one is
		/// given. For example, Defeat10Opponents is worth 20 points with a target of 10, while
		/// two-argument entries such as Vault1 use Achievement's two-argument constructor.
		/// </summary>
		private void InitAchievements()
		{
			Achievements = new List<Achievement>(); 
			
			Achievements.Add(new Achievement(AchievementType.PlaceCannonToSlot, 5));
			Achievements.Add(new Achievement(AchievementType.Vault1, 10));
			Achievements.Add(new Achievement(AchievementType.CrystallStorage1, 5));
			Achievements.Add(new Achievement(AchievementType.MetallStorage1, 5));
			// Portal2 and Shipyard2 pass a target of 2, matching the number in their names.
			Achievements.Add(new Achievement(AchievementType.Portal2, 5,2));
			Achievements.Add(new Achievement(AchievementType.Shipyard2, 5, 2));
			Achievements.Add(new Achievement(AchievementType.Build20Mosquitos, 5, 20));
			Achievements.Add(new Achievement(AchievementType.Build5Paladins, 5, 5));
			Achievements.Add(new Achievement(AchievementType.Scan3Systems, 5, 3));
			Achievements.Add(new Achievement(AchievementType.Defeat5Pirates, 10, 5));
			Achievements.Add(new Achievement(AchievementType.ScoutEnemy, 5));
			Achievements.Add(new Achievement(AchievementType.Destroy2PlasmaCannons, 10, 2));
			Achievements.Add(new Achievement(AchievementType.Destroy2Miniguns, 10, 2));
			Achievements.Add(new Achievement(AchievementType.Destroy2IonCannons, 10, 2));
			Achievements.Add(new Achievement(AchievementType.Launch3Rockets, 5, 3));
			Achievements.Add(new Achievement(AchievementType.PlaceC2ToSlot, 5));
			Achievements.Add(new Achievement(AchievementType.PlaceC4ToSlot, 40));
			Achievements.Add(new Achievement(AchievementType.PlaceC5ToSlot, 50));
			Achievements.Add(new Achievement(AchievementType.PlaceC6ToSlot, 75));

			// Hangar-filling entries pass no target, only reward points from 30 to 75.
			Achievements.Add(new Achievement(AchievementType.FillHangarWithPaladins, 30));
			Achievements.Add(new Achievement(AchievementType.FillHangarWithFalcons, 40));
			Achievements.Add(new Achievement(AchievementType.FillHangarWithRhinos, 50));
			Achievements.Add(new Achievement(AchievementType.FillHangarWithHurricanes, 50));
			Achievements.Add(new Achievement(AchievementType.FillHangarWithGoliaths, 75));

            Achievements.Add(new Achievement(AchievementType.Lab1, 10)); 
            Achievements.Add(new Achievement(AchievementType.Ark3, 20, 3));
			Achievements.Add(new Achievement(AchievementType.Ark4, 50, 4));
			Achievements.Add(new Achievement(AchievementType.Hangar1, 15));
			// Three tiers whose target equals the count in the name: 100, 1000 and 10000 for 250,
			// 500 and 1000 points.
			Achievements.Add(new Achievement(AchievementType.DefendBase100Times, 250, 100));
			Achievements.Add(new Achievement(AchievementType.DefendBase1000Times, 500, 1000));
			Achievements.Add(new Achievement(AchievementType.DefendBase10000Times, 1000, 10000));
			
			Achievements.Add(new Achievement(AchievementType.WinPirateUsingOnlyL1, 10));
			Achievements.Add(new Achievement(AchievementType.WinPirateUsingOnlyL1_1, 50));
			Achievements.Add(new Achievement(AchievementType.WinPirateUsingOnlyL2, 50));
			Achievements.Add(new Achievement(AchievementType.WinPirateUsingOnlyL2_1, 10));
			Achievements.Add(new Achievement(AchievementType.WinPirateUsingOnlyL3, 30));
			Achievements.Add(new Achievement(AchievementType.WinPirateUsingOnlyH1, 50));
			Achievements.Add(new Achievement(AchievementType.WinPirateUsingOnlyH2, 50));
			Achievements.Add(new Achievement(AchievementType.WinPirateUsingOnlyH3, 50));

			Achievements.Add(new Achievement(AchievementType.WinOpponentUsingOnlyL1, 20));
			Achievements.Add(new Achievement(AchievementType.WinOpponentUsingOnlyL1_1, 50));
			Achievements.Add(new Achievement(AchievementType.WinOpponentUsingOnlyL2, 50));
			Achievements.Add(new Achievement(AchievementType.WinOpponentUsingOnlyL3, 30));
			Achievements.Add(new Achievement(AchievementType.WinOpponentUsingOnlyH1, 50));
			Achievements.Add(new Achievement(AchievementType.WinOpponentUsingOnlyH2, 50));
			Achievements.Add(new Achievement(AchievementType.WinOpponentUsingOnlyH3, 50));

			Achievements.Add(new Achievement(AchievementType.WinWormholeUsingOnlyL1, 50));
			Achievements.Add(new Achievement(AchievementType.WinWormholeUsingOnlyL2, 50));
			Achievements.Add(new Achievement(AchievementType.WinWormholeUsingOnlyH1, 50));
			Achievements.Add(new Achievement(AchievementType.WinWormholeUsingOnlyH2, 50));
			Achievements.Add(new Achievement(AchievementType.WinWormholeUsingOnlyH3, 50));

			// All eighteen Deploy entries are worth 75 points and pass no target, so the counts in
			// their names are not used as targets here.
			Achievements.Add(new Achievement(AchievementType.Deploy100L1AndWinPirates, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy100L1AndWinOpponent, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy90L1AndWinWormhole, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy35L2AndWinPirates, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy35L2AndWinOpponent, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy30L2AndWinWormhole, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy30L3AndWinPirates, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy30L3AndWinOpponent, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy27L3AndWinWormhole, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy20H1AndWinPirates, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy20H1AndWinOpponent, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy18H1AndWinWormhole, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy10H2AndWinPirates, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy10H2AndWinOpponent, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy9H2AndWinWormhole, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy7H3AndWinPirates, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy7H3AndWinOpponent, 75));
			Achievements.Add(new Achievement(AchievementType.Deploy6H3AndWinWormhole, 75));

			// Targets 3 and 7 match the counts in the names.
			Achievements.Add(new Achievement(AchievementType.Collect3DebrisField, 10, 3));
			Achievements.Add(new Achievement(AchievementType.Scan7Systems, 30, 7));

			// Opponent ladder: the first win has no target, then targets 10, 25, 50, 100 and 250
			// pay 20, 50, 75, 100 and 150 points.
			Achievements.Add(new Achievement(AchievementType.DefeatOpponent, 10));
			Achievements.Add(new Achievement(AchievementType.Defeat10Opponents, 20, 10));
			Achievements.Add(new Achievement(AchievementType.Defeat25Opponents, 50, 25));
			Achievements.Add(new Achievement(AchievementType.Defeat50Opponents, 75, 50));
			Achievements.Add(new Achievement(AchievementType.Defeat100Opponents, 100, 100));
			Achievements.Add(new Achievement(AchievementType.Defeat250Opponents, 150, 250));

			// Pirate ladder with targets from 30 to 1000, paying 20 to 150 points.
			Achievements.Add(new Achievement(AchievementType.Defeat30Pirates, 20, 30));
			Achievements.Add(new Achievement(AchievementType.Defeat100Pirates, 50, 100));
			Achievements.Add(new Achievement(AchievementType.Defeat200Pirates, 75, 200));
			Achievements.Add(new Achievement(AchievementType.Defeat400Pirates, 100, 400));
			Achievements.Add(new Achievement(AchievementType.Defeat1000Pirates, 150, 1000));

			// Wormhole ladder built the same way: one win, then targets 10, 20, 40 and 100.
			Achievements.Add(new Achievement(AchievementType.WinWormhole, 20));
			Achievements.Add(new Achievement(AchievementType.Win10Wormholes, 50, 10));
			Achievements.Add(new Achievement(AchievementType.Win20Wormholes, 75, 20));
			Achievements.Add(new Achievement(AchievementType.Win40Wormholes, 100, 40));
			Achievements.Add(new Achievement(AchievementType.Win100Wormholes, 150, 100));

			// Targets go up to 1000000, an int literal well below int.MaxValue (2147483647).
			Achievements.Add(new Achievement(AchievementType.Win10000Times, 250, 10000));
			Achievements.Add(new Achievement(AchievementType.Win100000Times, 500, 100000));
			Achievements.Add(new Achievement(AchievementType.Win1000000Times, 1000, 1000000));

			// All three need 5 launches; the points rise 5, 10, 15.
			Achievements.Add(new Achievement(AchievementType.Launch5S1, 5, 5));
			Achievements.Add(new Achievement(AchievementType.Launch5S2, 10, 5));
			Achievements.Add(new Achievement(AchievementType.Launch5S4, 15, 5));

			// Cannon targets are 20 and 50, ship targets 50 and 200.
			Achievements.Add(new Achievement(AchievementType.Destroy20Cannons, 15, 20));
			Achievements.Add(new Achievement(AchievementType.Destroy50Cannons, 20, 50));
			Achievements.Add(new Achievement(AchievementType.Destroy50Ships, 15, 50));
			Achievements.Add(new Achievement(AchievementType.Destroy200Ships, 20, 200));

			Achievements.Add(new Achievement(AchievementType.Steal50000Titanium, 30, 50000));
			Achievements.Add(new Achievement(AchievementType.Steal200000Titanium, 30, 200000));
			Achievements.Add(new Achievement(AchievementType.Steal200000Crystall, 30, 200000));


			// Plain variants give 20 points and the _1 variants 50; S5 appears only as S5_1.
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS1, 20));
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS1_1, 50));
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS2, 20));
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS2_1, 50));
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS3, 20));
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS3_1, 50));
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS4, 20));
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS4_1, 50));
			Achievements.Add(new Achievement(AchievementType.WinPirateOnlyS5_1, 50));

			Achievements.Add(new Achievement(AchievementType.WinWithoutRockets, 50));
			Achievements.Add(new Achievement(AchievementType.WinWithoutRockets_1, 100));


			Achievements.Add(new Achievement(AchievementType.WinOpponentOnlyS1, 50));
			Achievements.Add(new Achievement(AchievementType.WinOpponentOnlyS2, 50));
			Achievements.Add(new Achievement(AchievementType.WinOpponentOnlyS3, 50));
			Achievements.Add(new Achievement(AchievementType.WinOpponentOnlyS4, 50));
			Achievements.Add(new Achievement(AchievementType.WinOpponentOnlyS5, 50));

			Achievements.Add(new Achievement(AchievementType.WinWormholeOnlyS1, 50));
			Achievements.Add(new Achievement(AchievementType.WinWormholeOnlyS2, 50));
			Achievements.Add(new Achievement(AchievementType.WinWormholeOnlyS3, 50));
			Achievements.Add(new Achievement(AchievementType.WinWormholeOnlyS4, 50));
			Achievements.Add(new Achievement(AchievementType.WinWormholeOnlyS5, 50));

			// Worth 150 points, with no target argument.
			Achievements.Add(new Achievement(AchievementType.Launch17RocketsInBattle, 150));

			// The largest target in the table, 1000000000, is still below int.MaxValue of
			// 2147483647.
			Achievements.Add(new Achievement(AchievementType.Steal10000000Resources, 250, 10000000));
			Achievements.Add(new Achievement(AchievementType.Steal100000000Resources, 500, 100000000));
			Achievements.Add(new Achievement(AchievementType.Steal1000000000Resources, 1000, 1000000000));

			// Ship-building tiers of 100000, 1000000 and 10000000 for 250, 500 and 1000 points.
			Achievements.Add(new Achievement(AchievementType.Build100000Ships, 250, 100000));
			Achievements.Add(new Achievement(AchievementType.Build1000000Ships, 500, 1000000));
			Achievements.Add(new Achievement(AchievementType.Build10000000Ships, 1000, 10000000));

		}

		/// <summary>
		/// Logs one error per entry with negative RewardPoints and one per repeated type, and
		/// leaves the list unchanged. For example, a type listed three times yields two duplicate
		/// errors.
		/// </summary>
		private void ValidateAchievements()
		{
			List<AchievementType> usedIDs = new List<AchievementType>();
			
			foreach(Achievement currentAchievement in Achievements)
			{
				if(currentAchievement.RewardPoints < 0)
					Debug.LogError("AchievementManager::ValidateAchievements() - Achievement with negative RewardPoints! "+currentAchievement.achType.ToString()+" gives "+currentAchievement.RewardPoints+" points!");
				
				if(usedIDs.Contains(currentAchievement.achType))
					Debug.LogError("AchievementManager::ValidateAchievements() - Duplicate achievement names! " + currentAchievement.achType.ToString() + " found more than once!");
				
				// Recorded after the check, so the first occurrence of a type is never reported.
				usedIDs.Add(currentAchievement.achType);
			}
		}

		/// <summary>
		/// Linear search in list order. Returns null when no entry has the type, which both
		/// progress methods treat as an unknown achievement.
		/// </summary>
		public Achievement GetAchievementByType(AchievementType achievementType)
		{
			return Achievements.FirstOrDefault<Achievement>(achievement => achievement.achType == achievementType);
		}

		/// <summary>
		/// Filters, in list order, to entries that are Opened and not rewardCollected, then picks
		/// by index. For example, with A opened and collected and B and C opened and not collected,
		/// number 1 returns C. An index outside the filtered list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private Achievement GetOpen_NonCollectedAchievementByNumber(int achievementNumber)
        {
			List<Achievement> list = Achievements.ToList().FindAll(item => item.Opened && !item.rewardCollected);

           return list.ElementAt(achievementNumber);
		}

		/// <summary>
		/// Recomputes both totals from zero in one pass. For example, entries worth 5 (earned) and
		/// 10 (not earned) give current 5 and potential 15.
		/// </summary>
		private void UpdateRewardPointTotals()
		{
			currentRewardPoints = 0;
			potentialRewardPoints = 0;
			
			foreach(Achievement currentAchievement in Achievements)
			{
				if(currentAchievement.Earned)
				{
					currentRewardPoints += currentAchievement.RewardPoints;
				}
				
				potentialRewardPoints += currentAchievement.RewardPoints;
			}
		}

		/// <summary>
		/// The achievement itself is not passed on; the cached menu is only asked to update as a
		/// whole.
		/// </summary>
		private void AchievementEarned(Achievement achievement)
		{
			achivMenu.UpdateAchieveMenu();
		}

		/// <summary>
		/// Unknown types are logged as errors and ignored. The menu refreshes only when AddProgress
		/// returns true.
		/// </summary>
		public void AddProgressToAchievement(AchievementType achievementType, int progressAmount)
		{
			Achievement achToProg = GetAchievementByType(achievementType);

			if (achToProg == null)
			{
				Debug.LogError("AchievementManager::AddProgressToAchievement() - Trying to add progress to an achievemnet that doesn't exist: " + achievementType.ToString());
				return;
			}

			if (achToProg.AddProgress(progressAmount))
			{
				AchievementEarned(achToProg);
			}
		}

		/// <summary>
		/// Same flow as AddProgressToAchievement but replaces progress through SetProgress, and an
		/// unknown type is logged as a warning, not an error.
		/// </summary>
		public void SetProgressToAchievement(AchievementType achievementType, int newProgress)
		{
			Achievement achToProg = GetAchievementByType(achievementType);
			
			if(achToProg == null)
			{
				Debug.LogWarning("AchievementManager::SetProgressToAchievement() - Trying to add progress to an achievemnet that doesn't exist: " + achievementType.ToString());
				return;
			}

			if (achToProg.SetProgress(newProgress))
			{
				AchievementEarned(achToProg);
			}
		}
	}
}
