/*
 * Plain data holders for the startup payload. InitialInfoAdapter gathers building and research
 * levels, active research, building and ship tasks, resources, ships, cannons, achievements, map
 * events, bonus, loyalty and boost data, along with the player's level, experience, rating and
 * nick, in one object.
 */
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;
using UnityEngine;


public class InitialInfoAdapter
{
  public BuildingLevelsAdapter buildingsLevelAdapter;

  public ResearchLevelAdapter researchLevelAdapter;

  public ReserachUpgradingInfoAdapter activeResearchTasks;

  public StructureUpgraidingInfoAdapter activeBuildingsTasks;

  public ResourceAdapter userResources;

  public UserShipsAmountAdapter userShips;

  public CannonsInSlotsAdapter userCannons;

  public ShipBuildTaskAdapter shipActiveTask;

  public AchievementProgressAdapter achievements;

  public bool needUpdateMap;

  public int league;

  public int level;

  public int expAmount;

  public int ratingAmount;

  public string inAppId;

  public string nick;

  public long serverTime;

  /// <summary>
  /// Same MapEvent type as the lists in MapInfoAdapter, so two events match when their eventTime
  /// and opponentName match.
  /// </summary>
  public List<MapEvent> planetRestoreEvents;

  public List<MapEvent> opponentEvents;

  public bool[] wormHoles;

  public ActiveBonus activeBonus;

  public bool loyaltyReward;

  public int dayNumber;

  public int[] loyaltyRewards;

  public bool robot;

  public UserBoostsAdapter userBoosts;
  public string newsId;
}

namespace Assets.Scripts.Adapters
{
	/// <summary>
	/// Star and constellation numbers, plus the x and y coordinates of the last constellation.
	/// </summary>
	public class InitialPlanetInfo
	{
		public int starNumber;

		public int constellationNumber;

		public int lastConstellation_xCoordinate;

		public int lastConstellation_yCoordinate;
	}
}
