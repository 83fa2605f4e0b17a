/*
 * Runs the battle and scout overlay, built from SWF movie clips on a shared stage. Start creates
 * every clip. OnBattle then switches cameras, environment, hangar and panels according to
 * BattleController.battleType. In an attack, the player moves ships and one captain from the
 * availableFleet and currentCaps copies into addFleet, which fills controll.waveAttacker and the
 * army-space bar. The reinforce button commits the wave: it merges addFleet into curFleet and
 * starts the battle timer, spells, mana and the portal cooldown. A once-a-second SetBattleTimer
 * polls for the battle end and opens the result window, whose continue button leads through
 * GoBackToMap to OnBattle(false).
 */
using UnityEngine;
using System.Collections;
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using System;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;
using DataLayer;
using GlobalMap;
using I2.Loc;
using BattleEnvironment;
using Assets.Scripts.PopupMenu;

public class BattleMenu : MonoBehaviour
{
    /// <summary>
    /// Battle controller whose wave list, army space, mana, spell timers and wave number this menu
    /// reads and changes while the player builds waves.
    /// </summary>
    public BattleController controll;
    public Stage stage;
    /// <summary>
    /// Overlay handler. Start takes the shared stage from it, and OnBattle uses its mainMenu to
    /// hide or show the main buttons.
    /// </summary>
    public QuickMenuHandlerScript fg;

    /// <summary>
    /// Taken from the same GameObject in Start and used to close the cannon, hangar, totem and ship
    /// info clips whenever another panel opens.
    /// </summary>
    public CannonAndHanngarInfoMenu ScoutInfoMenus;

    /// <summary>
    /// Main battle panel. Slots "n1".."n6" hold the ships still available and "n7"/"n8" the
    /// captains; "w1".."w8" show the same types in the wave. It also holds the progress bar, the
    /// timer, "blinkRed" and "fleetBlink".
    /// </summary>
    MovieClip menuClip;
    /// <summary>
    /// Deploy and reinforce button. Its frame labels encode its state ("end", "end2", "end3",
    /// "timer", "ready" and the selected variants), and its handlers branch on that label.
    /// </summary>
    MovieClip reinforceBtnClip;
    MovieClip trophyClip;
    MovieClip manaClip;
    MovieClip enemyPanelClip;

    TextField timerTex;
    /// <summary>
    /// Countdown text inside reinforceBtnClip. StartReinforceTimer fetches it again each time, and
    /// SetReinforceTimer writes to it.
    /// </summary>
    TextField reinforceTimerClip;

    /// <summary>
    /// Seconds left in the battle. Open sets it to 150, StartBattleTimer overwrites it, and
    /// SetBattleTimer counts it down.
    /// </summary>
    int battleTimer;
    /// <summary>
    /// Seconds left in the portal cooldown. StartReinforceTimer sets it and SetReinforceTimer
    /// counts it down.
    /// </summary>
    int reinforceTimer;

    /// <summary>
    /// Set by AddStartWaveBtn when the first ship is queued into an empty wave, so the button's
    /// show animation runs once per wave. EmptyWave, UpdateCurFleet and OnBattle(false) clear it.
    /// </summary>
    bool overOneShip;

    public Camera battleCamera;
    public Camera mainCamera;
    public Camera mapCamera;

    public Transform cameraContainer;
    public Transform defCameraPoint;
    public Transform attackCameraPoint;
    public GameObject baseScenePart;
    public ChooseEnvironment environmentController;

    /// <summary>
    /// Working copy of the six ship counts, where index = ShipType - 1. It is null in scout, replay
    /// and fake modes; that null disables the fleet slots in InitAvailableFleet and the write-back
    /// in SetSurvivorsShip.
    /// </summary>
    public int[] availableFleet;
    /// <summary>
    /// Ships of each type already deployed in earlier waves. DeleteFromCurFleet decrements an entry
    /// as a ship of that type is lost.
    /// </summary>
    public int[] curFleet;
    /// <summary>
    /// Ships queued for the next wave, one entry per type. UpdateCurFleet adds it into curFleet and
    /// zeroes it when the wave is sent.
    /// </summary>
    public int[] addFleet;
    /// <summary>
    /// Index of the queued captain type, or -1 for none. While it is 0 or more, the captain source
    /// slots stay hidden and a second captain can't be picked.
    /// </summary>
    public int captain;

    public Transform hangarInBattle;
    public GameObject hangarBattlePrefab;
    public GameObject hangarBattlePrefabNPC;
    /// <summary>
    /// Hangar object created by ShowHangar and removed by BackHangar or
    /// StartFinalCutSceneAnimation.
    /// </summary>
    GameObject hangar;

    /// <summary>
    /// Victory or defeat window for ordinary battles. holeResault is used only for a won wormhole
    /// attack.
    /// </summary>
    MovieClip resault;
	MovieClip mapButton;
    MovieClip attackButton;
    /// <summary>
    /// Copy of the attacked planet taken in EndContinueAfterBattle. It is needed because
    /// GoBackToMap → OnBattle(false) nulls selectedForActionsPlanet before the delayed
    /// PlayCapturedPlanetMusic reads it.
    /// </summary>
    DBPlanet savedPlanetinfo;

    Vector3 prewPositionHangar;
    MovieClip fleetInScout;

    /// <summary>
    /// Info panel of the scout slot last tapped. InitUnitParamScoutMenu writes into it, so it must
    /// be set first.
    /// </summary>
    public MovieClip selectedFleetInfo;

    MovieClip holeResault;
    /// <summary>
    /// The two reward choices of the wormhole victory window (first "tiTrophy", second "siTrophy").
    /// currentRewardIndex is the tapped one, and EndContinueAfterBattle sends it to the server.
    /// </summary>
    List<MovieClip> trophyList;
    int currentRewardIndex;

    /// <summary>
    /// Working copy of the captain counts from userBoosts.att, one per captain type. Choosing a
    /// captain decrements it, and SetSurvivorsShip writes it back into userBoosts.att.
    /// </summary>
    public int[] currentCaps;
    MovieClip retreatButton;

    /// <summary>
    /// Smallest Space among ship types still available, recomputed when the portal cooldown ends.
    /// When no ship remains, CountMinNeededFreeSpace leaves it at 10000.
    /// </summary>
    public int minNeededFreeSpace = 10000;

	/// <summary>
	/// Builds every clip once. Each clip is scaled by Screen.height / 1536, so a 768-pixel-tall
	/// screen gives 0.5. Positions anchor clips to screen corners: x = Screen.width is the right
	/// edge and y = Screen.height the bottom.
	/// </summary>
	void Start()
    {
        // The highlighting effect is added to the battle camera only off Android and only if the
        // camera lacks one, so the effect is never stacked.
        if (!UniverseSystemInfo.android
            && battleCamera.GetComponent<HighlightingEffect>() == null)
        {
            battleCamera.gameObject.AddComponent<HighlightingEffect>();
        }

        prewPositionHangar = Vector3.zero; 
        if (fg == null)
        {
            Debug.LogError("Can`t find overlay behaviour ");
        }
        stage = fg.stage;

        ScoutInfoMenus = GetComponent<CannonAndHanngarInfoMenu>();

        menuClip = new MovieClip(UISizeFixer.swfPath + "MainBattle");
        menuClip.x = Screen.width / 2;
        menuClip.y = Screen.height / 2;
        menuClip.scaleX = Screen.height / (1536f);
        menuClip.scaleY = menuClip.scaleX;
        menuClip.looping = false;
        menuClip.gotoAndStop(1);

        // With the big UI layout the reinforce button sits in the bottom-right corner, otherwise
        // bottom-left. TutorTimeRein places its arrow to match.
        reinforceBtnClip = new MovieClip(UISizeFixer.swfPath + "deploy_btn");
        if (UISizeFixer.bigUI)
        {
            reinforceBtnClip.x = Screen.width;
            reinforceBtnClip.y = Screen.height;
        }
        else
        {
            reinforceBtnClip.x = 0;
            reinforceBtnClip.y = Screen.height;
        }
        reinforceBtnClip.scaleX = Screen.height / (1536f);
        reinforceBtnClip.scaleY = reinforceBtnClip.scaleX;
        reinforceBtnClip.looping = false;
        reinforceBtnClip.gotoAndStop(1);
        // When the timeline reaches "end" or "switchState", AddReinforceButton re-adds the click
        // listeners and picks the button text. Reaching "ready" sets the ready text through
        // SetLocalText.
        reinforceBtnClip.addFrameScript("end", AddReinforceButton);
        reinforceBtnClip.addFrameScript("switchState", AddReinforceButton);
        reinforceBtnClip.addFrameScript("ready", SetLocalText);

        trophyClip = new MovieClip(UISizeFixer.swfPath + "trophies");
        trophyClip.x = Screen.width;
        trophyClip.y = 0;
        trophyClip.scaleX = Screen.height / (1536f);
        trophyClip.scaleY = trophyClip.scaleX;
        trophyClip.looping = false;
        trophyClip.gotoAndStop(1);

        manaClip = new MovieClip(UISizeFixer.swfPath + "spell_bar");
        manaClip.x = 0;
        manaClip.y = Screen.height;
        manaClip.scaleX = Screen.height / (1536f);
        manaClip.scaleY = manaClip.scaleX;
        manaClip.looping = false;
        manaClip.gotoAndStop(1);

        enemyPanelClip = new MovieClip(UISizeFixer.swfPath + "enemy");
        enemyPanelClip.x = Screen.width;
        enemyPanelClip.y = 0;
        enemyPanelClip.scaleX = Screen.height / (1536f);
        enemyPanelClip.scaleY = enemyPanelClip.scaleX;
        enemyPanelClip.looping = false;
        enemyPanelClip.gotoAndStop(1);

        resault = new MovieClip(UISizeFixer.swfPath + "results_window");
        resault.x = Screen.width / 2;
        resault.y = Screen.height / 2;
        resault.scaleX = Screen.height / (1536f);
        resault.scaleY = resault.scaleX;
        resault.looping = false;
        // Both result windows wait on "idle" until OpenResault plays them.
        resault.gotoAndStop("idle");

        holeResault = new MovieClip(UISizeFixer.swfPath + "hole_results_window"); 
        holeResault.x = Screen.width / 2;
        holeResault.y = Screen.height / 2;
        holeResault.scaleX = Screen.height / (1536f);
        holeResault.scaleY = holeResault.scaleX;
        holeResault.looping = false;
        holeResault.gotoAndStop("idle");
 
        mapButton = new MovieClip(UISizeFixer.swfPath + "map_button");
		mapButton.x = Screen.width;
		mapButton.y = Screen.height;
		mapButton.scaleX = Screen.height / (1536f);
		mapButton.scaleY = mapButton.scaleX;
		mapButton.looping = false;
		mapButton.gotoAndStop("hide");
		// Pressing shows "selected" and leaving restores "end". Only a full click returns to the
		// map.
		mapButton.addEventListener (MouseEvent.CLICK, backToMapFromScout);
		mapButton.addEventListener (MouseEvent.MOUSE_DOWN, selectMapButton);
		mapButton.addEventListener (MouseEvent.MOUSE_LEAVE, unselectMapButton);

        attackButton = new MovieClip(UISizeFixer.swfPath + "to_battle_btn");
		attackButton.x = 0;
		attackButton.y = Screen.height;
		attackButton.scaleX = Screen.height / (1536f);
		attackButton.scaleY = attackButton.scaleX;
		attackButton.looping = false;
		attackButton.gotoAndStop("idle");
        // The attack button reuses the map button's press and leave handlers, so both buttons need
        // "selected" and "end" labels.
        attackButton.addEventListener(MouseEvent.CLICK, toBattleFromScout);
        attackButton.addEventListener(MouseEvent.MOUSE_DOWN, selectMapButton);
        attackButton.addEventListener(MouseEvent.MOUSE_LEAVE, unselectMapButton);

        fleetInScout = new MovieClip(UISizeFixer.swfPath + "scout_fleet"); 
		fleetInScout.x = Screen.width / 2;
		fleetInScout.y = Screen.height;
        fleetInScout.scaleX = Screen.height / (1536f);
        fleetInScout.scaleY = fleetInScout.scaleX;
        fleetInScout.looping = false;
        fleetInScout.gotoAndStop("idle");

        // Retreat button in the top-left corner. It gets listeners only from ShowRetreat, and
        // HideRetreat removes them.
        retreatButton = new MovieClip(UISizeFixer.swfPath + "retreat_btn");
        float scale = Screen.height / (1536f);
        retreatButton.x = 0;
        retreatButton.y = 0;
        retreatButton.scaleY = scale;
        retreatButton.scaleX = scale;
        retreatButton.looping = false;
    }

