/*
 * Runs one fleet battle between an attacking fleet and a defending base of cannons, hangar ships,
 * captains and an optional totem, as a fixed-step simulation driven from FixedUpdate. Every fifth
 * FixedUpdate advances timeStamp by 100, counts spell cooldowns down, spawns at most one queued
 * unit per side through GenerateNextShip, and lets MainShootLoop fire units and rockets and apply
 * due spells. Units take their random numbers from UniverseSystemInfo.globalRandoms, read at
 * globalRandomIndex in a fixed order. A replay seeded with the logged index and fed the logged
 * waves, captains and spells from BattleReplayLog therefore draws the same numbers in the same
 * order. A live battle gets its random index from the server, records every wave, captain and
 * spell, and posts that report when it ends. State is shared through many static fields, and
 * ClearScene resets it by calling Awake and Start again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.PublicEnum;
using GlobalMap;
using BattleType = BattleController.BattleType;

public class BattleController : MonoBehaviour
{
	public string testBattleJson;

	/// <summary>
	/// Planet under attack. Its solar system and id go into the battle report, and its name and
	/// level go into statistics.
	/// </summary>
	public static DataLayer.DBPlanet selectedForActionsPlanet;

	/// <summary>
	/// Set in Awake to the latest instance. GetInstance returns it, so the static helpers here work
	/// against a single live controller.
	/// </summary>
	private static BattleController _battleController;
	
	public BattleMenu menu;
	/// <summary>
	/// Spawn points for attacker ships, used in a cycle by FindAttackerShipPosition.
	/// placePointsDefence serves defender units the same way.
	/// </summary>
	public List<Transform> placePointsAttack = new List<Transform>();
	public List<Transform> placePointsDefence = new List<Transform>();
	public int armyCurrentCost;
	/// <summary>
	/// Mana for spells, kept between 0 and UniverseSystemInfo.manaPool by the setter. With a pool
	/// of 90, Start sets 30, and subtracting a cost of 40 leaves 0 rather than -10.
	/// </summary>
	public int currentManaAmount
	{
		get { return _currentManaAmount;}
		set 
		{
			_currentManaAmount = Mathf.Clamp(value, 0, UniverseSystemInfo.manaPool);
		}
	}
	private int _currentManaAmount;
	
	/// <summary>
	/// Cannon positions by slot index. Start fills this from the environment's main asteroids, and
	/// cannonTypes[i] is placed at cannonPlaces[i].
	/// </summary>
	public Transform[] cannonPlaces ;
	/// <summary>
	/// Cannon prefabs indexed by CannonType minus one, since CannonType.Null has no prefab.
	/// </summary>
	public GameObject[] cannonsPrefab;
	public GameObject slotPrefab;
	public CannonType[] cannonTypes ;
	/// <summary>
	/// Cannon objects created by InitCannonsAndTotem, kept so DeleteAllCannons can destroy them
	/// later.
	/// </summary>
	private List<GameObject> cannonsListObj = new List<GameObject>();
	
	
	public Transform shipsContainer;
	public Transform cannonsContainer;
	
	//unitControllsField
	public List<SimpleUnit> unitControllsAttacker;
	/// <summary>
	/// Live defender units: cannons, hangar ships and defender captains. Units leave through
	/// DeleteUnit, and an empty list ends the battle in FixedUpdate.
	/// </summary>
	public List<SimpleUnit> unitControllsDefender;
	
	//rockets
	[HideInInspector]
	public List<SimpleRocket> rocketsListAttacker;
	[HideInInspector]
	public List<SimpleRocket> rocketsListDefender;
	[HideInInspector]
	public List<RocketGenerator> rocketGeneratorsListAttacker;
	[HideInInspector]
	public List<RocketGenerator> rocketGeneratorsListDefender;
	
	//Spells
	public List<SpellAction> spellList;
	/// <summary>
	/// One entry for each spell that reached its fire time, with success set by ApplySpell. The
	/// list is sent as the report's boosts and is counted for statistics.
	/// </summary>
	public List<SpellActionAdapter> spellListForServer;
	/// <summary>
	/// Spell chosen in the menu. SpellType.Null means a tap selects nothing to cast on.
	/// </summary>
	public SpellType selectedSpellType;
	/// <summary>
	/// Remaining cooldown per spell, in timestamp units. FixedUpdate lowers each value by 100 per
	/// tick and pins it at 0.
	/// </summary>
	public int[] spellsTimers = new int[5];
	public int[] spellsTimersMax = new int[5];
	/// <summary>
	/// Extra cooldown added to every ready spell whenever any spell is cast.
	/// </summary>
	public int spellsGlobalReload = 1000;
	
	/// <summary>
	/// Ship prefabs indexed by ShipType minus one.
	/// </summary>
	public GameObject[] agentsPrefabAttacker;
	public GameObject[] agentsPrefabDefender;
	
	public Transform spawn_A ;
	public Transform spawn_D ;
	public Transform massSpellTarget;
	
	private static bool _battleEnd;

	public static bool battleEnd
	{
		get { return _battleEnd; }
		set { _battleEnd = value; }
	}
	
	//Waves
	public List<ShipType> waveAttacker;
	public List<ShipType> waveDefender;
	/// <summary>
	/// Every wave launched, holding its attacker ships and start time, as added by StartWave. It
	/// becomes the report's waveList and is the source for CountLostInBattleShips.
	/// </summary>
	public List<WaveForServer> waveForServer;

	//capitans
	public List<CapitainsForServ> captainsForServ;

	//random
	public int globalRandomIndex;
	
	/// <summary>
	/// Per-spell counter behind CountSpellCost, indexed by SpellType. Casting raises it, so each
	/// use of a spell makes the next one dearer.
	/// </summary>
	private int[] spellUsageCount;
	private BattleNumbersAdapter battleNums;
	

	/// <summary>
	/// Waves launched so far, raised by StartWaveSetFlagAndTimer. A value of 0 means no wave has
	/// started, which keeps the end-of-battle handling from running.
	/// </summary>
	public int currentWaveNumber;
	
	private bool _globalStop;
	
	/// <summary>
	/// While true, the simulation is paused and FixedUpdate does nothing. StopAllUnitTimers writes
	/// this flag together with every unit's stopTimer.
	/// </summary>
	public bool globalStop
	{
		get{return _globalStop;}
		set{_globalStop = value;}
	}
	
	/// <summary>
	/// Gains 20 per FixedUpdate. Reaching 100 triggers one simulation tick and takes it back to 0.
	/// </summary>
	private long timer;
	/// <summary>
	/// Battle time, raised by 100 per tick. Spell fire times, the focus end, replay wave starts and
	/// the replay retreat time are all matched against it with ==, so only values that are
	/// multiples of 100 can match.
	/// </summary>
	public long timeStamp;
	
	private int placeBig;
	/// <summary>
	/// Cursor into placePointsAttack for the next attacker spawn. StartWaveSetFlagAndTimer resets
	/// it to 0 at every wave.
	/// </summary>
	private int placeLittle;
	/// <summary>
	/// Cursor into placePointsDefence for the next defender spawn, also reset at every wave.
	/// </summary>
	private int placeForDefenderFleet;
	
	private Rect areaForButton;
	private Rect areaForButton2;
	
	private Rect areaForCannonHealthBar;
	private Rect areaForShipHealthBar;
	
	private Rect middleRect;
	/// <summary>
	/// True while the wave menu is open. OnGUI draws its area only while this is false.
	/// </summary>
	private bool openWaveMenu;
	/// <summary>
	/// True while StartWaveSetFlagAndTimer waits out the portal time after a wave starts.
	/// </summary>
	private bool battleInProcess;
	
	public BattleReplayLog battleReplayLog;
	
	private bool isReplay;
	
	public LayerMask cannonsMask;
    public LayerMask totemMask;
	
	/// <summary>
	/// Screen height divided by 1536, used to size the GUI rectangles. At 768 pixels it is 0.5.
	/// </summary>
	private float scale;
	
	//ship prices
	public List<UnitCosts> shipCosts;

    //spells startPosition
    public Transform startSpellTransform;

    //Focus
    public static bool focusActive;
    /// <summary>
    /// Copies of the static focus state, refreshed each Update so they appear on the component in
    /// the Inspector.
    /// </summary>
    public bool focus;
    /// <summary>
    /// Timestamp at which MainShootLoop clears focusActive and focusTarget. The check is an exact
    /// match.
    /// </summary>
    public static long focusEndTime;
    public int focusTime;
    /// <summary>
    /// Defender that attacker rockets prefer while focus is active. It is set by the Focus spell.
    /// </summary>
    public static SimpleUnit focusTarget;
    //for CaptainBehaviour
    public static SimpleUnit superTarget;
    /// <summary>
    /// Captain2 units of each side. SelectRocketValueTarget sends rockets at the living enemy one
    /// before it considers focus or ordinary targets.
    /// </summary>
    public static SimpleUnit superTarget_Def;
    
    
    //Overkilling
    public static Transform defencePlatform;


    /// <summary>
    /// Set when a wave's portal time runs out while the battle goes on. Together with a full fleet
    /// in the menu, it keeps FixedUpdate running even when the attacker has no units.
    /// </summary>
    public bool canOpenPortal = false;
	
	/// <summary>
	/// Makes the end-of-battle work in FixedUpdate run once. FixedUpdate still reaches that code on
	/// every step after the battle ends.
	/// </summary>
	private bool onceEndBattle;
	
	/// <summary>
	/// Next shipID for attacker ships, counting from 0. Defender ships count from 1000 in
	/// shipDefenceIterator, cannons use 601 plus their slot, and captains use -100.
	/// </summary>
	private int shipIterator;
	
	public SendToServerWaveFormat replayNewLog;
	
	/// <summary>
	/// Set once the result is final: when the server answers, on a network error, or at once for
	/// replay, story and fake battles. wasErrorInBattle tells whether the battle failed.
	/// </summary>
	public static bool battleReallyEnd;
	public static bool attackerWin;

    public static BattleRewardAdapter battleRewards;
	public static bool wasErrorInBattle = false;

	/// <summary>
	/// Fake, Fake2 and CutScene act only while BattleFake is set. The three Scout types enable tap
	/// info on defenders, and Replay takes its waves, captains and spells from battleReplayLog.
	/// </summary>
	public enum BattleType
	{
		Fake,
		Fake2,
		CutScene,
		
		Scout,
		Attack,
		Replay,
		WormHoleScout,
		WormHoleAttack,
		RevengeScout,
		RevengeAttack
	}
	public static BattleType battleType = BattleType.Attack;

	public static bool BattleFake = false;
	
	/// <summary>
	/// Level of each cannon slot, parallel to cannonTypes. It indexes SlotTable for extra cannon HP
	/// and feeds the slot's level display.
	/// </summary>
	public List<byte> slotLevels;

	/// <summary>
	/// Ends the battle as a loss for the attacker. In replays, FixedUpdate sets it from the log's
	/// retreat timestamp.
	/// </summary>
	public bool retreat = false;
	private int shipDefenceIterator;
	
	// Mass spell area
	private Rect massSpellRect;
	
	private static WormHoleData _selectedWormHole = null;
	/// <summary>
	/// The setter stores a new WormHoleData built from the assigned value, not the assigned object
	/// itself. Assigning null clears it.
	/// </summary>
	public static WormHoleData selectedWormHole
	{
		get { return _selectedWormHole; }
		set { if (value != null) _selectedWormHole = new WormHoleData(value); else _selectedWormHole = null; }
	}

	public int currentTimeStamp;
	
	// Test F2
	[SerializeField]
	private List<ShipType> attackerWaveFake2;
	
	[SerializeField]
	private CannonType[] defenderCannonFake2;
	[SerializeField]
	private List<byte> defenderSlotLevelFake2;
	[SerializeField]
	private List<ShipType> defenderWaveFake2;
	
	// CUT SCENE
	public List<ShipType> attackerWaveCutScene;
	
	[SerializeField]
	private CannonType[] defenderCannonCutScene;
	[SerializeField]
	private List<byte> defenderSlotLevelCutScene;
	[SerializeField]
	private List<ShipType> defenderWaveCutScene;
	
	private bool newMove = false;

	/// <summary>
	/// Requests a captain of summonCaptainType. GenerateNextShip launches it on the next tick that
	/// still has attacker ships queued, then clears the flag.
	/// </summary>
	[SerializeField]
	public bool summonCapitan = false;
	//в бой будет закидываться следующий капитан
	[SerializeField]
	public CapitanType summonCaptainType;

	
	//totemSettings
	private bool totemApply = false;
	// есть ли эффект у тотема
	
	public ShieldType totemAura ;
	// тип эффекта тотема
	
	public GameObject totemObject;
	// модель тотема
	
	private Transform captainTransform; 
	// позиция капитана
	
	public bool availableReinforceBtn = true;
	
	/// <summary>
	/// One flag per entry in the replay log's captain list, so each logged captain is summoned
	/// once. Start sizes it to 15.
	/// </summary>
	private bool[] alreadyUsedCapitans;
	
	/// <summary>
	/// Totem code from the adapter or the replay log. 0 means no totem, values above 0 are read as
	/// a ShieldType, and values of 100 and above also load a numbered story totem model.
	/// </summary>
	public int useTotem = 0;
	
	public static bool extraExplosion = false;

	public int[] totemEffect1Chance = new int[3];
	public int[] totemEffect2Chance = new int[3];
	
	#region STORY BATTLE PARAMS

	/// <summary>
	/// Queue of defender captains. GenerateNextShip spawns the first one each tick and removes it
	/// from the queue.
	/// </summary>
	public List<CapitanType> defenderCaptainsList = null;
	
	/// <summary>
	/// Defender Captain2 of a story battle, kept so that later waves can regenerate it instead of
	/// spawning another.
	/// </summary>
	private SimpleUnit storyWhale = null;
	public static bool storyBattle = false;
	public static GMSolarSystemController story_selectedSystemControll = null;

	#endregion
	
	public static BattleController GetInstance()
	{
		return _battleController;
	}

	/// <summary>
	/// Sets up the local battles that run without the server when BattleFake is set. Other battle
	/// types pass through this method unchanged.
	/// </summary>
	public void FakeBattleReplay()
	{
		if(BattleFake)
		{
			// Both sides get copies of the player's own research levels.
			UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>(UniverseSystemInfo.researchsLevels);
			UniverseSystemInfo.attackerResearchLevels = new Dictionary<ResearchType, int>(UniverseSystemInfo.researchsLevels);

			if(battleType == BattleType.Fake)
			{
				// Fake battle: two Light1 ships against one Cannon1 in a level 1 slot.
				waveAttacker.Clear();
				waveAttacker.Add(ShipType.Light1);
				waveAttacker.Add(ShipType.Light1);
				
				cannonTypes = new CannonType[] {CannonType.Cannon1};
				slotLevels = new List<byte> ();
				slotLevels.Add (1);
				InitCannonsAndTotem(false);
				
				// Fixed random start index, used in place of the one StartBattle gets from the
				// server.
				globalRandomIndex = 2;
				
				battleRewards = new BattleRewardAdapter ();
				battleRewards.winRating = 1;
				battleRewards.loseRating = -10;
				battleRewards.metallCost = 0;
				battleRewards.crystallCost = 0;
				
				// Empty fleet counts for the menu, plus one captain counter per attack boost.
				menu.availableFleet = new int[6];
				menu.currentCaps = new int[AdaptersManager.Instance ().InitialInfo.userBoosts.att.Length];
				menu.captain = -1;
				
				// Unlike Fake2 and CutScene, the Fake battle starts the menu timer and the first
				// wave here.
				menu.StartBattleTimer();
				StartWave();
			}

			if(battleType == BattleType.Fake2)
			{
				waveAttacker.Clear();
				// waveAttacker now refers to the serialized attackerWaveFake2 list itself, so
				// ships removed during the battle are removed from that list as well. The same
				// holds for waveDefender below.
				waveAttacker = attackerWaveFake2;
				
				cannonTypes = defenderCannonFake2;
				slotLevels = defenderSlotLevelFake2;
				InitCannonsAndTotem(false);
				
				waveDefender.Clear();
				waveDefender = defenderWaveFake2;
				
				globalRandomIndex = 2;
				
				battleRewards = new BattleRewardAdapter ();
				battleRewards.winRating = 1;
				battleRewards.loseRating = -10;
				battleRewards.metallCost = 0;
				battleRewards.crystallCost = 0;
				
				menu.availableFleet = new int[6];
				menu.currentCaps = new int[AdaptersManager.Instance ().InitialInfo.userBoosts.att.Length];
				menu.captain = -1;
			}
			
			if(battleType == BattleType.CutScene)
			{
				// Обнуление исследований
				Dictionary<ResearchType, int> noRes = new Dictionary<ResearchType, int>();
				// Builds a table at level 0 for every ResearchType value from 0 up to the member
				// count, then gives both sides a copy.
				for(int z = 0; z < System.Enum.GetValues(typeof(ResearchType)).Length; z++)
				{
					noRes.Add((ResearchType)z, 0);
				}
				UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>(noRes);
				UniverseSystemInfo.attackerResearchLevels = new Dictionary<ResearchType, int>(noRes);
				
				waveAttacker.Clear();
				waveAttacker = attackerWaveCutScene;
				
				cannonTypes = defenderCannonCutScene;
				slotLevels = defenderSlotLevelCutScene;
				InitCannonsAndTotem(false);
				
				waveDefender.Clear();
				waveDefender = defenderWaveCutScene; 
				
				globalRandomIndex = 2;
				
				battleRewards = new BattleRewardAdapter ();
				battleRewards.winRating = 1;
				battleRewards.loseRating = -10;
				battleRewards.metallCost = 0;
				battleRewards.crystallCost = 0;
				
				menu.availableFleet = new int[6];
				menu.currentCaps = new int[AdaptersManager.Instance ().InitialInfo.userBoosts.att.Length];
				menu.captain = 0;
				
				// The cut scene starts with a captain request pending, which is launched along
				// with the first attacker ship.
				summonCapitan = true;
			}
		}
	}
	
	/// <summary>
	/// Resets per-battle state. ClearScene calls this again together with Start, so everything here
	/// must also work when it runs a second time.
	/// </summary>
	void Awake () 
	{
		scale = Screen.height / 1536f;
		retreat = false;
		openWaveMenu = false;
		battleInProcess = false;
		_battleController = this;
		// The simulation starts paused. StopAllUnitTimers(false) at the first wave unpauses it.
		globalStop = true;
		timer = 0;
		timeStamp = 0;
		globalRandomIndex = 0;
		onceEndBattle = false;
		wasErrorInBattle = false;
		
		shipIterator = 0;
		shipDefenceIterator = 1000;
		
		// Requires an active object named ShipYard in the scene. GameObject.Find returns null
		// without one, and reading transform then throws.
		defencePlatform = GameObject.Find("ShipYard").transform;
		
		extraExplosion = false;
	}

	/// <summary>
	/// Builds the screen layouts and fresh lists for a new battle. ClearScene runs this again.
	/// </summary>
	void Start ()
	{
		if(Debug.isDebugBuild) Debug.Log("Start in battle controll");
		
		scale = Screen.height / 1536f;
		
		areaForButton = new Rect (Screen.width - 400 * scale, Screen.height - 150 * scale, 400 * scale, 150 * scale); 
		areaForButton2 = new Rect (0 * scale, Screen.height - 150 * scale, 450 * scale, 150 * scale);
		
		areaForCannonHealthBar = new Rect (Screen.width - 400 * scale, 0, 400 * scale, Screen.height/2); 
		
		areaForShipHealthBar = new Rect (0, 0, 400 * scale, Screen.height * 0.7f);
		
		middleRect = new Rect (Screen.width / 2 - 750 * scale, Screen.height / 2 - 500 * scale, 1500 * scale, 1000 * scale);
		
		massSpellRect = new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height * 0.6f);
		
		battleEnd = false;
		battleReallyEnd = false;
		canOpenPortal = false;

		summonCapitan = false;
		totemApply = false;

		currentWaveNumber = 0;
		armyCurrentCost = 0;
		// A battle starts with a third of the mana pool: a pool of 90 gives 30.
		currentManaAmount = UniverseSystemInfo.manaPool / 3;
		
		selectedSpellType = SpellType.Null;
		
		spellsTimers = new int[5];
		alreadyUsedCapitans = new bool[15];
		spellsTimersMax = new int[5];
		
		// Mass spells start at 4 and the rest at 0. CountSpellCost therefore gives 7 for a first
		// mass spell and 3 for a first single-target one.
		spellUsageCount = new int[6];
		
		spellUsageCount[(int)SpellType.MassDamage] = 4;
		spellUsageCount[(int)SpellType.MassFreeze] = 4;
		
		//units
		unitControllsAttacker = new List<SimpleUnit>();
		unitControllsDefender = new List<SimpleUnit>();
		
		//rockets
		rocketsListAttacker = new List<SimpleRocket>();
		rocketsListDefender = new List<SimpleRocket>();
		rocketGeneratorsListAttacker = new List<RocketGenerator>();
		rocketGeneratorsListDefender = new List<RocketGenerator>();
		
		//spells
		spellList = new List<SpellAction>();
		spellListForServer = new List<SpellActionAdapter>();
		
		//waves
		waveAttacker = new List<ShipType>();
		// Unlike waveAttacker, waveDefender is not replaced here, so a defender fleet set before
		// ClearScene carries over.
		waveForServer = new List<WaveForServer>();
		
		//capitans
		captainsForServ = new List<CapitainsForServ>();
		//ships
		InitShipCosts();
		
		// Cannon slots come from the environment's main asteroids, so their count limits how many
		// cannons InitCannonsAndTotem places.
		cannonPlaces = new Transform[menu.environmentController.mainAsteroids.Length];
		cannonPlaces = menu.environmentController.mainAsteroids;

		availableReinforceBtn = true;
	}

	/// <summary>
	/// Gives every spell that is off cooldown half its reload as a starting cooldown, read from the
	/// attacker's research. A reload of 4000 becomes 2000. Spells already cooling down keep their
	/// timers.
	/// </summary>
	public void StartSpellColldown()
	{
		SpellParam param;
		for(int i=0;i<spellsTimers.Length;i++)
		{
			param = SpellsInfo.GetSpellInfo((SpellType)i, UniverseSystemInfo.attackerResearchLevels);
			if (spellsTimers[i] <= 0){
				spellsTimers[i] += param.reload/2;
				spellsTimersMax[i] += param.reload/2;
			}

		}
	}

	/// <summary>
	/// Builds shipCosts indexed by ShipType, with an empty entry at 0 so that list index and enum
	/// value line up.
	/// </summary>
	private void InitShipCosts()
	{
		shipCosts = new List<UnitCosts>();
		shipCosts.Add(new UnitCosts());	// для ShipType.Null;
		for(int i = 1; i < System.Enum.GetNames(typeof(ShipType)).Length; i++)
		{
			shipCosts.Add(FleetInfo.GetShipCosts((ShipType)i));
		}
	}
	
	/// <summary>
	/// While the battle can go on, this ticks the simulation and returns early. Otherwise it falls
	/// through to the end-of-battle code, which runs on every later step but acts only once.
	/// </summary>
	void FixedUpdate()
	{
		if (!globalStop)
		{
			if (battleType == BattleType.Replay && (timeStamp > 0))
			{
				// Retreat holds only on the step whose timestamp equals the logged one. A logged 0
				// means no retreat, and the timeStamp > 0 guard keeps it from matching at the
				// start.
				retreat = battleReplayLog.clientBattleRequest.retreatTimeStamp == timeStamp;
			}
			
			// The battle goes on while time is below 150000 and the attacker still has something:
			// live units, an openable portal with a full fleet, queued ships, or a replay in
			// progress. Defenders must also remain, with no retreat.
			if (timeStamp < 150000)
			{
				if (unitControllsAttacker.Count > 0 || (canOpenPortal && menu.CheckFullFleet ()) || waveAttacker.Count > 0 || menu.CheckReplay ())
				{
					if (unitControllsDefender.Count > 0 && !retreat)
					{
						// Five steps of 20 make one tick of 100 timestamp units.
						timer += 20;
						if (timer == 100)
						{
							timer -= 100;
							timeStamp += 100;
							for(int i = 0; i < spellsTimers.Length; i++)
							{
								if(spellsTimers[i] > 0)
									spellsTimers[i] -= 100;
								
								// A finished cooldown is pinned at 0 and its max is cleared, so
								// the next cast's additions start from zero.
								if(spellsTimers[i] <= 0)
								{
									spellsTimers[i] = 0;
									
									spellsTimersMax[i] = 0;
								}
							}
							// прогресс баары заряда спелов

							if(battleType != BattleType.Replay && !BattleFake)
							{
								// The mana display updates only in live battles, and during the
								// revenge tutorial only from step 12 onward.
								if(TutorialBuildingManager.phase != TutorPhase.Revenge || TutorialBuildingManager.curStepNumber >= 12)
								{
									menu.SetProgressMana();
								}
							}
							
							BattleLogger.GetInstance().Writer("Timestamp " + timeStamp);
							
							// Spawning comes before firing, so units created on this tick already
							// take part in MainShootLoop.
							GenerateNextShip();
							
							MainShootLoop();

							// A replay wave starts when its logged start time equals this tick. If
							// several waves match the same tick, each one is started in turn.
							if (battleType == BattleType.Replay)
							{
								for (int i = 0; i < battleReplayLog.clientBattleRequest.waveList.Count; i++)
								{
									if (battleReplayLog.clientBattleRequest.waveList[i].waveStartTimeMS == timeStamp)
									{
										InitAndRunReplayNextWave();
									}
								}
							}
						}
						return;
					}
				}
			}						
			
			// Reached only when the battle cannot go on. The attacker wins only if no defender
			// unit is left, and a retreat always counts as a loss.
			attackerWin = (unitControllsDefender.Count <= 0);
			
			if (retreat)
			{
				attackerWin = false;
			}
			
			battleEnd = true;
			
			if (Debug.isDebugBuild) Debug.Log("Battle end 3");
			
			// The end runs once, and only if a wave was started.
			if (!onceEndBattle && currentWaveNumber != 0)
			{
				// Pauses every unit and clears shot particles before the result is settled or
				// sent.
				StopAllUnitTimers(true);
				
				ClearParticles();
				
				onceEndBattle = true;

				// Story battles end locally. A win asks the selected system to send its validation
				// request.
				if(storyBattle)
				{
					if(attackerWin)
						story_selectedSystemControll.SendOpenValidationRequest();

					wasErrorInBattle = false;
					battleReallyEnd = true;
				}

				if(BattleFake)
				{
					if(battleType == BattleType.Fake)
					{
						// The Fake battle reports the opposite of what happened on the field.
						attackerWin = !attackerWin;
						
						wasErrorInBattle = false;
						battleReallyEnd = true;
					}
					
					if(battleType == BattleType.Fake2)
					{
						wasErrorInBattle = false;
						battleReallyEnd = true;
					}
					
					if(battleType == BattleType.CutScene)
					{
						wasErrorInBattle = false;
						battleReallyEnd = true;
					}
				}
				else if (battleType != BattleType.Replay)
				{
					// Live battles disable reinforcements and send the recorded waves, captains
					// and spells. battleReallyEnd is set once the server answers.
					availableReinforceBtn = false;
					if (battleType == BattleType.WormHoleAttack)
					{
						StartCoroutine (SendAllWavesToServ_Hole());
					}
					else
					{
						StartCoroutine (SendAllWavesToServ());
						
					}
				}
				else
				{
					// A replay has nothing to send and returns straight to the map.
					wasErrorInBattle = false;
					battleReallyEnd = true;
					menu.backToMapFromScout(new pumpkin.events.MouseEvent(pumpkin.events.MouseEvent.CLICK));
				}
			}
		}
	}
	
	/// <summary>
	/// One tick of combat, in this order: each unit shoots, rockets apply damage, generators create
	/// rockets, due spells are cast and applied, and then focus may expire.
	/// </summary>
	void MainShootLoop ()
	{
		foreach (SimpleUnit unit in unitControllsAttacker)
		{
			unit.Shot (timeStamp);
		}
		foreach (SimpleUnit unit in unitControllsDefender)
		{
			unit.Shot (timeStamp);
		}
		
		/*ROCKETS*/
		for (int i = 0; i < rocketsListAttacker.Count; i++)
		{
			// Rockets and generators return true when they are finished. Removing at i and
			// stepping i back keeps the next item from being skipped.
			if (rocketsListAttacker[i].ApplyDamage (timeStamp))
			{
				rocketsListAttacker.RemoveAt (i);
				i--;
			}
		}
		for (int i = 0; i < rocketsListDefender.Count; i++)
		{
			if (rocketsListDefender[i].ApplyDamage (timeStamp))
			{
			   	rocketsListDefender.RemoveAt (i);
				i--;
			}
		}
		for (int i = 0; i < rocketGeneratorsListAttacker.Count; i++)
		{
			if (rocketGeneratorsListAttacker[i].CreateRocket (timeStamp))
			{
			   	rocketGeneratorsListAttacker.RemoveAt (i);
				i--;
			}
		}
		for (int i = 0; i < rocketGeneratorsListDefender.Count; i++)
		{
			if (rocketGeneratorsListDefender[i].CreateRocket (timeStamp))
			{
			   	rocketGeneratorsListDefender.RemoveAt (i);
				i--;
			}
		}
		// A queued spell reaches this point 1000 before its fire time. CastSpell then runs against
		// the defender whose shipID matches the stored target, with the two mass spells flagged.
		foreach (SpellAction spell in spellList)
		{
            if (spell.fireTimeMS - 1000 == timeStamp)
			{
				selectedSpellType = spell.spellType;
                CastSpell(unitControllsDefender.Find((SimpleUnit item) => { return item.shipID == spell.targetNumber; }),
                    spell.spellType == SpellType.MassDamage || spell.spellType == SpellType.MassFreeze);
			}
		}	
		// Every queued spell is offered on each tick. ApplySpell acts only when a spell's fire
		// time equals timeStamp.
		foreach (SpellAction spell in spellList)
		{
			ApplySpell (spell, timeStamp);
		}
        // Focus ends on an exact match with focusEndTime.
        if (timeStamp == focusEndTime)
        {
            focusActive = false;
            focusTarget = null;
        }
		
	}
	
	/// <summary>
	/// Coroutine for one wave: it prepares spawning, raises currentWaveNumber and unpauses, then
	/// waits UniverseSystemInfo.portalSpeed seconds before the next wave may be opened.
	/// </summary>
	IEnumerator StartWaveSetFlagAndTimer ()
	{
		TryRespawnOrRecoveryStoryWhale();

		placeLittle = 0;
		placeBig = 0;
		placeForDefenderFleet = 0;
		battleEnd = false;
		
		if (battleType == BattleType.Replay && currentWaveNumber == 0)
		{
			// A replay seeds defender random numbers at its first wave. Live battles do this in
			// BeginFirstWave instead.
			InitDefenderUnitRandomNumbers();
		}
		
		// Raised before StopAllUnitTimers, because that method's check for wave 1 is what spawns
		// the first ship right away.
		currentWaveNumber++;
		
		canOpenPortal = false;
		
		// Unpauses all units and the simulation.
		StopAllUnitTimers (false);
		
		battleInProcess = true;
		
		yield return new WaitForSeconds ((float)UniverseSystemInfo.portalSpeed);
		
		battleInProcess = false;
		
		if (Debug.isDebugBuild) Debug.Log("End Wave at " + timeStamp);
		
		// After the wait, the portal may open again unless time has run out or the battle has
		// ended.
		if (timeStamp < 150000 && !battleEnd)
		{
			canOpenPortal = true;
			openWaveMenu = false;
		}
		else
		{
			if (Debug.isDebugBuild) Debug.Log("Battle end 2");
			battleEnd = true;
			openWaveMenu = false;
			canOpenPortal = false;
		}
	}

	/// <summary>
	/// From the second wave on, in a story battle that allows it, a living whale regenerates. A
	/// dead or missing whale is queued again as a defender Captain2.
	/// </summary>
	void TryRespawnOrRecoveryStoryWhale()
	{
		if(storyBattle && StoryBattleParams.CanRegenWhale(story_selectedSystemControll.Id))
		{
			if(currentWaveNumber != 0)
			{
				if(storyWhale != null && storyWhale.unitParam.HP > 0)
				{
					((Capitan2Ship)storyWhale).Regen();	  
				}
				else
				{
					defenderCaptainsList.Add(CapitanType.Captain2);
				}
			}
		}
	}
		
	//init
	public void InitCannonsFromAdapter(List<int> cannons, List<byte> slots)
	{
		// Converts the int codes to CannonType and copies the slot levels. Nothing is placed until
		// InitCannonsAndTotem runs.
		cannonTypes = new CannonType[cannons.Count];
		for(int a = 0; a < cannons.Count; a++) {
			cannonTypes[a] = (CannonType)cannons[a];
		}
		slotLevels = new List<byte>(slots);
	}
	
	internal void InitTotemFromAdapter (int totemType)
	{
		this.useTotem = totemType;
	}
	
	/// <summary>
	/// Places one cannon per non-empty slot, up to the smaller of cannonTypes and cannonPlaces, and
	/// adds each to the defenders. It then creates the totem model when a totem is set.
	/// </summary>
	public void InitCannonsAndTotem (bool replay)
	{
		//массив пушек игрока
		cannonsListObj.Clear();
		for (int i = 0; (i < cannonTypes.Length) && (i < cannonPlaces.Length); i++)
		{
			if (cannonTypes[i] != CannonType.Null)
			{
				// CannonType 1 uses prefab 0, because CannonType.Null has no prefab.
				int cannonIndex = (int) cannonTypes[i] - 1;
				
				GameObject inCannon = (GameObject)Instantiate(cannonsPrefab[cannonIndex], cannonPlaces[i].position, cannonPlaces[i].rotation);
				
				//Lvls
				inCannon.GetComponentInChildren<SlotLevelRef>().Init(slotLevels[i]);
				
				cannonsListObj.Add(inCannon);
				
				SimpleUnit theCannon = inCannon.GetComponent<SimpleUnit>();
				inCannon.transform.parent = cannonsContainer;
				
				//lvl слота 0-15 в таблице cap-data 
				if (slotLevels != null)
				{
					// The slot's capacity from SlotTable is added to the cannon's HP, so a higher
					// slot level makes a tougher cannon.
					int slotCap = SlotTable.table[slotLevels[i]].capacity;
					theCannon.unitParam.HP += slotCap;
				}
				
				// Cannon IDs are 601 plus the slot index, so logged spell targets find the same
				// cannon again in a replay.
				theCannon.shipID = 601 + i;
				unitControllsDefender.Add (theCannon);
			}
		}
		
		//тотем
		if (useTotem>0) {
			totemApply = true;
			totemAura = (ShieldType)useTotem;
		}
		if (totemApply) {
			switch (totemAura)
			{
			case ShieldType.AntiFreeze :
				
				totemObject = (GameObject)Instantiate(Resources.Load("Models/Totems/BattleTotemEmp"));
				
				break;
			case ShieldType.AntiDamage :
				
				totemObject = (GameObject)Instantiate(Resources.Load("Models/Totems/BattleTotemKinetic"));
				
				break;
			//story
			case ShieldType.StoryPart1 :
				break;
			default:
				// Other codes get an empty object named Empty Totem.
				totemObject = new GameObject("Empty Totem");
				break;
			}

			// Story codes replace the model: 100 loads StoryTotemPart1 and 101 loads
			// StoryTotemPart2.
			if(useTotem >= 100) 
			{
				int totemNumber = useTotem - 99;
				totemObject = (GameObject)Instantiate(Resources.Load("Models/Totems/StoryTotemPart" + totemNumber));
			} 

			totemObject.transform.parent = cannonsContainer;
		}
	}

	//ScoutStat
	public static class ScoutStat
	{
		/// <summary>
		/// Record taps on ships, cannons and the hangar while scouting.
		/// </summary>
		public static bool tapShip = false;
		public static bool tapCannon = false;
		public static bool tapHangar = false;
		
		public static bool wasHangar = false;
		
		/// <summary>
		/// Resets the tap flags and records whether the defender has any hangar ships.
		/// </summary>
		internal static void ClearFlags ()
		{
			tapShip = tapCannon = tapHangar =false;
			wasHangar = GetInstance().waveDefender != null && GetInstance().waveDefender.Count > 0; 
			
		}
	}
	
	/// <summary>
	/// In live scouting, shows each defender's info panel and a level badge. The badge level comes
	/// from the defender's research for that cannon type, and the badge is scaled for the current
	/// UI size.
	/// </summary>
	internal void InitCannonScoutInfo ()
	{
		if(!BattleFake && battleType != BattleType.Replay)
		{
			foreach (SimpleUnit cannon in unitControllsDefender)
			{
				if (cannon.Info != null)
				{
					cannon.Info.SetActive(true);
					int level = 0; 
					if(!cannon.attacker)
					{
						// Research levels count from 1 here, so level 1 shows badge 0.
						level = UniverseSystemInfo.defendersResearchLevels[CannonInfo.cannosResearchIdentificator[((SimpleCannon)cannon).cannonType]] - 1;
					}
					
					if (cannon.LevelLabels != null) {
						if(UISizeFixer.bigUI) {
							cannon.LevelLabels.transform.localScale *= 3 ;
							cannon.LevelLabels.transform.localPosition -= new Vector3 (0.5f, 0, 0);
						} else {
							cannon.LevelLabels.transform.localScale *=1.5f;
						}
						
						cannon.LevelLabels.SetActive (true);
						
						// The badge texture is a 6 by 6 grid. Level 7 picks column 7 % 6 = 1 and
						// row 7 / 6 + 1 = 2 from the top, giving an offset of (0.16667, 0.66667).
						cannon.LevelLabels.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.16667f *  (level % 6), 1 - 0.16667f * (level/6+1)  );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Turns the health bars back on and hides the scout info panels.
	/// </summary>
	internal void HideCannonScoutInfo ()
	{
		foreach (SimpleUnit cannon in unitControllsDefender)
		{
			if (cannon.Info != null)
			{
				cannon.HealthBar.SetActive(true);
				cannon.Info.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Starts the next logged wave. The first wave also restores the logged random index and queues
	/// the logged spells.
	/// </summary>
	public void InitAndRunReplayNextWave ()
	{
		if (currentWaveNumber == 0)
		{
			globalRandomIndex = battleReplayLog.randomsIndex;
			InitSpellsFromReplay();
		}
		
		InitAttackerWaveFromReplay ();
		
		StartGeneretaWave ();
	}
	
	/// <summary>
	/// Copies the ships of the log wave at currentWaveNumber. This is still the zero-based index of
	/// the wave about to start, because the increment happens inside the coroutine that runs
	/// afterwards.
	/// </summary>
	private void InitAttackerWaveFromReplay()
	{
		waveAttacker = new List<ShipType>();
		for (int i = 0; i < battleReplayLog.clientBattleRequest.waveList[currentWaveNumber].ships.Count; i++)
		{
			ShipType tempShip = battleReplayLog.clientBattleRequest.waveList[currentWaveNumber].ships[i];
			waveAttacker.Add(tempShip);
		}
	}
	
	/// <summary>
	/// Gives each defender, in list order, the next global random number and wraps the index. With
	/// 1000 randoms, index 999 is used and then becomes 0.
	/// </summary>
	private void InitDefenderUnitRandomNumbers ()
	{
		for (int i = 0; i < unitControllsDefender.Count; i++)
		{
			unitControllsDefender[i].globalNumber = UniverseSystemInfo.globalRandoms[globalRandomIndex];
			globalRandomIndex ++;
			globalRandomIndex %= UniverseSystemInfo.globalRandoms.Length;
		}
	}
	
	//wave
	private void StartGeneretaWave ()
	{
		// Started by name so that StopGenerateWave can stop it by the same name.
		StartCoroutine ("StartWaveSetFlagAndTimer");
	}
	
	private void StopGenerateWave()
	{
		StopCoroutine("StartWaveSetFlagAndTimer");	
	}
	
	
	//ships
	private void GenerateNextShip ()
	{
		
		// Each tick spawns at most one attacker captain, one attacker ship, one defender ship and
		// one defender captain. Each draws the next global random in that order, and a replay must
		// follow the same order to get the same numbers.
		CheckSummonCapFromReplay ();
		
		
		//если попросили начать с капитаном
		if (summonCapitan && waveAttacker.Count>0)
		{
			// Recorded for the server report together with the wave it came in.
			captainsForServ.Add(new CapitainsForServ((int)summonCaptainType, currentWaveNumber));
			// Captain models are numbered from 1, one above the CapitanType value.
			int currentCap = (int)summonCaptainType + 1;
			if (Debug.isDebugBuild) Debug.Log("Time - " + timeStamp + " : create - " + summonCaptainType.ToString() + " _ " + shipIterator);
			BattleLogger.GetInstance().Writer("Captian : " + (int)summonCaptainType + " released in wave number " + currentWaveNumber);
			
			// Live battles log the captain's use and take it from the player's stock.
			if(battleType != BattleType.Replay && !BattleFake)
			{
				Statistic.LogEvent (Statistic.EventNames.captainUse, new string[]{
						"captain type:" + summonCaptainType.ToString(),
						"player_level:" + UniverseSystemInfo.userLevel,
						"player_league:" + UniverseSystemInfo.userLeague});

				AdaptersManager.Instance ().SpendCaptainForBattle (summonCaptainType);
			}
			Vector3 vec = FindAttackerShipPosition();
			GameObject inShip = (GameObject)Instantiate(Resources.Load("Models/Capitans/Capitan" + currentCap), vec, spawn_A.rotation);
			SimpleUnit tempUnitParam = inShip.GetComponent<SimpleUnit> ();
			
			
			tempUnitParam.stopTimer = false;
			tempUnitParam.startShootTime = timeStamp;
			// Captains use shipID -100, which DeleteUnit relies on to tell them apart from ships.
			tempUnitParam.shipID = -100;
			tempUnitParam.attacker = true;
			summonCapitan = false;
			tempUnitParam.globalNumber = UniverseSystemInfo.globalRandoms[globalRandomIndex];
			globalRandomIndex ++;
			globalRandomIndex %= UniverseSystemInfo.globalRandoms.Length;
			captainTransform = tempUnitParam._myTransform;
			
			inShip.transform.parent = shipsContainer;
			
			unitControllsAttacker.Add (tempUnitParam);
			// An attacking Captain2 becomes the rocket super target.
			if (summonCaptainType == CapitanType.Captain2)
			{
				superTarget = tempUnitParam;
			}
		}
		//если в очереди кораблей есть корабли
		if (waveAttacker.Count > 0)
		{
			// Ships leave the queue from the front, one per tick.
			int placeNumber = 0;
			// The prefab index is the ShipType value minus one.
			int shipIndex = (int)waveAttacker[placeNumber] - 1;
			ShipType shipType = (ShipType) (shipIndex + 1);
			if (Debug.isDebugBuild) Debug.Log("Time - " + timeStamp + " : create - " + shipType.ToString() + " _ " + shipIterator);
			Vector3 vec = FindAttackerShipPosition();
			
			
			// When newMove is set, the first ship type uses prefab 6 instead.
			if (shipIndex == 0 && newMove)
			{
				shipIndex = 6;
			}
			
			GameObject inShip = (GameObject)Instantiate (agentsPrefabAttacker[shipIndex], vec, spawn_A.rotation);
			SimpleShip tempUnitParam = inShip.GetComponent<SimpleShip> ();
			
			
			tempUnitParam.stopTimer = false;
			tempUnitParam.startShootTime = timeStamp;
			tempUnitParam.shipID = shipIterator;
			shipIterator ++;
			tempUnitParam.globalNumber = UniverseSystemInfo.globalRandoms[globalRandomIndex];
			globalRandomIndex ++;
			globalRandomIndex %= UniverseSystemInfo.globalRandoms.Length;
			inShip.transform.parent = shipsContainer;
			
			waveAttacker.RemoveAt (placeNumber);
			
			unitControllsAttacker.Add (tempUnitParam);
		}
		// Defender hangar ships come out one per tick at the defender points, with IDs counting
		// from 1000.
		if (waveDefender.Count > 0)
		{
			int placeNumber = 0;
			int shipIndex = (int)waveDefender[placeNumber] - 1;
			ShipType shipType = (ShipType) (shipIndex + 1);
			Vector3 vec = FindDefenderShipPosition(shipType);
			GameObject inShip = (GameObject)Instantiate (agentsPrefabDefender[shipIndex], vec, spawn_D.rotation);
			SimpleShip tempUnitParam = inShip.GetComponent<SimpleShip> ();
			
			tempUnitParam.stopTimer = false;
			tempUnitParam.startShootTime = timeStamp;
			tempUnitParam.shipID = shipDefenceIterator;
			shipDefenceIterator ++;
			tempUnitParam.globalNumber = UniverseSystemInfo.globalRandoms[globalRandomIndex];
			globalRandomIndex ++;
			globalRandomIndex %= UniverseSystemInfo.globalRandoms.Length;
			inShip.transform.parent = shipsContainer;
			
			waveDefender.RemoveAt (placeNumber);
			
			unitControllsDefender.Add (tempUnitParam);
		}
		
		// Defender captains use the Def_Capitan models and the same -100 ID.
		if (defenderCaptainsList != null && defenderCaptainsList.Count > 0)
		{
			int currentCap = (int)defenderCaptainsList[0] + 1;
			Vector3 vec = FindDefenderShipPosition(ShipType.Null);
			GameObject inShip = (GameObject)Instantiate(Resources.Load("Models/Capitans/Def_Capitan" + currentCap), vec, spawn_A.rotation);
			SimpleUnit tempUnitParam = inShip.GetComponent<SimpleUnit> ();
			
			tempUnitParam.stopTimer = false;
			tempUnitParam.startShootTime = timeStamp;
			tempUnitParam.shipID = -100;
			tempUnitParam.attacker = false;
			tempUnitParam.globalNumber = UniverseSystemInfo.globalRandoms[globalRandomIndex];
			globalRandomIndex ++;
			globalRandomIndex %= UniverseSystemInfo.globalRandoms.Length;
			inShip.transform.parent = shipsContainer;
			
			unitControllsDefender.Add (tempUnitParam);
			
			// A defending Captain2 is both the rocket super target and the story whale checked on
			// later waves.
			if (defenderCaptainsList[0] == CapitanType.Captain2)
			{
				superTarget_Def = tempUnitParam;
				storyWhale = tempUnitParam;
			}
			
			defenderCaptainsList.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// In replays, marks each logged captain of the current wave as used and requests its summon.
	/// </summary>
	private void CheckSummonCapFromReplay ()
	{
		if (battleType == BattleType.Replay && battleReplayLog != null)
		{
			for (int i = 0; i < battleReplayLog.clientBattleRequest.captains.Count; i++)
			{
                if(battleReplayLog.clientBattleRequest.captains[i].wave == currentWaveNumber && !alreadyUsedCapitans[i])
				{
                    alreadyUsedCapitans[i] = true;
					summonCapitan = true;
					summonCaptainType = (CapitanType)battleReplayLog.clientBattleRequest.captains[i].captain;
				}
			}
		
		}
	}
	
	//position&transform Shipyard calc
	private Vector3 FindAttackerShipPosition ()
	{
		// Returns the next attacker spawn point and advances the cursor, wrapping at the end of
		// placePointsAttack. placeBig becomes the next multiple of three past placeLittle: 4 gives
		// (ceil(4/3)+1)*3 = 9, and 3 gives 6.
		Vector3 vec = Vector3.zero;
		
		vec = placePointsAttack[placeLittle].position;
		
		if ( ( placeLittle % 3 ) != 0 )
		{
			placeBig = (Mathf.CeilToInt( (float)placeLittle / 3.0f ) + 1 ) * 3;
		}
		else
		{
			placeBig = placeLittle + 3;
		}
		
		placeLittle ++;
		placeLittle %= placePointsAttack.Count;
		
		return vec;
	}
	
	private Vector3 FindDefenderShipPosition (ShipType selectedShipType)
	{
		// Cycles through placePointsDefence, wrapping at its end.
		Vector3 vec = Vector3.zero;
			vec = placePointsDefence[placeForDefenderFleet].position;
		
		placeForDefenderFleet ++;
		placeForDefenderFleet %= placePointsDefence.Count;
		
		return vec;
	}
	
	//stop timers in each unit
	private void StopAllUnitTimers (bool stop)
	{
		// Pauses or resumes the whole battle. Resuming during the first wave first spawns that
		// tick's units, and only then are the units unpaused.
		if (!stop && currentWaveNumber == 1)
		{
			GenerateNextShip();
		}
		
		// The global flag and every unit's flag change together, so the simulation and the units
		// pause as one.
		globalStop = stop;
		
		foreach (SimpleUnit unit in unitControllsAttacker)
		{
			unit.stopTimer = stop;
			// Only units with a NavMeshAgent have their movement stopped or resumed. Defender
			// units only have their shot effect paused or played.
			if (unit.GetComponent<UnityEngine.NavMeshAgent>() != null)
			{
				if (stop)
				{
					unit.GetComponent<UnityEngine.NavMeshAgent>().Stop ();
					unit.shootEffect.Pause ();
				}
				else
				{
					unit.GetComponent<UnityEngine.NavMeshAgent>().Resume ();
					unit.shootEffect.Play ();
				}
			}
		}
		
		foreach (SimpleUnit unit in unitControllsDefender)
		{
			unit.stopTimer = stop;
			if (stop)
			{
				unit.shootEffect.Pause ();
			}
			else
			{
				unit.shootEffect.Play ();
			}
		}
		foreach (SimpleRocket unit in rocketsListAttacker)
		{
			unit.stopTimer = stop;
		}
		foreach (SimpleRocket unit in rocketsListDefender)
		{
			unit.stopTimer = stop;
		}
		foreach (RocketGenerator unit in rocketGeneratorsListAttacker)
		{
			unit.stopTimer = stop;
		}
		foreach (RocketGenerator unit in rocketGeneratorsListDefender)
		{
			unit.stopTimer = stop;
		}
	}
	
	// particles
	public void ClearParticles ()
	{
		foreach (SimpleUnit unit in unitControllsAttacker)
		{
			unit.shootEffect.Clear ();
		}
		foreach (SimpleUnit unit in unitControllsDefender)
		{
			unit.shootEffect.Clear ();
		}
		ParticleContainer.CleanAllShots ();
	}
	// spells
	private void ApplySpell (SpellAction spell, long currentTime)
	{
		// Acts once, at the exact fire time, and records the outcome for the server. A
		// single-target spell counts as successful only if its target is still alive, while mass
		// spells always do.
		if (spell.fireTimeMS == currentTime)
		{
            SpellActionAdapter toSendSpell = new SpellActionAdapter (spell);

            if (battleType == BattleType.Replay)
            {
                // Replayed spells carry only the target's shipID, so the live unit is looked up at
                // this point.
                spell.target = unitControllsDefender.Find((SimpleUnit item) => { return item.shipID == spell.targetNumber; });
            }

            if ((spell.target != null && spell.target.unitParam.HP > 0)
                || spell.spellType == SpellType.MassDamage || spell.spellType == SpellType.MassFreeze)
			{
                toSendSpell.success = true;
				
				BattleLogger.GetInstance().Writer ("Cast spell " + spell.spellType.ToString() + " - " +  spell.totemEffect );
				
				switch (spell.spellType)
				{
				case SpellType.Freeze:
					// эффект тотемов на заморозку
					if(!(totemApply && (totemAura == ShieldType.AntiFreeze || (int)totemAura >= 100) 
					   && spell.totemEffect > 0))
					{
						// Blocked when a freeze or story totem is up and the cast drew a totem
						// effect. Otherwise the target's startShootTime moves forward by the spell
						// amount.
						spell.target.startShootTime += SpellsInfo.GetSpellInfo(spell.spellType, UniverseSystemInfo.attackerResearchLevels).amount;
					}
					
					break;
					
				case SpellType.Damage:

					// эффект тотемов
					if(!(totemApply && (totemAura == ShieldType.AntiDamage || (int)totemAura >= 100) 
					   && spell.totemEffect > 0))
					{
						// Follows the same rule with the damage totem. A target brought to 0 HP or
						// below is removed.
						spell.target.unitParam.HP -= SpellsInfo.GetSpellInfo(spell.spellType, UniverseSystemInfo.attackerResearchLevels).amount;	
						
						if (spell.target.unitParam.HP <= 0)
							DeleteUnit(spell.target.unitParam.armorType, spell.target, spell.target.attacker, false);
					}
					break;
				case SpellType.Focus :
					// эффект тотемов на прицел
					if(!(totemApply && (int)totemAura >= 100 && spell.totemEffect > 0)) 
					{
						// Only story totems block focus.
						focusActive = true;
						focusEndTime = currentTime + SpellsInfo.GetSpellInfo(spell.spellType, UniverseSystemInfo.attackerResearchLevels).amount;
						focusTarget = spell.target;
					}
					break;
				case SpellType.MassDamage :
					// эффект тотемов
					if(totemApply && (totemAura == ShieldType.AntiDamage || (int)totemAura >= 100)
					   && spell.totemEffect > 0)
					{
						// Against a damage or story totem, effect 2 turns mass damage onto the
						// attacker's own units, and effect 1 cancels it with no damage at all.
						if(spell.totemEffect == 2)
						{
							int val = SpellsInfo.GetSpellInfo(spell.spellType, UniverseSystemInfo.attackerResearchLevels).amount;
							for(int i = 0; i < unitControllsAttacker.Count; i++)
							{
								SimpleUnit item = unitControllsAttacker[i];
								
								item.unitParam.HP -= val;
								
								if (item.unitParam.HP <= 0)
								{
									// Stepping i back before DeleteUnit removes the item makes the
									// loop visit the unit that slides into its place.
									i--;
									DeleteUnit(item.unitParam.armorType, item, item.attacker, false);
								}
							}
						}
						
					}
					else
					{
						int val =  SpellsInfo.GetSpellInfo(spell.spellType, UniverseSystemInfo.attackerResearchLevels).amount;
						
						for(int i = 0; i < unitControllsDefender.Count; i++)
						{
							SimpleUnit item = unitControllsDefender[i];
							
							item.unitParam.HP -= val;
							if (item.unitParam.HP <= 0)
							{
								i--;
								DeleteUnit(item.unitParam.armorType, item, item.attacker, false);
							}
						}   
					}
					break;
				case SpellType.MassFreeze :
					
					// эффект тотемов
					if(totemApply && (totemAura == ShieldType.AntiFreeze || (int)totemAura >= 100)
					   && spell.totemEffect > 0)
					{
						
						// Effect 2 turns mass freeze back onto the attacker's units, and effect 1
						// cancels it.
						if(spell.totemEffect == 2)
						{
							int val =  SpellsInfo.GetSpellInfo(spell.spellType, UniverseSystemInfo.attackerResearchLevels).amount;
							
							foreach (SimpleUnit item in unitControllsAttacker)
							{
								item.startShootTime += val;
							}
						}
						
					}
					else
					{
						int val =  SpellsInfo.GetSpellInfo(spell.spellType, UniverseSystemInfo.attackerResearchLevels).amount;
						
						// родной тотем удваивает заморозку от масса
						if(totemApply && totemAura == ShieldType.StoryPart7)
						{
							val *= 2;
						}

						foreach (SimpleUnit item in unitControllsDefender)
						{

							item.startShootTime += val;
						}
					}
					break;
				}
			}
			else
			{
                toSendSpell.success = false;
			}
            spellListForServer.Add(toSendSpell);
		}
	}
	
	private void PlayTotemEffect(SpellAction spell)
	{
		int effect = spell.totemEffect;
		
	}
	
	//find target on units
	internal void FindTarget_New (int globalNumber, UnitParam unitParam, SimpleUnit simpleUnit, bool attacker)
	{
		// Picks a target for a shooter from the opposing list, using the table row for the
		// shooter's random number. The armor type its attack is best against is favoured when
		// favoriteChance reaches that row's FavorChance.
		ArmorType targetArmorType = AttackArmorType.attackToArmor[unitParam.attackType];
		bool favorite = unitParam.favoriteChance >= BattleTable.battleParam[globalNumber].FavorChance;
		
		Transform result = null;
		
		List<SimpleUnit> listOfTarget = new List<SimpleUnit> ();
		
		if (attacker)
		{
			listOfTarget = unitControllsDefender;
		}
		else
		{
			listOfTarget = unitControllsAttacker;
		}
		if (listOfTarget.Count > 0)
		{
			result = FindMyTargetRecursive (favorite, targetArmorType, listOfTarget, globalNumber);
			
		}
		else
		{
			// No enemy left means the battle is over.
			battleEnd = true;
			if (Debug.isDebugBuild) Debug.Log("Battle end 1");
		}
		simpleUnit.targetMain = result;
		if (simpleUnit != null && simpleUnit.targetMain != null) BattleLogger.GetInstance().Writer (simpleUnit.shipID + " find target " + simpleUnit.targetMain.GetComponent<SimpleUnit>().shipID + " random " + simpleUnit.globalNumber);
	}
	
	
	/// <summary>
	/// Targets the enemy with the lowest HP that is above 0 and below 500000, taking the first one
	/// on ties. If no enemy qualifies, the target is null.
	/// </summary>
	internal void FindTarget_Capitan1(int globalNumber, UnitParam unitParam, SimpleUnit simpleUnit, bool attacker)
	{
		Transform result = null;
		
		List<SimpleUnit> listOfTarget = new List<SimpleUnit> ();
		
		if (attacker)
		{
			listOfTarget = unitControllsDefender;
		}
		else
		{
			listOfTarget = unitControllsAttacker;
		}
		int health = 500000;
		int x = -1;
		int tempHealth = 0;
		for (int i=0; i<listOfTarget.Count; i++){
			tempHealth = listOfTarget[i].unitParam.HP;
			if ((tempHealth > 0) && (tempHealth < health)){
				health = tempHealth;
				x = i;
			}
		}
		if (x!=-1){
			result = listOfTarget[x]._myTransform;
		}
		
		simpleUnit.targetMain = result;
		if (simpleUnit != null && simpleUnit.targetMain != null) BattleLogger.GetInstance().Writer (simpleUnit.shipID + " find target " + simpleUnit.targetMain.GetComponent<SimpleUnit>().shipID + " random " + simpleUnit.globalNumber);
	}
	
	/// <summary>
	/// Targets the first enemy SimpleShip whose type is in targetTypeList. Units that are not
	/// SimpleShip are skipped.
	/// </summary>
	internal void FindTarget_Totem(List<ShipType> targetTypeList, SimpleUnit simpleUnit, bool attacker)
	{
		Transform result = null;
		
		List<SimpleUnit> listOfTarget = new List<SimpleUnit> ();
		
		if (attacker)
		{
			listOfTarget = unitControllsDefender;
		}
		else
		{
			listOfTarget = unitControllsAttacker;
		}
		
		int index = -1;
		
		for(int i = 0; i < listOfTarget.Count; i++)
		{
			if(typeof(SimpleShip).IsInstanceOfType(listOfTarget[i]))
			{
				ShipType type = ((SimpleShip)listOfTarget[i]).shipType;
				if(targetTypeList.Contains(type))
				{
					index = i;
					break;
				}
			}
		}
		
		if(index != -1)
		{
			result = listOfTarget[index]._myTransform;
		}
		
		simpleUnit.targetMain = result;
		if (simpleUnit != null && simpleUnit.targetMain != null) BattleLogger.GetInstance().Writer (simpleUnit.shipID + " find target " + simpleUnit.targetMain.GetComponent<SimpleUnit>().shipID + " random " + simpleUnit.globalNumber);
	}
	
	/// <summary>
	/// Keeps units whose armor matches when favorite is true, or differs when it is false. If none
	/// remain, it retries with the opposite choice, which cannot also be empty for a non-empty
	/// list, so it recurses at most once. The pick is floor(count * FavorChance / 100): 4
	/// candidates and 60 give index 2.
	/// </summary>
	private Transform FindMyTargetRecursive(bool favorite, ArmorType armorType, List<SimpleUnit> listOfTarget, int globalNumber)
	{
		Transform result = null;
		List<SimpleUnit> filtredList = new List<SimpleUnit> ();
		foreach (SimpleUnit unit in listOfTarget)
		{
			if ((unit.unitParam.armorType == armorType && favorite) || (unit.unitParam.armorType != armorType && !favorite))
			{
				filtredList.Add (unit);
			}
		}
		
		if (filtredList.Count > 0)
		{
			int indexOfTarget = Mathf.FloorToInt (filtredList.Count * (BattleTable.battleParam[globalNumber].FavorChance / 100f));
			result = filtredList.ElementAt (indexOfTarget)._myTransform;
		}
		else
		{
			result = FindMyTargetRecursive (!favorite, armorType, listOfTarget, globalNumber);
		}
		
		return result;
	}
	
	/// <summary>
	/// Removes a dead unit from its side and plays its destroy effect. Live battles also take
	/// attacker ships and captains off the menu's fleet count.
	/// </summary>
	public void DeleteUnit (ArmorType armorType, SimpleUnit unit, bool attaker, bool rocket)
	{
		BattleLogger.GetInstance().Writer("Killed - " + unit.shipID);
		if (attaker)
		{
			unitControllsAttacker.Remove (unit);

			if(battleType != BattleType.Replay && !BattleFake)
			{
				if(typeof(SimpleShip).IsInstanceOfType(unit))
					menu.DeleteFromCurFleet(((SimpleShip)unit).shipType);
				else if(unit.shipID == -100)
					menu.DeleteFromCurFleet_Cap(((AbstractCap)unit).shipType);
			}
			unit.DestroyEffect ();
		}
		else
		{
			if (typeof(SimpleCannon).IsInstanceOfType(unit)) 			
			{				
				// Destroyed cannons also hide their health bar.
				unit.HealthBar.SetActive (false);
				unit.DestroyEffect ();
			}
			else 
			{
				unit.DestroyEffect ();
			}
			unitControllsDefender.Remove (unit);
			
		}
	}
	
	// DESTROY TOTEM
	private void DeleteTotem() {
		if(totemObject != null) {
			GameObject.Destroy(totemObject);
		}
	}
	
	// DESTROY ALL CANNONS
	private void DeleteAllCannons() {
		for (int i = 0; i < cannonsListObj.Count; i++) {
			if (cannonsListObj[i] != null) {
				GameObject.Destroy (cannonsListObj[i]);
			}
		}
		cannonsListObj.Clear();
	}
	
	/// <summary>
	/// Destroys every tracked unit at once and empties all unit and rocket lists. It then destroys
	/// whatever objects remain under the ship and cannon containers.
	/// </summary>
	private void DeleteAllUnit ()
	{
		foreach (SimpleUnit unit in unitControllsAttacker)
		{
			DestroyImmediate (unit.gameObject);
		}
		unitControllsAttacker.Clear ();
		
		foreach (SimpleUnit unit in unitControllsDefender)
		{
			DestroyImmediate (unit.gameObject);
		}
		unitControllsDefender.Clear ();
		
		rocketsListAttacker.Clear ();
		rocketsListDefender.Clear ();
		rocketGeneratorsListAttacker.Clear ();
		rocketGeneratorsListDefender.Clear ();
		
		// Children are gathered into a list before any of them is destroyed.
		List<GameObject> destroyList = new List<GameObject> ();
		// destroy ships
		foreach (Transform child in shipsContainer)
		{
			destroyList.Add (child.gameObject);
		}
		destroyList.ForEach (delegate (GameObject child){
			Destroy (child);
		});
		
		destroyList = new List<GameObject> ();
		// destroy cannons
		foreach (Transform child in cannonsContainer)
		{
			destroyList.Add (child.gameObject);
		}
		destroyList.ForEach (delegate (GameObject child){
			Destroy (child);
		});
	}
	
	private void OnGUI()
	{
		GUILayout.BeginArea (areaForButton);
		
		if (UniverseSystemInfo.openBattle && !openWaveMenu) 
		{
			if (!battleInProcess || battleEnd) 
			{
				if (currentWaveNumber == 0 || battleEnd) 
				{
					GUILayout.BeginHorizontal ();
					
					GUILayout.EndHorizontal ();
				}
			}
		}
		
		GUILayout.EndArea ();
	}	
	
	/// <summary>
	/// Resets the scene, opens the menu for live battles and posts the current unit parameter table
	/// to the server.
	/// </summary>
	internal void StartBattleButton ()
	{
		ClearScene(false);
		
		if(!BattleFake)
			menu.Open ();
		
		openWaveMenu = true;
		
		isReplay = false;
		StartCoroutine(ApplyParamOnServer());	//первый запрос для применения изменений
	}
	
	/// <summary>
	/// Removes every unit, cannon and totem, then reruns Awake and Start to reset state and stops
	/// any wave coroutine. Unless afterContinue is set or the battle is fake, it rebuilds the
	/// cannons and totem from cannonTypes and useTotem.
	/// </summary>
	public void ClearScene(bool afterContinue)
	{
		DeleteAllUnit ();
		DeleteAllCannons ();
		DeleteTotem();
		
		Awake ();
		Start ();
		
		StopGenerateWave();
		
		if(!BattleFake && !afterContinue)
			InitCannonsAndTotem(isReplay);
	}
	
	//own press check
	void Update ()
	{
		// Mirrors simulation and focus state into fields, then handles taps: spell targeting on
		// press, and scout info on press and release.
		currentTimeStamp = (int) timeStamp;
		focus = focusActive;
		focusTime = (int)focusEndTime;
		
		
		if (Input.GetMouseButtonDown(0))
		{
			
			
			//change pos
			if (selectedSpellType != SpellType.Null && CountSpellCost(selectedSpellType) <= currentManaAmount 
				&& Camera.main != null && spellsTimers[(int)selectedSpellType] <= 0)
			{
				// Single-target spells take the cannon hit by the ray and also any tapped ship,
				// and either one may start a selection.
				if (selectedSpellType == SpellType.Damage || selectedSpellType == SpellType.Focus || selectedSpellType == SpellType.Freeze)
				{
					Ray extraRay = Camera.main.ScreenPointToRay(Input.mousePosition);	
					RaycastHit extraHit = new RaycastHit();
					if (Physics.Raycast(extraRay, out extraHit,1000,cannonsMask))
					{						
						SelectCannon(extraHit.collider.gameObject, true, false);		
					}					
				
					GameObject extraShip = FindTapInSheep(new Vector2(Input.mousePosition.x, Input.mousePosition.y) );
					if (extraShip != null) SelectShip(extraShip, true, false);
				}
				else
				{
					// Mass spells need a tap inside massSpellRect, which covers the right half of
					// the top 60% of the screen. Mouse y is flipped because Rect uses a top-left
					// origin.
					if(massSpellRect.Contains( new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) ))
						SelectCannon (null, true, true);
				}
			}
			
			//do cannon&ship info
			if (battleType == BattleType.Scout || battleType == BattleType.WormHoleScout || 
			    battleType == BattleType.RevengeScout)
			{
				// Scout info is available only before the first wave.
				if (currentWaveNumber == 0 && Camera.main != null)
				{
					Ray extraRay = Camera.main.ScreenPointToRay(Input.mousePosition);
					
					RaycastHit extraHit = new RaycastHit();
					
				   if (Physics.Raycast(extraRay, out extraHit,1000,cannonsMask))
					{
						SelectCannon (extraHit.collider.gameObject, false, false);
					}
					
					//touch totem
					if(totemObject != null) {
	                    Ray raySlot = Camera.main.ScreenPointToRay(Input.mousePosition);
	                    RaycastHit hitSlot = new RaycastHit();
	                    
	                    if(Physics.Raycast(raySlot, out hitSlot, 1000, totemMask)) {
	                    	if(hitSlot.collider.CompareTag("Totem")) {
	                    		selectionController.shipMouseDown(GetInstance().totemObject);
							}
	                    }
	               }
				}
			}
		}
		
		if (Input.GetMouseButtonUp (0))
		{
			//totem
			if (battleType == BattleType.Scout || battleType == BattleType.WormHoleScout || 
			    battleType == BattleType.RevengeScout)
			{
				if (currentWaveNumber == 0 && Camera.main != null && totemObject != null)
				{
					Ray raySlot = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hitSlot = new RaycastHit();
					
					if(Physics.Raycast(raySlot, out hitSlot, 1000, totemMask)) {
						if(hitSlot.collider.CompareTag("Totem")) {
							menu.ScoutInfoMenus.ShowTotemInfoClip(totemObject.transform.position, totemAura);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns a defender other than a cannon whose screen position lies within Screen.height / 20
	/// pixels of the tap. If several do, the last one in the list wins.
	/// </summary>
	private GameObject FindTapInSheep (Vector2 tapScreeenCoord)
	{
		GameObject toReturn = null;
		for (int i = 0; i < unitControllsDefender.Count; i++)
		{
			SimpleUnit item = unitControllsDefender[i];
			if (!item.GetType().Equals(typeof(SimpleCannon)))
			{
				Vector2 shipScreenCoord = (Vector2)Camera.main.WorldToScreenPoint(item._myTransform.position);
				
				if (Mathf.Abs(Vector2.Distance(shipScreenCoord, tapScreeenCoord)) < Screen.height / 20)
				{
					toReturn = item.gameObject;
				}
			}
		} 
		return toReturn;
	}
	
	private void SelectCannon(GameObject obj, bool castSpell, bool massSpell)
	{
		StartCoroutine(SelectCannonCor (obj, castSpell, massSpell));
	}	

	/// <summary>
	/// Treats the press as a tap only if the pointer moves no more than 0.01 in screen fractions
	/// and stays off the GUI until release, and the release ray hits the same object. It then
	/// casts, shows hangar info or shows cannon info. A mass spell passes obj as null and casts on
	/// release whatever the ray hits.
	/// </summary>
	IEnumerator SelectCannonCor(GameObject obj, bool castSpell, bool massSpell) 
	{
		// Highlights the object unless it is a hangar targeted by a spell or the cast is a mass
		// spell.
		if((castSpell && !massSpell && !obj.CompareTag("Hangar")) || !castSpell)
			selectionController.shipMouseDown(obj);
		
		if(massSpell)
		{
			selectionController.MassSpellMouseDown(unitControllsDefender);
		}
		
        Ray rayD = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector2 startPos = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);
        Vector2 pos = startPos;
        bool active = true;

        while (Input.GetMouseButton(0) && active)
        {
            RaycastHit hitD = new RaycastHit();
            if (Physics.Raycast(rayD, out hitD, 1000, cannonsMask))
            {
                pos = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);

                if (Vector3.Distance(startPos, pos) > 0.01f || CameraFly.CheckGUIHit(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    active = false;
                }
            }
            yield return new WaitForEndOfFrame();

        }

        if (active)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if(Physics.Raycast(ray, out hit, 1000,cannonsMask))
			{				
				if(hit.collider.gameObject.Equals(obj))
				{
					if(castSpell && !obj.CompareTag("Hangar")) 
					{
						CastSpell(obj.GetComponent<SimpleUnit>(), massSpell);
					}
					else if(obj.CompareTag("Hangar"))
					{
						AudioListButton.container.Play (AudioListButton.container.standard);

						int[] fleet = Converter.QueueToArrayFleet(waveDefender);
						menu.ScoutInfoMenus.ShowHangarInfoClip(obj.transform.position, fleet);
					}
					else 
					{
						// Do info
						AudioListButton.container.Play (AudioListButton.container.standard);
						SimpleCannon cannon = obj.GetComponentInChildren<SimpleCannon>();
						menu.ScoutInfoMenus.ShowCannonInfoClip(cannon.unitParam, obj.transform.position, cannon);
					}
				}
			} 
			
			if(castSpell && massSpell)
				CastSpell(null, massSpell);
		}
		
		if(!massSpell)
			selectionController.shipMouseUp(obj);
		else
			selectionController.MassSpellMouseUp(unitControllsDefender);
	}
	
	private void SelectShip(GameObject obj, bool castSpell, bool massSpell)	
	{
		StartCoroutine(SelectShipCor(obj, castSpell, massSpell));
	}	

	/// <summary>
	/// Applies the same tap rule to ships, without the GUI check. The spell lands only if
	/// FindTapInSheep still returns the same ship on release.
	/// </summary>
	IEnumerator SelectShipCor(GameObject obj, bool castSpell, bool massSpell) 
	{		
		if(castSpell && !massSpell)
			selectionController.shipMouseDown(obj);
		
		if(massSpell)
		{
			selectionController.MassSpellMouseDown(unitControllsDefender);
		}
		
		Vector2 startPos = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);		
		Vector2 pos = startPos;

        bool active = true;

        while (Input.GetMouseButton(0) && active)
        {
            pos = new Vector2(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height);

            if (Vector3.Distance(startPos, pos) > 0.01f)
            {
                active = false;
            }
            yield return new WaitForEndOfFrame();
        } 
        
        if(active)
        {
            GameObject ship = FindTapInSheep(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            if (ship != null && obj.Equals(ship))
            {
                CastSpell(obj.GetComponent<SimpleUnit>(), massSpell);
            }
			 
			if(castSpell && massSpell) {
				CastSpell(null, massSpell);
			}
        }

		if(!massSpell)
			selectionController.shipMouseUp(obj);
		else
			selectionController.MassSpellMouseUp(unitControllsDefender);
	}
	
	/// <summary>
	/// Pays the cost, queues the spell for ApplySpell at the current time plus the spell's delay,
	/// launches its visual and starts cooldowns. Replays skip the cost check and do not queue
	/// anything, since their spells come from the log.
	/// </summary>
	private void CastSpell (SimpleUnit selectedCannon, bool massSpell)
	{
		int cost = CountSpellCost (selectedSpellType);
		if (cost <= currentManaAmount || battleType == BattleType.Replay )
		{
			SpellAction tempAction;
			
			int totemEffect = 0;
			
			// The totem effect is fixed at cast time, from the current timestamp.
			totemEffect = CountTotemEffect((long)timeStamp, selectedSpellType);
			
			if(Debug.isDebugBuild) Debug.Log("Time - " + timeStamp + " : Spell (" + selectedSpellType.ToString() + ") - " + totemEffect);
			// эффекты тотемов не должны присылаться серваку!
			if(battleType != BattleType.Replay)
			{
				if (massSpell)
				{
					tempAction = new SpellAction ((int)timeStamp + SpellsInfo.GetSpellInfo(selectedSpellType, UniverseSystemInfo.attackerResearchLevels).deley,
												  selectedSpellType, -1, null, totemEffect);
					spellList.Add (tempAction);
					
				}
				else
				{
					tempAction = new SpellAction ((int)timeStamp + SpellsInfo.GetSpellInfo(selectedSpellType, UniverseSystemInfo.attackerResearchLevels).deley, 
					                                             selectedSpellType, selectedCannon.shipID, selectedCannon, totemEffect);
					spellList.Add (tempAction);
				}
			}
			else
			{
				// In a replay the action is built but not added to spellList.
				tempAction = new SpellAction((int)timeStamp + SpellsInfo.GetSpellInfo(selectedSpellType, UniverseSystemInfo.attackerResearchLevels).deley, 
				                             selectedSpellType, (massSpell == true ? -1 : selectedCannon.shipID), null, totemEffect);
			}
			
			PlayTotemEffect(tempAction);
			
			
			// Mana is spent in replays too, and the setter clamps it at 0.
			currentManaAmount -= cost;
			GameObject castable = (GameObject)Instantiate (Resources.Load (selectedSpellType.ToString()), startSpellTransform.position, Quaternion.identity);
			castable.AddComponent<SpellCastEffect>();
			SpellCastEffect bullet = castable.GetComponent<SpellCastEffect>();
			bullet.totemEffect = totemEffect;

			// Each mass cast raises that spell's next cost by 3, and each single cast by 2. A
			// first Damage costs 3 and the next one 5.
			if (massSpell)
			{
				bullet.targetCoord = massSpellTarget.position;
				spellUsageCount[(int)selectedSpellType] += 3;
			}
			else
			{
				bullet.targetCoord = selectedCannon._myTransform.position;
				bullet.targetUnit = selectedCannon;
				spellUsageCount[(int)selectedSpellType] += 2;
			}
			
			SpellParam param = SpellsInfo.GetSpellInfo (selectedSpellType, UniverseSystemInfo.attackerResearchLevels);
			
			bullet.spellFlyTimeMS = param.deley;
			
			bullet.spellType = selectedSpellType;
			
			// The cast spell's cooldown grows by its reload, and the loop below adds
			// spellsGlobalReload to every spell still at 0. A reload of 3000 from 0 leaves this
			// spell at 3000 and each ready spell at 1000.
			spellsTimers[(int)selectedSpellType] += param.reload;
			spellsTimersMax[(int)selectedSpellType] += param.reload;
			
			//glabal cooldown
			
			for (int i=0; i<spellsTimers.Length;i++)
			{
				if (spellsTimers[i] <= 0)
				{
					spellsTimersMax[i] += spellsGlobalReload;
					spellsTimers[i] += spellsGlobalReload;
				}
			}
			
			// Cost
			if(battleType != BattleType.Replay)
			{
				menu.SetProgressMana();
			}
			
			// TUTOR!
			if(TutorialBuildingManager.phase == TutorPhase.Revenge && TutorialBuildingManager.curStepNumber == 12) {
				// Casting at revenge tutorial step 12 moves the tutorial on to step 13.
				TutorialBuildingManager.manager.ScriptRevengeTutorial(13);
			}
		}
	}
	
	/// <summary>
	/// Returns 0, 1 or 2 for spells the active totem reacts to, working from the timestamp divided
	/// by 100. The result is 1 when that value is not a multiple of param[0], and 2 when it is a
	/// multiple of param[1], which wins. With params 3 and 5, 1500 gives 2, 700 gives 1 and 600
	/// gives 0.
	/// </summary>
	private int CountTotemEffect(long time, SpellType spellType)
	{
		int totemEffect = 0;
		// Time in seconds
		time = time / 100;
		if(totemApply && ShieldInfo.GetSpellsList(totemAura).Contains(spellType))
		{
			int[] param = ShieldInfo.GetAuraParam(totemAura, spellType);
			if(time % param[0] != 0)
				totemEffect = 1;
			if(time % param[1] == 0)
				totemEffect = 2;
		}
		return totemEffect;
	}

	/// <summary>
	/// Pauses all units and closes the portal while the wave menu is open.
	/// </summary>
	public void StopBattleTime()
	{
		canOpenPortal = false;
		openWaveMenu = true;
		StopAllUnitTimers(true);
	}

	/// <summary>
	/// Records the attacker queue and start time as a WaveForServer, then begins the wave. The
	/// first live wave first fetches a random index from the server, while later waves and fake
	/// battles start at once.
	/// </summary>
	public void StartWave()
	{
		openWaveMenu = false;
		battleInProcess = true;
		waveForServer.Add(new WaveForServer(waveAttacker, (int)timeStamp));
		
		if (currentWaveNumber == 0 && !BattleFake)
			StartCoroutine(StartBattle());
		else
			StartGeneretaWave();
	}

	private WWW PostJson(string path, object data)
	{
		string postData = LitJson.JsonMapper.ToJson(data);
		
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json");
		headers.Add("Cookie", "Our session cookie");
		
		byte[] postBytes = System.Text.Encoding.ASCII.GetBytes(postData.ToCharArray());
		
		if (Debug.isDebugBuild) Debug.Log(postData);
		
		return new WWW(UniverseSystemInfo.server + path, postBytes, headers);
	}

	/// <summary>
	/// Posts the attacker's current cannon and ship parameters, skipping the Null entry at 0,
	/// together with the amount of each spell. The answer is only logged.
	/// </summary>
	private IEnumerator ApplyParamOnServer()
	{
		UnitParamTableToServ paramTable = new UnitParamTableToServ();
		
		for (int i = 1; i < System.Enum.GetNames(typeof(CannonType)).Length; i++)
		{
			paramTable.cannons.Add(new Blablabla(CannonInfo.GetCannonParam((CannonType)i, UniverseSystemInfo.attackerResearchLevels)));
		}
		
		for (int i = 1; i < System.Enum.GetNames(typeof(ShipType)).Length; i++)
		{
			paramTable.ships.Add(new Blablabla(FleetInfo.GetShipParam((ShipType)i, UniverseSystemInfo.attackerResearchLevels)));
		}
		
		// без SpellType.Null
		for (int i = 0; i < System.Enum.GetNames(typeof(SpellType)).Length - 1; i++)
		{
			paramTable.spellActionFactors.Add(SpellsInfo.GetSpellInfo((SpellType)i, UniverseSystemInfo.attackerResearchLevels).amount);
		}
		
		WWW www = PostJson("fleet/insertNewValues", paramTable);
		yield return www;
		
		if (Debug.isDebugBuild) Debug.Log(www.text);
	}

	/// <summary>
	/// Collects the waves, cast spells, captains, the result and the retreat time. The retreat time
	/// is 0 when there was no retreat, which is also the value that FixedUpdate's replay check
	/// skips.
	/// </summary>
	private SendToServerWaveFormat CreateWavesReport()
	{
		SendToServerWaveFormat report = new SendToServerWaveFormat();
		report.waveList = waveForServer;
		report.boosts = spellListForServer.ToArray();
		report.userId = UniverseSystemInfo.UID;
		report.captains = captainsForServ;
		report.win = attackerWin;
		report.retreatTimeStamp = retreat ? (int)timeStamp : 0;
		return report;
	}

	/// <summary>
	/// A body of 0 means the server accepted the battle, and any other number marks an error.
	/// Either way, the result becomes final.
	/// </summary>
	private void ReadBattleResponse(WWW www)
	{
		if (int.Parse(www.text) == 0)
		{
			if (Debug.isDebugBuild) Debug.LogError("All Right");
			wasErrorInBattle = false;
		}
		else
		{
			if (Debug.isDebugBuild) Debug.LogError("Huinia s boevkoi");
			wasErrorInBattle = true;
		}
		battleReallyEnd = true;
	}

	/// <summary>
	/// Fills Name:count entries for the first six ship types the shipyard level allows and the five
	/// spells the warfare center level allows. It counts ships sent in all waves and spells that
	/// succeeded, and types with none get 0.
	/// </summary>
	private void CollectBattleUsage(List<string> fleetInfo, List<string> spellInfo)
	{
		Dictionary<ShipType, int> shipsInBattle = CountLostInBattleShips();
		Dictionary<SpellType, int> spellsInBattle = CountSpellsInBattle();
		
		// Both lookups expect a ShipYardController and a WarfareCenterController among the built
		// objects.
		int shipYardLevel = BuildManager.buildingObjectControllList.Find((AbstractEconomicsObjectController item) => { return item.GetType().Equals(typeof(ShipYardController)); }).Model.Level;
		int warfareCenterLevel = BuildManager.buildingObjectControllList.Find((AbstractEconomicsObjectController item) => { return item.GetType().Equals(typeof(WarfareCenterController)); }).Model.Level;
		
		for (int i = 0; i < 6; i++)
		{
			ShipType ship = (ShipType)(i + 1);
			if (FleetInfo.GetShipRequeredLevel(ship) <= shipYardLevel)
			{
				fleetInfo.Add(ship.ToString() + ":" + (shipsInBattle.ContainsKey(ship) ? shipsInBattle[ship] : 0));
			}
		}
		
		for (int i = 0; i < 5; i++)
		{
			SpellType spell = (SpellType)i;
			if (SpellsInfo.GetSpellRequeredLevel(spell) <= warfareCenterLevel)
			{
				spellInfo.Add(spell.ToString() + ":" + (spellsInBattle.ContainsKey(spell) ? spellsInBattle[spell] : 0));
			}
		}
		
		spellInfo.Add("Win:" + attackerWin);
	}

	/// <summary>
	/// Colons in names become underscores, so each entry keeps a single key:value separator.
	/// Time_Round rounds the seconds down to tens: 87400 gives 80.
	/// </summary>
	private List<string> CollectOpponentInfo()
	{
		List<string> info = new List<string>();
		info.Add("OpponentName:" + selectedForActionsPlanet.Name.Replace(':', '_'));
		info.Add("OpponentLevel:" + selectedForActionsPlanet.Level);
		info.Add("MyLevel:" + UniverseSystemInfo.userLevel);
		info.Add("WaveCount:" + currentWaveNumber);
		info.Add("Time Spend In Battle:" + timeStamp / 1000);
		info.Add("Time_Round:" + (int)(timeStamp / 1000 / 10) * 10);
		return info;
	}

	private string BattleStatisticId()
	{
		// Time of day only, as hours, minutes, seconds and the AM/PM designator.
		string date = System.DateTime.Now.ToString("HH mm ss tt");
		return "id:" + UniverseSystemInfo.UID.Replace(':', '_') + "_" + UniverseSystemInfo.userLevel + "_" + date;
	}

	/// <summary>
	/// Posts the report for the attacked planet to the battle or revenge endpoint. On success the
	/// answer sets the result, and for every battle type except revenge the battle, fleet, spell
	/// and totem statistics are logged. A network error ends the battle with the error flag set.
	/// </summary>
	private IEnumerator SendAllWavesToServ()
	{
		SendToServerWaveFormat report = CreateWavesReport();
		report.systemNumber = selectedForActionsPlanet.SolarSystemId;
		report.planetNumber = selectedForActionsPlanet.Id;
		
		string requestType = "fleet/simulateBattle/";
		if (battleType == BattleType.RevengeAttack)
			requestType = "fleet/simulateRevengeBattle/";
		
		WWW www = PostJson(requestType, report);
		yield return www;
		
		if (Debug.isDebugBuild) Debug.Log(www.text);
		
		if (www.error == null)
		{
			ReadBattleResponse(www);
			
			if (battleType != BattleType.RevengeAttack)
			{
				List<string> fleetInfo = new List<string>();
				List<string> spellInfo = new List<string>();
				CollectBattleUsage(fleetInfo, spellInfo);
				
				List<string> allBattleInfo = CollectOpponentInfo();
				allBattleInfo.Add("Level_Diff:" + (UniverseSystemInfo.userLevel - selectedForActionsPlanet.Level).ToString());
				allBattleInfo.Add("Win:" + attackerWin);
				allBattleInfo.Add("Type:" + selectedForActionsPlanet.PlanetType);
				Statistic.LogEvent(Statistic.EventNames.AllBattleInfo, allBattleInfo.ToArray());
				
				string statisticId = BattleStatisticId();
				fleetInfo.Add(statisticId);
				spellInfo.Add(statisticId);
				
				if (totemApply)
				{
					List<string> totemInfo = new List<string>(spellInfo);
					totemInfo.Add("Totem Type:" + ShieldInfo.GetNames(totemAura));
					Statistic.LogEvent(Statistic.EventNames.totemInfo + totemAura.ToString(), totemInfo.ToArray());
				}
				
				Statistic.LogEvent(Statistic.EventNames.attackFleetInfo, fleetInfo.ToArray());
				Statistic.LogEvent(Statistic.EventNames.attackSpellsInfo, spellInfo.ToArray());
			}
		}
		else
		{
			wasErrorInBattle = true;
			battleReallyEnd = true;
		}
	}

	/// <summary>
	/// Wormhole version: it reports system 0 with the wormhole number as the planet, and uses its
	/// own endpoint and statistics event.
	/// </summary>
	private IEnumerator SendAllWavesToServ_Hole()
	{
		SendToServerWaveFormat report = CreateWavesReport();
		report.systemNumber = 0;
		report.planetNumber = selectedWormHole.wormHoleNumber;
		
		WWW www = PostJson("fleet/simulateWormholeBattle/", report);
		yield return www;
		
		if (Debug.isDebugBuild) Debug.Log(www.text);
		
		if (www.error == null)
		{
			ReadBattleResponse(www);
			
			List<string> fleetInfo = new List<string>();
			List<string> spellInfo = new List<string>();
			CollectBattleUsage(fleetInfo, spellInfo);
			
			List<string> allBattleInfo = CollectOpponentInfo();
			allBattleInfo.Add("Win:" + attackerWin);
			Statistic.LogEvent(Statistic.EventNames.WormHolesBattleInfo, allBattleInfo.ToArray());
			
			string statisticId = BattleStatisticId();
			fleetInfo.Add(statisticId);
			spellInfo.Add(statisticId);
			
			Statistic.LogEvent(Statistic.EventNames.attackFleetInfo, fleetInfo.ToArray());
			Statistic.LogEvent(Statistic.EventNames.attackSpellsInfo, spellInfo.ToArray());
		}
		else
		{
			wasErrorInBattle = true;
			battleReallyEnd = true;
		}
	}

	/// <summary>
	/// Queues only the logged spells that succeeded. Their totem effect is recomputed 1000 before
	/// the fire time, the same point at which MainShootLoop recasts them.
	/// </summary>
	private void InitSpellsFromReplay()
	{
		foreach (SpellActionAdapter boost in battleReplayLog.clientBattleRequest.boosts)
		{
			if (boost.success)
			{
				spellList.Add(new SpellAction(boost.fireTimeMS, boost.spellType, boost.targetNumber, null,
				                              CountTotemEffect(boost.fireTimeMS - 1000, boost.spellType)));
			}
		}
	}

	/// <summary>
	/// Wormhole battles use a random index already held by AdaptersManager, while other battles ask
	/// the server. An index outside globalRandoms leaves the first wave unstarted.
	/// </summary>
	private IEnumerator StartBattle()
	{
		if (battleType == BattleType.WormHoleScout || battleType == BattleType.WormHoleAttack)
		{
			BeginFirstWave(AdaptersManager.Instance().tempRandomForHole);
			yield break;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("userId", UniverseSystemInfo.UID);
		WWW www = new WWW(UniverseSystemInfo.server + "fleet/startBattle/", form);
		yield return www;
		
		if (Debug.isDebugBuild) Debug.Log(www.text);
		
		if (www.error == null)
		{
			int randomIndex = int.Parse(www.text);
			if (randomIndex < UniverseSystemInfo.globalRandoms.Length)
			{
				BeginFirstWave(randomIndex);
			}
		}
		else
		{
			wasErrorInBattle = true;
			battleReallyEnd = true;
		}
	}

	/// <summary>
	/// The random index must be set before defenders draw their numbers, and both must happen
	/// before the wave coroutine spawns ships.
	/// </summary>
	private void BeginFirstWave(int randomIndex)
	{
		globalRandomIndex = randomIndex;
		openWaveMenu = false;
		if (currentWaveNumber == 0)
		{
			InitDefenderUnitRandomNumbers();
		}
		StartGeneretaWave();
	}
	
	/// <summary>
	/// Chooses a rocket target: a living enemy Captain2 first, then the focus target for
	/// attacker-owned rockets, and otherwise the enemy at targetIndex modulo the list size. Index 7
	/// with 3 defenders gives the second defender.
	/// </summary>
	public SimpleUnit SelectRocketValueTarget(SimpleUnit owner, bool attacker, int targetIndex)
	{
        SimpleUnit target = null;
		// && binds tighter than ||, so this is one test per captain, joined by or.
		if (superTarget != null && superTarget.unitParam.HP > 0 && superTarget.attacker != attacker || superTarget_Def != null && superTarget_Def.unitParam.HP > 0 && superTarget_Def.attacker != attacker)
		{
            target = attacker ? superTarget_Def : superTarget;
			
            BattleLogger.GetInstance().Writer(owner.shipID + " - select SuperTarget");    
		}
        else if (focusActive && focusTarget != null && focusTarget.unitParam.HP > 0 && owner.attacker)
        {
            target = focusTarget;
            BattleLogger.GetInstance().Writer(owner.shipID + " - select FocusTarget");
        }
		else
		{
			if (attacker)
			{
                target = GetInstance().unitControllsDefender.ElementAt(targetIndex % GetInstance().unitControllsDefender.Count);
			}
			else
			{
				target = GetInstance().unitControllsAttacker.ElementAt(targetIndex % GetInstance().unitControllsAttacker.Count);
			}
		}
		return target;
	}
	
	/// <summary>
	/// Average position of the attacker units, or the zero vector when there are none.
	/// </summary>
	public Vector3 CountCenterOfAttackerFleet()
	{
		Vector3 vec = Vector3.zero;
		
		if (unitControllsAttacker != null && unitControllsAttacker.Count > 0)
		{
			foreach (SimpleUnit unit in unitControllsAttacker)
			{
				vec +=  unit._myTransform.position;
			}
			vec /= unitControllsAttacker.Count; 
		}
		
		return vec;
	}
	
	/// <summary>
	/// Damage is MinDamage plus the table's Damage percent of the range, floored, then scaled by
	/// the percent for the target's armor. A range of 10 to 20 at 50 gives 15, and a ratio of 150
	/// turns that into 22.
	/// </summary>
	public int CountDamage (ArmorType targetArmorType, UnitParam shooterUnitParam, int shooterRandomNumber)
	{
		int damage = (shooterUnitParam.MinDamage + Mathf.FloorToInt ((shooterUnitParam.MaxDamage - shooterUnitParam.MinDamage) * BattleTable.battleParam[shooterRandomNumber].Damage / 100f));
		
		damage = Mathf.FloorToInt (damage * shooterUnitParam.damageRatio[targetArmorType] / 100f);
		
		return damage;
	}
	
	public int CountSpellCost(SpellType selectedSpellType)
	{
		return spellUsageCount [(int)selectedSpellType] + 3;
	}
	
	/// <summary>
	/// Counts every ship sent in every recorded wave, by type.
	/// </summary>
	internal Dictionary<ShipType, int> CountLostInBattleShips()
	{
		Dictionary<ShipType, int> toReturn = new Dictionary<ShipType, int>();
		
		for (int i = 0; i < waveForServer.Count; i++) 
		{
			for (int j = 0; j < waveForServer[i].ships.Count; j++) 
			{
				ShipType key = waveForServer[i].ships[j];
				if(toReturn.ContainsKey(key)) toReturn[key]++;
				else toReturn.Add(key, 1);
			}
		}
		
		return toReturn;
	}
	
	internal Dictionary<CapitanType, int> CountLostInBattleCaps()
	{
		Dictionary<CapitanType, int> toReturn = new Dictionary<CapitanType, int>();
		
		for (int i = 0; i < captainsForServ.Count; i++) 
		{
			CapitanType key = (CapitanType)captainsForServ[i].captain;
			if(toReturn.ContainsKey(key)) toReturn[key]++;
			else toReturn.Add(key, 1);
		}
		
		return toReturn;
	}
	/// <summary>
	/// Counts only the spells that succeeded.
	/// </summary>
	internal Dictionary<SpellType, int> CountSpellsInBattle()
	{
		Dictionary<SpellType, int> toReturn = new Dictionary<SpellType, int>();
		
        for (int i = 0; i < spellListForServer.Count; i++)
        {
            if (spellListForServer[i].success)
            {
                SpellType key = spellListForServer[i].spellType;
                if (toReturn.ContainsKey(key)) toReturn[key]++;
                else toReturn.Add(key, 1);
            }
        }
		
		return toReturn;
	}
	
	public void StopControllerAndMenuTimer()
	{
		StopAllUnitTimers(true);
		menu.StopBattleTimer();
	}
	
	public void ActivateTime()
	{
		
		menu.StartBattleTimer();
		StopAllUnitTimers (false);
		
	}
	
	
	/// <summary>
	/// Sets up a replay from a log: the random index, battle type, both sides' research, totem,
	/// cannons and defender fleet. It then hides the map and opens the battle menu.
	/// </summary>
	internal void InitAllReplayValues(BattleReplayLog replayLog, DataLayer.DBPlanet selectedPlanet)
	{
		battleReplayLog = replayLog;
		
		globalRandomIndex = battleReplayLog.randomsIndex;
		
		battleType = BattleType.Replay;
		
		UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();

		int counterCannonResearch = 0;
		int resLvl = 0;
		
		//InitAllResearch
		for(int i = (int)ResearchType.Defence1; i <= (int)ResearchType.Defence6; i++)
		{
			// Defence1 to Defence6 take the log's defender cannon researches in order, which
			// requires those enum values to be consecutive. The later loops rely on the same for
			// Attack and Warfare.
			resLvl = battleReplayLog.defenderCannonResearches[counterCannonResearch];
			UniverseSystemInfo.defendersResearchLevels.Add((ResearchType)i, resLvl);
			counterCannonResearch++;
		}
		
		counterCannonResearch = 0;
		for(int i = (int)ResearchType.Attack1; i <= (int)ResearchType.Attack6; i++)
		{
			resLvl = battleReplayLog.defenderFleetResearches[counterCannonResearch];
			UniverseSystemInfo.defendersResearchLevels.Add((ResearchType)i, resLvl);
			counterCannonResearch++;
		}
		
		UniverseSystemInfo.attackerResearchLevels = new Dictionary<ResearchType, int>();
		
		counterCannonResearch = 0;
		for(int i = (int)ResearchType.Attack1; i <= (int)ResearchType.Attack6; i++)
		{
			resLvl = battleReplayLog.attackerShipResearches[counterCannonResearch];
			UniverseSystemInfo.attackerResearchLevels.Add((ResearchType)i, resLvl);
			counterCannonResearch++;
		}
		
		counterCannonResearch = 0;
		for(int i = (int)ResearchType.Warfare1; i <= (int)ResearchType.Warfare5; i++)
		{
			resLvl = battleReplayLog.attackerSpellResearches[counterCannonResearch];
			UniverseSystemInfo.attackerResearchLevels.Add((ResearchType)i, resLvl);
			counterCannonResearch++;
		}

		// Captain Reserch
		for(int i = 0; i < System.Enum.GetNames(typeof(CapitanType)).Length; i++)
		{
			// Captain research goes under ResearchType values 50 and up, one per CapitanType.
			// Missing log entries count as 0.
			if(battleReplayLog.commanderResearches != null && i < battleReplayLog.commanderResearches.Count)
				resLvl = battleReplayLog.commanderResearches[i];
			else
				resLvl = 0;
			
			UniverseSystemInfo.attackerResearchLevels.Add((ResearchType)(50 + i), resLvl);
		}
		
		GetInstance().InitTotemFromAdapter(battleReplayLog.totem);
		
		GetInstance().InitCannonsFromAdapter(battleReplayLog.cannons, battleReplayLog.slotsLevels);
		
		// waveDefender is replaced with a fresh list built from the logged defender fleet.
		GetInstance().waveDefender = new List<ShipType>();
		
		for (int i = 0; i < battleReplayLog.defenderFleet.Count; i++)
		{
			waveDefender.Add((ShipType)battleReplayLog.defenderFleet[i]);
		}
		
		GMController map = FindObjectOfType(typeof(GMController)) as GMController;
		map.Hide_Map();
		
		BattleMenu battleMenu = FindObjectOfType<BattleMenu>();
		
		battleMenu.OnBattle(true, selectedPlanet);
	}
}
