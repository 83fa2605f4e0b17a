/*
 * Runs a step-by-step in-game tutorial. Each phase method takes a step number, stores the phase
 * and step in static fields, and then does three things: shows or hides the helper character with
 * a speech line, places an arrow, and records in curBtn which button the player is expected to
 * press. Phases hand over to each other from their last step, in this order: Begin, FakeBattle,
 * Shipyard, FirstFleet, Warfare, Portal, Revenge, Mine1, GradeArk, Missions, End. Start only works
 * out where to resume, using building levels, the Light1 ship count and the first slot's cannon.
 * The parameterless StartTutor then runs step 1 of that phase, and CompareBuildingPhase can push a
 * building-style phase one step forward.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;
using GlobalMap;

public class TutorialBuildingManager : MonoBehaviour {
	/// <summary>
	/// Used only by the fleet phase: step 4 gets its ShipYardMenu component and step 5 calls
	/// CloseShipyardSpecial. It has to be assigned before that phase runs.
	/// </summary>
	public MainMovieClipBehaviour menu;
    public AbstractEconomicsObjectModel curBuildingModel;
    GameObject curBuildingObject;
    /// <summary>
    /// Speech text for the current step, stored by ShowWorkerWithWords before the tutorial menu is
    /// opened.
    /// </summary>
    public string curText;
    /// <summary>
    /// Cached from the main camera in Start. Building and GradeArk steps use it to recentre the
    /// camera, and GradeArk step 1 reads its flying flag.
    /// </summary>
    CameraFly camFly;
    public bool showTutor;

    /// <summary>
    /// Start overwrites any inspector value with the GameObject of the first Animator found under
    /// the main camera. Its "hide" and "start" bools drive the helper's visibility, and its parent
    /// transform is what ChangeCamForWorker moves between cameras.
    /// </summary>
    public GameObject helper;

    /// <summary>
    /// Set to false whenever StartTutor enters an active phase. Set back to true in Start and when
    /// the End phase is reached.
    /// </summary>
    public static bool canHideMenu;

    /// <summary>
    /// True once the End phase runs. GradeArk step 2 also sets it to true for a while, and GradeArk
    /// step 3 clears it again.
    /// </summary>
    public static bool tutorEnded;

    /// <summary>
    /// Current tutorial phase, shared statically. CompareBuildingPhase compares it with &lt;
    /// against a freshly derived phase, so the declaration order of TutorPhase members matters.
    /// </summary>
    public static TutorPhase phase = TutorPhase.End;



    /// <summary>
    /// Step within the current phase. Every Script* method stores the step it was called with here,
    /// and CompareBuildingPhase resumes at this value plus one.
    /// </summary>
    public static int curStepNumber;
    /// <summary>
    /// Assigned in Start, so it refers to the most recently started instance.
    /// </summary>
    public static TutorialBuildingManager manager;
    /// <summary>
    /// Building controller for the running building phase. The one-argument ScriptBuildingTutorial
    /// overload reuses it, so it must already hold a controller before that overload is called.
    /// </summary>
    public static AbstractEconomicsObjectController curControll;

    /// <summary>
    /// Tutorial menu found under the main camera in Start. It shows the speech panel, the arrow,
    /// the rotate and pinch hints and the stage shield.
    /// </summary>
    TutorFlashMenu tutorMenu;
    /// <summary>
    /// True in the building, fleet and GradeArk phases, and false in the others.
    /// CompareBuildingPhase only advances a step while it is true.
    /// </summary>
    bool isBuildingTutorial;
    public bool needParting;
    /// <summary>
    /// The button the tutorial currently expects the player to press. Start resets it to
    /// TutorButtons.Null.
    /// </summary>
    public static TutorButtons curBtn;

    public AudioSource guiSound;
    /// <summary>
    /// OpenMenuTutor picks one of these clips at random, so the array must hold at least one clip.
    /// Random.Range(0, 0) returns 0, and indexing an empty array would throw.
    /// </summary>
    public AudioClip[] tutorMenuShowSounds;
    /// <summary>
    /// Set only in Revenge step 3. SelectPiratPlanet and Revenge step 15 read it, so both depend on
    /// step 3 having run in the same session.
    /// </summary>
    GameObject mapCam;
    /// <summary>
    /// Set by FakeBattle steps 2 and 4 and by Revenge step 6. FakeBattle steps 4 and 6 stop the
    /// Animation on whatever object it holds at that point.
    /// </summary>
    GameObject battleCam;


    /// <summary>
    /// Resets all shared state and works out the resume phase, but shows no tutorial step itself.
    /// Something still has to call the public StartTutor() for anything to appear.
    /// </summary>
    void Start()
    {
        manager = this;
        isBuildingTutorial = false;
        needParting = false;
        // The helper is taken from the main camera's children, so the camera hierarchy must
        // contain an Animator before this runs.
        helper = Camera.main.GetComponentInChildren<Animator>().gameObject;
        camFly = Camera.main.GetComponent<CameraFly>();
        canHideMenu = true;
        tutorEnded = false;
        tutorMenu = Camera.main.GetComponentInChildren<TutorFlashMenu>();
        guiSound = GameObject.Find("SoundForGui").GetComponent<AudioSource>();
        // The first speech of a session waits 4 seconds before its menu opens. Each phase's step 1
        // then lowers this to 3.
        timeDelayNewPhase = 4;
        phase = TutorPhase.Begin;
        curStepNumber = 0;
        curBtn = TutorButtons.Null;
        curControll = null;
        // Must be set before CheckTutorialPhase runs below, because that method compares the
        // Light1 ship count with it.
        firstFleetCount = 10;
        // Overwrites the Begin value set just above with the phase derived from saved progress.
        phase = CheckTutorialPhase();
        if (phase == TutorPhase.End)
        {
            tutorEnded = true;
        }
    }

    /// <summary>
    /// Sets the static phase and runs the given step of that phase. The building phases look up
    /// their controller by exact runtime type in BuildManager.buildingObjectControllList, so each
    /// of those controllers has to be in the list. Every active phase also locks the menu with
    /// canHideMenu = false.
    /// </summary>
    void StartTutor(TutorPhase checkPoint, int step)
    {
        phase = checkPoint;
        switch (checkPoint)
        {
            case TutorPhase.Begin:
                ScriptBeginTutorial(step);
                canHideMenu = false;
                break;
            case TutorPhase.FakeBattle:
                ScriptFirstBattleTutorial(step);
                canHideMenu = false;
                break;
            case TutorPhase.Shipyard:
                ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find(elemList => elemList.GetType().Equals(typeof(ShipYardController))), step);
                canHideMenu = false;
                break;
            case TutorPhase.FirstFleet:
                ScriptBuildFleetTutorial(step);
                canHideMenu = false;
                break;
            case TutorPhase.Warfare:
                canHideMenu = false;
                ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find(elemList => elemList.GetType().Equals(typeof(WarfareCenterController))), step);
                break;
            case TutorPhase.Portal:
                ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find(elemList => elemList.GetType().Equals(typeof(PortalStationController))), step);
                canHideMenu = false;
                break;
            case TutorPhase.Revenge:
                ScriptRevengeTutorial(step);
                canHideMenu = false;
                break;
            case TutorPhase.Mine1:
                ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find(elemList => elemList.GetType().Equals(typeof(ResourceBase1Controller))), step);
                canHideMenu = false;
                break;
            case TutorPhase.Mine2:
                ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find(elemList => elemList.GetType().Equals(typeof(ResourceBase2Controller))), step);
                canHideMenu = false;
                break;
            case TutorPhase.GradeArk:
                ScriptGradeArkTutorial(step);
                canHideMenu = false;
                break;
            case TutorPhase.Missions:
                ScriptMissionsTutorial(step);
                canHideMenu = false;
                break;
            // Final state: marks the tutorial as ended, lets the menu hide again, clears the
            // selection menu state and starts push notification setup.
            case TutorPhase.End:
                tutorEnded = true;
				canHideMenu = true;
				UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.Nothing;
				AdaptersManager.Instance().PushNotification_Init();
                break;
        }
    }

    /// <summary>
    /// Starts the helper's show animation right away and opens the tutorial menu menuDelay seconds
    /// later. For example, with a delay of 3 the speech panel and its sound appear three seconds
    /// after the helper. Invoke looks the method up by its name string, so renaming OpenMenuTutor
    /// breaks this without any compile error.
    /// </summary>
    void ShowWorkerWithWords(float menuDelay, string text)
    {
        helper.GetComponent<Animator>().SetBool("hide", false);
        helper.GetComponent<Animator>().SetBool("start", true);
        curText = text;
        Invoke("OpenMenuTutor", menuDelay);
    }
    /// <summary>
    /// Delay in seconds between the helper appearing and its speech menu opening. It starts at 4,
    /// each phase's step 1 sets it to 3, and the step that hands over from a fake-battle, building
    /// or GradeArk phase may drop it to 2 just before the next phase's step 1.
    /// </summary>
    public int timeDelayNewPhase;
    /// <summary>
    /// Called through Invoke from ShowWorkerWithWords. It opens the speech panel and plays one
    /// random clip from tutorMenuShowSounds.
    /// </summary>
    void OpenMenuTutor()
    {
        tutorMenu.OpenTutorMenu();
		guiSound.PlayOneShot(tutorMenuShowSounds[Random.Range(0, tutorMenuShowSounds.Length)]);
	}

    /// <summary>
    /// Reverses the animator flags set by ShowWorkerWithWords.
    /// </summary>
    void HideWorker()
    {
        helper.GetComponent<Animator>().SetBool("hide", true);
        helper.GetComponent<Animator>().SetBool("start", false);
    }

    /// <summary>
    /// Records the expected button in the static curBtn field.
    /// </summary>
    void SetElementForSelection(TutorButtons btn)
    {
        curBtn = btn;
    }
    /// <summary>
    /// Selects the second planet of the first solar system on the map. It needs mapCam set by
    /// Revenge step 3 and at least two planets in that system.
    /// </summary>
    void SelectPiratPlanet()
    {
        Transform target = mapCam.GetComponent<GMController>()._allSolarSystems[0].planets[1].transform as Transform;
        mapCam.GetComponent<GMController>().SelectCurPlanet(target);
    }

    /// <summary>
    /// Moves the helper's parent to the camera's world position and rotation, then parents it to
    /// that camera. Setting Transform.parent keeps the world pose, so the helper ends up with no
    /// local offset and follows the new camera from then on.
    /// </summary>
    void ChangeCamForWorker(Transform cam)
    {
        var blaBlaBlaPisunBlaBla = helper.transform.parent;
        blaBlaBlaPisunBlaBla.position = cam.position;
        blaBlaBlaPisunBlaBla.rotation = cam.rotation;
        blaBlaBlaPisunBlaBla.parent = cam;
    }
    /// <summary>
    /// Same as the int overload, called with the enum value cast to int.
    /// </summary>
    public void ScriptBeginTutorial(StepNumber step) { ScriptBeginTutorial((int)step); }
    /// <summary>
    /// Opening phase. Step 1 shows the first speech, steps 3 to 7 guide the player to select the
    /// defence platform, a slot, a cannon type and a cannon, and step 8 hands over to the fake
    /// battle. Step 4 only records the step number.
    /// </summary>
    public void ScriptBeginTutorial(int count)
    {
        phase = TutorPhase.Begin;
        curStepNumber = count;
        isBuildingTutorial = false;


        switch (count)
        {
            case 1:
                // Uses the current delay, which is 4 on a fresh start, and lowers it to 3 for the
                // speeches that follow.
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[0]);
                tutorMenu.AddFirstTutorBegin(timeDelayNewPhase);
                timeDelayNewPhase = 3;
                break;
            case 2:
                ShowWorkerWithWords(0, SpeechForTutor.speechWorkerlist[1]);
                break;
            case 3:
                HideWorker();                
                SetElementForSelection(TutorButtons.DefOverBtn);
                // The quick menu sets up selecting and flying to the defence platform. The arrow
                // shown below points at the button stored in curBtn.
                QuickMenuHandlerScript.quickMenu.AddSelectAndFlyToDefPlatform();
                tutorMenu.ShowArrow(-40, 420, Screen.width / 2, Screen.height / 2);
                break;
            case 4:
                break;
            case 5:
                // Clears the menu's stored parameters and stage shield before the slot selection.
                tutorMenu.CleanParamAndStageShield();
                SetElementForSelection(TutorButtons.SlotBtn);
                
                tutorMenu.ShowArrow(-360, 250, Screen.width / 2, Screen.height / 2);
                break;
            case 6:
                SetElementForSelection(TutorButtons.CannonTypeBtn);
                
                tutorMenu.ShowArrow(540, -90, Screen.width / 2, Screen.height / 2);
                break;
            case 7:
                SetElementForSelection(TutorButtons.CurCannon);
                
                tutorMenu.ShowArrow(-180, -350, Screen.width / 2, Screen.height / 2);
                break;
            case 8:
                tutorMenu.HideArrow();
                // Starts FakeBattle step 1 straight away, then runs GeistvoCostil 2 seconds later.
                // Both happen within this same step.
                ScriptFirstBattleTutorial(1);
                Invoke("GeistvoCostil", 2);
                break;
        }
    }
    /// <summary>
    /// Runs once, 2 seconds after Begin step 8. It selects the first slot in
    /// BuildManager.slotObjectControllList, flies the camera to the top and resets the selection
    /// and previous shop-menu states.
    /// </summary>
    void GeistvoCostil()
    {        
        selectionController.buildingMouseUp(BuildManager.slotObjectControllList[0].gameObject);
        Camera.main.GetComponent<animManageCamera>().FlyToTop();
        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.Nothing;
        MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Null;
    }

    /// <summary>
    /// Scripted battles. Step 2 opens a battle of type Fake and plays the "fake battle cam"
    /// animation. Step 3 moves the helper to the battle camera for a speech. Step 4 opens a Fake2
    /// battle. Step 6 moves the helper to the battle menu's main camera. Step 7 hands over to the
    /// shipyard building phase.
    /// </summary>
    public void ScriptFirstBattleTutorial(int count)
    {
		phase = TutorPhase.FakeBattle;
		curStepNumber = count;
        isBuildingTutorial = false;
        switch (count)
        {
            case 1:
							UniverseSystemInfo.SetRate (0);
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[2]);
                tutorMenu.AddFirstTutorFirstBattle(timeDelayNewPhase);
                timeDelayNewPhase = 3;
                break;
            case 2:
                HideWorker();
                // BattleFake and battleType must both be set before OnBattle opens the battle
                // menu.
                BattleController.BattleFake = true;

                BattleController.battleType = BattleController.BattleType.Fake;
                FindObjectOfType<BattleMenu>().OnBattle(true, null);
                // Kept so that steps 4 and 6 can stop the camera animation started on the next
                // line.
                battleCam = FindObjectOfType<BattleMenu>().cameraContainer.gameObject;

                battleCam.GetComponent<Animation>().Play("fake battle cam");
                break;
            case 3:
                ChangeCamForWorker(BattleController.GetInstance().menu.battleCamera.transform);
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[19]);
                tutorMenu.AddReturnTutorFirstBattle(timeDelayNewPhase);
                break;
            case 4:
                // Stops the camera animation from step 2 on the previously stored container before
                // a new one is fetched for the Fake2 battle.
                battleCam.GetComponent<Animation>().Stop();
                HideWorker();
                BattleController.BattleFake = true;

                BattleController.battleType = BattleController.BattleType.Fake2;
                FindObjectOfType<BattleMenu>().OnBattle(true, null);
                battleCam = FindObjectOfType<BattleMenu>().cameraContainer.gameObject;
                // Every arrow in this class uses a different offset pair depending on
                // UISizeFixer.bigUI, so a layout change needs both branches updated.
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(-350, -360, Screen.width, Screen.height);
                }
                else {
                    tutorMenu.ShowArrow(250, -400, 0, Screen.height);
                }
                break;
            case 5:
                tutorMenu.HideArrow();
                break;
            case 6:                
                ChangeCamForWorker(BattleController.GetInstance().menu.mainCamera.transform);
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[3]);
                tutorMenu.AddReturnTutorFake2Battle(timeDelayNewPhase);
                battleCam.GetComponent<Animation>().Stop();
                break;
            case 7:
                // Lowers the delay to 2 only for the shipyard phase's step 1, which then sets it
                // back to 3.
                timeDelayNewPhase = 2;
				ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find (elemList => elemList.GetType ().Equals (typeof(ShipYardController))), 1);
                break;
        }
    }


    /// <summary>
    /// Shared script for all building phases. The controller's Type.ToString() picks the phase and
    /// the speech index; for example, a ShipYardController gives Shipyard and index 4. A type that
    /// matches none of the labels leaves phase unchanged and uses index 0. Steps 2 to 6 walk the
    /// player through shop, buildings list, building, build button and finish button, and step 7
    /// chains to the next phase.
    /// </summary>
    public void ScriptBuildingTutorial(AbstractEconomicsObjectController controll, int count)
    {
        // Stored first, so that the step 5 jump through the one-argument overload reuses this same
        // controller.
        curControll = controll;
        int workerNumber = 0;
        // Type.ToString() returns the namespace-qualified name, so these labels only match types
        // declared outside any namespace. GetType() also means a subclass will not match its base
        // class label.
        string nameComponent = controll.GetType().ToString();
        switch (nameComponent)
        {
            case "ShipYardController":
                phase = TutorPhase.Shipyard;
                workerNumber = 4;
                break;
            case "WarfareCenterController":
                phase = TutorPhase.Warfare;
                workerNumber = 6;
                break;
            case "PortalStationController":
                phase = TutorPhase.Portal;
                workerNumber = 7;
                break;
            case "ResourceBase1Controller":
                phase = TutorPhase.Mine1;
                workerNumber = 14;
                break;
            case "ResourceBase2Controller":
                phase = TutorPhase.Mine2;
                workerNumber = 15;
                break;
        }

        curStepNumber = count;
        isBuildingTutorial = true;
        int num = count;
        switch (num)
        {
            case 1:
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[workerNumber]);
                tutorMenu.AddTutorBuilding(timeDelayNewPhase);
                timeDelayNewPhase = 3;
                break;
            case 2:
                HideWorker();
                if (controll.GetType().Equals(typeof(ShipYardController)))
                {
                    // Only the shipyard phase adds the shop button. The later building phases
                    // expect it to be present already.
                    Camera.main.GetComponentInChildren<MainShopMenu>().AddShopButton();
                }
                SetElementForSelection(TutorButtons.ShopBtn);
                Camera.main.GetComponentInChildren<MainShopMenu>().SelectShopBtnTutor();
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(190, -250, 0, Screen.height);
                }
                else {
                    tutorMenu.ShowArrow(150, -220, 0, Screen.height);
                }
                break;
            case 3:
                tutorMenu.CleanParamAndStageShield();
                SetElementForSelection(TutorButtons.BuildingsBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(-480, -350, Screen.width / 2, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(-357, -400, Screen.width / 2, Screen.height / 2);
                }
                break;
            case 4:
                SetElementForSelection(TutorButtons.CurBuilding);
                // Recomputes the same type name as above to choose the arrow position for this
                // particular building in the list.
                nameComponent = controll.GetType().ToString();
                switch (nameComponent)
                {
                    case "ShipYardController":
                        if (UISizeFixer.bigUI)
                        {
                            tutorMenu.ShowArrow(-360, -25, Screen.width / 2, Screen.height / 2);
                        }
                        else {
                            tutorMenu.ShowArrow(-190, -30, Screen.width / 2, Screen.height / 2);
                        }
                        break;
                    case "WarfareCenterController":
                        if (UISizeFixer.bigUI)
                        {
                            tutorMenu.ShowArrow(680, -25, Screen.width / 2, Screen.height / 2);
                        }
                        else {
                            tutorMenu.ShowArrow(530, -30, Screen.width / 2, Screen.height / 2);
                        }
                        break;
                    case "PortalStationController":
                        if (UISizeFixer.bigUI)
                        {
                            tutorMenu.ShowArrow(160, -25, Screen.width / 2, Screen.height / 2);
                        }
                        else
                        {
                            tutorMenu.ShowArrow(180, -30, Screen.width / 2, Screen.height / 2);
                        }
                        
                        break;
                    case "ResourceBase1Controller":
                        if (UISizeFixer.bigUI)
                        {
                            tutorMenu.ShowArrow(-880, -360, Screen.width / 2, Screen.height / 2);
                        }
                        else {
                            tutorMenu.ShowArrow(-550, -340, Screen.width / 2, Screen.height / 2);
                        }
                        break;
                    case "ResourceBase2Controller":
                        if (UISizeFixer.bigUI)
                        {
                            tutorMenu.ShowArrow(-380, -360, Screen.width / 2, Screen.height / 2);
                        }
                        else {
                            tutorMenu.ShowArrow(-200, -340, Screen.width / 2, Screen.height / 2);
                        }
                        break;
                }
                break;
            case 5:
                // A building that is already upgrading skips the build button and goes straight to
                // step 6, the finish button.
                if (controll.Model.state == State.UPGRADING)
                {
                    ScriptBuildingTutorial(6);
                }
                else
                {
                    SetElementForSelection(TutorButtons.BuildBtn);
                    if (UISizeFixer.bigUI)
                    {
                        tutorMenu.ShowArrow(180, 220, Screen.width / 2, Screen.height / 2);
                    }
                    else {
                        tutorMenu.ShowArrow(470, 390, Screen.width / 2, Screen.height / 2);
                    }
                }
                break;
            case 6:
                SetElementForSelection(TutorButtons.FinishBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(100, -100, Screen.width / 2, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(300, -100, Screen.width / 2, Screen.height / 2);
                }
                break;
            case 7:
                // Closes the building phase and recentres the camera. Shipyard then goes to the
                // fleet phase, Warfare to Portal, Portal to Revenge, and ResourceBase1 to
                // GradeArk, with statistics events step:1, step:2 and step:4 on the way.
                tutorMenu.HideArrow();
                QuickMenuHandlerScript.quickMenu.mainMenu.HideAll();
                camFly.centeringCamera();
                timeDelayNewPhase = 2;
                nameComponent = controll.GetType().ToString();
                switch (nameComponent)
                {
                    case "ShipYardController":
                        ScriptBuildFleetTutorial(1);
                        Statistic.LogEvent(Statistic.EventNames.allTutor, "step:1");
                        break;
                    case "WarfareCenterController":
                        ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(PortalStationController))), 1);
                        break;
                    case "PortalStationController":
                        ScriptRevengeTutorial(1);
                        Statistic.LogEvent(Statistic.EventNames.allTutor, "step:2");
                        break;
                    case "ResourceBase1Controller":
                        StartTutor(TutorPhase.GradeArk, 1);
                        Statistic.LogEvent(Statistic.EventNames.allTutor, "step:4");
                        break;
                    case "ResourceBase2Controller":
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Continues the building phase for curControll. It needs a controller from an earlier
    /// two-argument call.
    /// </summary>
    public void ScriptBuildingTutorial(int curStep)
    {
        ScriptBuildingTutorial(curControll, curStep);
    }

    /// <summary>
    /// Number of Light1 ships that counts as the first fleet. CheckTutorialPhase compares against
    /// it in both its Mine1 branch and its Warfare branch.
    /// </summary>
    public static int firstFleetCount = 10;
    /// <summary>
    /// Fleet phase. Step 2 flies to the shipyard and points at its manage button, step 3 at a ship,
    /// step 4 at the finish button, and step 5 closes the shipyard and hands over to the Warfare
    /// building phase.
    /// </summary>
    public void ScriptBuildFleetTutorial(int count)
    {
        phase = TutorPhase.FirstFleet;
        curStepNumber = count;
        isBuildingTutorial = true;
        switch (count)
        {
            case 1:
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[5]);
                tutorMenu.AddTutorBuildFleet(timeDelayNewPhase);
                timeDelayNewPhase = 3;
                break;
            case 2:
                HideWorker();
                SetElementForSelection(TutorButtons.ManageBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(120, -120, Screen.width / 2, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(290, -120, Screen.width / 2, Screen.height / 2);
                }
                // CameraFly.view chooses between flying from the quick menu and the main menu's
                // prepare-and-fly path. Both paths target the ShipYardController found in the
                // building list.
                if (CameraFly.view)
                {
                    QuickMenuHandlerScript.quickMenu.FlyToBuilding(BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(ShipYardController))).gameObject);
                }
                else {
                    QuickMenuHandlerScript.quickMenu.mainMenu.PrepareAndFly(BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(ShipYardController))).gameObject);
                }
                
                break;
            case 3:               
                SetElementForSelection(TutorButtons.ShipBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(-870, -110, Screen.width / 2, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(-650, -220, Screen.width / 2, Screen.height / 2);
                }
                break;
            case 4:
                menu.GetComponent<ShipYardMenu>().SelectFinishBtn();
                SetElementForSelection(TutorButtons.FinishBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(580, 255, Screen.width / 2, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(500, 110, Screen.width / 2, Screen.height / 2);
                }
                break;
            case 5:
                tutorMenu.HideArrow();
                Camera.main.GetComponent<animManageCamera>().FlyToTop();
                // Closes the shipyard menu and clears the selection and previous shop-menu states
                // before the Warfare phase starts.
                menu.CloseShipyardSpecial();
                UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.Nothing;
                MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Null;
                ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(WarfareCenterController))), 1);
                break;
        }
    }

    /// <summary>
    /// Attack phase. It goes through the map (steps 2 to 5), the battle with ships, reinforcements
    /// and a spell (steps 6 to 14), then back to the map (15 and 16), and finally to ResourceBase1
    /// (17). Steps 1, 3, 6, 8 and 15 show speeches, and the shared delay stays at 3 after step 1.
    /// </summary>
    public void ScriptRevengeTutorial(int count)
    {
        phase = TutorPhase.Revenge;
        curStepNumber = count;
        isBuildingTutorial = false;
        switch (count)
        {
            case 1:
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[8]);
                tutorMenu.AddTutorRevenge(timeDelayNewPhase);
                timeDelayNewPhase = 3;
                break;
            case 2:
                HideWorker();
                SetElementForSelection(TutorButtons.MapBtn);
                FindObjectOfType<MapHandlerScript>().AddSelectionAndListenerMapBtn();
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(-180, -250, Screen.width, Screen.height);
                }
                else {
                    tutorMenu.ShowArrow(-150, -220, Screen.width, Screen.height);
                }
                
                break;
            case 3:
                tutorMenu.HideArrow();
                tutorMenu.CleanParamAndStageShield();
                // Stores the map camera for SelectPiratPlanet and for step 15, then moves the
                // helper onto it and switches its Camera to forward rendering.
                mapCam = FindObjectOfType<GMController>().gameObject;
                ChangeCamForWorker(mapCam.transform);
                mapCam.GetComponent<Camera>().renderingPath = RenderingPath.Forward;
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[9]);
                tutorMenu.AddTutorRevenge(timeDelayNewPhase);
                break;
            case 4:
                HideWorker();
                SelectPiratPlanet();
                SetElementForSelection(TutorButtons.CurPlanet);
                break;
            case 5:
                SetElementForSelection(TutorButtons.Attack);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(-600, 500, Screen.width / 2, Screen.height / 2);
                }
                else
                {
                    tutorMenu.ShowArrow(-590, 500, Screen.width / 2, Screen.height / 2);
                }
                
                break;
            case 6:
                tutorMenu.HideArrow();
                tutorMenu.CleanParamAndStageShield();
                // Here the battle camera is the BattleMenu's parent object, not the
                // cameraContainer used in FakeBattle.
                battleCam = FindObjectOfType<BattleMenu>().transform.parent.gameObject;
                ChangeCamForWorker(battleCam.transform);
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[10]);
                tutorMenu.AddTutorRevenge(timeDelayNewPhase);
                break;
            case 7:
                HideWorker();
                FindObjectOfType<BattleController>().StartBattleButton();
                SetElementForSelection(TutorButtons.ShipBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(-740, 470, Screen.width / 2, Screen.height / 2);
                }
                else
                {
                    tutorMenu.ShowArrow(-380, 470, Screen.width / 2, Screen.height / 2);
                }
                break;
            case 8:
                tutorMenu.HideArrow();
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[11]);
                tutorMenu.AddTutorRevenge(timeDelayNewPhase);
                break;
            case 9:
                HideWorker();
                FindObjectOfType<BattleMenu>().SelectTutorReinforceBtn();
                SetElementForSelection(TutorButtons.Deploy);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(-350, -360, Screen.width, Screen.height);
                }
                else
                {
                    tutorMenu.ShowArrow(250, -400, 0, Screen.height);
                }
                break;

            case 10:
                tutorMenu.HideArrow();
                // Step 10 only schedules StartSpellTutor 20 seconds ahead. That method shows the
                // speech and pauses the battle timers before step 11 is reached.
                Invoke("StartSpellTutor", 20);
                break;
            case 11:
                // Snaps the battle camera container to the attack camera point and turns off
                // camera controls. Step 13 turns them back on.
                BattleController.GetInstance().menu.cameraContainer.position = BattleController.GetInstance().menu.attackCameraPoint.position;
                BattleController.GetInstance().menu.cameraContainer.rotation = BattleController.GetInstance().menu.attackCameraPoint.rotation;
                BattleController.GetInstance().menu.cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(false);
                HideWorker();
                FindObjectOfType<BattleMenu>().SelectTutorSpellBtn();
                SetElementForSelection(TutorButtons.SpellBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(180, 450, 0, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(140, 170, 0, Screen.height / 2);
                }
                
                break;
            case 12:
                SetElementForSelection(TutorButtons.CurCannon);
                BattleController battleController = FindObjectOfType<BattleController>();
                // Blinks the first defender unit. This requires unitControllsDefender to contain
                // at least one entry, and step 13 turns the blinking off on the same unit.
                selectionController.blinkTutor(battleController.unitControllsDefender[0].gameObject);
                tutorMenu.ShowArrow(510, -220, Screen.width / 2, Screen.height / 2);
                break;
            case 13:
                BattleController.GetInstance().menu.cameraContainer.GetComponent<BattleCameraNavigation>().ActivateControlls(true);
                tutorMenu.HideArrow();
                BattleController controller = FindObjectOfType<BattleController>();
                // Resumes the battle time stopped by StartSpellTutor and starts the reinforcement
                // timer.
                controller.ActivateTime();
                FindObjectOfType<BattleMenu>().StartTutorTimerReinforce();
                selectionController.blinkingTutorOff(controller.unitControllsDefender[0].gameObject);
                break;
            case 14:
                tutorMenu.CleanParamAndStageShield();
                tutorMenu.HideArrow();
                break;
            case 15:
				// Reuses mapCam from step 3, so step 15 fails if step 3 did not run in this
				// session.
				ChangeCamForWorker(mapCam.transform);
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[13]);
                tutorMenu.AddTutorRevenge(timeDelayNewPhase);
                break;
            case 16:
                HideWorker();
                SetElementForSelection(TutorButtons.MapBtn);
                FindObjectOfType<MapHandlerScript>().AddSelectionAndListenerMapBtn();
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(-180, -250, Screen.width, Screen.height);
                }
                else {
                    tutorMenu.ShowArrow(-150, -220, Screen.width, Screen.height);
                }
                
                break;
            case 17:
                tutorMenu.HideArrow();
                Statistic.LogEvent(Statistic.EventNames.allTutor, "step:3");
                tutorMenu.CleanParamAndStageShield();
                // Puts the helper back on the base camera before the ResourceBase1 building phase
                // starts.
                ChangeCamForWorker(camFly.transform);
                ScriptBuildingTutorial(BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(ResourceBase1Controller))), 1);
                break;
        }
    }
    /// <summary>
    /// Invoked 20 seconds after Revenge step 10. It shows the spell speech and stops the battle
    /// controller and menu timers, which Revenge step 13 resumes with ActivateTime.
    /// </summary>
    void StartSpellTutor()
    {
        ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[12]);
        tutorMenu.AddTutorRevenge(timeDelayNewPhase);
        FindObjectOfType<BattleController>().StopControllerAndMenuTimer();
    }

    /// <summary>
    /// Main ship upgrade phase. Steps 1 to 3 show a speech and the rotate and pinch hints, step 4
    /// flies to the ship, steps 5 to 7 point at the grade, build and finish buttons, and step 8
    /// hands over to Missions.
    /// </summary>
    public void ScriptGradeArkTutorial(int count)
    {
        phase = TutorPhase.GradeArk;
        curStepNumber = count;
        isBuildingTutorial = true;
        switch (count)
        {
            case 1:
                // Step 1 shows its speech only when the camera is neither flying nor in view mode.
                // Otherwise it skips the rotate hint and continues at step 3.
                if (!camFly.flying && !CameraFly.view)
                {
                    ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[16]);
                    tutorMenu.AddTutorGradeArk(timeDelayNewPhase);
                    timeDelayNewPhase = 3;
                }
                else
                {
                    ScriptGradeArkTutorial(3);
                }
                break;
            case 2:
                tutorMenu.ShowRotate();
                // Sets tutorEnded to true while the rotate hint is shown, and step 3 sets it back
                // to false.
                tutorEnded = true;
                HideWorker();
                break;
            case 3:
                tutorMenu.HidePinch();
                tutorEnded = false;
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[17]);
                tutorMenu.AddTutorGradeArk(timeDelayNewPhase);
                timeDelayNewPhase = 3;
                break;
            case 4:
                HideWorker();
                QuickMenuHandlerScript.quickMenu.AddSelectAndFlyToArk();
                SetElementForSelection(TutorButtons.ArkOverBtn);
                tutorMenu.ShowArrow(0, -200, Screen.width / 2, Screen.height / 2);
                break;
            case 5:
				tutorMenu.CleanParamAndStageShield();
                tutorMenu.HideArrow();
                AbstractEconomicsObjectController mainShip = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(MainShipController)));
                // A main ship that is already upgrading skips the grade and build buttons and
                // jumps to step 7.
                if (mainShip.Model.state == State.UPGRADING)
                {                   
                    ScriptGradeArkTutorial(7);
                }
                else
                {
                    SetElementForSelection(TutorButtons.GradeBtn);
                    if (UISizeFixer.bigUI)
                    {
                        tutorMenu.ShowArrow(100, 140, Screen.width / 2, Screen.height / 2);
                    }
                    else {
                        tutorMenu.ShowArrow(300, 140, Screen.width / 2, Screen.height / 2);
                    }
                    
                }
                break;
            case 6:
                SetElementForSelection(TutorButtons.BuildBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(100, 270, Screen.width / 2, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(470, 390, Screen.width / 2, Screen.height / 2);
                }
                
                break;
            case 7:
                // The MATSDK "tutorial_complete" event is only sent on iPhone and Android players.
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                {
                    MATSDK.MATBinding.MeasureEvent("tutorial_complete");
                }
                SetElementForSelection(TutorButtons.FinishBtn);
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(100, -100, Screen.width / 2, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(300, -80, Screen.width / 2, Screen.height / 2);
                }
                
                break;
            case 8:
                tutorMenu.HideArrow();
                QuickMenuHandlerScript.quickMenu.mainMenu.HideAll();
                camFly.centeringCamera();
                StartTutor(TutorPhase.Missions, 1);
                Statistic.LogEvent(Statistic.EventNames.allTutor, "step:5");
                break;

        }
    }
    /// <summary>
    /// Last phase. Step 1 shows the missions speech, step 2 opens the missions panel with an arrow,
    /// and step 3 adds the panel listeners, runs the End phase and stops the tutorial timer.
    /// </summary>
    public void ScriptMissionsTutorial(int count)
    {
        phase = TutorPhase.Missions;
        curStepNumber = count;
        isBuildingTutorial = false;
        switch (count)
        {
            case 1:
                ShowWorkerWithWords(timeDelayNewPhase, SpeechForTutor.speechWorkerlist[18]);
                tutorMenu.AddTutorMissions(timeDelayNewPhase);
                timeDelayNewPhase = 3;
                break;
            case 2:
                HideWorker();
                SetElementForSelection(TutorButtons.MissionBtn);
                QuickMenuHandlerScript.quickMenu.ShowMissions();
                if (UISizeFixer.bigUI)
                {
                    tutorMenu.ShowArrow(140, 280, 0, Screen.height / 2);
                }
                else {
                    tutorMenu.ShowArrow(110, 360, 0, Screen.height / 2);
                }
                
                break;
            case 3:
				tutorMenu.CleanParamAndStageShield();
                tutorMenu.HideArrow();
                QuickMenuHandlerScript.quickMenu.AddPanelListners();
                // StartTutor(End, 0) already sets phase to End. The next two lines also reset the
                // step counter to 0.
                StartTutor(TutorPhase.End, 0);
				phase = TutorPhase.End;
				curStepNumber = 0;
				// Ends the timed statistics event that CheckTutorialPhase starts when it returns
				// Begin.
				Statistic.EndTimedEvent(Statistic.EventNames.StartTimerForTutorial_Time);

                break;
        }
    }


    /// <summary>
    /// Derives the resume phase from saved progress, checking the latest milestones first: main
    /// ship above level 1 gives End, mine built gives GradeArk, portal built gives Mine1 or
    /// Revenge, warfare centre built gives Portal, shipyard built gives Warfare or FirstFleet,
    /// shipyard upgrading gives Shipyard, and a cannon in the first slot gives FakeBattle. For
    /// example, with main ship level 1, mine level 0, portal level 1 and 5 Light1 ships the result
    /// is Mine1, while with 12 ships it is Revenge. The local variable phase shadows the static
    /// field, so the static is not changed here.
    /// </summary>
    TutorPhase CheckTutorialPhase() {
        TutorPhase phase = TutorPhase.Begin;
        var mainShip = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(MainShipController)));
        if (mainShip.Model.Level > 1)
        {
            phase = TutorPhase.End;
            return phase;
        }
        phase = TutorPhase.GradeArk;
        var mine = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(ResourceBase1Controller)));
        if (mine.Model.Level > 0)
        {
            phase = TutorPhase.GradeArk;
            return phase;
        }
        phase = TutorPhase.Mine1;
        // The Mine1 result needs both fewer than firstFleetCount Light1 ships and a built portal.
        // If either condition fails, the check falls through to the portal test for Revenge.
        if (UniverseSystemInfo.Ships[ShipType.Light1] < firstFleetCount)
        {
            var portal = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(PortalStationController)));
            if (portal.Model.Level > 0)
            {
                phase = TutorPhase.Mine1;
                return phase;
            }
        }
        phase = TutorPhase.Revenge;
        var portal1 = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(PortalStationController)));
        if (portal1.Model.Level > 0)
        {
            phase = TutorPhase.Revenge;
            return phase;
        }
        phase = TutorPhase.Portal;
        var blaBla = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(WarfareCenterController)));
        if (blaBla.Model.Level > 0)
        {
            phase = TutorPhase.Portal;
            return phase;
        }
        phase = TutorPhase.Warfare;
        // Warfare needs at least firstFleetCount Light1 ships as well as a built shipyard. A
        // shipyard with fewer ships gives FirstFleet instead.
        if (UniverseSystemInfo.Ships[ShipType.Light1] >= firstFleetCount)
        {
            var shipYard = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(ShipYardController)));
            if (shipYard.Model.Level > 0)
            {
                phase = TutorPhase.Warfare;
                return phase;
            }
        }
        phase = TutorPhase.FirstFleet;
        var shipYard1 = BuildManager.buildingObjectControllList.Find(listElem => listElem.GetType().Equals(typeof(ShipYardController)));
        if (shipYard1.Model.Level > 0)
        {
            phase = TutorPhase.FirstFleet;
            return phase;
        }
        phase = TutorPhase.Shipyard;
        if (shipYard1.Model.state == State.UPGRADING)
        {
            return phase;
        }
        // Assumes the first slot controller is an AbstractSlotController. The cast throws if it is
        // not.
        if (((AbstractSlotController)BuildManager.slotObjectControllList[0]).currentCannon != Assets.Scripts.PublicEnum.CannonType.Null)
        {
            phase = TutorPhase.FakeBattle;
            return phase;
        }
        phase = TutorPhase.Begin;
		// Begins timing the tutorial every time this check ends at Begin, including checks made
		// through CompareBuildingPhase.
		Statistic.LogTimedEvent(Statistic.EventNames.StartTimerForTutorial_Time);
        return phase;
    }

    /// <summary>
    /// Advances the current building-style phase by one step once saved progress has moved past it.
    /// For example, with phase Shipyard at step 6, a shipyard reaching level 1 makes the check
    /// return FirstFleet; if that value compares greater, StartTutor(Shipyard, 7) runs the
    /// hand-over step. CheckTutorialPhase is evaluated before isBuildingTutorial, so its lookups
    /// always run.
    /// </summary>
    public void CompareBuildingPhase()
    {
        if (phase < CheckTutorialPhase() && isBuildingTutorial)
        {
            StartTutor(phase, curStepNumber+1);
        }
    }
    /// <summary>
    /// Public entry point that derives the phase from progress and runs step 1 of it. When progress
    /// is already at End, it runs the End case instead.
    /// </summary>
    public void StartTutor()
    {
        StartTutor(CheckTutorialPhase(), 1);
    }
}