    /// <summary>
    /// Enters (show = true) or leaves the battle view for the given planet. The first part swaps
    /// music, main buttons and cameras. The second part sets up the mode named by
    /// BattleController.battleType; more than one mode block is never entered, because each tests
    /// different values.
    /// </summary>
    public void OnBattle(bool show, DBPlanet selectedPlanet)
    {
        if (show)
        {
            MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Battle;
            AudioListFon.container.PlayFon(AudioListFon.container.battle);
            // Fake battles keep selectedForActionsPlanet as it is and don't add the reinforce and
            // spell clips here; the Fake2 and CutScene blocks add the reinforce button themselves.
            if (!BattleController.BattleFake)
            {
                BattleController.selectedForActionsPlanet = selectedPlanet;
                AddGUIBattleClipOnStage();
            }
            fg.mainMenu.HideMainButtons();
        }
        else
        {
            AudioListFon.container.PlayFon(AudioListFon.container.ambient);
            BattleController.selectedForActionsPlanet = null;
            RemoveGUIBattleClipFromStage();
            fg.mainMenu.ShowMainButtons();
            overOneShip = false;
        }


        // The battle camera is not switched on or off for WormHoleScout. toBattleFromScout calls
        // this method again after changing the type to WormHoleAttack, and that call enables it.
        if (BattleController.battleType != BattleController.BattleType.WormHoleScout)
        {
            battleCamera.enabled = show;
        }
		UniverseSystemInfo.openBattle = show;
		// The base scene, map camera and main camera are the opposite of the battle view. Map
		// camera flying is locked while the battle is open.
		baseScenePart.SetActive(!show);
		mapCamera.enabled = !show;
		mainCamera.enabled = !show;
		mainCamera.GetComponent<CameraFly>().isCanPress = !show;

		if(show)
		{
            if (!BattleController.BattleFake)
            {
                stage.addChild(menuClip);
                menuClip.gotoAndStop(1);
            }

            environmentController.SetDefPosition(selectedPlanet);
            StoryBattleParams.InitStoryBattleParam();
            // The scene is cleared with false before each mode spawns its content.
            BattleController.GetInstance().ClearScene(false);

			GameObject.FindObjectOfType<QuickMenuHandlerScript>().switchToMap(false);
			GameObject.FindObjectOfType<QuickMenuHandlerScript>().hideResourcePanel();

            // Fake mode only replays a scripted battle. All fleet data is cleared, every control
            // is hidden, and the camera and environment use the default point.
            if(BattleController.battleType == BattleController.BattleType.Fake)
            {
                BattleController.GetInstance().FakeBattleReplay();
				CameraFly.view = false;
                availableFleet = null;
                captain = -1;
                HideRetreat();
                HideReinforceButton();
                HideSpells();
                BackToMapButton(false);
                AttackButton(false);
                HideEnemyPanel();
				cameraContainer.transform.position = defCameraPoint.position;
				cameraContainer.transform.rotation = defCameraPoint.rotation;
                environmentController.SetDefEnvironment();
                cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(true);
            }
            // Fake2 is a tutorial replay from the attack view. Only the reinforce button is shown
            // and highlighted by TutorFlashMenu, and its click takes the Fake2 branch of
            // ReinforceBtnHandler.
            if (BattleController.battleType == BattleController.BattleType.Fake2)
            {
                BattleController.GetInstance().FakeBattleReplay();
                CameraFly.view = false;
                availableFleet = null;
                captain = -1;
                HideRetreat();
                HideReinforceButton();
                HideSpells();
                BackToMapButton(false);
                AttackButton(false);
                HideEnemyPanel();
                stage.addChild(reinforceBtnClip);
                reinforceBtnClip.gotoAndPlay("show");
                AddListenersReinforceBtn(reinforceBtnClip);
                TutorFlashMenu.SelectRootElement(reinforceBtnClip);
                cameraContainer.transform.position = attackCameraPoint.position;
                cameraContainer.transform.rotation = attackCameraPoint.rotation;
                environmentController.SetAttackEnvironment(selectedPlanet);
                ShowHangar(PlanetType.NPC);
                cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(true);
            }
            // CutScene fills the wave slots from controll.attackerWaveCutScene through
            // OpenCutSceneMenu. It adds the reinforce button but leaves the fleet counts that
            // OpenCutSceneMenu creates.
            if (BattleController.battleType == BattleController.BattleType.CutScene)
            {
                CameraFly.view = false;
                OpenCutSceneMenu();
                BattleController.GetInstance().FakeBattleReplay();
                HideRetreat();
                HideSpells();
                BackToMapButton(false);
                AttackButton(false);
                HideEnemyPanel();
                stage.addChild(reinforceBtnClip);
                cameraContainer.transform.position = attackCameraPoint.position;
                cameraContainer.transform.rotation = attackCameraPoint.rotation;
                environmentController.SetAttackEnvironment(selectedPlanet);
                ShowHangar(PlanetType.NPC);
                cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(true);
            }
            // Real attacks show the expected trophies and the enemy panel, then spawn the hangar
            // for the planet's type. The scout-only buttons are removed.
            if ((BattleController.battleType == BattleController.BattleType.Attack)
                || (BattleController.battleType == BattleController.BattleType.WormHoleAttack)
                || (BattleController.battleType == BattleController.BattleType.RevengeAttack))
            {
                ShowTrophies();
                // Before the Mine1 tutorial phase (after the first planet attack) the battle is not started here, so
                // the tutorial can drive it.
                if (TutorialBuildingManager.phase >= TutorPhase.Mine1)
                {
                    BattleController.GetInstance().StartBattleButton();
                }
                cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(true);
                BattleController.GetInstance().InitCannonScoutInfo();

                BackToMapButton(false);
                AttackButton(false);
                FleetInScout(false);
                InitAndShowEnemyPanel(selectedPlanet);

                cameraContainer.transform.position = attackCameraPoint.position;
                cameraContainer.transform.rotation = attackCameraPoint.rotation;
                environmentController.SetAttackEnvironment(selectedPlanet);
                ShowHangar(selectedPlanet.PlanetType);

                ScoutInfoMenus.HideCannonInfoClip();
                ScoutInfoMenus.HideHangarInfoClip();
                ScoutInfoMenus.HideTotemInfoClip();
            }
            // A replay clears all fleet data, so the fleet slots stay empty and no ship counts are
            // changed. The map button is the only way out, and the first recorded wave starts at
            // once.
            if (BattleController.battleType == BattleController.BattleType.Replay)
            {
                currentCaps = null;
                availableFleet = null;
                captain = -1;
                BattleController.GetInstance().InitCannonScoutInfo();

                BackToMapButton(true);
                AttackButton(false);
                FleetInScout(false);
                HideRetreat();

                cameraContainer.transform.position = attackCameraPoint.position;
                cameraContainer.transform.rotation = attackCameraPoint.rotation;
                environmentController.SetAttackEnvironment(selectedPlanet);
                ShowHangar(selectedPlanet.PlanetType);

                ScoutInfoMenus.HideCannonInfoClip();
                ScoutInfoMenus.HideHangarInfoClip();
                ScoutInfoMenus.HideTotemInfoClip();

                BattleController.GetInstance().InitAndRunReplayNextWave();
                cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(true);
            }
            // Scout modes reset the ScoutStat tap flags that SentScoutStat later reports. They
            // show the attack button and the player's own fleet so the player can compare before
            // attacking.
            if ((BattleController.battleType == BattleController.BattleType.Scout)
                || (BattleController.battleType == BattleController.BattleType.WormHoleScout)
                || (BattleController.battleType == BattleController.BattleType.RevengeScout))

            {
                BattleController.ScoutStat.ClearFlags();
                ShowTrophies();
                HideRetreat();
                InitAndShowEnemyPanel(selectedPlanet);
                BattleController.GetInstance().InitCannonScoutInfo();

                BackToMapButton(true);
                AttackButton(true);
                FleetInScout(true);
                availableFleet = null;
                currentCaps = null;
                captain = -1;

                cameraContainer.transform.position = attackCameraPoint.position;
                cameraContainer.transform.rotation = attackCameraPoint.rotation;
                environmentController.SetAttackEnvironment(selectedPlanet);
                ShowHangar(selectedPlanet.PlanetType);
                cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(true);
            }
        }
        else
        {
            // Leaving the battle clears the scene with true and rebuilds the ship entities from
            // the global counts. SetSurvivorsShip has already updated those counts at this point.
            HideBattleMenu();
            BattleController.GetInstance().ClearScene(true);

            GameObject.FindObjectOfType<QuickMenuHandlerScript>().showResourcePanel();

            stage.removeChild(menuClip);
            BackToMapButton(false);
            AttackButton(false);
            FleetInScout(false);

            EntityManager.GetInstance().InitShipsFromCurrentInfo();

            // BackHangar uses a deferred Destroy, so the hangar disappears at the end of this
            // frame.
            BackHangar();
            ScoutInfoMenus.HideCannonInfoClip();
            ScoutInfoMenus.HideHangarInfoClip();
            ScoutInfoMenus.HideTotemInfoClip();
        }
    }

    /// <summary>
    /// Adds the reinforce button and the spell bar to the stage for a non-fake battle. The two
    /// clips keep whatever frame they were on.
    /// </summary>
    void AddGUIBattleClipOnStage()
    {
        stage.addChild(reinforceBtnClip);
        stage.addChild(manaClip);
    }

    /// <summary>
    /// Removes every in-battle HUD clip when the battle view closes, including the enemy panel and
    /// the trophy clip.
    /// </summary>
    void RemoveGUIBattleClipFromStage()
    {
        stage.removeChild(reinforceBtnClip);
        stage.removeChild(manaClip);
        HideEnemyPanel();
        HideTrophies();
    }

    /// <summary>
    /// A previous hangar is destroyed at once, not at frame end, so two hangars never exist
    /// together. No hangar is spawned when the controller has no defender waves. NPC planets get
    /// their own prefab.
    /// </summary>
    void ShowHangar(PlanetType type)
    {
        if (hangar != null)
        {
            DestroyImmediate(hangar);
        }
        if (BattleController.GetInstance().waveDefender.Count > 0)
        {
            if (type == PlanetType.NPC)
            {
                hangar = Instantiate(hangarBattlePrefabNPC, hangarInBattle.position, hangarInBattle.rotation) as GameObject;
            }
            else
            {
                hangar = Instantiate(hangarBattlePrefab, hangarInBattle.position, hangarInBattle.rotation) as GameObject;
            }
        }
    }

    void BackHangar()
    {
        if (hangar != null)
        {
            Destroy(hangar);
        }
    }

    /// <summary>
    /// Starts choosing the first attack wave. It copies ship counts for ShipType 1..6 into indices
    /// 0..5 and copies the captain counts. These copies are edited during selection and written
    /// back in SetSurvivorsShip.
    /// </summary>
    public void Open()
    {
        curFleet = new int[6];
        addFleet = new int[6];
        captain = -1;
        availableFleet = new int[6];
        currentCaps = new int[AdaptersManager.Instance().InitialInfo.userBoosts.att.Length];
        for (int i = 0; i < 6; i++)
        {
            availableFleet[i] = UniverseSystemInfo.Ships[(ShipType)(i + 1)];
        }
        for (int i = 0; i < currentCaps.Length; i++)
        {
            currentCaps[i] = AdaptersManager.Instance().InitialInfo.userBoosts.att[i];
        }

        // The reinforce button goes back to its first frame, so a state left over from an earlier
        // battle doesn't carry over.
        reinforceBtnClip.gotoAndStop(1);
        stage.addChild(menuClip);
        menuClip.gotoAndPlay(1);

        // 150 seconds is the display value until StartBattleTimer recomputes it from the
        // controller's elapsed time.
        battleTimer = 150;
        InitAvailableFleet();
        InitCurFleet();
        HideProgressCost();
        HideSpells();
        EmptyWave();
        // SetProgressCost(0) redraws the space bar and its text from the current armyCurrentCost
        // without changing it.
        SetProgressCost(0);

        // Retreat is offered only from the Mine1 tutorial phase on.
        if (TutorialBuildingManager.phase >= TutorPhase.Mine1)
        {
            ShowRetreat();
        }
        else
        {
            HideRetreat();
        }

        StopBlinkRed();
		if (!BattleController.BattleFake)
		{
			ShowTrophies();
		}
    }

    /// <summary>
    /// Brings the selection panel back for a reinforcement wave. The panel animation plays
    /// backwards from "back", the battle timer display stops, and the slots are redrawn from the
    /// counts left.
    /// </summary>
    void ReOpen()
    {
        menuClip.gotoAndPlay("back");
        menuClip.playBackwards();
        CancelInvoke("SetBattleTimer");
        InitAvailableFleet();
        InitCurFleet();
    }

    /// <summary>
    /// Converts the controller's elapsed time in milliseconds into seconds left of 150. For
    /// example, a timeStamp of 30000 gives 120 seconds.
    /// </summary>
    public void StartBattleTimer()
    {
        float battleTime = 150 - (controll.timeStamp / 1000);
        StartBattleTimer((int)battleTime);
    }

    void StartBattleTimer(int battleTime)
    {
        // Stops any running hold-to-add coroutine, so holding a ship button can't keep queuing
        // ships after the wave starts. Cancelling the old repeat first keeps a single countdown
        // running.
        StopCoroutine("OrderShipOnHold");
        CancelInvoke("SetBattleTimer");
        timerTex = menuClip.getChildByName<MovieClip>("battleTimer").getChildByName<TextField>("timer");
        battleTimer = battleTime;
        timerTex.text = Converter.timeFormatShortWithSeconds(battleTimer);
        // The first tick comes one second after the timer text is drawn.
        InvokeRepeating("SetBattleTimer", 1, 1);
    }

    /// <summary>
    /// Ticks once per second. Besides counting down, it is the poll that detects battleReallyEnd.
    /// HideBattleMenu cancels this repeat, so the result coroutine starts only once.
    /// </summary>
    void SetBattleTimer()
    {
        battleTimer--;
        timerTex.text = Converter.timeFormatShortWithSeconds(battleTimer);
        // The countdown may show negative values and stops repeating only below -1. Until then,
        // the end-of-battle check below still runs.
        if (battleTimer < -1)
        {
            CancelInvoke("SetBattleTimer");
        }

        if (BattleController.battleReallyEnd)
        {
            StartCoroutine(OpenResault(BattleController.GetInstance().retreat));
            HideBattleMenu();
        }
    }

    /// <summary>
    /// Stops the battle timer and puts every wave-building control (spells, space bar, retreat,
    /// reinforce button) back to its idle frame before removing the main panel.
    /// </summary>
    public void HideBattleMenu()
    {
        CancelInvoke("SetBattleTimer");
        menuClip.gotoAndStop(1);
        HideSpells();
        SetProgressCost(0);
        HideRetreat();
        HideProgressCost();
        HideReinforceButton();
        stage.removeChild(menuClip);
    }

    /// <summary>
    /// Shows the outcome. Surviving ships are written back to the global counts first. Time, music
    /// and camera control then stop. After 2 seconds the victory, wormhole-victory or defeat window
    /// opens. A battle with an error shows only the BattleFail popup, and Fake battles show
    /// nothing.
    /// </summary>
    IEnumerator OpenResault(bool retreat)
    {
        SetSurvivorsShip(BattleController.GetInstance().retreat);
        BattleController.GetInstance().StopBattleTime();
        AudioListFon.container.StopAll();
        cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(false);
        // In the fake-battle tutorial, reaching the result at step 2 moves the script on to step
        // 3.
        if ((TutorialBuildingManager.phase == TutorPhase.FakeBattle) && (TutorialBuildingManager.curStepNumber == 2))
        {
            TutorialBuildingManager.manager.ScriptFirstBattleTutorial(3);
        }
        yield return new WaitForSeconds(2);
        if (!BattleController.wasErrorInBattle && (BattleController.battleType != BattleController.BattleType.Fake))
        {
            if (BattleController.attackerWin)
            {
                if (BattleController.battleType == BattleController.BattleType.WormHoleAttack)
                {
                    stage.addChild(holeResault);
                    AudioListSystem.container.Play(AudioListSystem.container.winWormHole);
                    holeResault.gotoAndPlay("start");
                    // The wormhole continue button stays hidden until a reward is chosen in
                    // SelectOneReward.
                    holeResault.getChildByName<MovieClip>("backBtn").gotoAndStop("hide");
                    holeResault.getChildByName<MovieClip>("vicText").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.battle_victory;
                    MovieClip holeTrophy = holeResault.getChildByName<MovieClip>("holeTrophy");
                    holeTrophy.gotoAndPlay("start");
                    holeTrophy.getChildByName<TextField>("txt").text = ScriptLocalization.Wormholes.hole_trophy;
                    // A wormhole victory offers two rewards to pick from, one per resource, each
                    // with its own gathered and over-limit text.
                    trophyList = new List<MovieClip>();
                    trophyList.Add(holeTrophy.getChildByName<MovieClip>("tiTrophy"));
                    trophyList.Add(holeTrophy.getChildByName<MovieClip>("siTrophy"));
                    AddListenerForChooseReward();
                    trophyList[0].getChildByName<TextField>("gathered").text = Converter.resourseFormat(BattleController.battleRewards.metallCost);
                    // outLimit is the part of the reward that doesn't fit into free storage. With
                    // a reward of 5000, capacity 20000 and 17000 stored, free space is 3000 and
                    // outLimit is 2000, shown with a minus sign. A value of 0 or less shows a
                    // blank.
                    int outLimit = BattleController.battleRewards.metallCost - ((int)EntityManager.GetInstance().TotalR1Capacity - (int)EntityManager.GetInstance().TotalR1InStorages);
                    if (outLimit > 0)
                    {
                        trophyList[0].getChildByName<TextField>("outLimit").text = "-" + Converter.resourseFormat(outLimit) + string.Empty;
                    }
                    else
                    {
                        trophyList[0].getChildByName<TextField>("outLimit").text = " ";
                    }
                    trophyList[1].getChildByName<TextField>("gathered").text = Converter.resourseFormat(BattleController.battleRewards.crystallCost);
                    outLimit = BattleController.battleRewards.crystallCost - ((int)EntityManager.GetInstance().TotalR2Capacity - (int)EntityManager.GetInstance().TotalR2InStorages);
                    if (outLimit > 0)
                    {
                        trophyList[1].getChildByName<TextField>("outLimit").text = "-" + Converter.resourseFormat(outLimit) + string.Empty;
                    }
                    else
                    {
                        trophyList[1].getChildByName<TextField>("outLimit").text = " ";
                    }
                }
                else if (BattleController.battleType == BattleController.BattleType.CutScene)
                {
                    cameraContainer.GetComponent<Animation>().Play("battleCamResultOpponent");
                }
                else
                {
                    stage.addChild(resault);
                    if (!BattleController.BattleFake)
                    {
                        // Fake battles skip the camera result animation, but still show the
                        // window.
                        cameraContainer.GetComponent<Animation>().Play("battleCamResultOpponent");
                    }
                    AudioListSystem.container.Play(AudioListSystem.container.win);
                    resault.gotoAndPlay("start");
                    resault.getChildByName<MovieClip>("vicText").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.battle_victory;
                    MovieClip winTrothies = resault.getChildByName<MovieClip>("trophies");
                    winTrothies.gotoAndPlay("start");
                    winTrothies.getChildByName<TextField>("trophText").text = ScriptLocalization.Map_Combat.battle_trophies;
                    winTrothies.getChildByName<MovieClip>("rating").getChildByName<TextField>("gathered").text = "+" + BattleController.battleRewards.winRating;
                    // The rating is added to the local total when the window is drawn.
                    UniverseSystemInfo.AddRating(BattleController.battleRewards.winRating);

                    // In the fake-battle tutorial, the resource fields show the amount in storage,
                    // not the battle reward.
                    if (TutorialBuildingManager.phase == TutorPhase.FakeBattle)
                    {
                        winTrothies.getChildByName<MovieClip>("titan").getChildByName<TextField>("gathered").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR1InStorages);
                    }
                    else
                    {
                        winTrothies.getChildByName<MovieClip>("titan").getChildByName<TextField>("gathered").text = Converter.resourseFormat(BattleController.battleRewards.metallCost);
                    }
                    // Same over-capacity sum as the wormhole branch. A positive value also shows
                    // the "overPic" warning on that resource.
                    int outLimit = BattleController.battleRewards.metallCost - ((int)EntityManager.GetInstance().TotalR1Capacity - (int)EntityManager.GetInstance().TotalR1InStorages);
                    if (outLimit > 0)
                    {
                        winTrothies.getChildByName<MovieClip>("titan").getChildByName<TextField>("outLimit").text = "-" + Converter.resourseFormat(outLimit) + string.Empty;
                        winTrothies.getChildByName<MovieClip>("titan").getChildByName<MovieClip>("overPic").gotoAndStop("show");
                    }
                    else
                    {
                        winTrothies.getChildByName<MovieClip>("titan").getChildByName<TextField>("outLimit").text = " ";
                        winTrothies.getChildByName<MovieClip>("titan").getChildByName<MovieClip>("overPic").gotoAndStop("idle");
                    }
                    if (TutorialBuildingManager.phase == TutorPhase.FakeBattle)
                    {
                        winTrothies.getChildByName<MovieClip>("carb").getChildByName<TextField>("gathered").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR2InStorages);
                    }
                    else
                    {
                        winTrothies.getChildByName<MovieClip>("carb").getChildByName<TextField>("gathered").text = Converter.resourseFormat(BattleController.battleRewards.crystallCost);
                    }
                    outLimit = BattleController.battleRewards.crystallCost - ((int)EntityManager.GetInstance().TotalR2Capacity - (int)EntityManager.GetInstance().TotalR2InStorages);
                    if (outLimit > 0)
                    {
                        winTrothies.getChildByName<MovieClip>("carb").getChildByName<TextField>("outLimit").text = "-" + Converter.resourseFormat(outLimit) + string.Empty;
                        winTrothies.getChildByName<MovieClip>("carb").getChildByName<MovieClip>("overPic").gotoAndStop("show");

                    }
                    else
                    {
                        winTrothies.getChildByName<MovieClip>("carb").getChildByName<TextField>("outLimit").text = " ";
                        winTrothies.getChildByName<MovieClip>("carb").getChildByName<MovieClip>("overPic").gotoAndStop("idle");
                    }

                    InitContinueButton();
                    resault.getChildByName<TextField>("labelText").text = ScriptLocalization.Map_Combat.battle_results;
                }
            }
            else
            {
                // A defeat plays the "start2" section with a blank rating gain.
                stage.addChild(resault);
                AudioListSystem.container.Play(AudioListSystem.container.loose);
                resault.gotoAndPlay("start2");
                resault.getChildByName<MovieClip>("defText").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.battle_defeat;
                MovieClip winTrothies = resault.getChildByName<MovieClip>("trophies");
                winTrothies.gotoAndPlay("start");
                winTrothies.getChildByName<MovieClip>("rating").getChildByName<TextField>("gathered").text = " ";
                InitContinueButton();
                resault.getChildByName<TextField>("labelText").text = ScriptLocalization.Map_Combat.battle_results;
            }

            // The lost-units panel belongs to whichever window was just shown, so it is filled
            // after the window is chosen.
            InitLostFleet(retreat);
            ShopManager.staticManager.BuyResource(0, ResourseType.res1);
        }
        else if (BattleController.wasErrorInBattle)
        {
            PopupMenu popup = GameObject.FindObjectOfType<PopupMenu>();
            popup.Open(PopupState.BattleFail);
        }
    }

    bool[] FindUsingOnlyFleet()
    {
        bool[] usingFleet = new bool[6];

        Dictionary<ShipType, int> lostFleet = BattleController.GetInstance().CountLostInBattleShips();
        for (int i = 0; i < lostFleet.Count; i++)
        {
            int count = 0;
            if (lostFleet.ContainsKey((ShipType)(i + 1)))
            {
                count = lostFleet[(ShipType)(i + 1)];
            }
            for (int j = 0; j < usingFleet.Length; j++)
            {
                usingFleet[j] = (usingFleet[j]) && ((i == j) ? count > 0 : count == 0);
            }
        }
        return usingFleet;
    }

    bool[] FindUsingOnlySpells()
    {
        bool[] usingSpell = new bool[6];

        Dictionary<SpellType, int> useSpells = BattleController.GetInstance().CountSpellsInBattle();
        for (int i = 0; i < useSpells.Count; i++)
        {
            int count = 0;
            if (useSpells.ContainsKey((SpellType)i))
            {
                count = useSpells[(SpellType)i];
            }
            for (int j = 0; j < usingSpell.Length; j++)
            {
                usingSpell[j] = (usingSpell[j]) && ((i == j) ? count > 0 : count == 0);
            }
        }
        return usingSpell;
    }

    /// <summary>
    /// Wires the two reward choices only while the wormhole window is on the stage, and resets both
    /// to "idle".
    /// </summary>
    void AddListenerForChooseReward()
    {
        if (stage.contains(holeResault))
        {
            foreach (MovieClip trothyMenu in trophyList)
            {
                trothyMenu.gotoAndStop("idle");
                trothyMenu.addEventListener(MouseEvent.MOUSE_DOWN, SelectOneReward);
            }
        }
    }

    /// <summary>
    /// Finds the tapped reward by its position in trophyList. It marks that one "selected" and
    /// hides the other, then reveals the continue button.
    /// </summary>
    void SelectOneReward(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        MovieClip currTrophyMenu = (MovieClip)e.currentTarget;
        currentRewardIndex = trophyList.IndexOf(currTrophyMenu);
        for (int i = 0; i < trophyList.Count; i++)
        {
            if (i == currentRewardIndex)
            {
                trophyList[i].gotoAndStop("selected");
            }
            else
            {
                trophyList[i].gotoAndStop("hide");
            }
        }
        InitHoleContinueButton();
    }

    /// <summary>
    /// Sets the localized continue button on the standard result window and hooks its click to
    /// ContinueAfterEndBattle.
    /// </summary>
    void InitContinueButton()
    {
        resault.getChildByName<MovieClip>("backBtn").addEventListener(MouseEvent.CLICK, ContinueAfterEndBattle);
        resault.getChildByName<MovieClip>("backBtn").getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.battle_continue;
        MainMovieClipBehaviour.AddSelectionOnButton(resault.getChildByName<MovieClip>("backBtn"));
    }

    void InitHoleContinueButton()
    {
        holeResault.getChildByName<MovieClip>("backBtn").gotoAndPlay("show");
        holeResault.getChildByName<MovieClip>("backBtn").addEventListener(MouseEvent.CLICK, ContinueAfterEndBattle);
        holeResault.getChildByName<MovieClip>("backBtn").getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.battle_continue;
        MainMovieClipBehaviour.AddSelectionOnButton(holeResault.getChildByName<MovieClip>("backBtn"));
    }

    /// <summary>
    /// Plays the button's click animation and defers the work to the "end" frame script, so the
    /// animation finishes before the map returns.
    /// </summary>
    void ContinueAfterEndBattle(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        MovieClip thisClip = (MovieClip)e.currentTarget;
        thisClip.gotoAndPlay("click");
        thisClip.addFrameScript("end", EndContinueAfterBattle);
    }

    /// <summary>
    /// Runs when the continue animation ends. A win outside the fake-battle tutorial clears the
    /// result animation. A wormhole win then sends the chosen reward, and a planet win copies the
    /// planet and queues the capture effect 0.2 s later. Achievements update, the map returns, and
    /// some tutorial steps advance.
    /// </summary>
    void EndContinueAfterBattle(CEvent e)
    {
        cameraContainer.GetComponent<Animation>().Stop();

        if (BattleController.attackerWin && TutorialBuildingManager.phase != TutorPhase.FakeBattle)
        {
            cameraContainer.GetComponentInChildren<BattleResultAnimation>().Clear();

            if (BattleController.battleType == BattleController.BattleType.WormHoleAttack)
            {
                AdaptersManager.Instance().SendSelectedReward_WormHole(BattleController.selectedWormHole.wormHoleNumber, currentRewardIndex);
            }
            else
            {
                // The copy is made before GoBackToMap, because OnBattle(false) clears
                // selectedForActionsPlanet.
                savedPlanetinfo = new DBPlanet(BattleController.selectedForActionsPlanet);
                Invoke("PlayCapturedPlanetMusic", 0.2f);
            }
        }

        AdaptersManager.Instance().UpdateAchievements();
        GoBackToMap();

        if (TutorialBuildingManager.phase == TutorPhase.FakeBattle && TutorialBuildingManager.curStepNumber == 5)
        {
            TutorialBuildingManager.manager.ScriptFirstBattleTutorial(6);
        }
        if (TutorialBuildingManager.phase == TutorPhase.Revenge && TutorialBuildingManager.curStepNumber == 14)
        {
            TutorialBuildingManager.manager.ScriptRevengeTutorial(15);
        }
    }

    /// <summary>
    /// Waits 0.2 s, then plays the close animation on the wormhole object with this number. It
    /// checks once per frame until the animation stops, then deletes the wormhole from the
    /// container. A missing object skips the animation and the deletion.
    /// </summary>
    IEnumerator PlayCapturedWormhole()
    {
        yield return new WaitForSeconds(0.2f);

        GameObject curHole = GMController.instanse.wormHolesContainer.currentWormHoles[BattleController.selectedWormHole.wormHoleNumber];
        if (curHole != null)
        {
            AudioListSystem.container.Play(AudioListSystem.container.wormholeCaptured);
            curHole.GetComponent<Animation>().Play("closeWormhole");
            while (curHole.GetComponent<Animation>().isPlaying)
            {
                yield return new WaitForEndOfFrame();
            }
            GMController.instanse.wormHolesContainer.DeleteWormHole(BattleController.selectedWormHole.wormHoleNumber);
        }
    }

    /// <summary>
    /// Spawns the capture effect on the map planet found through the saved system and planet ids.
    /// The effect is parented to the planet and faces the map camera. The saved copy is then
    /// dropped.
    /// </summary>
    void PlayCapturedPlanetMusic()
    {
        Debug.LogError("zaglushka!");
        AudioListSystem.container.Play(AudioListSystem.container.planetCaptured);
        Transform currPlanet = GMController.instanse._allSolarSystems[savedPlanetinfo.SolarSystemId].planets[savedPlanetinfo.Id].transform;
        GameObject wormHoleEffect = Instantiate(Resources.Load("MapEffect/CapturedEffect"), currPlanet.position, Quaternion.identity) as GameObject;
        wormHoleEffect.transform.parent = currPlanet;
        wormHoleEffect.GetComponent<FacingToObject>().target = mapCamera.transform;
        savedPlanetinfo = null;
    }

    /// <summary>
    /// Fills the lost-units panel of the window shown. Ship types fill slots n1, n2 and so on
    /// first, then captain types continue the numbering. For example, two lost ship types and one
    /// lost captain type use n1, n2 and n3.
    /// </summary>
    void InitLostFleet(bool retreat)
    {
        if (!BattleController.BattleFake)
        {

            MovieClip battleLost;
            if ((BattleController.battleType == BattleController.BattleType.WormHoleAttack) && (BattleController.attackerWin))
            {
                battleLost = holeResault.getChildByName<MovieClip>("lost");
            }
            else
            {
                battleLost = resault.getChildByName<MovieClip>("lost");
            }
            battleLost.gotoAndPlay("start");

            Dictionary<ShipType, int> lostFleet = BattleController.GetInstance().CountLostInBattleShips();
            // On retreat, each attacker unit still in the controller's list (shipID not -100)
            // takes one off its type's lost count. The same rule applies in SetSurvivorsShip.
            if (retreat)
            {
                for (int j = 0; j < BattleController.GetInstance().unitControllsAttacker.Count; j++)
                {
                    if (BattleController.GetInstance().unitControllsAttacker[j].shipID != -100)
                    {
                        lostFleet[((SimpleShip)BattleController.GetInstance().unitControllsAttacker[j]).shipType]--;
                    }
                }
            }
            // All eight slots are reset first, so entries from an earlier battle don't stay
            // visible.
            for (int i = 0; i < 8; i++)
            {
                battleLost.getChildByName<MovieClip>("n" + (i + 1)).gotoAndStop("idle");
            }
            int shipInc = 1;
            if (lostFleet.Count > 0)
            {
                battleLost.getChildByName<TextField>("usedTxt").text = ScriptLocalization.Map_Combat.battle_lost_fleet;
                foreach (KeyValuePair<ShipType, int> item in lostFleet)
                {
                    MovieClip currShip = battleLost.getChildByName<MovieClip>("n" + shipInc);
                    currShip.gotoAndStop(item.Key.ToString());
                    currShip.getChildByName<TextField>("amount").text = item.Value.ToString();
                    shipInc++;
                }
            }

            Dictionary<CapitanType, int> lostFleetCaps = BattleController.GetInstance().CountLostInBattleCaps();
            if (lostFleetCaps.Count > 0)
            {
                foreach (KeyValuePair<CapitanType, int> item in lostFleetCaps)
                {
                    MovieClip currShip = battleLost.getChildByName<MovieClip>("n" + shipInc);
                    currShip.gotoAndStop(item.Key.ToString());
                    currShip.getChildByName<TextField>("amount").text = item.Value.ToString();
                    shipInc++;
                }
            }

            // With nothing lost, the heading is cleared and the panel jumps to its "end2" frame.
            if (lostFleetCaps.Count <= 0 && lostFleet.Count <= 0)
            {
                battleLost.getChildByName<TextField>("usedTxt").text = string.Empty;
                battleLost.gotoAndStop("end2");
            }
        }
    }

    /// <summary>
    /// Shows or removes the attack button. Wormhole and revenge scouts show a cost of "0"; a normal
    /// scout shows Converter.AttackToCoins().
    /// </summary>
    void AttackButton(bool show)
    {
		if(show)
		{
			stage.addChild(attackButton);
			attackButton.gotoAndPlay("show");
            attackButton.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.map_attack;
            if ((BattleController.battleType == BattleController.BattleType.WormHoleScout) ||
                (BattleController.battleType == BattleController.BattleType.RevengeScout))
            {
                attackButton.getChildByName<TextField>("attackCost").text = "0";
            }
            else
            {
                attackButton.getChildByName<TextField>("attackCost").text = Converter.AttackToCoins().ToString();
            }
		}
		else
		{
			stage.removeChild(attackButton);
		}
    }

    /// <summary>
    /// Shows the player's own fleet during a scout: six ship slots from the global counts and two
    /// captain slots from userBoosts.att, each with its research level. Ship i reads ResearchType 8
    /// + i and captain i reads ResearchType 50 + i.
    /// </summary>
    void FleetInScout(bool show)
    {
        if (show)
        {
            stage.addChild(fleetInScout);
            fleetInScout.gotoAndPlay("show");

            int startResInd = 8;
            for (int i = 0; i < 6; i++)
            {
                int count = UniverseSystemInfo.Ships[(ShipType)(i + 1)];
                MovieClip curShip = fleetInScout.getChildByName<MovieClip>("n" + (i + 1));
                int level = UniverseSystemInfo.attackerResearchLevels[(ResearchType)(startResInd + i)];
                if (count > 0)
                {
                    curShip.gotoAndStop("show");
                    curShip.getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
                    curShip.getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = count.ToString();

                    // Active and inactive listener sets differ only in the leave handler: active
                    // returns to "show", inactive to "idle". The other set is removed first, so a
                    // slot whose count changed between opens doesn't keep the old leave handler.
                    RemoveListenersScoutFleetBtn_nonActive(curShip);
                    AddListenersScoutFleetBtn(curShip);
                }
                else
                {
                    curShip.gotoAndStop("idle");
                    RemoveListenersScoutFleetBtn(curShip);
                    AddListenersScoutFleetBtn_nonActive(curShip);
                }
                if (level > 0)
                {
                    curShip.getChildByName<MovieClip>("resLevel").gotoAndStop("level" + level);
                }
                else
                {
                    curShip.getChildByName<MovieClip>("resLevel").gotoAndStop("idle");
                }
                curShip.getChildByName<MovieClip>("infoPanel").gotoAndStop("idle");
            }
            for (int i = 0; i < 2; i++)
            {
                int count = AdaptersManager.Instance().InitialInfo.userBoosts.att[i];
                MovieClip curClip = fleetInScout.getChildByName<MovieClip>("cap" + (i + 1));
                int level = UniverseSystemInfo.attackerResearchLevels[(ResearchType)(50 + i)];
                if (count > 0)
                {
                    curClip.gotoAndStop("show");
                    curClip.getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
                    curClip.getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = count.ToString();

                    RemoveListenersScoutCapBtn_nonActive(curClip);
                    AddListenersScoutCapBtn(curClip);
                }
                else
                {
                    curClip.gotoAndStop("idle");
                    RemoveListenersScoutCapBtn(curClip);
                    AddListenersScoutCapBtn_nonActive(curClip);
                }
                if (level > 0)
                {
                    curClip.getChildByName<MovieClip>("resLevel").gotoAndStop("level" + level);
                }
                else
                {
                    curClip.getChildByName<MovieClip>("resLevel").gotoAndStop("idle");
                }
            }
        }
        else
        {
            stage.removeChild(fleetInScout);
        }
    }

    /// <summary>
    /// Highlights as "target" every ship and captain slot whose armor type matches the given one.
    /// Other slots return to "show" or "idle" by count, and all info panels close.
    /// </summary>
    public void FleetInScout_Select(ArmorType armorType)
    {
        for (int i = 0; i < 6; i++)
        {
            int count = UniverseSystemInfo.Ships[(ShipType)(i + 1)];
            UnitParam param = FleetInfo.GetShipParam((ShipType)(i + 1), UniverseSystemInfo.attackerResearchLevels);
            MovieClip curShip = fleetInScout.getChildByName<MovieClip>("n" + (i + 1));
            if (param.armorType == armorType)
            {
                curShip.gotoAndStop("target");
            }
            else if (count > 0)
            {
                curShip.gotoAndStop("show");
            }
            else
            {
                curShip.gotoAndStop("idle");
            }
            curShip.getChildByName<MovieClip>("infoPanel").gotoAndStop("idle");
        }
        for (int i = 0; i < 2; i++)
        {
            int count = AdaptersManager.Instance().InitialInfo.userBoosts.att[i];
            UnitParam param = CapitanInfo.GetCapitanParam((CapitanType)(i), UniverseSystemInfo.attackerResearchLevels);
            MovieClip curClip = fleetInScout.getChildByName<MovieClip>("cap" + (i + 1));
            if (param.armorType == armorType)
            {
                curClip.gotoAndStop("target");
            }
            else if (count > 0)
            {
                curClip.gotoAndStop("show");
            }
            else
            {
                curClip.gotoAndStop("idle");
            }
            curClip.getChildByName<MovieClip>("infoPanel").gotoAndStop("idle");
        }
    }

    /// <summary>
    /// Opens the stats panel for a tapped scout ship slot. The type comes from the single digit
    /// after the slot's first letter, so "n3" becomes ShipType 3. The tap is recorded in ScoutStat
    /// for the scout statistics.
    /// </summary>
    void ShowShipInfo(CEvent e)
    {
        ScoutInfoMenus.HideShipMenu();
        BattleController.ScoutStat.tapShip = true;
        AudioListButton.container.Play(AudioListButton.container.standard);
        AudioListMenu.container.Play(AudioListMenu.container.open);
        selectedFleetInfo = ((MovieClip)e.currentTarget).getChildByName<MovieClip>("infoPanel");
        int num = int.Parse(selectedFleetInfo.parent.name.Substring(1, 1));
        ShipType curType = (ShipType)num;
        UnitParam unitParam = FleetInfo.GetShipParam(curType, UniverseSystemInfo.attackerResearchLevels);
        selectedFleetInfo.gotoAndPlay("start");
        selectedFleetInfo.getChildByName<MovieClip>("nameText").getChildByName<TextField>("cannonName").text = FleetInfo.GetNames(curType);

        InitUnitParamScoutMenu(unitParam);

        ScoutInfoMenus.HideCannonInfoClip();
        ScoutInfoMenus.HideHangarInfoClip();
        ScoutInfoMenus.HideTotemInfoClip();

        selectionController.SelectFavoriteCannons(unitParam);
    }

    /// <summary>
    /// Same as ShowShipInfo for captains. The last character of the slot name gives the index, so
    /// "cap2" becomes CapitanType 1.
    /// </summary>
    void ShowCapitanInfo(CEvent e)
    {
        ScoutInfoMenus.HideShipMenu();
        BattleController.ScoutStat.tapShip = true;
        AudioListButton.container.Play(AudioListButton.container.standard);
        AudioListMenu.container.Play(AudioListMenu.container.open);
        selectedFleetInfo = ((MovieClip)e.currentTarget).getChildByName<MovieClip>("infoPanel");
        int num = int.Parse(selectedFleetInfo.parent.name.Substring(selectedFleetInfo.parent.name.Length - 1));
        CapitanType curType = (CapitanType)(num - 1);
        UnitParam unitParam = CapitanInfo.GetCapitanParam(curType, UniverseSystemInfo.attackerResearchLevels);
        selectedFleetInfo.gotoAndPlay("start");
        selectedFleetInfo.getChildByName<MovieClip>("nameText").getChildByName<TextField>("cannonName").text = CapitanInfo.GetNames(curType);

        InitUnitParamScoutMenu(unitParam);

        ScoutInfoMenus.HideCannonInfoClip();
        ScoutInfoMenus.HideHangarInfoClip();
        ScoutInfoMenus.HideTotemInfoClip();

        selectionController.SelectFavoriteCannons(unitParam);
    }

    /// <summary>
    /// Writes DPS, HP, attack type and armor type into selectedFleetInfo. The attack and armor enum
    /// names are used as frame labels, so the clip needs a label for each value.
    /// </summary>
    void InitUnitParamScoutMenu(UnitParam unitParam)
    {
        selectedFleetInfo.getChildByName<TextField>("dps").text = unitParam.DPS.ToString();
        selectedFleetInfo.getChildByName<TextField>("hp").text = unitParam.HP.ToString();
        selectedFleetInfo.getChildByName<TextField>("targetText").text = ScriptLocalization.Interface.attack_type_parameter;
        selectedFleetInfo.getChildByName<TextField>("armorType").text = ScriptLocalization.Interface.armor_type_parameter;
        selectedFleetInfo.getChildByName<MovieClip>("target1").gotoAndStop(unitParam.attackType.ToString());
        selectedFleetInfo.getChildByName<MovieClip>("defenceType").gotoAndStop(unitParam.armorType.ToString());
    }


    /// <summary>
    /// Shows or removes the back-to-map button. The optional "pic" child is set to "map" only when
    /// the clip has one.
    /// </summary>
    void BackToMapButton(bool show)
    {
		Debug.Log ("Back to map - " + show);
		if(show)
		{
		    stage.addChild(mapButton);
			mapButton.gotoAndPlay("show");
			MovieClip picClip = mapButton.getChildByName<MovieClip> ("pic");
			if(picClip != null)
			{
				picClip.gotoAndStop ("map");
			}
		}
		else
		{
		    stage.removeChild(mapButton);
		}
    }
	
	void unselectMapButton(CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndStop ("end");
	}
	
	void selectMapButton(CEvent e)
	{
		((MovieClip)e.currentTarget).gotoAndStop ("selected");
	}

    /// <summary>
    /// Leaves a scout or replay. Scout statistics are sent except for replays. A wormhole scout
    /// asks for confirmation through the LeaveHole popup; other modes stop the timers and return to
    /// the map at once.
    /// </summary>
    public void backToMapFromScout(CEvent e)
    {
        if (BattleController.battleType != BattleController.BattleType.Replay)
        {
            SentScoutStat();
        }
        if (BattleController.battleType == BattleController.BattleType.WormHoleScout)
        {
            PopupMenu menu = GameObject.FindObjectOfType<PopupMenu>();
            menu.Open(PopupState.LeaveHole);
        }
        else
        {
            CancelInvoke("SetBattleTimer");
            BattleController.GetInstance().StopBattleTime();
            GoBackToMap();
        }
        AudioListButton.container.Play(AudioListButton.container.standard);
    }
    /// <summary>
    /// Starts an attack from the scout view. The fleet check loops ShipType from 1 up to the enum's
    /// name count minus one, so enum value 0 is never counted. The checks below are separate ifs
    /// and run in order, each testing the type left by the block before it.
    /// </summary>
    void toBattleFromScout(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        bool noFleet = true;
        for (int i = 1; i < Enum.GetNames(typeof(ShipType)).Length; i++)
        {
            if (UniverseSystemInfo.Ships[(ShipType)i] > 0)
            {
                noFleet = false;
                break;
            }
        }
        if (BattleController.battleType == BattleController.BattleType.Scout)
        {
            ((MovieClip)e.currentTarget).gotoAndStop("end");
            if (!noFleet)
            {
				// A normal scout needs at least AttackToCoins of resource 1 in storage. Otherwise
				// ConditionsChecker handles the shortfall and no request is sent.
				if(EntityManager.GetInstance().TotalR1InStorages >= Converter.AttackToCoins())
				{
                	((MovieClip)e.currentTarget).getChildByName<MovieClip>("noFleet").gotoAndStop("idle");

					PlanetMenu3D planetMenu = UnityEngine.GameObject.FindObjectOfType<PlanetMenu3D>();
					// The server request carries OnlineEventHandler as a callback.
					AdaptersManager.Instance().SendAttackPlanetRequest(BattleController.selectedForActionsPlanet, OnlineEventHandler, false);
                    SentScoutStat();
                    Statistic.LogEvent(Statistic.EventNames.AttackPlanet, new []{"type:" + BattleController.selectedForActionsPlanet.PlanetType.ToString(), "fromScout:true"});
				}
				else
				{
					ConditionsChecker.ProcessRequest(ResourseType.res1, Converter.AttackToCoins());
				}
            }
            else
            {
                ((MovieClip)e.currentTarget).getChildByName<MovieClip>("noFleet").gotoAndPlay("show");
                ((MovieClip)((MovieClip)((MovieClip)e.currentTarget).getChildByName<MovieClip>("noFleet")).getChildByName<MovieClip>("needFleet")).getChildByName<TextField>("txt").text =  ScriptLocalization.Map_Combat.map_no_fleet;
            }
        }
        if (BattleController.battleType == BattleController.BattleType.WormHoleScout)
        {
            ((MovieClip)e.currentTarget).getChildByName<MovieClip>("noFleet").gotoAndStop("idle");
            // A wormhole scout turns into a wormhole attack on the client by calling OnBattle
            // again with a planet record built from the wormhole. This path has no fleet check.
            // The new type matches none of the blocks below.
            BattleController.battleType = BattleController.BattleType.WormHoleAttack;
            DBPlanet wormHolePlanet = new DBPlanet(BattleController.selectedWormHole.wormHoleNumber, 100, BattleController.selectedWormHole.holeName, UniverseSystemInfo.userLevel, PlanetType.NPC, 0, false, 0, 0);
            OnBattle(true, wormHolePlanet);
        }
        if (BattleController.battleType == BattleController.BattleType.RevengeScout)
        {
            if (!noFleet)
            {
                // A revenge scout with ships switches the type to RevengeAttack before asking
                // AdaptersManager to start the revenge attack.
                BattleController.battleType = BattleController.BattleType.RevengeAttack;
                AdaptersManager.Instance().StartRevenge(AdaptersManager.Instance()._revengeEvent, "Attack");
            }
            else
            {
                ((MovieClip)e.currentTarget).getChildByName<MovieClip>("noFleet").gotoAndPlay("show");
                ((MovieClip)((MovieClip)((MovieClip)e.currentTarget).getChildByName<MovieClip>("noFleet")).getChildByName<MovieClip>("needFleet")).getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.map_no_fleet;
            }
        }

    }

    /// <summary>
    /// Logs which scout elements the player tapped. The hangar flag is reported only when the scout
    /// showed a hangar. Nothing is logged when no planet is selected.
    /// </summary>
    static void SentScoutStat()
    {
        if (BattleController.selectedForActionsPlanet != null)
        {
            string[] statParams;
            if (BattleController.ScoutStat.wasHangar)
            {
                statParams = new[]
                    {
                        "type:" + BattleController.selectedForActionsPlanet.PlanetType,
                        "cannon:" + BattleController.ScoutStat.tapCannon,
                        "fleet:" + BattleController.ScoutStat.tapShip,
                        "hangar:" + BattleController.ScoutStat.tapHangar
                    };
            }
            else
            {
                statParams = new[]
                    {
                        "type:" + BattleController.selectedForActionsPlanet.PlanetType,
                        "cannon:" + BattleController.ScoutStat.tapCannon,
                        "fleet:" + BattleController.ScoutStat.tapShip
                    };
            }
            Statistic.LogEvent(Statistic.EventNames.scoutInfo, statParams);
        }
    }

	
	/// <summary>
	/// Callback from the attack request that shows the "player online" notice on the attack button.
	/// </summary>
	void OnlineEventHandler()
	{
        attackButton.getChildByName<MovieClip>("online").gotoAndPlay("show");
        attackButton.getChildByName<MovieClip>("online").getChildByName<MovieClip>("online").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.map_player_online;
	}

    /// <summary>
    /// Common exit to the map. It clears particles and result windows and closes the battle view. A
    /// fake battle ends here: the flag and the previous menu state reset without refreshing the
    /// map. A wormhole exit plays the capture animation; other exits request the changed planet
    /// list. The map is then toggled.
    /// </summary>
    public void GoBackToMap()
    {
        ParticleContainer.CleanAllParticle();
        controll.ClearParticles();

        stage.removeChild(resault);
        stage.removeChild(holeResault);

        OnBattle(false, null);
        if (BattleController.BattleFake)
        {
            BattleController.BattleFake = false;
            MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Null;
            return;
        }
		MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Map;
        GMController gmController = GameObject.FindObjectOfType(typeof(GMController)) as GMController;
        if (BattleController.battleType == BattleController.BattleType.WormHoleAttack ||
            BattleController.battleType == BattleController.BattleType.WormHoleScout)
        {
            StartCoroutine(PlayCapturedWormhole());
        }
        else
        {
			gmController._managerProxy.SendGetChangePlanetListRequest(gmController.GetMapInfoSuccessfully);
        }
        gmController.Show_Hide_Map();
    }

    /// <summary>
    /// Writes battle results into the global ship counts. Each lost count is subtracted, captain
    /// counts are copied back, and on retreat each unit still listed (shipID not -100) is added
    /// back. For example, 10 fighters with 3 reported lost and one still on the field after retreat
    /// give 10 - 3 + 1 = 8.
    /// </summary>
    void SetSurvivorsShip(bool retreat)
    {
        if (availableFleet != null && !BattleController.BattleFake)
        {
            Dictionary<ShipType, int> lostFleet = BattleController.GetInstance().CountLostInBattleShips();
            if (lostFleet.Count > 0)
            {
                foreach (KeyValuePair<ShipType, int> item in lostFleet)
                {
                    UniverseSystemInfo.Ships[item.Key] -= item.Value;
                }
            }
            for (int i = 0; i < currentCaps.Length; i++)
            {
                AdaptersManager.Instance().InitialInfo.userBoosts.att[i] = currentCaps[i];
            }
            if (retreat)
            {
                foreach (SimpleUnit unit in BattleController.GetInstance().unitControllsAttacker)
                {
                    if (unit.shipID != -100)
                    {
                        UniverseSystemInfo.Ships[((SimpleShip)unit).shipType]++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Redraws the "n" slots. A ship slot shows when ships remain; a captain slot shows only when
    /// that captain has copies and no captain is queued yet. At Revenge tutorial step 7 the first
    /// ship slot is highlighted every frame.
    /// </summary>
    void InitAvailableFleet()
    {
        if ((TutorialBuildingManager.phase == TutorPhase.Revenge) && (TutorialBuildingManager.curStepNumber == 7))
        {
            QuickMenuHandlerScript.quickMenu.mainMenu.SelectBtnEachFrame(menuClip.getChildByName<MovieClip>("n1"));
        }
        if (availableFleet != null)
        {
            for (int i = 0; i < addFleet.Length; i++)
            {
                MovieClip curShip = menuClip.getChildByName<MovieClip>("n" + (i + 1));
                if (availableFleet[i] > 0)
                {
                    curShip.gotoAndStop("show");
                    ShipYardMenu.LevelForShipClipInBattle((ShipType)(i + 1), curShip);
                    curShip.getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
                    curShip.getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = string.Empty + availableFleet[i] ;
                    AddListenersAvailableFleetBtn(curShip);
                }
                else
                {
                    curShip.gotoAndStop("idle");
                }
            }
            for (int i = 0; i < 2; i++)
            {
                MovieClip curClip = menuClip.getChildByName<MovieClip>("n" + (i + 7));
                if (currentCaps[i] > 0 && captain < 0)
                {
					curClip.gotoAndStop("show");
					ShipYardMenu.LevelForCapClipInBattle((CapitanType)(i),curClip);
					curClip.getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
					curClip.getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = string.Empty + currentCaps[i] ;
                    AddListenersAvailableCapBtn(curClip);
                }
                else
                {
                    curClip.gotoAndStop("idle");
                }
            }
        }
    }

    /// <summary>
    /// Redraws the "w" wave slots from curFleet and the queued captain. Every ship slot gets
    /// removal listeners, even idle ones, and BtnCurHandler acts only on a slot at "selected".
    /// </summary>
    void InitCurFleet()
    {
        for (int i = 0; i < addFleet.Length; i++)
        {
            MovieClip curShip = menuClip.getChildByName<MovieClip>("w" + (i + 1));
            if (curFleet[i] > 0)
            {
                curShip.gotoAndStop("show");
                ShipYardMenu.LevelForShipClipInBattle((ShipType)(i + 1), curShip);
            }
            else
            {
                curShip.gotoAndStop("idle");
            }
            AddListenersCurentFleetBtn(curShip);
        }
        for (int i = 0; i < 2; i++)
        {
            MovieClip curClip = menuClip.getChildByName<MovieClip>("w" + (i + 7));
            if (captain == i)
            {
                curClip.gotoAndStop("show");
                ShipYardMenu.LevelForCapClipInBattle((CapitanType)(i), curClip);
            }
            else
            {
                curClip.gotoAndStop("idle");
            }
        }
    }

    /// <summary>
    /// Removes the selection listeners from all "n" and "w" slots once a wave is sent, so they
    /// don't react during combat. InitAvailableFleet and InitCurFleet add them back when ReOpen
    /// runs. The ship loop is sized by the ShipType enum, so a slot must exist for each value.
    /// </summary>
    void CleanFleetBtn()
    {
        for (int i = 1; i < Enum.GetNames(typeof(ShipType)).Length; i++)
        {
            RemoveListenersAvailableFleetBtn(menuClip.getChildByName<MovieClip>("n" + i));
            RemoveListenersCurentFleetBtn(menuClip.getChildByName<MovieClip>("w" + i));
        }
        for (int i = 0; i < 2; i++)
        {
            RemoveListenersAvailableCapBtn(menuClip.getChildByName<MovieClip>("n" + (i + 7)));
            RemoveListenersCurentCapBtn(menuClip.getChildByName<MovieClip>("w" + (i + 7)));
        }
    }

    /// <summary>
    /// Pressing starts the hold-to-repeat coroutine. Both click and leave go through
    /// RemoveShipBtnSelect, which stops it, so releasing or sliding off ends the repeat.
    /// </summary>
    void AddListenersAvailableFleetBtn(MovieClip curClip)
    {
        curClip.addEventListener(MouseEvent.CLICK, RemoveShipBtnSelect);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, FirstTouchShipBtnHandler);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect);
    }
    void AddListenersAvailableCapBtn(MovieClip curClip)
    {
        curClip.addEventListener(MouseEvent.CLICK, RemoveCapBtnSelect);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, FirstTouchCapBtnHandler);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveCapBtnSelect);
    }
    /// <summary>
    /// A scout ship slot opens its info panel on click; it has no add-to-wave behaviour.
    /// </summary>
    void AddListenersScoutFleetBtn(MovieClip curClip)
    {
        curClip.addEventListener(MouseEvent.CLICK, ShowShipInfo);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect);
    }
    void AddListenersScoutFleetBtn_nonActive(MovieClip curClip)
    {
        curClip.addEventListener(MouseEvent.CLICK, ShowShipInfo);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect_nonActive);
    }
    void AddListenersScoutCapBtn(MovieClip curClip)
    {
        curClip.addEventListener(MouseEvent.CLICK, ShowCapitanInfo);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect);
    }
    void AddListenersScoutCapBtn_nonActive(MovieClip curClip)
    {
        curClip.addEventListener(MouseEvent.CLICK, ShowCapitanInfo);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect_nonActive);
    }
    /// <summary>
    /// A click on a wave slot removes one queued ship of that type.
    /// </summary>
    void AddListenersCurentFleetBtn(MovieClip curClip)
    {
        curClip.addEventListener(MouseEvent.CLICK, BtnCurHandler);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect);
    }
    void AddListenersCurentCapBtn(MovieClip curClip)
    {
        curClip.addEventListener(MouseEvent.CLICK, BtnCurHandler_Cap);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveCapBtnSelect);
    }

    void RemoveListenersAvailableFleetBtn(MovieClip curClip)
    {
        if (curClip != null)
        {
            curClip.removeEventListener(MouseEvent.CLICK, RemoveShipBtnSelect);
            curClip.removeEventListener(MouseEvent.MOUSE_DOWN, FirstTouchShipBtnHandler);
            curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect);
        }
    }
    void RemoveListenersAvailableCapBtn(MovieClip curClip)
    {
        if (curClip != null)
        {
            curClip.removeEventListener(MouseEvent.CLICK, RemoveCapBtnSelect);
            curClip.removeEventListener(MouseEvent.MOUSE_DOWN, FirstTouchCapBtnHandler);
            curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveCapBtnSelect);
        }
    }
    void RemoveListenersScoutFleetBtn(MovieClip curClip)
    {
        if (curClip != null)
        {
            curClip.removeEventListener(MouseEvent.CLICK, ShowShipInfo);
            curClip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
            curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect);
        }
    }
    void RemoveListenersScoutCapBtn_nonActive(MovieClip curClip)
    {
        if (curClip != null)
        {
            curClip.removeEventListener(MouseEvent.CLICK, ShowCapitanInfo);
            curClip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
            curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect_nonActive);
        }
    }
    void RemoveListenersScoutCapBtn(MovieClip curClip)
    {
        if (curClip != null)
        {
            curClip.removeEventListener(MouseEvent.CLICK, ShowCapitanInfo);
            curClip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
            curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect);
        }
    }
    void RemoveListenersScoutFleetBtn_nonActive(MovieClip curClip)
    {
        if (curClip != null)
        {
            curClip.removeEventListener(MouseEvent.CLICK, ShowShipInfo);
            curClip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
            curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect_nonActive);
        }
    }
    void RemoveListenersCurentFleetBtn(MovieClip curClip)
    {
        curClip.removeEventListener(MouseEvent.CLICK, BtnCurHandler);
        curClip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
        curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveShipBtnSelect);
    }
    void RemoveListenersCurentCapBtn(MovieClip curClip)
    {
        curClip.removeEventListener(MouseEvent.CLICK, BtnCurHandler_Cap);
        curClip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectShipBtn);
        curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveCapBtnSelect);
    }

    void FirstTouchShipBtnHandler(CEvent e)
    {
        // The coroutine is started by name so that StopCoroutine("OrderShipOnHold") in
        // RemoveShipBtnSelect and StartBattleTimer can stop it.
        StartCoroutine("OrderShipOnHold", (MovieClip)e.currentTarget);
    }
    void FirstTouchCapBtnHandler(CEvent e)
    {
        StartCoroutine("OrderCapOnHold_Cap", (MovieClip)e.currentTarget);
    }

    /// <summary>
    /// Adds one ship right away, then keeps adding while the slot stays at "selected". The delays
    /// go 0.5, 0.4, 0.3, 0.2 seconds, then 0.1 seconds for every later step, so a long hold speeds
    /// up.
    /// </summary>
    IEnumerator OrderShipOnHold(MovieClip curClip)
    {
        curClip.gotoAndStop("selected");
        int count = 0;
        float speed = 0.5f;
        while (curClip.currentLabel.Equals("selected"))
		{
            BtnAvailableHandler(curClip);
            speed = 0.5f - 0.1f * count;
            speed = Mathf.Clamp(speed, 0.1f, 0.5f);
            count++;
            yield return new WaitForSeconds(speed);
        }
    }
    /// <summary>
    /// Same hold loop for a captain slot, entered only when no captain is queued.
    /// </summary>
    IEnumerator OrderCapOnHold_Cap(MovieClip curClip)
    {
        if (captain < 0)
        {
            curClip.gotoAndStop("selected");
            int count = 0;
            float speed = 0.5f;
            while (curClip.currentLabel.Equals("selected"))
            {
                BtnAvailableHandler_Cap(curClip);
                speed = 0.5f - 0.1f * count;
                speed = Mathf.Clamp(speed, 0.1f, 0.5f);
                count++;
                yield return new WaitForSeconds(speed);
            }
        }
    }

    /// <summary>
    /// Queues one ship if it still fits in the portal. The type is the number after the first
    /// character of the slot name. With armyCurrentCost 18, a ship Space of 3 and capacity 20, 21
    /// &gt; 20, so the ship is refused and the red blink plays.
    /// </summary>
    void BtnAvailableHandler(MovieClip curClip)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        if (curClip.currentLabel == ("selected"))
        {
            string num = curClip.name.Substring(1);
            ShipType curType = (ShipType)(int.Parse(num));
            if (controll.armyCurrentCost + controll.shipCosts[(int)curType].Space <= UniverseSystemInfo.portalFleetCapacity)
            {
                AddShipToCurFleet(curType);
                // At Revenge tutorial step 7, filling the portal exactly advances the script to
                // step 8 and removes the tutorial shield. With the big UI layout the main panel is
                // also taken off the stage.
                if ((TutorialBuildingManager.phase == TutorPhase.Revenge)
                    && TutorialBuildingManager.curStepNumber == 7
                    && controll.armyCurrentCost == UniverseSystemInfo.portalFleetCapacity)
                {
                    if (UISizeFixer.bigUI)
                    {
                        stage.removeChild(menuClip);
                    }
                    TutorialBuildingManager.manager.ScriptRevengeTutorial(8);
                    curClip.parent.removeChild(TutorFlashMenu.shieldClip);
                }
            }
            else
            {
                menuClip.getChildByName<MovieClip>("blinkRed").gotoAndPlay("show");
            }
        }
    }
    void BtnAvailableHandler_Cap(MovieClip curClip)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        if (curClip.currentLabel == ("selected"))
        {
            // Captain slots are "n7" and "n8", so subtracting 7 gives CapitanType 0 or 1.
            string num = curClip.name.Substring(curClip.name.Length - 1);
            CapitanType curType = (CapitanType)(int.Parse(num) - 7);
            if (captain < 0)
            {
                AddCapToCurFleet(curType);
            }
        }
    }

    /// <summary>
    /// Removes one queued ship of the slot's type, allowed only after the tutorial phase reaches
    /// End.
    /// </summary>
    void BtnCurHandler(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.cancel);
        MovieClip curClip = (MovieClip)e.currentTarget;
        if ((curClip.currentLabel == ("selected")) && 
            (TutorialBuildingManager.phase == TutorPhase.End))
        {
            string num = curClip.name.Substring(1);
            ShipType curType = (ShipType)(int.Parse(num));
            curClip.gotoAndStop("show");
            RemoveShipFromCurFleet(curType);
        }
    }
    void BtnCurHandler_Cap(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.cancel);
        MovieClip curClip = (MovieClip)e.currentTarget;
        if ((curClip.currentLabel == ("selected")) &&
            (TutorialBuildingManager.phase == TutorPhase.End))
        {
            string num = curClip.name.Substring(curClip.name.Length - 1);
            CapitanType curType = (CapitanType)(int.Parse(num) - 7);
            curClip.gotoAndStop("show");
            RemoveCapFromCurFleet(curType);
        }
    }

    /// <summary>
    /// Queues one ship of the type, using index type - 1. The first ship of an empty wave brings up
    /// the deploy button. The wave slot shows the already deployed count as "amount" and the queued
    /// count as "+n". The ship is added to the controller's wave, and its Space goes into the army
    /// cost.
    /// </summary>
    void AddShipToCurFleet(ShipType type)
    {
        if (availableFleet[(int)type - 1] > 0)
        {
            if (!overOneShip)
            {
                AddStartWaveBtn();
            }
            addFleet[(int)type - 1]++;
            availableFleet[(int)type - 1]--;
            MovieClip curClip = menuClip.getChildByName<MovieClip>("w" + ((int)type));
            curClip.gotoAndStop("show");
            ShipYardMenu.LevelForShipClipInBattle(type, curClip);
            if (curFleet[(int)type - 1] > 0)
            {
                curClip.getChildByName<TextField>("amount").text = string.Empty + curFleet[(int)type - 1];
            }
            else
            {
                curClip.getChildByName<TextField>("amount").text = string.Empty;
            }
            curClip.getChildByName<TextField>("amountPlus").text = "+" + addFleet[(int)type - 1];
            menuClip.getChildByName<MovieClip>("n" + ((int)type)).getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = string.Empty + availableFleet[(int)type - 1] ;
            controll.waveAttacker.Add(type);
            SetProgressCost(controll.shipCosts[(int)type].Space);
        }
    }

    /// <summary>
    /// Queues the captain. Both captain source slots are hidden, so only one can be chosen. The
    /// controller is told to summon this captain type with the wave.
    /// </summary>
    void AddCapToCurFleet(CapitanType type)
    {
        if (currentCaps[(int)type] > 0)
        {
            captain = (int)type; 
            MovieClip curClip = menuClip.getChildByName<MovieClip>("w" + ((int)type+7));
            curClip.gotoAndStop("show");
            ShipYardMenu.LevelForCapClipInBattle(type, curClip);
            AddListenersCurentCapBtn(curClip);
            currentCaps[(int)type]--;
            for (int i = 0; i < 2; i++)
            {
                menuClip.getChildByName<MovieClip>("n" + (7 + i)).gotoAndStop("idle");
            }
            menuClip.getChildByName<MovieClip>("n" + ((int)type + 7)).getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = string.Empty + currentCaps[(int)type] ;
            controll.summonCapitan = true;
            controll.summonCaptainType = type;
        }
    }
    /// <summary>
    /// Reverse of AddShipToCurFleet. On wave 0 the wave slot stays visible only while ships of that
    /// type remain queued. On later waves it stays while any are deployed or queued, and its "+n"
    /// blanks when none are queued. When no ship of any type is queued, EmptyWave resets the deploy
    /// button.
    /// </summary>
    void RemoveShipFromCurFleet(ShipType type)
    {
        if (addFleet[(int)type - 1] > 0)
        {
			addFleet[(int)type - 1]--;
            availableFleet[(int)type - 1]++;

			if ((addFleet[(int)type - 1] > 0 && controll.currentWaveNumber == 0)
			    || (curFleet[(int)type - 1] > 0 || addFleet[(int)type - 1] > 0) 
			    && controll.currentWaveNumber != 0)
			{
				if(curFleet[(int)type - 1] > 0) 
				{
					menuClip.getChildByName<MovieClip>("w" + ((int)type)).getChildByName<TextField>("amount").text = string.Empty  + curFleet[(int)type - 1];
				}
				else
				{
					menuClip.getChildByName<MovieClip>("w" + ((int)type)).getChildByName<TextField>("amount").text = string.Empty ;
				}
				menuClip.getChildByName<MovieClip>("w" + ((int)type)).getChildByName<TextField>("amountPlus").text = "+" + addFleet[(int)type - 1]; ;
				if(addFleet[(int)type - 1] == 0 &&  controll.currentWaveNumber != 0)
				{
					menuClip.getChildByName<MovieClip>("w" + ((int)type)).getChildByName<TextField>("amountPlus").text = string.Empty ;
				}
			}
			else
			{
				menuClip.getChildByName<MovieClip>("w" + ((int)type)).gotoAndStop("idle");
			}
			menuClip.getChildByName<MovieClip>("n" + ((int)type)).getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = string.Empty  + availableFleet[(int)type - 1];
            controll.waveAttacker.Remove(type);
            SetProgressCost(-controll.shipCosts[(int)type].Space);
            int cur = 0;
            for (int i = 0; i < addFleet.Length; i++)
            {
                cur += addFleet[i];
            }
            if (cur == 0)
            {
                EmptyWave();
            }
        }
    }

    /// <summary>
    /// Unqueues the captain, returns its copy and re-shows every captain source slot that still has
    /// copies.
    /// </summary>
    void RemoveCapFromCurFleet(CapitanType type)
    {
        if (captain == (int)type)
        {
            captain = -1;
            controll.summonCapitan = false;
            menuClip.getChildByName<MovieClip>("w" + ((int)type + 7)).gotoAndStop("idle");
            currentCaps[(int)type]++;
            for (int i = 0; i < 2; i++)
            {
                if (currentCaps[i] > 0)
                {
                    menuClip.getChildByName<MovieClip>("n" + (7 + i)).gotoAndStop("show");
                }
            }

            menuClip.getChildByName<MovieClip>("n" + ((int)type + 7)).getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = string.Empty + currentCaps[(int)type] ;
        }
    }

    /// <summary>
    /// Commits the queued wave. Each queued ship moves into curFleet and adds its Space as mana.
    /// For example, two ships of Space 5 and one of Space 10 add 20 mana. shipCosts is indexed by
    /// ShipType, which is why i + 1 is used.
    /// </summary>
    void UpdateCurFleet()
    {
        int curMana = 0;
        for (int i = 0; i < curFleet.Length; i++)
        {
            curFleet[i] += addFleet[i];
            curMana += addFleet[i] * controll.shipCosts[i + 1].Space;
            addFleet[i] = 0;
            if (curFleet[i] > 0)
            {
                print(i + "Here was a Bag");
                menuClip.getChildByName<MovieClip>("w" + ((int)(i + 1))).getChildByName<TextField>("amount").text = string.Empty + curFleet[i] ;
                menuClip.getChildByName<MovieClip>("w" + ((int)(i + 1))).getChildByName<TextField>("amountPlus").text = string.Empty;
            }
        }
        controll.currentManaAmount += curMana;
        Debug.Log("add some mana - " + curMana);
        overOneShip = false;
    }

    /// <summary>
    /// Shows the spell bar. Spell cooldowns start only when the first wave is sent. Among the first
    /// five SpellType values, only those whose required level is at most the warfare center's level
    /// get a clip.
    /// </summary>
    void ShowSpells()
    {
        print("showSpells");
        stage.addChild(manaClip);
        if (controll.currentWaveNumber == 0)
        {
            controll.StartSpellColldown();
        }
        // Needs a WarfareCenterController in the building list, because the Find result is
        // dereferenced directly.
        int curLevel = BuildManager.buildingObjectControllList.Find(elemList => { return elemList.GetType().Equals(typeof(WarfareCenterController)); }).Model.Level;
        for (int i = 0; i < Enum.GetNames(typeof(SpellType)).Length; i++)
        {
            if (i < 5 &&
                SpellsInfo.GetSpellRequeredLevel((SpellType)i) <= curLevel)
            {
                MovieClip spellClip = manaClip.getChildByName<MovieClip>(((SpellType)i).ToString());
                spellClip.gotoAndPlay("start");
                MainMovieClipBehaviour.LevelForSpellClip((SpellType)i, spellClip);
                AddListenersManaBtn(spellClip);
                InitSpell(spellClip, (SpellType)i);
            }
        }
        manaClip.getChildByName<MovieClip>("progressMana").gotoAndPlay("start");
        InitManaBar(manaClip.getChildByName<MovieClip>("progressMana"));
    }

    /// <summary>
    /// Uses the same level filter as ShowSpells, so it removes the listeners ShowSpells added as
    /// long as the warfare center level hasn't changed in between.
    /// </summary>
    void HideSpells()
    {
        int curLevel = BuildManager.buildingObjectControllList.Find(elemList => { return elemList.GetType().Equals(typeof(WarfareCenterController)); }).Model.Level;
        for (int i = 0; i < Enum.GetNames(typeof(SpellType)).Length; i++)
        {
            if (i < 5 &&
                SpellsInfo.GetSpellRequeredLevel((SpellType)i) <= curLevel)
            {
                MovieClip spellClip = manaClip.getChildByName<MovieClip>(((SpellType)i).ToString());
                spellClip.gotoAndStop("idle");
                RemoveListenersManaBtn(spellClip);
            }
        }
        manaClip.getChildByName<MovieClip>("progressMana").gotoAndStop("idle");
        stage.removeChild(manaClip);
    }

    void AddListenersManaBtn(MovieClip btn)
    {
        btn.addEventListener(MouseEvent.CLICK, ManaBtnHandler);
        btn.addEventListener(MouseEvent.MOUSE_DOWN, SelectManaBtn);
        btn.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveManaBtnSelect);
    }

    void RemoveListenersManaBtn(MovieClip btn)
    {
        btn.removeEventListener(MouseEvent.CLICK, ManaBtnHandler);
        btn.removeEventListener(MouseEvent.MOUSE_DOWN, SelectManaBtn);
        btn.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveManaBtnSelect);
    }

    /// <summary>
    /// Selects a spell. Spell clip names must equal SpellType names, because Enum.Parse turns the
    /// name into the type. Each unlocked spell is then redrawn to move the highlight.
    /// </summary>
    void ManaBtnHandler(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        MovieClip curClip = (MovieClip)e.currentTarget;
        SpellType selected = SpellType.Null;
        selected = (SpellType)Enum.Parse(typeof(SpellType), curClip.name);
        controll.selectedSpellType = selected;
        int curLevel = BuildManager.buildingObjectControllList.Find(elemList => { return elemList.GetType().Equals(typeof(WarfareCenterController)); }).Model.Level;
        for (int i = 0; i < Enum.GetNames(typeof(SpellType)).Length; i++)
        {
            if (i < 5 &&
                SpellsInfo.GetSpellRequeredLevel((SpellType)i) <= curLevel)
            {
                SetSpell((SpellType)i);
            }
        }
        // At Revenge tutorial step 11, choosing a spell removes the tutorial shield and moves on
        // to step 12.
        if ((TutorialBuildingManager.phase == TutorPhase.Revenge)
            && (TutorialBuildingManager.curStepNumber == 11))
        {
            curClip.parent.removeChild(TutorFlashMenu.shieldClip);
            TutorialBuildingManager.manager.ScriptRevengeTutorial(12);
        }
    }

	/// <summary>
	/// Draws the mana bar, with the "full" label frame as a full pool and the last frame as empty.
	/// For example, "full" at frame 10 and 110 frames give a span of 100. With a pool of 200 and 50
	/// mana, the frame is 10 + 150 × 100 / 200 = 85. The spells are then redrawn, because their
	/// affordability may have changed.
	/// </summary>
	public void SetProgressMana()
    {
        MovieClip progressMana = manaClip.getChildByName<MovieClip>("progressMana");
        int cTotalFrames = progressMana.getTotalFrames() - progressMana.getFrameLabel("full");
        progressMana.getChildByName<MovieClip>("amount").getChildByName<TextField>("amountRes").text = string.Empty + controll.currentManaAmount+"/"+UniverseSystemInfo.manaPool;
        int frame = (int)(progressMana.getFrameLabel("full") + (float)(UniverseSystemInfo.manaPool - controll.currentManaAmount) * (float)cTotalFrames / UniverseSystemInfo.manaPool);
        frame = Mathf.Clamp(frame, progressMana.getFrameLabel("full"), progressMana.getTotalFrames() + 1);
        progressMana.gotoAndStop(frame);

        SetAllSpells();
    }

	/// <summary>
	/// Redraws every unlocked spell. Public so the controller can refresh the spells when mana or
	/// cooldowns change.
	/// </summary>
	public void SetAllSpells()
	{
		int curLevel = BuildManager.buildingObjectControllList.Find(elemList => { return elemList.GetType().Equals(typeof(WarfareCenterController)); }).Model.Level;
		for (int i = 0; i < Enum.GetNames(typeof(SpellType)).Length; i++)
		{
			if (i < 5 &&
			    SpellsInfo.GetSpellRequeredLevel((SpellType)i) <= curLevel)
			{
				SetSpell((SpellType)i);
			}
		}
	}

    /// <summary>
    /// Writes the spell's current cost into its button.
    /// </summary>
    void InitSpell(MovieClip spellClip, SpellType type)
    {
        spellClip.getChildByName<MovieClip>("amount").getChildByName<TextField>("amountRes").text = string.Empty + controll.CountSpellCost(type);
    }

    void InitManaBar(MovieClip progressBar)
    {
        progressBar.getChildByName<MovieClip>("amount").getChildByName<TextField>("amountRes").text = string.Empty + controll.currentManaAmount +"/"+ UniverseSystemInfo.manaPool;
    }
    /// <summary>
    /// Resets the red "portal full" blink if the panel has that child.
    /// </summary>
    public void StopBlinkRed()
    {
        if (menuClip.getChildByName<MovieClip>("blinkRed") != null)
        {
            menuClip.getChildByName<MovieClip>("blinkRed").gotoAndStop(1);
        }
    }

    /// <summary>
    /// Puts a spell into one of three states: "noMana" (cost above current mana, cost shown in
    /// red), "cd" (cooling down) or "end" (ready). The cooldown dial uses labels "0".."9" for the
    /// elapsed fraction. With a maximum of 20 and 5 remaining, 15 / 20 × 9 = 6.75 rounds to 7.
    /// </summary>
    void SetSpell(SpellType type)
    {
        MovieClip curSpell = null;
        curSpell = manaClip.getChildByName<MovieClip>(type.ToString());

        if (controll.CountSpellCost(type) > controll.currentManaAmount)
        {
            curSpell.gotoAndStop("noMana");
            curSpell.getChildByName<MovieClip>("amount").getChildByName<TextField>("amountResRed").text = string.Empty + controll.CountSpellCost(type);
        }
        else
        {
            if (controll.spellsTimers[(int)type] > 0)
            {
                curSpell.gotoAndStop("cd");
            }
            else
            {
                curSpell.gotoAndStop("end");
            }
            curSpell.getChildByName<MovieClip>("amount").getChildByName<TextField>("amountRes").text = string.Empty  + controll.CountSpellCost(type);
        }
        if (type == controll.selectedSpellType)
        {
            curSpell.getChildByName<MovieClip>("selectedClip").gotoAndStop("show");
        }
        else
        {
            curSpell.getChildByName<MovieClip>("selectedClip").gotoAndStop("idle");
        }
        MovieClip indSpell = curSpell.getChildByName<MovieClip>("ind");
        if (controll.spellsTimers[(int)type] > 0)
        {
            int frame = Mathf.RoundToInt((float)(controll.spellsTimersMax[(int)type] - controll.spellsTimers[(int)type]) / (float)controll.spellsTimersMax[(int)type] * 9);
            indSpell.gotoAndStop(string.Empty + frame);
        }
        else
        {
            indSpell.gotoAndStop("idle");
        }
    }

    /// <summary>
    /// Called when a deployed ship is lost. The ship leaves the wave slot count, and its Space is
    /// freed from the army cost so reinforcements can use it.
    /// </summary>
    public void DeleteFromCurFleet(ShipType type)
    {
        curFleet[(int)type - 1]--;
        if (curFleet[(int)type - 1] > 0)
        {
            menuClip.getChildByName<MovieClip>("w" + ((int)type)).getChildByName<TextField>("amount").text = string.Empty + curFleet[(int)type - 1] ;
        }
        else
        {
            menuClip.getChildByName<MovieClip>("w" + ((int)type)).gotoAndStop("idle");
        }
        SetProgressCost(-controll.shipCosts[(int)type].Space);
    }
    /// <summary>
    /// Clears the queued captain slot. It acts only while a captain is set.
    /// </summary>
    public void DeleteFromCurFleet_Cap(CapitanType type)
    {
        if (captain >= 0)
        {
            menuClip.getChildByName<MovieClip>("w" + ((int)type + 7)).gotoAndStop("idle");
            captain = -1;
        }
    }

    /// <summary>
    /// Applies a change to the army cost and redraws the bar. Frame 1 is the hidden bar, and frames
    /// from 2 on show fill. With 102 frames (span 100), cost 10 and capacity 40, floor(25) gives
    /// frame 27. Passing 0 only redraws.
    /// </summary>
    void SetProgressCost(int amount)
    {
        controll.armyCurrentCost += amount;
        int cTotalFrames = menuClip.getChildByName<MovieClip>("progress").getTotalFrames() - 2;
        int frame = Mathf.FloorToInt((float)controll.armyCurrentCost * cTotalFrames / UniverseSystemInfo.portalFleetCapacity);
        if (menuClip.getChildByName<MovieClip>("inBattle") != null)
        {
            menuClip.getChildByName<MovieClip>("inBattle").getChildByName<TextField>("space").text = string.Empty + controll.armyCurrentCost + "/" + UniverseSystemInfo.portalFleetCapacity;
            menuClip.getChildByName<MovieClip>("amountMana").getChildByName<MovieClip>("addMana").getChildByName<TextField>("amountRes").text = "+" + AdditionalFleetMana().ToString();
        }
        menuClip.getChildByName<MovieClip>("progress").gotoAndStop(2 + frame);
    }

    /// <summary>
    /// Mana preview for the queued wave. On wave 0 it starts from the current mana, then adds the
    /// Space of every queued ship. It is clamped to the pool on wave 0, and to the pool minus the
    /// wave number later. For example, pool 100, mana 30 and queued Space 25 give 55.
    /// </summary>
    int AdditionalFleetMana()
    {
        int count = (controll.currentWaveNumber == 0) ? controll.currentManaAmount : 0;
        for (int i = 0; i < addFleet.Length; i++)
        {
            count += addFleet[i] * controll.shipCosts[i + 1].Space;
        }
        int max = 0;
        if (controll.currentWaveNumber == 0)
        {
            max = UniverseSystemInfo.manaPool;
        }
        else
        {
            max = UniverseSystemInfo.manaPool - controll.currentWaveNumber;
        }
        count = Mathf.Clamp(count, 0, max);
        return count;
    }

    /// <summary>
    /// Shows the space text and hides the bar by moving it to frame 1.
    /// </summary>
    void HideProgressCost()
    {
        menuClip.getChildByName<MovieClip>("inBattle").getChildByName<TextField>("space").text = string.Empty + controll.armyCurrentCost + "/" + UniverseSystemInfo.portalFleetCapacity;
        menuClip.getChildByName<MovieClip>("progress").gotoAndStop(1);
    }

    /// <summary>
    /// Runs when the first ship of a wave is queued. The deploy button animates in and becomes
    /// clickable only once the tutorial has ended or the Revenge phase is past step 11. The "choose
    /// fleet" blink stops.
    /// </summary>
    void AddStartWaveBtn()
    {
        overOneShip = true;
        if (TutorialBuildingManager.tutorEnded || ((TutorialBuildingManager.phase >= TutorPhase.Revenge) && (TutorialBuildingManager.curStepNumber > 11)))
        {
            reinforceBtnClip.gotoAndPlay("show");
            AddListenersReinforceBtn(reinforceBtnClip);
        }
        menuClip.getChildByName<MovieClip>("fleetBlink").gotoAndStop(1);
    }

    /// <summary>
    /// Frame script for the "ready" label that sets the localized ready text.
    /// </summary>
    void SetLocalText(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        currClip.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.battle_reinforcements_ready;
    }

    /// <summary>
    /// Resets the deploy button for an empty queue. On the first wave it also starts the "choose
    /// your fleet" blink.
    /// </summary>
    void EmptyWave()
    {
        overOneShip = false;
        reinforceBtnClip.gotoAndStop("idle");
        if (controll.currentWaveNumber == 0)
        {
            menuClip.getChildByName<MovieClip>("fleetBlink").gotoAndPlay(2);
            menuClip.getChildByName<MovieClip>("fleetBlink").getChildByName<MovieClip>("choose").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.battle_choose_fleet;
        }

    }

    void AddListenersReinforceBtn(MovieClip clip)
    {
        clip.addEventListener(MouseEvent.CLICK, ReinforceBtnHandler);
        clip.addEventListener(MouseEvent.MOUSE_DOWN, SelectReinforceBtn);
        clip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveReinforceBtnSelect);
    }

    void RemoveListenersReinforceBtn(MovieClip clip)
    {
        clip.removeEventListener(MouseEvent.CLICK, ReinforceBtnHandler);
        clip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectReinforceBtn);
        clip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveReinforceBtnSelect);
    }

    /// <summary>
    /// Handles a click by the button's state. "selected3" (pressed from "end", after the cooldown)
    /// reopens the selection panel and pauses battle time. Any other label except "end" deploys.
    /// Fake2 and CutScene start a scripted wave. A normal battle commits the queued fleet, shows
    /// spells, mana and retreat, and starts the portal cooldown if ships remain.
    /// </summary>
    void ReinforceBtnHandler(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "selected3")
        {
            HideRetreat();
            HideSpells();
            currClip.gotoAndStop("idle");
            ReOpen();
            controll.StopBattleTime();
            if ((TutorialBuildingManager.phase == TutorPhase.Revenge)
                && (TutorialBuildingManager.curStepNumber == 13))
            {
                TutorialBuildingManager.manager.ScriptRevengeTutorial(14);
            }
        }
        else if (currClip.currentLabel != "end")
        {
            currClip.gotoAndStop(1);
            if (BattleController.battleType == BattleController.BattleType.Fake2 || BattleController.battleType == BattleController.BattleType.CutScene)
            {
                StartBattleTimer();
                BattleController.GetInstance().StartWave();
                RemoveListenersReinforceBtn(currClip);
                if (BattleController.battleType == BattleController.BattleType.Fake2)
                {
                    currClip.parent.removeChild(TutorFlashMenu.shieldClip);
                    TutorialBuildingManager.manager.ScriptFirstBattleTutorial(5);
                }
                else
                {
                    StartBattleTimer();
                    menuClip.gotoAndStop(1);
                    HideTrophies();
                    // The cut scene's final camera shot is scheduled 42 seconds after its wave
                    // starts.
                    Invoke("StartFinalCutSceneAnimation", 42);
                }
            }
            else
            {
                StopBlinkRed();
                UpdateCurFleet();
                RemoveListenersReinforceBtn(currClip);
                StartBattleTimer();
                if ((TutorialBuildingManager.tutorEnded || ((TutorialBuildingManager.phase >= TutorPhase.Revenge) && (TutorialBuildingManager.curStepNumber >= 13))))
                {
                    // With ships left for another wave the portal cooldown starts; with none left
                    // the reinforce button is removed for the rest of the battle.
                    if (CheckFullFleet())
                    {
                        StartReinforceTimer(UniverseSystemInfo.portalSpeed);
                    }
                    else
                    {
                        CancelInvoke("SetReinforceTimer");
                        HideReinforceButton();
                    }
                    ShowSpells();
                    SetProgressMana();
                    if (TutorialBuildingManager.phase >= TutorPhase.Mine1)
                    {
                        ShowRetreat();
                    }
                }
                // Listeners leave the slots before "startDeploy" plays, so taps during the deploy
                // animation don't change the fleet.
                CleanFleetBtn();
                menuClip.gotoAndPlay("startDeploy");
                HideTrophies();
                BattleController.GetInstance().HideCannonScoutInfo();
                controll.StartWave();
                if ((TutorialBuildingManager.phase == TutorPhase.Revenge) && (TutorialBuildingManager.curStepNumber == 9))
                {
                    currClip.gotoAndStop(1);
                    currClip.parent.removeChild(TutorFlashMenu.shieldClip);
                    TutorialBuildingManager.manager.ScriptRevengeTutorial(10);
                }
            }
        }
    }

    /// <summary>
    /// Adds the retreat button, plays it from frame 1 and wires its press, leave and click
    /// handlers. HideRetreat undoes all of this.
    /// </summary>
    void ShowRetreat()
    {
        stage.addChild(retreatButton);
        retreatButton.gotoAndPlay(1);
        AddListenersRetreatBtn(retreatButton);
    }
    void HideRetreat()
    {
        RemoveListenersRetreatBtn(retreatButton);
        retreatButton.gotoAndStop(1);
        stage.removeChild(retreatButton);
    }

    void AddListenersRetreatBtn(MovieClip clip)
    {
        clip.addEventListener(MouseEvent.CLICK, RetreatBtnHandler);
        clip.addEventListener(MouseEvent.MOUSE_DOWN, SelectRetreatBtn);
        clip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveRetreatBtnSelect);
    }

    void RemoveListenersRetreatBtn(MovieClip clip)
    {
        clip.removeEventListener(MouseEvent.CLICK, RetreatBtnHandler);
        clip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectRetreatBtn);
        clip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveRetreatBtnSelect);
    }

    /// <summary>
    /// Retreat from a wormhole attack pauses everything and asks for confirmation. Before any wave
    /// is sent, the player leaves at once. Otherwise only the controller's retreat flag is set, and
    /// the result window later opens through SetBattleTimer with that flag.
    /// </summary>
    void RetreatBtnHandler(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndStop("idle");

        AudioListButton.container.Play(AudioListButton.container.cancel);
        print("RETREAT");

        if (BattleController.battleType == BattleController.BattleType.WormHoleAttack)
        {
            CancelInvoke("SetBattleTimer");
            BattleController.GetInstance().StopControllerAndMenuTimer();
            PopupMenu menu = GameObject.FindObjectOfType<PopupMenu>();
            menu.Open(PopupState.LeaveHole);
        }
        else if (BattleController.GetInstance().currentWaveNumber == 0)
        {
            GoBackToMap(); 
        }
        else
        {
            BattleController.GetInstance().retreat = true;
        }
    }

    /// <summary>
    /// Shows the trophy panel. Wormhole modes show the "hole" frame with a generic text. Other
    /// modes show the expected resources and rating, and revenge modes also the league. That league
    /// value comes from HistoryLeagueNumber when the index is in range, or is computed from the
    /// league number otherwise.
    /// </summary>
    void ShowTrophies()
    {
        stage.addChild(trophyClip);
        MovieClip currClip = trophyClip;
        if (BattleController.battleType == BattleController.BattleType.WormHoleAttack
            || BattleController.battleType == BattleController.BattleType.WormHoleScout)
        {
            currClip.gotoAndStop("hole");
            currClip.getChildByName<TextField>("trophTxt").text = ScriptLocalization.Map_Combat.battle_trophies;
            currClip.getChildByName<TextField>("unknown").text = ScriptLocalization.Wormholes.hole_battle_trophy;
        }
        else
        {
            currClip.gotoAndPlay("show");
            currClip.getChildByName<TextField>("trophTxt").text = ScriptLocalization.Map_Combat.battle_trophies;
            currClip.getChildByName<MovieClip>("res").getChildByName<TextField>("resourceAmount1").text = Converter.resourseFormat(BattleController.battleRewards.metallCost);
            currClip.getChildByName<MovieClip>("res").getChildByName<TextField>("resourceAmount2").text = Converter.resourseFormat(BattleController.battleRewards.crystallCost);
            currClip.getChildByName<MovieClip>("ratingAmount").getChildByName<TextField>("rating").text = BattleController.battleRewards.winRating.ToString();

            if (BattleController.battleType == BattleController.BattleType.RevengeScout
                || BattleController.battleType == BattleController.BattleType.RevengeAttack)
            {
                int curLeague = AdaptersManager.Instance().InitialInfo.league;
                currClip.getChildByName<MovieClip>("leagueAmount").getChildByName<TextField>("league").text = (curLeague < AdaptersManager.HistoryLeagueNumber.Count) ? AdaptersManager.HistoryLeagueNumber[curLeague] : (curLeague - 98).ToString();
            }
        }
    }

    void HideTrophies()
    {
        trophyClip.gotoAndStop(1);
        stage.removeChild(trophyClip);
    }

    /// <summary>
    /// Maps each idle button label to its pressed label: "end" → "selected3", "end2" → "selected"
    /// and "end3" → "selected2". ReinforceBtnHandler tells reopen from deploy by these pressed
    /// labels. The timer and idle frames have no pressed state.
    /// </summary>
    void SelectReinforceBtn(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        switch (currClip.currentLabel)
        {
            case "end":
                currClip.gotoAndStop("selected3");
                break;
            case "end2":
                currClip.gotoAndStop("selected");
                break;
            case "end3":
                currClip.gotoAndStop("selected2");
                break;
        }
    }

    /// <summary>
    /// Exact inverse of SelectReinforceBtn, used when the pointer leaves the button.
    /// </summary>
    void RemoveReinforceBtnSelect(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        switch (currClip.currentLabel)
        {
            case "selected3":
                currClip.gotoAndStop("end");
                break;
            case "selected":
                currClip.gotoAndStop("end2");
                break;
            case "selected2":
                currClip.gotoAndStop("end3");
                break;
        }
    }
    /// <summary>
    /// Only a ready spell ("end") shows as pressed; spells in "noMana" or "cd" don't react.
    /// </summary>
    void SelectManaBtn(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "end")
        {
            currClip.gotoAndStop("selected");
        }
    }

    void RemoveManaBtnSelect(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "selected")
        {
            currClip.gotoAndStop("end");
        }
    }

    void SelectShipBtn(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "show")
        {
            currClip.gotoAndStop("selected");
        }
    }
    /// <summary>
    /// Also serves as the click handler of the available-ship slots, so releasing or leaving stops
    /// the hold-to-add coroutine.
    /// </summary>
    void RemoveShipBtnSelect(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "selected")
        {
            StopCoroutine("OrderShipOnHold");
            currClip.gotoAndStop("show");
        }
    }

    void RemoveCapBtnSelect(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "selected")
        {
            StopCoroutine("OrderShipOnHold_Cap");
            currClip.gotoAndStop("show");
        }
    }

    /// <summary>
    /// Inactive slots have no ships, so leaving sends them back to "idle".
    /// </summary>
    void RemoveShipBtnSelect_nonActive(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "selected")
        {
            currClip.gotoAndStop("idle");
        }
    }
    void SelectRetreatBtn(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "idle")
        {
            currClip.gotoAndStop("selected");
        }
    }

    void RemoveRetreatBtnSelect(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if (currClip.currentLabel == "selected")
        {
            currClip.gotoAndStop("idle");
        }
    }

    /// <summary>
    /// Starts the portal cooldown of the given length in seconds, showing the "timer" frame and a
    /// countdown that SetReinforceTimer ticks every second.
    /// </summary>
    void StartReinforceTimer(int time)
    {
        reinforceTimer = time;
        reinforceBtnClip.gotoAndStop("timer");
        reinforceBtnClip.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.battle_reinforcements_cd;
        reinforceTimerClip = reinforceBtnClip.getChildByName<TextField>("timer");
        reinforceTimerClip.text = string.Empty + reinforceTimer + " " + ScriptLocalization.Interface.seconds;
        InvokeRepeating("SetReinforceTimer", 1, 1);
    }

    /// <summary>
    /// When the cooldown reaches 0, the button resets, the smallest ship Space still available is
    /// computed, and a once-a-second check for room starts. A battle end stops the countdown.
    /// </summary>
    void SetReinforceTimer()
    {
        reinforceTimer--;
        reinforceTimerClip.text =  string.Empty + reinforceTimer + " " + ScriptLocalization.Interface.seconds;
        
        if (reinforceTimer <= 0)
        {
            CancelInvoke("SetReinforceTimer");
            reinforceBtnClip.gotoAndStop(1);
            minNeededFreeSpace = CountMinNeededFreeSpace();
            InvokeRepeating("ShowReinfoceAvaliable", 0, 1);
        }

        if (BattleController.battleEnd)
        {
            CancelInvoke("SetReinforceTimer");
            reinforceBtnClip.gotoAndStop(1);
        }
    }

    /// <summary>
    /// Smallest Space among ship types with ships left. For example, fighters of Space 2 and
    /// cruisers of Space 8 give 2. With no ships left it stays 10000, so the button doesn't turn
    /// ready unless free space reaches 10000.
    /// </summary>
    int CountMinNeededFreeSpace()
    {
        int min = 10000;
        for (int i = 0; i < availableFleet.Length; i++)
        {
            if (availableFleet[i] > 0 && controll.shipCosts[i + 1].Space <= min)
            {
                min = controll.shipCosts[i + 1].Space;
            }
        }
        return min;
    }

    /// <summary>
    /// Stops checking once the controller disallows reinforcements. It makes the button "ready"
    /// when the free portal space fits the smallest ship and the portal may open.
    /// </summary>
    void ShowReinfoceAvaliable()
    {
        if (!controll.availableReinforceBtn)
        {
            CancelInvoke("ShowReinfoceAvaliable");
        }
        else
            if (UniverseSystemInfo.portalFleetCapacity - controll.armyCurrentCost >= minNeededFreeSpace && controll.canOpenPortal)
            {
                reinforceBtnClip.gotoAndPlay("ready");
                CancelInvoke("ShowReinfoceAvaliable");
            }
    }

    /// <summary>
    /// Frame script for "end" and "switchState". Listeners are added only from the Mine1 phase on,
    /// or in Fake2. At "switchState", after the first wave the button reads "deploy reinforcements"
    /// ("end3"), and before it "deploy fleet" ("end2").
    /// </summary>
    void AddReinforceButton(CEvent e)
    {
        MovieClip currClip = (MovieClip)e.currentTarget;
        if ((TutorialBuildingManager.phase >= TutorPhase.Mine1) || BattleController.battleType == BattleController.BattleType.Fake2)
        {
            AddListenersReinforceBtn(currClip);
        }
        if (currClip.currentLabel == "switchState")
        {
            if (controll.currentWaveNumber > 0)
            {
                currClip.gotoAndStop("end3");
                currClip.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.battle_deploy_reinforcements;
            }
            else
            {
                currClip.gotoAndStop("end2");
                currClip.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.battle_deploy_fleet;
            }
        }
    }
        /// <summary>
        /// Resets the reinforce button to its first frame and removes it from the stage. It keeps
        /// its listeners.
        /// </summary>
        void HideReinforceButton()
        {
            reinforceBtnClip.gotoAndStop(1);
            stage.removeChild(reinforceBtnClip);
        }
    void Update()
    {
    }
		
		/// <summary>
		/// True when any ship type still has available ships; null counts as none.
		/// ReinforceBtnHandler uses it to choose between a new cooldown and hiding the button.
		/// </summary>
		internal bool CheckFullFleet()
		{
			bool answer = false;
		if (availableFleet != null)
		{
			for (int i = 0; i < 6; i++)
			{
				if(availableFleet[i] > 0)
				{
					answer = true;
					break;
				}
			}
		}
		return answer;
	}

    /// <summary>
    /// True during a replay while recorded waves remain past the current wave or attacker rockets
    /// are still listed.
    /// </summary>
    public bool CheckReplay()
    {
        bool anim = false;
        if (BattleController.battleType == BattleController.BattleType.Replay)
        {
            if (BattleController.GetInstance().battleReplayLog.clientBattleRequest.waveList.Count > BattleController.GetInstance().currentWaveNumber
                || BattleController.GetInstance().rocketsListAttacker.Count > 0)
            {
                anim = true;
            }
        }

        return anim;
    }

    /// <summary>
    /// Shows the enemy panel on the frame named after the planet type. Opponent planets also show a
    /// league frame when their league is above 0.
    /// </summary>
    public void InitAndShowEnemyPanel(DBPlanet selectedPlanet)
    {
        stage.addChild(enemyPanelClip);
        MovieClip currClip = enemyPanelClip;
        string type = selectedPlanet.PlanetType.ToString();
        currClip.gotoAndStop(type);
        currClip.getChildByName<TextField>("level").text = string.Empty + selectedPlanet.Level;
        currClip.getChildByName<TextField>("player").text = string.Empty + selectedPlanet.Name.ToUpper();
        if (selectedPlanet.PlanetType == PlanetType.Opponent)
        {
            if (selectedPlanet.League > 0)
            {
                currClip.getChildByName<MovieClip>("league").gotoAndStop("league" + selectedPlanet.League);
            }
            else
            {
                currClip.getChildByName<MovieClip>("league").gotoAndStop(1);
            }
        }
    }
    /// <summary>
    /// Resets the enemy panel to its first frame and removes it from the stage.
    /// </summary>
    public void HideEnemyPanel()
    {
        enemyPanelClip.gotoAndStop(1);
        stage.removeChild(enemyPanelClip);
    }

    //TUTORIALS----------------
    public void SelectTutorReinforceBtn()
    {
        // Tutorial version of the reinforce button. A click plays the portal cut scene instead of
        // deploying. TutorTimeRein later swaps in the normal listeners.
        if (UISizeFixer.bigUI)
        {
            stage.addChild(menuClip);
        }
        reinforceBtnClip.gotoAndPlay("show");
        TutorFlashMenu.SelectRootElement(reinforceBtnClip);
        reinforceBtnClip.addEventListener(MouseEvent.CLICK, ShowPortalCutScene);
        reinforceBtnClip.addEventListener(MouseEvent.MOUSE_DOWN, SelectReinforceBtn);
        reinforceBtnClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveReinforceBtnSelect);
    }

    void ShowPortalCutScene(CEvent e)
    {
        EffectManager.GetInstance().StartPortalAnimation();
    }

    /// <summary>
    /// Sends a click to ReinforceBtnHandler on the tutorial's behalf. The handler branches on the
    /// button's current label, so the result depends on the frame it is on.
    /// </summary>
    public void TutorReinforceBtn()
    {
        CEvent e = new CEvent(MouseEvent.CLICK);
        e.currentTarget = reinforceBtnClip;
        ReinforceBtnHandler(e);
    }

    /// <summary>
    /// Opens the spell bar for the tutorial and highlights the main panel's "Damage" child every
    /// frame.
    /// </summary>
    public void SelectTutorSpellBtn()
    {
        ShowSpells();
        SetProgressMana();
        QuickMenuHandlerScript.quickMenu.mainMenu.SelectBtnEachFrame(menuClip.getChildByName<MovieClip>("Damage"));
    }

    public void StartTutorTimerReinforce()
    {
        StartCoroutine(TutorTimeRein());
    }

    /// <summary>
    /// Waits portalSpeed minus 20 seconds. It then points an arrow at the button's corner for the
    /// current layout, pauses the timers, makes the button ready and swaps the cut-scene click for
    /// the normal reinforce listeners.
    /// </summary>
    IEnumerator TutorTimeRein()
    {
        yield return new WaitForSeconds(UniverseSystemInfo.portalSpeed - 20);
        if (UISizeFixer.bigUI)
        {
            GameObject.FindObjectOfType<TutorFlashMenu>().ShowArrow(-350, -360, Screen.width, Screen.height);
        }
        else
        {
            GameObject.FindObjectOfType<TutorFlashMenu>().ShowArrow(250, -400, 0, Screen.height);
        }
        controll.StopControllerAndMenuTimer();
        reinforceBtnClip.gotoAndPlay("ready");
        TutorFlashMenu.SelectRootElement(reinforceBtnClip);
        reinforceBtnClip.removeEventListener(MouseEvent.CLICK, ShowPortalCutScene);
        AddListenersReinforceBtn(reinforceBtnClip);
    }

    /// <summary>
    /// Shows the spell bar and draws the mana bar for callers outside this class.
    /// </summary>
    public void ShowSpellBtn()
    {
        ShowSpells();
        SetProgressMana();
    }
    /// <summary>
    /// Stops the battle countdown without touching any other state.
    /// </summary>
    public void StopBattleTimer()
    {
        CancelInvoke("SetBattleTimer");
    }
    

    //cutScene
    void OpenCutSceneMenu()
    {
        // Fills the wave slots for the scripted cut scene. addFleet is set to the same array as
        // curFleet, so each slot's "+n" equals its count. Counts come from attackerWaveCutScene by
        // ShipType - 1. Both captain slots show one copy.
        stage.addChild(menuClip);
        menuClip.gotoAndPlay(1);
        availableFleet = new int[6];
        curFleet = new int[6];
        addFleet = curFleet;
        for (int i = 0; i < controll.attackerWaveCutScene.Count; i++)
        {
            curFleet[(int)controll.attackerWaveCutScene[i] - 1]++;
        }
        for (int i = 1; i <= 6; i++)
        {
            MovieClip curShip = menuClip.getChildByName<MovieClip>("w" + i);
            if (curFleet[i - 1] > 0)
            {
                curShip.gotoAndStop("show");
                curShip.getChildByName<TextField>("amount").text = string.Empty + curFleet[i - 1];
                menuClip.getChildByName<MovieClip>("w" + i).getChildByName<TextField>("amountPlus").text = "+" + addFleet[i - 1];
            }
            else
            {
                curShip.gotoAndStop("idle");
            }
        }
        for (int i = 0; i < 2; i++)
        {
            MovieClip curClip = menuClip.getChildByName<MovieClip>("n" + (i + 7));
            curClip.gotoAndStop("show");
            curClip.getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
            curClip.getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = "1";
        }
        menuClip.getChildByName<MovieClip>("fleetBlink").gotoAndStop(1);
        stage.addChild(reinforceBtnClip);
        reinforceBtnClip.gotoAndPlay("show");
        AddListenersReinforceBtn(reinforceBtnClip);
    }

    /// <summary>
    /// Runs 42 seconds after the cut-scene wave starts. It removes the hangar, plays the final
    /// camera shot and turns on the controller's extra explosion.
    /// </summary>
    void StartFinalCutSceneAnimation()
    {
        Destroy(hangar);
        cameraContainer.GetComponent<Animation>().Play("battleCutSceneFinal");
        BattleController.extraExplosion = true;
    }
}
