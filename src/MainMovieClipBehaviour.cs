/*
 * Drives the SWF movie-clip menus shown on the overlay stage for the building or defence slot the
 * camera is focused on. Start builds the aim circle and the main menu clip and registers
 * frame-label scripts; each script fills the name plate, buttons, prices and stat bars when the
 * clip reaches that panel. Button clicks play a "click" animation and run the upgrade, finish,
 * cancel, info or special-menu action from the "endClick" frame script. The focused controller is
 * re-read through GetControll before most steps, and the menu depth is kept in the shared
 * UniverseSystemInfo.selectionMenuState. Update handles the reply to upgrade or finish requests,
 * and it closes or steps back through menu levels when a tap lands outside the active hit
 * rectangles. A repeating SetTimer invoke drives the upgrade countdown, and delayed
 * checkNeedGather invokes refresh the resource-collect icons.
 */
using UnityEngine;
using System.Collections;
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using System;
using Assets.Scripts.Echonomic.Slot;
using Assets.Scripts.DataModel;
using System.Collections.Generic;
using I2.Loc;
using Assets.Scripts.PublicEnum;

/// <summary>
/// Expects DefencePlatformSpecialMenu and HangarMenu components on the same GameObject, since
/// several close and open paths fetch them with GetComponent and call them directly.
/// </summary>
public class MainMovieClipBehaviour : MonoBehaviour
{
    

    /// <summary>
    /// Target kind that ShowAll opens and HideAll tears down. StandartBuilding is the kind that
    /// shows buildMenu_1_3. ArkShip and ResearchLab only toggle the circle (ResearchLab also
    /// refreshes its labels). ShipYard only resets the ship count or cancels the queue update.
    /// </summary>
    public enum MainGUIBuildings
    {
        Null,
        ArkShip,
        ResearchLab,
        ShipYard,
        StandartBuilding,
        GoloAbout,
    }

    /// <summary>
    /// Special menu open on top of the structure menu. Null means none. Update switches on this
    /// value to pick the hit test and the close path for a tap at menu level 2.
    /// </summary>
    public enum SpecialMenuType
    {
        Null,
        shipYard,
        researchLab,
        defencePlatform,
        hangar,
    }

    /// <summary>
    /// Aim circle clip, added to the stage in Start. Its "show" frame script runs fly. Each
    /// special-menu opener takes it off the stage, and the close paths in Update put it back.
    /// </summary>
    private MovieClip circle;
    /// <summary>
    /// Pending camera target, set by PrepareAndFly and consumed and cleared by fly.
    /// </summary>
    public GameObject objectToFly;
    private String[] labels;
    public Stage OurStage;
    public GameObject objectOwr;
    /// <summary>
    /// Controller of the focused building or slot. Most handlers refresh it through GetControll
    /// first, because the camera target can change between one menu callback and the next.
    /// </summary>
    public AbstractEconomicsObjectController controll;
    /// <summary>
    /// Selects the branch ShowAll takes. Start resets it to StandartBuilding, and PrepareAndFly and
    /// SelectPreviousState overwrite it.
    /// </summary>
    public MainGUIBuildings currentBuildingTarget = MainGUIBuildings.ArkShip;
    /// <summary>
    /// Set by ShowAll to the target it opened, so HideAll runs the clean-up that matches what is on
    /// screen.
    /// </summary>
    public MainGUIBuildings needHideGuiTarget= MainGUIBuildings.StandartBuilding;

    /// <summary>
    /// Tells Update which request it is waiting on: true after a finish request, false after an
    /// upgrade request.
    /// </summary>
    private bool hideAddButton = false;
    /// <summary>
    /// Raised after Upgrade or FinishUpgrade is sent. Update clears it once the controller's
    /// coroutineGo is false and then chooses the next panel. fly also clears it.
    /// </summary>
    private bool needWaitServ = false;
    private bool playBack;
    private GameObject selectedInPopupRestObject;
    private int levelOfPopupRestObject;
    private String nameOfPopupRestObject;
    /// <summary>
    /// Set by HideAll when the standard menu is torn down. initializeBuildMenuLables clears it
    /// again.
    /// </summary>
    public bool dontPlayBackAudio = false;
    /// <summary>
    /// While true, buildMenuGradeButton_Dispatcher ignores clicks on the grade button.
    /// </summary>
    private bool upgradeButtonHide = false;
    /// <summary>
    /// Label helpers created in Start. Of the three, ShowAll uses researchLabLabelsHandler, for the
    /// ResearchLab target.
    /// </summary>
    private GUIResearchLabLabels researchLabLabelsHandler;
    private ShipYardMenusLabels shipYardLabelsHandler;
    private GUIArkMenusLabels arkLablesHandler;

    private MovieClip shipYardTop;
    private int curentShipYardTopButtonNum;
    private MovieClip shipYardLeft;
    private MovieClip shipYardLeft3;
    private MovieClip curentShipYardTopButton;
    public MovieClip curentShipYardLeftButton;
    private MovieClip curentShipYardLeftMenu;  
    private int curentShipYardLeftButtonNum;
    public MovieClip shipYardRight;
    private MovieClip shipYardLeft6;
    /// <summary>
    /// Ship count text. ShowAll resets it to "0" for the ShipYard target, and
    /// ShipYardBuildButtonDispatcher reads it.
    /// </summary>
    public TextField shipBuildNum;
    /// <summary>
    /// Set by ShipYardBuildButtonDispatcher. Update clears it as soon as EntityManager's
    /// coroutineGoS is false, and fly also clears it.
    /// </summary>
    private bool needWaitServShip = false;
    private List<KeyValuePair<Type, int>> DependenseForShip;
    /// <summary>
    /// Gate for ShipYardBuildButtonDispatcher: while false, a click on the build button does
    /// nothing.
    /// </summary>
    private bool canBuildSheep = false;

    public TutorialBuildingManager tutorManager = null;

    /// <summary>
    /// Main structure menu clip. Its labels ("startMenu", "Special", "building", "upgrade_menu",
    /// "info", "Upgrading", "UpgradingSpecial") pick the panel. The frame scripts registered in
    /// Start fill that panel when its frame is reached.
    /// </summary>
    private MovieClip buildMenu_1_3;
    private bool once = true;

    public GameObject rememberLocked;
    /// <summary>
    /// Value that SelectPreviousState copies back into currentBuildingTarget.
    /// </summary>
    public MainGUIBuildings rememberState = MainGUIBuildings.ArkShip;

    /// <summary>
    /// When set, ShowAll opens a NORMAL-state building straight on the "building" panel at menu
    /// level 2 and then clears the flag. For an upgrading building the flag is cleared with no
    /// other effect.
    /// </summary>
    public bool isFromShop;

    /// <summary>
    /// Kept in step with the special clip on stage: switchAfterClickSpecial sets it, and every
    /// close path resets it to Null.
    /// </summary>
    public SpecialMenuType specialMenuType = SpecialMenuType.Null;

   /// <summary>
   /// Special menu clips assigned from outside. switchAfterClickSpecial shows one and stores it in
   /// MainShopMenu.breackClip. The tap handling in Update removes it again.
   /// </summary>
   public MovieClip shipYardSpecial;
   public MovieClip selectedInfoInShipYard;
   public MovieClip queueForShipMovieClip;
   public MovieClip defendPlatformSpecial;
   public MovieClip researchLabSpecial;
   public MovieClip hangarSpecial;

    /// <summary>
    /// Clip that receives the countdown and the post-reply panel change: defendPlatformSpecial for
    /// slot controllers, buildMenu_1_3 for everything else.
    /// </summary>
    private MovieClip curTimerClip;
    private CameraFly camFly;
    private animManageCamera camManageFly;
    /// <summary>
    /// Screen height over 1536. For example, a 768-pixel-high screen gives 0.5.
    /// </summary>
    private float scaleRect;

    /// <summary>
    /// True while a slot's type selection panel is open. At menu levels 3 and 4, Update then tests
    /// taps against rectTypes or rectTypesTotem rather than rectSlot.
    /// </summary>
    public bool openTypes;
    /// <summary>
    /// These record which side panels are open, so TestTapShipYardMenu and TestTapResearchLabMenu
    /// also accept taps inside those panels; the level-2 close paths reset them.
    /// </summary>
    public bool openedInfoSY;
    public bool openedQueueSY;
    public bool openedInfoRL;

    
    // Use this for initialization
	public void Start () 
    {

        // Not read elsewhere in this class. The menu clips below scale by height over 1024
        // instead.
        scaleRect = Screen.height / 1536f;
        // Both camera components are cached here. GetControll, fly, SetTimer and the close paths
        // use them, so Start must run before any menu callback fires.
        camFly = Camera.main.GetComponent<CameraFly>();
        camManageFly = camFly.GetComponent<animManageCamera>();
        // Drops any countdown loop left from an earlier run before the menus are rebuilt.
        CancelInvoke("SetTimer");
        currentBuildingTarget = MainGUIBuildings.StandartBuilding;
        needHideGuiTarget = MainGUIBuildings.StandartBuilding;
        arkLablesHandler = new GUIArkMenusLabels();
        shipYardLabelsHandler = new ShipYardMenusLabels();
        researchLabLabelsHandler = new GUIResearchLabLabels();
        // Places this object on the camera's current target.
        transform.position = camFly.newTarget.position; 
    	// The overlay stage comes from the object that carries QuickMenuHandlerScript, so that
    	// object and its MovieClipOverlayCameraBehaviour must exist when Start runs.
    	OurStage = UnityEngine.Object.FindObjectOfType<QuickMenuHandlerScript>().gameObject.GetComponent<MovieClipOverlayCameraBehaviour>().stage;
        // Centred on screen and scaled by height over 1024. For example, a 1536-pixel-high screen
        // gives 1.5. It starts hidden.
        circle = new MovieClip(UISizeFixer.swfPath + "Aim_Circle");
        circle.x = Screen.width / 2;
        circle.y = Screen.height / 2;
        circle.scaleX = Screen.height / 1024f;
        circle.scaleY = Screen.height / 1024f;
        // When the circle reaches its "show" label, fly starts the camera flight, if a target is
        // pending.
        circle.addFrameScript("show", fly);
        circle.visible = false;
        OurStage.addChild(circle);


        // Uses the same centring and scaling as the circle, so the two line up on every screen
        // size.
        buildMenu_1_3 = new MovieClip(UISizeFixer.swfPath + "Main");
        buildMenu_1_3.x = Screen.width / 2;
        buildMenu_1_3.y = Screen.height / 2;
        buildMenu_1_3.scaleX = Screen.height / 1024f;
        buildMenu_1_3.scaleY = Screen.height / 1024f;
        // Each label starts one panel and runs that panel's filler: two buttons for a built
        // building at rest, three for an upgrading one, the build panel (also used for a first
        // build), the two special-button variants, and the info panel.
        buildMenu_1_3.addFrameScript("init2Buttons", initializeLisenerFor2Buttons);
        buildMenu_1_3.addFrameScript("init3Buttons", initializeLisenerFor3Buttons);
        buildMenu_1_3.addFrameScript("initBuildMenu", initializeBuildMenuLables);
        buildMenu_1_3.addFrameScript("initFirstbuild", initializeBuildMenuLables);
        buildMenu_1_3.addFrameScript("initSpecial", initializeLisenerFor2AndSpecialButtons);
        buildMenu_1_3.addFrameScript("InitUpgradingSpecial", initializeLisenerFor3andSpecialButtons);
        buildMenu_1_3.addFrameScript("init_info", initializeInfoMenuLables);
    }

    /// <summary>
    /// Gives the defence special clip the same two-button, three-button, build and info fillers as
    /// the main clip. defendPlatformSpecial must be assigned before this is called. No
    /// special-button variants are registered for this clip.
    /// </summary>
    public void AddFrameScriptDefendSpecial()
    {
        defendPlatformSpecial.addFrameScript("init2Buttons", initializeLisenerFor2Buttons);
        defendPlatformSpecial.addFrameScript("init3Buttons", initializeLisenerFor3Buttons);
        defendPlatformSpecial.addFrameScript("initBuildMenu", initializeBuildMenuLables);
        defendPlatformSpecial.addFrameScript("init_info", initializeInfoMenuLables);   
    }

    /// <summary>
    /// Refreshes controll, restarts the "Name" child at "init" and writes the controller's name.
    /// The level text is written later by SelectStateForName, when that child reaches
    /// "switchState".
    /// </summary>
    private void initNameAndLevel(CEvent e, MovieClip clip)
    {
        controll = GetControll();
        MovieClip nameMovie = clip.getChildByName<MovieClip>("Name");
        nameMovie.gotoAndPlay("init");
        nameMovie.addFrameScript("switchState", SelectStateForName);
        nameMovie.getChildByName<TextField>("Name").text = controll.Name;
    }

    /// <summary>
    /// Picks the name plate frame from the model state. NORMAL shows "end" with the current level,
    /// or no level text at level 0. Upgrading shows "end2" with the level being reached, and a
    /// first build at level 0 shows "end3". Example: an upgrading level-3 building shows 4.
    /// </summary>
    private void SelectStateForName(CEvent e)
    {
        MovieClip thisClip = e.currentTarget as MovieClip;
        if (controll.Model.state == State.NORMAL)
        {
            thisClip.gotoAndStop("end");
            if (controll.Model.Level != 0)
            {
                thisClip.getChildByName<MovieClip>("Level_MC").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.level;
                thisClip.getChildByName<MovieClip>("Level_MC").getChildByName<TextField>("Level").text = "" + controll.Model.Level;
            }
        }
        else
        {
            thisClip.gotoAndStop("end2");
            if (controll.Model.Level != 0)
            {
                thisClip.getChildByName<MovieClip>("upTo").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.upgrade_to_in_process;
                thisClip.getChildByName<MovieClip>("Level2_MC").getChildByName<TextField>("Level2").text = "" + (controll.Model.Level + 1);
            }
            else
            {
                thisClip.getChildByName<MovieClip>("upTo").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.building_in_process;
                thisClip.gotoAndStop("end3");
            }
        }
    }

    /// <summary>
    /// Panel for a building at rest: upgrade and info buttons. The countdown loop is stopped when
    /// the model is NORMAL, because there is no task to time.
    /// </summary>
    private void initializeLisenerFor2Buttons(CEvent e)
    {

        MovieClip clip = e.currentTarget as MovieClip;
        initNameAndLevel(new CEvent(MouseEvent.CLICK), clip);
        AudioListMenu.container.Play(AudioListMenu.container.open);
        controll = GetControll();
        if (controll.Model.state == State.NORMAL)
        {
            CancelInvoke("SetTimer");
        }
        AddUpgradeButton(clip);
        AddInfoButton(clip);

    }

    /// <summary>
    /// Like the two-button panel plus the special-menu button. It reads controll as refreshed by
    /// initNameAndLevel just above.
    /// </summary>
    private void initializeLisenerFor2AndSpecialButtons(CEvent e)
    {
        MovieClip clip = e.currentTarget as MovieClip;
        initNameAndLevel(new CEvent(MouseEvent.CLICK), clip);
        AudioListMenu.container.Play(AudioListMenu.container.open);
        
        if (controll.Model.state == State.NORMAL)
        {
            CancelInvoke("SetTimer");
        }
        AddSpecialButton(clip);
        AddUpgradeButton(clip);
        AddInfoButton(clip);
    }

    /// <summary>
    /// Panel for an upgrading building that has a special menu: special, finish, cancel and info
    /// buttons. It starts the one-second SetTimer loop at once, so the countdown appears without a
    /// one-second gap.
    /// </summary>
    private void initializeLisenerFor3andSpecialButtons(CEvent e)
    {
        MovieClip clip = e.currentTarget as MovieClip;
        initNameAndLevel(new CEvent(MouseEvent.CLICK), clip);
        AudioListMenu.container.Play(AudioListMenu.container.open);
        controll = GetControll();
        AddSpecialButton(clip);
        AddFinishButton(clip);
        AddCancelButton(clip);
        AddInfoButton(clip);

        if (controll!=null && controll.Model.state == State.UPGRADING)
        {
            // Cancelling first keeps a single repeating SetTimer. Reopening the panel would
            // otherwise stack a second loop.
            CancelInvoke("SetTimer");
            InvokeRepeating("SetTimer", 0f, 1f);
        }
    } 

    /// <summary>
    /// Panel for an upgrading building without a special menu: cancel, finish and info buttons,
    /// plus the countdown loop.
    /// </summary>
    private void initializeLisenerFor3Buttons(CEvent e)
    {
        MovieClip clip = e.currentTarget as MovieClip;       
        initNameAndLevel(new CEvent(MouseEvent.CLICK), clip);
        AudioListMenu.container.Play(AudioListMenu.container.open);
        controll = GetControll();      
        AddCancelButton(clip);
        AddFinishButton(clip);
        AddInfoButton(clip);
        if (controll != null && controll.Model.state == State.UPGRADING)
        {
            CancelInvoke("SetTimer");
            InvokeRepeating("SetTimer", 0f, 1f);
        }
    }

    /// <summary>
    /// Click listeners are removed first, so reopening the panel does not stack handlers. In visit
    /// mode the button is frozen on frame 1 with no click or press-highlight listeners.
    /// </summary>
    private void AddCancelButton(MovieClip curMovie)
    {
        curMovie.getChildByName<MovieClip>("cancelButton").removeAllEventListeners(MouseEvent.CLICK);
       
        if (!UniverseSystemInfo.visit)
        {
            curMovie.getChildByName<MovieClip>("cancelButton").gotoAndPlay(1);
            curMovie.getChildByName<MovieClip>("cancelButton").addEventListener(MouseEvent.CLICK, buildMenuCancelButton_Dispatcher);
            AddSelectionOnButton(curMovie.getChildByName<MovieClip>("cancelButton"));
            curMovie.getChildByName<MovieClip>("cancelButton").getChildByName<MovieClip>("cancelTxt").getChildByName<TextField>("txt").text =
                ScriptLocalization.Interface.cancel_button;
        }
        else
        {
            curMovie.getChildByName<MovieClip>("cancelButton").gotoAndStop(1);
            AddUnselectionOnButton(curMovie.getChildByName<MovieClip>("cancelButton"));
        }

    }

    /// <summary>
    /// Runs each time the finish button reaches "idle" and blanks its price. SetTimer rewrites the
    /// credit price on its next one-second tick.
    /// </summary>
    private void finishButtonPrice(CEvent e)
    {
        MovieClip thisClip = e.currentTarget as MovieClip;
        thisClip.getChildByName<TextField>("btnText").text = "";
    }

    /// <summary>
    /// When the tutorial's current button is FinishBtn, the button is highlighted every frame. In
    /// visit mode it gets no click handler.
    /// </summary>
    private void AddFinishButton(MovieClip curMovie)
    {
        MovieClip finishButton = curMovie.getChildByName<MovieClip>("finishButton");
        if (!UniverseSystemInfo.visit)
        {
            finishButton.getChildByName<MovieClip>("finTxt").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.finish_now_button;
            if (TutorialBuildingManager.curBtn == TutorButtons.FinishBtn)
            {
                SelectBtnEachFrame(finishButton);
            }
            finishButton.removeAllEventListeners(MouseEvent.CLICK);
            finishButton.gotoAndPlay(1);
            finishButton.addEventListener(MouseEvent.CLICK, buildMenuFinishButton_Dispatcher);
            finishButton.addFrameScript("idle", finishButtonPrice);
            AddSelectionOnButton(finishButton);
        }
        else
        {
            finishButton.removeAllEventListeners(MouseEvent.CLICK);
            finishButton.gotoAndStop(1);
            AddUnselectionOnButton(finishButton);
        }

    }

    /// <summary>
    /// Sets the special button's caption, icon frame and "showNew" badge from the model's type
    /// name. The click listener and press highlight are added for every type, including unmatched
    /// ones.
    /// </summary>
    private void AddSpecialButton(MovieClip clip)
    {
        MovieClip specialButton = clip.getChildByName<MovieClip>("specialButton");
        specialButton.removeAllEventListeners(MouseEvent.CLICK);
         specialButton.gotoAndPlay(1);
        // Type.ToString yields the full type name, so these cases match only model classes
        // declared outside any namespace. Any other model keeps whatever caption and icon the clip
        // already shows.
        switch (controll.Model.GetType().ToString())
        {
            case "ResearchLabModel":
                if(NewItemManager.CheckResearchNewItem())
                    specialButton.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                else
                    specialButton.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                specialButton.getChildByName<MovieClip>("specialName").getChildByName<TextField>("special").text = ScriptLocalization.Interface.research_menu_button;
                specialButton.getChildByName<MovieClip>("iconSet").gotoAndStop("research");
                break;
            case "ShipYardModel":
                if(NewItemManager.CheckShipyardNewItem())
                    specialButton.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                else
                    specialButton.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                specialButton.getChildByName<MovieClip>("specialName").getChildByName<TextField>("special").text = ScriptLocalization.Interface.fleet_menu_button;
                specialButton.getChildByName<MovieClip>("iconSet").gotoAndStop("fleet");
                // In step 2 of the FirstFleet phase the fleet button is highlighted.
                // switchAfterClickSpecial moves the tutorial to step 3 when it is used.
                if (TutorialBuildingManager.phase == TutorPhase.FirstFleet && TutorialBuildingManager.curStepNumber == 2)
                {
                    SelectBtnEachFrame(specialButton);
                }
                break;
            case "DefencePlatformModel":
                if(NewItemManager.CheckDefNewItem())
                    specialButton.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                else
                    specialButton.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                specialButton.getChildByName<MovieClip>("specialName").getChildByName<TextField>("special").text = "Defence";
                specialButton.getChildByName<MovieClip>("iconSet").gotoAndStop("def");
                // In step 4 of the Begin phase the defence button is highlighted.
                // switchAfterClickSpecial moves the tutorial to step 5.
                if (TutorialBuildingManager.phase == TutorPhase.Begin && TutorialBuildingManager.curStepNumber == 4)
                {
                    SelectBtnEachFrame(specialButton);
                }
                break;
            case "HangarModel":
                if(NewItemManager.CheckHangarNewItem())
                    specialButton.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                else
                    specialButton.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                specialButton.getChildByName<MovieClip>("specialName").getChildByName<TextField>("special").text = ScriptLocalization.Interface.fleet_in_hangar_button;
                specialButton.getChildByName<MovieClip>("iconSet").gotoAndStop("hangar");
                break;
            default:
                break;
        }
        specialButton.addEventListener(MouseEvent.CLICK, switchToBuildingSpecialMenu);
        AddSelectionOnButton(specialButton);
    }

    /// <summary>
    /// The upgrade button opens the cost panel through switchToBuildingMenuWithCost after its click
    /// animation. In visit mode it is frozen on frame 1 with no listeners.
    /// </summary>
    private void AddUpgradeButton(MovieClip clip)
    {
        MovieClip upgradeButton = clip.getChildByName<MovieClip>("upgradeButton");
        if (!UniverseSystemInfo.visit)
        {
            if (upgradeButton.getChildByName<MovieClip>("upgradeTxt") != null) // если это слот
                upgradeButton.getChildByName<MovieClip>("upgradeTxt").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.upgrade_button;
            upgradeButton.gotoAndPlay(1);
            upgradeButton.removeAllEventListeners(MouseEvent.CLICK);
            upgradeButton.addEventListener(MouseEvent.CLICK, switchToBuildingMenuWithCost);
            AddSelectionOnButton(upgradeButton);

            // In step 5 of the GradeArk phase this button is highlighted.
            // switchAfterClick_WantBuild moves on to step 6.
            if (TutorialBuildingManager.phase == TutorPhase.GradeArk && TutorialBuildingManager.curStepNumber == 5)
            {
                SelectBtnEachFrame(upgradeButton);
            }
        }
        else
        {
            upgradeButton.gotoAndStop(1);
            upgradeButton.removeAllEventListeners(MouseEvent.CLICK);
            AddUnselectionOnButton(upgradeButton);
        }
    }

    /// <summary>
    /// Info stays usable in visit mode, unlike the upgrade, cancel and finish buttons.
    /// </summary>
    private void AddInfoButton(MovieClip clip)
    {
        MovieClip infoButton = clip.getChildByName<MovieClip>("infoButton");
        infoButton.gotoAndPlay(1);
        infoButton.getChildByName<MovieClip>("infoTxt").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.info_button;
        infoButton.removeAllEventListeners(MouseEvent.CLICK);
        infoButton.addEventListener(MouseEvent.CLICK, infoButtonDispatcher);
        AddSelectionOnButton(infoButton);
    }

    /// <summary>
    /// Press highlight. Mouse down moves an "idle" button to "selected", and leaving it returns to
    /// "idle" unless the "click" animation is playing.
    /// </summary>
    public static void AddSelectionOnButton(MovieClip button)
    {
        button.addEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect);
        button.addEventListener(MouseEvent.MOUSE_LEAVE, buttonUnselect);
    }

    /// <summary>
    /// Removes the same two static handlers that AddSelectionOnButton adds, so a disabled button no
    /// longer reacts to presses.
    /// </summary>
    public static void AddUnselectionOnButton(MovieClip button)
    {
        button.removeEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect);
        button.removeEventListener(MouseEvent.MOUSE_LEAVE, buttonUnselect);
    }

    /// <summary>
    /// Gather icons also listen for mouse up, which shows the collected amount through
    /// buttonGatherDone.
    /// </summary>
    public void AddSelectionOnGather(MovieClip button)
    {
        button.addEventListener(MouseEvent.MOUSE_DOWN, buttonGatherSelect);
        button.addEventListener(MouseEvent.MOUSE_UP, buttonGatherDone);
        button.addEventListener(MouseEvent.MOUSE_LEAVE, buttonGatherUnselect);
    }

    public void AddUnselectionOnGather(MovieClip button)
    {
        button.removeEventListener(MouseEvent.MOUSE_DOWN, buttonGatherSelect);
        button.removeEventListener(MouseEvent.MOUSE_UP, buttonGatherDone);
        button.removeEventListener(MouseEvent.MOUSE_LEAVE, buttonGatherUnselect);
    }

    /// <summary>
    /// Only a button resting on "idle" becomes "selected". A button parked on any other state frame
    /// ignores the press. The grade and finish dispatchers depend on this, because they act only on
    /// "selected".
    /// </summary>
    static void buttonDownSelect(CEvent e)
    {
        if ((e.currentTarget as MovieClip).currentLabel != null && (e.currentTarget as MovieClip).currentLabel.Equals("idle"))
        {
            (e.currentTarget as MovieClip).gotoAndStop("selected");
        }
    }

    /// <summary>
    /// Leaving resets the button unless it is in "click", so the click animation can finish and
    /// reach its "endClick" script.
    /// </summary>
    static void buttonUnselect(CEvent e)
    {
        if ((e.currentTarget as MovieClip).currentLabel != null && !(e.currentTarget as MovieClip).currentLabel.Equals("click"))
        {
            (e.currentTarget as MovieClip).gotoAndStop("idle");
        }
    }

    
    void buttonGatherSelect(CEvent e)
    {
        (e.currentTarget as MovieClip).gotoAndStop("selected");
    }

    /// <summary>
    /// Works on the icon's parent clip, whose name tells which resource it is. The shown gain is
    /// the amount waiting, clamped between 0 and the free storage. Example: 500 waiting in the
    /// mine, capacity 1000 and 800 stored gives "+200".
    /// </summary>
    void buttonGatherDone(CEvent e)
    {
        MovieClip clip = (e.currentTarget as MovieClip).parent as MovieClip;
        clip.gotoAndStop("idle");
        clip.getChildByName<MovieClip>("gatherAnim").gotoAndPlay("show");
        if (clip.name.Equals("gatherRes1"))
        {
            clip.getChildByName<MovieClip>("gatherAnim").
                getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").
                text = "+" + Mathf.Clamp((int)EntityManager.GetInstance().R1InMine, 0, (int)(EntityManager.GetInstance().TotalR1Capacity - EntityManager.GetInstance()._TotalR1InStorages));
        }
        if (clip.name.Equals("gatherRes2"))
        {
            clip.getChildByName<MovieClip>("gatherAnim").
                getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").
                text = "+" + Mathf.Clamp((int)EntityManager.GetInstance().R2InMine, 0, (int)(EntityManager.GetInstance().TotalR2Capacity - EntityManager.GetInstance()._TotalR2InStorages));
        }
        // The planet entries use the map amounts, R1InMap and R2InMap, against the same storage
        // limits as the mine entries.
        if (clip.name.Equals("planetsRes1"))
        {
            clip.getChildByName<MovieClip>("gatherAnim").
                getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").
                text = "+" + Mathf.Clamp((int)EntityManager.GetInstance().R1InMap, 0, (int)(EntityManager.GetInstance().TotalR1Capacity - EntityManager.GetInstance()._TotalR1InStorages));
        }
        if (clip.name.Equals("planetsRes2"))
        {
            clip.getChildByName<MovieClip>("gatherAnim").
                getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").
                text = "+" + Mathf.Clamp((int)EntityManager.GetInstance().R2InMap, 0, (int)(EntityManager.GetInstance().TotalR2Capacity - EntityManager.GetInstance()._TotalR2InStorages));
        }
    }

    /// <summary>
    /// Gather icons rest on "full" rather than "idle", so leaving returns there unless the click
    /// animation is playing.
    /// </summary>
    void buttonGatherUnselect(CEvent e)
    {
        if ((e.currentTarget as MovieClip).currentLabel != null && !(e.currentTarget as MovieClip).currentLabel.Equals("click"))
        {
            (e.currentTarget as MovieClip).gotoAndStop("full");
        }
    }

    /// <summary>
    /// The panel switch runs from the "endClick" frame script, so the click animation plays out
    /// first. The other button dispatchers use the same pattern.
    /// </summary>
    private void switchToBuildingMenuWithCost(CEvent e)
    {
        (e.currentTarget as MovieClip).gotoAndPlay("click");
        AudioListButton.container.Play(AudioListButton.container.standard);
        (e.currentTarget as MovieClip).addFrameScript("endClick", switchAfterClick_WantBuild);

    }

    /// <summary>
    /// The button's parent is the panel clip, so that clip moves to the upgrade panel. In step 5 of
    /// the GradeArk phase the tutorial moves on to step 6.
    /// </summary>
    private void switchAfterClick_WantBuild(CEvent e)
    {
        MovieClip thisClip = (e.currentTarget as MovieClip).parent as MovieClip;
        OpenUpgradeMenu(thisClip);
        if (TutorialBuildingManager.phase == TutorPhase.GradeArk && TutorialBuildingManager.curStepNumber == 5)
        {
            TutorialBuildingManager.manager.ScriptGradeArkTutorial(6);
        }
    }

    /// <summary>
    /// Moving the clip to "upgrade_menu" puts the menu at level 2. Update reads that level to
    /// decide how a tap outside closes it.
    /// </summary>
    private void OpenUpgradeMenu(MovieClip clip)
    {		
		clip.gotoAndPlay("upgrade_menu");
        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
    }

    /// <summary>
    /// The button's parent panel moves to its "info" label, and the menu depth becomes level 2.
    /// </summary>
    private void switchAfterClickInfo(CEvent e)
    {
        MovieClip thisClip = (e.currentTarget as MovieClip).parent as MovieClip;
        thisClip.gotoAndPlay("info");
        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
    }

    /// <summary>
    /// Cancellation of the current controller's task is handed to ConditionsChecker. This class
    /// changes no menu state here.
    /// </summary>
    private void switchAfterClickCancel(CEvent e)
    {
        ConditionsChecker.TryCancel(controll);
       
    }

    /// <summary>
    /// Opens the special menu for the model's type. It parks the main clip on frame 1, hides the
    /// main buttons, removes the circle, stores the clip in MainShopMenu.breackClip and sets level
    /// 2. The research lab, shipyard and hangar also fly the camera to the manage view. The defence
    /// platform opens through DefencePlatformSpecialMenu instead. ShowAll calls this directly, with
    /// a fresh event, for a defence platform at rest.
    /// </summary>
    private void switchAfterClickSpecial(CEvent e)
    {
        // Records that the shop was left from a special menu. The close paths in Update and
        // HideAll reset or overwrite this value.
        MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Special;
        AudioListMenu.container.Play(AudioListMenu.container.open);
        switch (controll.Model.GetType().ToString())
        {
            case "ResearchLabModel":
                buildMenu_1_3.gotoAndStop(1);
                HideMainButtons();
                MainShopMenu.breackClip = researchLabSpecial;
                specialMenuType = SpecialMenuType.researchLab;
                OurStage.addChild(researchLabSpecial);
                OurStage.removeChild(circle);
                researchLabSpecial.gotoAndPlay(1);
                
                UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
                Camera.main.GetComponent<animManageCamera>().FlyToManage();
                break;
            case "ShipYardModel":
                if (TutorialBuildingManager.phase == TutorPhase.FirstFleet && TutorialBuildingManager.curStepNumber == 2)
                {
                    TutorialBuildingManager.manager.ScriptBuildFleetTutorial(3);
                }
                buildMenu_1_3.gotoAndStop(1);
                HideMainButtons();
                MainShopMenu.breackClip = shipYardSpecial;
                specialMenuType = SpecialMenuType.shipYard;
                OurStage.addChild(shipYardSpecial);
                OurStage.removeChild(circle);
                shipYardSpecial.gotoAndPlay(1);
                UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
                Camera.main.GetComponent<animManageCamera>().FlyToManage();
                break;
            case "DefencePlatformModel":
                selectionController.blinkingOff(controll.gameObject);
                if (TutorialBuildingManager.phase == TutorPhase.Begin && TutorialBuildingManager.curStepNumber == 4)
                {
                    TutorialBuildingManager.manager.ScriptBeginTutorial(5);
                }
                buildMenu_1_3.gotoAndStop(1);
                HideMainButtons();
                MainShopMenu.breackClip = defendPlatformSpecial;
                specialMenuType = SpecialMenuType.defencePlatform;
                // Searches all building controllers for the MainShipController. The Slot value of
                // its model is passed to the defence menu as the slot count.
                MainShipModel tempShipModel = (MainShipModel)BuildManager.buildingObjectControllList.Find(
                    delegate(AbstractEconomicsObjectController listElem)
                    {
                        return listElem.GetType().Equals(typeof(MainShipController));
                    }).Model;
                GetComponent<DefencePlatformSpecialMenu>().Open(defendPlatformSpecial,tempShipModel.Slot);              
                OurStage.removeChild(circle);
                UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
                break;
            case "HangarModel":
                buildMenu_1_3.gotoAndStop(1);
                HideMainButtons();
                MainShopMenu.breackClip = hangarSpecial;
                specialMenuType = SpecialMenuType.hangar;
                OurStage.removeChild(circle);
                OurStage.addChild(hangarSpecial);
                hangarSpecial.gotoAndPlay(1);
                UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
                Camera.main.GetComponent<animManageCamera>().FlyToManage();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Sends the finish request and parks the panel on "wait". needWaitServ with hideAddButton true
    /// makes Update treat the coming reply as a finish.
    /// </summary>
    private void switchAfterClickFinish(CEvent e)
    {
        MovieClip thisClip = (e.currentTarget as MovieClip).parent as MovieClip;
        controll.FinishUpgrade();
        needWaitServ = true;
        hideAddButton = true;
        thisClip.gotoAndStop("wait");
    }
    /// <summary>
    /// In a tutorial step on the build button, step 6 of GradeArk moves to step 7; any other such
    /// step moves the building tutorial to step 6.
    /// </summary>
    private void switchAfterClickUpgrade(CEvent e)
    {
        if (TutorialBuildingManager.curBtn == TutorButtons.BuildBtn)
        {
            if (TutorialBuildingManager.phase == TutorPhase.GradeArk && TutorialBuildingManager.curStepNumber == 6)
            {
                TutorialBuildingManager.manager.ScriptGradeArkTutorial(7);
            }
            else
            {
                TutorialBuildingManager.manager.ScriptBuildingTutorial(6);
            }                       
        }
        // The grade button sits two levels below the panel clip, hence parent.parent.
        // hideAddButton false marks the pending reply as an upgrade.
        MovieClip thisClip = (e.currentTarget as MovieClip).parent.parent as MovieClip;
        controll.Upgrade();
        needWaitServ = true;
        hideAddButton = false;
        thisClip.gotoAndStop("wait");
    }
    /// <summary>
    /// With TestFontSWF set, the info panel is filled when its inner "infoMenu" clip reaches "end".
    /// Otherwise it is filled at once.
    /// </summary>
    private void initializeInfoMenuLables(CEvent e)
    {
        MovieClip clip = e.currentTarget as MovieClip;
        initNameAndLevel(new CEvent(MouseEvent.CLICK), clip);
        clip.getChildByName<MovieClip>("infoMenu").gotoAndPlay(1);
        AudioListMenu.container.Play(AudioListMenu.container.open);
        if (UniverseSystemInfo.TestFontSWF)
        {
            clip.getChildByName<MovieClip>("infoMenu").addFrameScript("end", InitInfoForBuilding_newFonf);
        }
        else
        {
            InitInfoForBuilding(clip);
        }
    }
    /// <summary>
    /// The frame script receives the inner "infoMenu" clip, so its parent is the panel that
    /// InitInfoForBuilding expects.
    /// </summary>
    private void InitInfoForBuilding_newFonf(CEvent e)
    {
        InitInfoForBuilding((e.currentTarget as MovieClip).parent as MovieClip);
    }
    /// <summary>
    /// Shows icon, description and up to two bars for the focused controller, chosen by controller
    /// type name. Level bars compare the current level with maxLevel. Capacity bars compare the
    /// current value with the blueprint for maxLevel. Slot controllers go through
    /// initializeInfoMenuSlot. An unmatched type puts both bars on frame 1.
    /// </summary>
    private void InitInfoForBuilding(MovieClip curMovie)
    {
        controll = GetControll();
        MovieClip bar1 = curMovie.getChildByName<MovieClip>("infoMenu").getChildByName<MovieClip>("bar1");
        MovieClip bar2 = curMovie.getChildByName<MovieClip>("infoMenu").getChildByName<MovieClip>("bar2");
        string s1, s2;
        MovieClip icon = curMovie.getChildByName<MovieClip>("infoMenu").getChildByName<MovieClip>("iconInfo");
        MovieClip unitInfo = curMovie.getChildByName<MovieClip>("infoMenu").getChildByName<MovieClip>("unit_info");
        TextField infoText = curMovie.getChildByName<MovieClip>("infoMenu").getChildByName<MovieClip>("infoText").getChildByName<TextField>("buildingText");
        String bildName = controll.name;
        // The icon frame label is the object name with its last seven characters dropped. For
        // example, "Hangar(Clone)" becomes "Hangar".
        bildName = bildName.Substring(0, controll.name.Length - 7);
        icon.gotoAndStop(bildName);
        infoText.text = controll.Description;
        switch (controll.GetType().ToString())
        {
            case "MainShipController":
                MainShipModel tempMainShipModel = controll.Model as MainShipModel;
                s1 = ScriptLocalization.Interface.level_cap_parameter;
                initializeIndicator(bar1, s1, "arc", tempMainShipModel.Level, tempMainShipModel.maxLevel);
                bar2.gotoAndStop("idle");
            break;
            case "ResourceBase1Controller":
                ResourceBase1Model tempResBase1Model = controll.Model as ResourceBase1Model;
                // Blueprint for this model type at its max level, read from the upgrade table.
                // Only some cases read it back for a bar.
                ResourceBase1Model tempResBase1Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempResBase1Model.GetType(), tempResBase1Model.maxLevel) as ResourceBase1Model;
                s1 = ScriptLocalization.Interface.production_parameter + ": " + Converter.resourseFormat((int)tempResBase1Model.ProductionPerHour);
                s2 = ScriptLocalization.Interface.factory_parameter + ": " + Converter.resourseFormat((int)tempResBase1Model.Capacity);
                initializeIndicator(bar1, s1, "r1Product", tempResBase1Model.Level, tempResBase1Model.maxLevel);
                initializeIndicator(bar2, s2, "r1Capacity", tempResBase1Model.Level, tempResBase1Model.maxLevel);
                break;
            case "ResourceBase2Controller":
                ResourceBase2Model tempResBase2Model = controll.Model as ResourceBase2Model;
                ResourceBase2Model tempResBase2Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempResBase2Model.GetType(), tempResBase2Model.maxLevel) as ResourceBase2Model;
                s1 = ScriptLocalization.Interface.production_parameter + ": " + Converter.resourseFormat((int)tempResBase2Model.ProductionPerHour);
                s2 = ScriptLocalization.Interface.factory_parameter + ": " + Converter.resourseFormat((int)tempResBase2Model.Capacity);
                initializeIndicator(bar1, s1, "r2Product", tempResBase2Model.Level, tempResBase2Model.maxLevel);
                initializeIndicator(bar2, s2, "r2Capacity", tempResBase2Model.Level, tempResBase2Model.maxLevel);
            break;
            case "Storage1Controller":
                Storage1Model tempStorage1Model = controll.Model as Storage1Model;
                Storage1Model tempStorage1Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempStorage1Model.GetType(), tempStorage1Model.maxLevel) as Storage1Model;
                s1 = ScriptLocalization.Interface.capacity_parameter + ": " + Converter.resourseFormat(tempStorage1Model.Capacity);
                initializeIndicator(bar1, s1, "r1Capacity", tempStorage1Model.Level, tempStorage1Model.maxLevel);
                bar2.gotoAndStop(1);
            break;
            case "Storage2Controller":
                Storage2Model tempStorage2Model = controll.Model as Storage2Model;
                Storage2Model tempStorage2Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempStorage2Model.GetType(), tempStorage2Model.maxLevel) as Storage2Model;
                s1 = ScriptLocalization.Interface.capacity_parameter + ": " + Converter.resourseFormat(tempStorage2Model.Capacity);
                initializeIndicator(bar1, s1, "r2Capacity", tempStorage2Model.Level, tempStorage2Model.maxLevel);
                bar2.gotoAndStop(1);
            break;
            case "ResearchLabController":
                ResearchLabModel tempResearchLabModel = controll.Model as ResearchLabModel;
                s1 = ScriptLocalization.Interface.research_cap_parameter;
                initializeIndicator(bar1, s1, "science", tempResearchLabModel.Level, tempResearchLabModel.maxLevel);
                bar2.gotoAndStop(1);
            break;
            case "PortalStationController":
                PortalStationModel tempPortalStationModel = controll.Model as PortalStationModel;
                PortalStationModel tempPortalStationModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempPortalStationModel.GetType(), tempPortalStationModel.maxLevel) as PortalStationModel;
                s1 = ScriptLocalization.Interface.portal_capacity_parameter + ": " + Converter.resourseFormat(tempPortalStationModel.Capacity);
                initializeIndicator(bar1, s1, "battleCap", tempPortalStationModel.Level, tempPortalStationModel.maxLevel);
                bar2.gotoAndStop(1);
            break;
            case "ShipYardController":
                ShipYardModel tempShipYardModel = controll.Model as ShipYardModel;
                ShipYardModel tempShipYardModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempShipYardModel.GetType(), tempShipYardModel.maxLevel) as ShipYardModel;
                s1 = ScriptLocalization.Interface.capacity_parameter + ": " + Converter.resourseFormat(tempShipYardModel.Capacity);
                // Shipyard bar: current capacity against max-level capacity. For example, 20 of 50
                // puts a 50-frame bar on frame 20.
                initializeIndicator(bar1, s1, "fleet", tempShipYardModel.Capacity, tempShipYardModel_temp.Capacity);
                bar2.gotoAndStop("idle");
            break;
            case "DefencePlatformController":
                DefencePlatformModel tempDefPlModel = controll.Model as DefencePlatformModel;
                DefencePlatformModel tempDefPlModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempDefPlModel.GetType(), tempDefPlModel.maxLevel) as DefencePlatformModel;
                s1 = "Cannon slots amount: " + Converter.resourseFormat(tempDefPlModel.Slot);
                s2 = "Cannon slots level cap";       
                // Defence platform: the first bar compares current slots with max-level slots, the
                // second compares level with max level.
                initializeIndicator(bar1, s1, "slots", (int)tempDefPlModel.Slot, (int)tempDefPlModel_temp.Slot);
                initializeIndicator(bar2, s2, "def", tempDefPlModel.Level, tempDefPlModel.maxLevel);
            break;
            case "WarfareCenterController":
                WarfareCenterModel tempWarfareCenterModel = controll.Model as WarfareCenterModel;
                WarfareCenterModel tempWarfareCenterModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempWarfareCenterModel.GetType(), tempWarfareCenterModel.maxLevel) as WarfareCenterModel;
                s1 = ScriptLocalization.Interface.mana_parameter + ": " + tempWarfareCenterModel.Capacity;
                initializeIndicator(bar1, s1, "mana", tempWarfareCenterModel.Capacity, tempWarfareCenterModel_temp.Capacity);
                bar2.gotoAndStop("idle");

                break;
            case "HangarController":
                HangarModel tempHangarModel = controll.Model as HangarModel;
                HangarModel tempHangarModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempHangarModel.GetType(), tempHangarModel.maxLevel) as HangarModel;
                s1 = ScriptLocalization.Interface.capacity_parameter + ": " + tempHangarModel.Capacity;
                initializeIndicator(bar1, s1, "fleet", tempHangarModel.Capacity, tempHangarModel_temp.Capacity);
                bar2.gotoAndStop("idle");
                break;
            case "Slot1Controller":
                initializeInfoMenuSlot(controll, icon, bar1, bar2, unitInfo, infoText);
            break;
            case "Slot2Controller":
                initializeInfoMenuSlot(controll, icon, bar1, bar2, unitInfo, infoText);
            break;
            case "Slot3Controller":
                initializeInfoMenuSlot(controll, icon, bar1, bar2, unitInfo, infoText);
            break;
            case "Slot4Controller":
                initializeInfoMenuSlot(controll, icon, bar1, bar2, unitInfo, infoText);
            break;
            case "Slot5Controller":
                initializeInfoMenuSlot(controll, icon, bar1, bar2, unitInfo, infoText);
            break;
            case "Slot6Controller":
                initializeInfoMenuSlot(controll, icon, bar1, bar2, unitInfo, infoText);
            break;
            case "Slot7Controller":
                initializeInfoMenuSlot(controll, icon, bar1, bar2, unitInfo, infoText);
            break;
            case "Slot8Controller":
                initializeInfoMenuSlot(controll, icon, bar1, bar2, unitInfo, infoText);
            break;
            default:
                bar1.gotoAndStop(1);
                bar2.gotoAndStop(1);
            break;
        }
    }

    /// <summary>
    /// Slot info. HP is the slot's AddHP plus the mounted cannon's HP, compared with the same sum
    /// at max slot level. The DPS bar uses the cannon's DPS against DPS + 100. An empty slot uses a
    /// default UnitParam and the "emptySlot" icon. Opening it moves the menu depth to level 4.
    /// </summary>
    void initializeInfoMenuSlot(AbstractEconomicsObjectController controll, MovieClip icon, MovieClip bar1, MovieClip bar2, MovieClip unitInfo, TextField infoText)
    {
        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel4;
        SlotModel tempQuick1Model = controll.Model as SlotModel;
        SlotModel tempQuick1Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempQuick1Model.GetType(), tempQuick1Model.maxLevel) as SlotModel;
        UnitParam unitSlot = new UnitParam();
        // Cannon stats depend on the current research levels, so the same cannon can show
        // different HP and DPS as research progresses.
        if ((controll as AbstractSlotController).currentCannon != CannonTypeAll.Empty)
        {
            unitSlot = CannonInfo.GetCannonParam((controll as AbstractSlotController).currentCannon, UniverseSystemInfo.researchsLevels);
            icon.gotoAndStop((controll as AbstractSlotController).currentCannon.ToString());
            DefencePlatformSpecialMenu.LevelForCannonClip((controll as AbstractSlotController).currentCannon, icon.parent as MovieClip);
        }
        else
        {
            icon.gotoAndStop("emptySlot");
            (icon.parent as MovieClip).getChildByName<MovieClip>("resLevel").gotoAndStop("idle");
        }
        // Example: AddHP 200 and a 300-HP cannon give 500. A max-level AddHP of 800 gives 1100 as
        // the bar's maximum.
        int firstPar = tempQuick1Model.AddHP + unitSlot.HP;
        int secondPar = unitSlot.DPS;
        int firstParNextLvl = tempQuick1Model_temp.AddHP + unitSlot.HP;
        string s1 = ScriptLocalization.Interface.hp_parameter + ": " + Converter.resourseFormat(firstPar);
        string s2 = ScriptLocalization.Interface.dps_parameter + ": " + Converter.resourseFormat(secondPar);

        initializeIndicator(bar1, s1, "hp", firstPar, firstParNextLvl);
        initializeIndicator(bar2, s2, "dmg", secondPar, secondPar + 100);
        infoText.text = "";
        DefencePlatformSpecialMenu.initSlotInfo(unitInfo, unitSlot);
    }

    /// <summary>
    /// Fills the build/upgrade panel: the grade button state from ConditionsChecker, time and
    /// price, and bars showing current value, next-level gain and maximum. With no focused
    /// controller only the name plate is set.
    /// </summary>
    private void initializeBuildMenuLables(CEvent e)
    {
        MovieClip clip = e.currentTarget as MovieClip;
        initNameAndLevel(new CEvent(MouseEvent.CLICK), clip);
        AudioListMenu.container.Play(AudioListMenu.container.open);
        controll = GetControll();
        if (dontPlayBackAudio)
        {
            dontPlayBackAudio = false;
        }             
        if (controll !=null)
        {        
            // add listeners and info for first button (grade)
            clip.getChildByName<MovieClip>("buildMenu").gotoAndPlay(1); // выполняем анимацию выезда ыункции

            MovieClip buttonGrade = clip.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("buttonActiveGrade");
            // In a tutorial step on the build button, the grade button is highlighted every frame.
            if (TutorialBuildingManager.curBtn == TutorButtons.BuildBtn)
            {
                SelectBtnEachFrame(buttonGrade);
            }
            buttonGrade.removeAllEventListeners(MouseEvent.CLICK);
            // CheckAllConditions decides the button. A pass makes it clickable. A failure whose
            // description has no space uses that description as a frame label, such as
            // "restricted" or "needLevel". A failure whose description contains a space leaves the
            // button clickable, as a pass does.
            UpgradeAnswerAdapter answ = ConditionsChecker.CheckAllConditions(controll.Model, controll.Model.Level);
            if (answ.mAnswer)
            {
                buttonGrade.gotoAndStop("idle");
                buttonGrade.addEventListener(MouseEvent.CLICK, buildMenuGradeButton_Dispatcher);
                AddSelectionOnButton(buttonGrade);
                // Built levels label the button as an upgrade, and level 0 as a build. The two
                // captions live in different text fields of the button.
                if (controll.Model.Level > 0)
                {
                    buttonGrade.getChildByName<TextField>("upText").text = ScriptLocalization.Interface.upgrade_button;
                }
                else
                {
                    buttonGrade.getChildByName<TextField>("btnTxt").text = ScriptLocalization.Interface.build_button;
                }
                
            }
            else if (!answ.mAnswerDescription.Contains(" "))
            {
                AddUnselectionOnButton(buttonGrade);
                buttonGrade.gotoAndStop(answ.mAnswerDescription);

                // A "restricted" button shows the required ark level from answ.level. The check on
                // "restrictTxt" skips frames that lack these texts.
                if (answ.mAnswerDescription.Equals("restricted") && buttonGrade.getChildByName<MovieClip>("restrictTxt") != null)
                {
                    buttonGrade.getChildByName<TextField>("req").text = ScriptLocalization.Interface.Requires + " " + ScriptLocalization.Names_Infos.Main_ship_name;
                    buttonGrade.getChildByName<TextField>("lvl").text = ScriptLocalization.Interface.level;
                    buttonGrade.getChildByName<MovieClip>("restrictTxt").getChildByName<TextField>("restrict").text = answ.level.ToString();
                }

                // Any state frame that has a "top" text gets the level-cap message.
                if (buttonGrade.getChildByName<TextField>("top") != null)
                {
                    buttonGrade.getChildByName<TextField>("top").text = ScriptLocalization.Interface.level_cap_reached;
                }

                // "needLevel" shows the needed level from answ.level on the same restriction
                // texts.
                if (answ.mAnswerDescription.Equals("needLevel") && buttonGrade.getChildByName<MovieClip>("restrictTxt") != null)
                {
                    buttonGrade.getChildByName<TextField>("req").text = ScriptLocalization.Interface.upgrade_needLevel;
                    buttonGrade.getChildByName<MovieClip>("restrictTxt").getChildByName<TextField>("restrict").text = answ.level.ToString();
                }
            }
            else
            {
                buttonGrade.gotoAndStop("idle");
                buttonGrade.addEventListener(MouseEvent.CLICK, buildMenuGradeButton_Dispatcher);
                AddSelectionOnButton(buttonGrade);
                if (controll.Model.Level > 0)
                {
                    buttonGrade.getChildByName<TextField>("upText").text = ScriptLocalization.Interface.upgrade_button;
                }
                else
                {
                    buttonGrade.getChildByName<TextField>("btnTxt").text = ScriptLocalization.Interface.build_button;
                }
            }
            #region
            // add price 
            controll.PriceRepeate();
            // PriceRepeate runs just before timeCost, resType and ResourseCount are read below.
            string timeBuild = Converter.timeFormatShort(controll.timeCost);
            MovieClip timeClip = clip.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("Price");
            // Slots and any building above level 0 show "upgrade to level N+1". A level-0 building
            // keeps the panel's build wording, with no level number.
            if (controll.Model.Level != 0 || controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
            {
                clip.getChildByName<MovieClip>("buildMenu").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.upgrade_to_level;


                timeClip.getChildByName<TextField>("Lvl").text = (controll.Model.Level + 1).ToString();
            }
            timeClip.getChildByName<TextField>("time").text = timeBuild;
            
            // The resource icon frame is named after the resource type value.
            clip.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("res").gotoAndStop(controll.resType.ToString());
            // The price turns red when it exceeds what storages hold of that resource; res1 checks
            // R1 storage and any other type checks R2. Example: a price of 1500 with 1200 stored
            // shows red.
            if (controll.resType == ResourseType.res1)
            {
                if (controll.ResourseCount <= EntityManager.GetInstance()._TotalR1InStorages)
                {
                    timeClip.getChildByName<MovieClip>("priceTxt").gotoAndStop("idle");
                    timeClip.getChildByName<MovieClip>("priceTxt").getChildByName<TextField>("price").text = Converter.resourseFormat(controll.ResourseCount);
                }
                else
                {
                    timeClip.getChildByName<MovieClip>("priceTxt").gotoAndStop("red");
                    timeClip.getChildByName<MovieClip>("priceTxt").getChildByName<TextField>("price").text = Converter.resourseFormat(controll.ResourseCount);
                }
            }
            else
            {
                if (controll.ResourseCount <= EntityManager.GetInstance()._TotalR2InStorages)
                {
                    timeClip.getChildByName<MovieClip>("priceTxt").gotoAndStop("idle");
                    timeClip.getChildByName<MovieClip>("priceTxt").getChildByName<TextField>("price").text = Converter.resourseFormat(controll.ResourseCount);
                }
                else
                {
                    timeClip.getChildByName<MovieClip>("priceTxt").gotoAndStop("red");
                    timeClip.getChildByName<MovieClip>("priceTxt").getChildByName<TextField>("price").text = Converter.resourseFormat(controll.ResourseCount);
                }
            }              
#endregion           
            
            // add lables and info
            if (controll.Model.GetType().IsSubclassOf(typeof(AbstractBuilding)))
            {
                // Bars and unlocks are filled only for models derived from AbstractBuilding; for
                // other models the panel keeps its last bar frames.
                MovieClip bar1 = clip.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("bar1");
                MovieClip bar2 = clip.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("bar2");
                string s1, s2;
                MovieClip unlock = clip.getChildByName<MovieClip>("buildMenu").getChildByName<MovieClip>("unlocks");
                switch (controll.GetType().ToString())
                {
                    case "MainShipController":
                        MainShipModel tempMainShipModel = controll.Model as MainShipModel;
                        s1 = ScriptLocalization.Interface.level_cap_parameter;
                        // Ark: the bar shows level over max level and the bonus strip shows
                        // level+1, with no gain text. The unlock panel lists what the next level
                        // opens.
                        initializeIndicator(bar1, s1, "arc", tempMainShipModel.Level, tempMainShipModel.Level+1, tempMainShipModel.maxLevel,false);
                        bar2.gotoAndStop("idle");
                        UnlockForArk(unlock, tempMainShipModel, tempMainShipModel.Level+1);
                        break;
                    case "ResourceBase1Controller":
                        ResourceBase1Model tempResBase1Model = controll.Model as ResourceBase1Model;
                        ResourceBase1Model tempResBase1Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempResBase1Model.GetType(), tempResBase1Model.Level+1) as ResourceBase1Model;
                        ResourceBase1Model tempResBase1Model_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempResBase1Model.GetType(), tempResBase1Model.maxLevel) as ResourceBase1Model;
                        s1 = ScriptLocalization.Interface.production_parameter + ": " + Converter.resourseFormat((int)tempResBase1Model.ProductionPerHour);
                        s2 = ScriptLocalization.Interface.factory_parameter + ": " + Converter.resourseFormat((int)tempResBase1Model.Capacity);
                        // Resource bases use initializeFagIndicator: the bars follow level over
                        // max level, and the gain text is the production or capacity difference to
                        // the next-level blueprint.
                        initializeFagIndicator(bar1, s1, "r1Product", (int)tempResBase1Model.ProductionPerHour, (int)tempResBase1Model_temp.ProductionPerHour, (int)tempResBase1Model_temp1.ProductionPerHour, tempResBase1Model.Level, tempResBase1Model.maxLevel, true);
                        initializeFagIndicator(bar2, s2, "r1Capacity", (int)tempResBase1Model.Capacity, (int)tempResBase1Model_temp.Capacity, (int)tempResBase1Model_temp1.Capacity, tempResBase1Model.Level, tempResBase1Model.maxLevel, true);
                        unlock.gotoAndStop("idle");
                    break;
                    case "ResourceBase2Controller":
                        ResourceBase2Model tempResBase2Model = controll.Model as ResourceBase2Model;
                        ResourceBase2Model tempResBase2Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempResBase2Model.GetType(), tempResBase2Model.Level+1) as ResourceBase2Model;
                        ResourceBase2Model tempResBase2Model_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempResBase2Model.GetType(), tempResBase2Model.maxLevel) as ResourceBase2Model;
                        s1 = ScriptLocalization.Interface.production_parameter + ": " + Converter.resourseFormat((int)tempResBase2Model.ProductionPerHour);
                        s2 = ScriptLocalization.Interface.factory_parameter + ": " + Converter.resourseFormat((int)tempResBase2Model.Capacity);
                        initializeFagIndicator(bar1, s1, "r2Product", (int)tempResBase2Model.ProductionPerHour, (int)tempResBase2Model_temp.ProductionPerHour, (int)tempResBase2Model_temp1.ProductionPerHour, tempResBase2Model.Level, tempResBase2Model.maxLevel, true);
                        initializeFagIndicator(bar2, s2, "r2Capacity", (int)tempResBase2Model.Capacity, (int)tempResBase2Model_temp.Capacity, (int)tempResBase2Model_temp1.Capacity, tempResBase2Model.Level, tempResBase2Model.maxLevel, true);
                        unlock.gotoAndStop("idle");
                    break;
                    case "Storage1Controller":
                        Storage1Model tempStorage1Model = controll.Model as Storage1Model;
                        Storage1Model tempStorage1Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempStorage1Model.GetType(), tempStorage1Model.Level+1) as Storage1Model;
                        Storage1Model tempStorage1Model_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempStorage1Model.GetType(), tempStorage1Model.maxLevel) as Storage1Model;
                        s1 = ScriptLocalization.Interface.capacity_parameter + ": " + Converter.resourseFormat(tempStorage1Model.Capacity);
                        // Storages: one capacity bar by level, with the capacity gain of the next
                        // level as text; the second bar is hidden.
                        initializeFagIndicator(bar1, s1, "r1Capacity", tempStorage1Model.Capacity, tempStorage1Model_temp.Capacity, tempStorage1Model_temp1.Capacity, tempStorage1Model.Level, tempStorage1Model.maxLevel, true);
                        bar2.gotoAndStop("idle");
                        unlock.gotoAndStop("idle");
                    break;
                    case "Storage2Controller":
                        Storage2Model tempStorage2Model = controll.Model as Storage2Model;
                        Storage2Model tempStorage2Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempStorage2Model.GetType(), tempStorage2Model.Level+1) as Storage2Model;
                        Storage2Model tempStorage2Model_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempStorage2Model.GetType(), tempStorage2Model.maxLevel) as Storage2Model;
                        s1 = ScriptLocalization.Interface.capacity_parameter + ": " + Converter.resourseFormat(tempStorage2Model.Capacity);
                        initializeFagIndicator(bar1, s1, "r2Capacity", tempStorage2Model.Capacity, tempStorage2Model_temp.Capacity, tempStorage2Model_temp1.Capacity, tempStorage2Model.Level, tempStorage2Model.maxLevel, true);
                        bar2.gotoAndStop("idle");
                        unlock.gotoAndStop("idle");
                    break;
                    case "ResearchLabController":
                        ResearchLabModel tempResearchLabModel = controll.Model as ResearchLabModel;
                        s1 = ScriptLocalization.Interface.research_cap_parameter;
                        initializeIndicator(bar1, s1, "science", tempResearchLabModel.Level, tempResearchLabModel.Level+1, tempResearchLabModel.maxLevel, false);
                        bar2.gotoAndStop("idle");
                        unlock.gotoAndStop("idle");
                    break;
                    case "PortalStationController":
                        PortalStationModel tempPortalStationModel = controll.Model as PortalStationModel;
                        PortalStationModel tempPortalStationModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempPortalStationModel.GetType(), tempPortalStationModel.Level + 1) as PortalStationModel;
                        PortalStationModel tempPortalStationModel_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempPortalStationModel.GetType(), tempPortalStationModel.maxLevel) as PortalStationModel;
                        s1 = ScriptLocalization.Interface.portal_capacity_parameter + ": " + Converter.resourseFormat(tempPortalStationModel.Capacity);
                        // Portal: the bar is current capacity against max-level capacity, the
                        // bonus strip is the next-level capacity, and the gain text is their
                        // difference.
                        initializeIndicator(bar1, s1, "battleCap", tempPortalStationModel.Capacity, tempPortalStationModel_temp.Capacity, tempPortalStationModel_temp1.Capacity, true);
                        bar2.gotoAndStop("idle");
                        unlock.gotoAndStop("idle");
                    break;
                    case "ShipYardController":
                        ShipYardModel tempShipYardModel = controll.Model as ShipYardModel;
                        ShipYardModel tempShipYardModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempShipYardModel.GetType(), tempShipYardModel.Level + 1) as ShipYardModel;
                        ShipYardModel tempShipYardModel_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempShipYardModel.GetType(), tempShipYardModel.maxLevel) as ShipYardModel;
                        s1 = ScriptLocalization.Interface.capacity_parameter + ": " + Converter.resourseFormat(tempShipYardModel.Capacity);
                        // The shipyard fills its unlock panel through ShipYardMenu.initUnlock.
                        initializeIndicator(bar1, s1, "fleet", tempShipYardModel.Capacity, tempShipYardModel_temp.Capacity, tempShipYardModel_temp1.Capacity, true);
                        bar2.gotoAndStop("idle");
                        ShipYardMenu.initUnlock(controll,unlock);
                    break;
                    case "WarfareCenterController":
                        WarfareCenterModel tempWarfareCenterModel = controll.Model as WarfareCenterModel;
                        WarfareCenterModel tempWarfareCenterModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempWarfareCenterModel.GetType(), tempWarfareCenterModel.Level + 1) as WarfareCenterModel;
                        WarfareCenterModel tempWarfareCenterModel_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempWarfareCenterModel.GetType(), tempWarfareCenterModel.maxLevel) as WarfareCenterModel;
                        s1 = ScriptLocalization.Interface.mana_parameter + ": " + Converter.resourseFormat(tempWarfareCenterModel.Capacity);
                        initializeIndicator(bar1, s1, "mana", tempWarfareCenterModel.Capacity, tempWarfareCenterModel_temp.Capacity, tempWarfareCenterModel_temp1.Capacity, true);
                        bar2.gotoAndStop("idle");
                        // The warfare center's unlocks are the spells that the next level enables.
                        InitWarfareUnlock(tempWarfareCenterModel, unlock);
                        break;
                    case "DefencePlatformController":
                        DefencePlatformModel tempDefPlModel = controll.Model as DefencePlatformModel;
                        DefencePlatformModel tempDefPlModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempDefPlModel.GetType(), tempDefPlModel.Level + 1) as DefencePlatformModel;
                        DefencePlatformModel tempDefPlModel_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempDefPlModel.GetType(), tempDefPlModel.maxLevel) as DefencePlatformModel;
                        // The text shows the slot count of the next level, while the first bar
                        // shows current slots against the max-level slots.
                        s1 = "Cannon slots amount: " + Converter.resourseFormat(tempDefPlModel_temp.Slot);
                        s2 = "Cannon slots level cap";
                        initializeIndicator(bar1, s1, "slots", (int)tempDefPlModel.Slot, (int)tempDefPlModel_temp.Slot, (int)tempDefPlModel_temp1.Slot, true);
                        initializeIndicator(bar2, s2, "def", tempDefPlModel.Level, tempDefPlModel.Level + 1, tempDefPlModel.maxLevel, false);
                        unlock.gotoAndStop("idle");
                        break;
                    case "HangarController":
                        HangarModel tempHangarModel = controll.Model as HangarModel;
                        HangarModel tempHangarModel_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempHangarModel.GetType(), tempHangarModel.Level + 1) as HangarModel;
                        HangarModel tempHangarModel_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempHangarModel.GetType(), tempHangarModel.maxLevel) as HangarModel;
                        s1 = ScriptLocalization.Interface.capacity_parameter + ": " + Converter.resourseFormat(tempHangarModel.Capacity);
                        initializeIndicator(bar1, s1, "fleet", tempHangarModel.Capacity, tempHangarModel_temp.Capacity, tempHangarModel_temp1.Capacity, true);
                        bar2.gotoAndStop("idle");
                        HangarMenu.InitHangarUnlock(controll, unlock);
                        break;
                    case "Slot1Controller":
                        InitializeBuildMenuSlot(controll, bar1, bar2, unlock);
                    break;
                    case "Slot2Controller":
                        InitializeBuildMenuSlot(controll, bar1, bar2, unlock);
                    break;
                    case "Slot3Controller":
                        InitializeBuildMenuSlot(controll, bar1, bar2, unlock);
                    break;
                    case "Slot4Controller":
                        InitializeBuildMenuSlot(controll, bar1, bar2, unlock);
                    break;
                    case "Slot5Controller":
                        InitializeBuildMenuSlot(controll, bar1, bar2, unlock);
                    break;
                    case "Slot6Controller":
                        InitializeBuildMenuSlot(controll, bar1, bar2, unlock);
                    break;
                    case "Slot7Controller":
                        InitializeBuildMenuSlot(controll, bar1, bar2, unlock);
                    break;
                    case "Slot8Controller":
                        InitializeBuildMenuSlot(controll, bar1, bar2, unlock);
                    break;
                    default:
                        bar1.gotoAndStop("idle");
                        bar2.gotoAndStop("idle");
                        // Unmatched building types hide both bars and show the unlock panel as it
                        // is.
                        initializeUnlock(unlock, "Unlocks");
                    break;
                }
             
            }
        }     

    }

    /// <summary>
    /// Lists the buildings the ark unlocks at the given level in the icon clips "unlock1" to
    /// "unlock3". All three are reset to "idle" first, then the list entries are used as frame
    /// labels in order. An empty list hides the whole panel.
    /// </summary>
    private void UnlockForArk(MovieClip clip, MainShipModel model, int level)
    {
        List<string> buildsUnl = model.GetUnlock(level);
        if (buildsUnl.Count > 0)
        {
            clip.gotoAndStop("visible");
            clip.getChildByName<TextField>("unlocks").text = ScriptLocalization.Interface.unlocks;
            for (int i=1; i<=3; i++)
            {
                clip.getChildByName<MovieClip>("unlock" + i).gotoAndStop("idle");
            }
            for (int i=0; i<buildsUnl.Count; i++)
            {
                clip.getChildByName<MovieClip>("unlock" + (i + 1)).gotoAndStop(buildsUnl[i]);
            }         
        }
        else
        {
            clip.gotoAndStop("idle");
        }
    }

    /// <summary>
    /// Slot HP bar: current, next-level and max-level HP, each the slot's AddHP plus the mounted
    /// cannon's HP. Example: AddHP 200, 260 and 500 with a 300-HP cannon give 500, 560 and 800,
    /// shown as "+ 60". The second bar is hidden and the menu depth becomes level 4.
    /// </summary>
    void InitializeBuildMenuSlot(AbstractEconomicsObjectController controll, MovieClip bar1, MovieClip bar2, MovieClip unlocks)
    {
        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel4;
        SlotModel tempQuick1Model = controll.Model as SlotModel;
        SlotModel tempQuick1Model_temp = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempQuick1Model.GetType(), tempQuick1Model.Level+1) as SlotModel;
        SlotModel tempQuick1Model_temp1 = AdaptersManager.Instance().UpgradeBlueprintForBuildingFromTable(tempQuick1Model.GetType(), tempQuick1Model.maxLevel) as SlotModel;
        UnitParam unitSlot = new UnitParam();
        if ((controll as AbstractSlotController).currentCannon != CannonTypeAll.Empty)
        {
            unitSlot = CannonInfo.GetCannonParam((controll as AbstractSlotController).currentCannon, UniverseSystemInfo.researchsLevels);
        }
        int firstPar = tempQuick1Model.AddHP + unitSlot.HP;
        int firstParNextLvl = tempQuick1Model_temp.AddHP + unitSlot.HP;
        int firstParNextLvl1 = tempQuick1Model_temp1.AddHP + unitSlot.HP;
        string s1 = ScriptLocalization.Interface.hp_parameter + ": " + Converter.resourseFormat(firstPar);
        initializeIndicator(bar1, s1, "hp", firstPar, firstParNextLvl, firstParNextLvl1, true);
        bar2.gotoAndStop("idle");
        DefencePlatformSpecialMenu.initUnlock(controll, unlocks);
    }

    /// <summary>
    /// Collects at most two spells whose required level equals the next warfare level. It walks the
    /// enum by index and casts each index to SpellType, so this relies on the enum values running 0
    /// to count-1.
    /// </summary>
    void InitWarfareUnlock(WarfareCenterModel model, MovieClip unlocks)
    {
        SpellType[] tempSpells = new SpellType[2] { SpellType.Null, SpellType.Null };
        int count = 0;
        for (int i = 0; i < Enum.GetNames(typeof(SpellType)).Length; i++)
        {
            if (model.Level + 1 == SpellsInfo.GetSpellRequeredLevel((SpellType)i) && count<2)
            {
                tempSpells[count] = (SpellType)i;
                count++;
            }
        }
        // No match hides the panel. Otherwise "unlock3" stays idle and slots 1 and 2 show the
        // found spells or "idle".
        if (tempSpells[0] == SpellType.Null && tempSpells[1] == SpellType.Null)
        {
            unlocks.gotoAndStop("idle");
        }
        else
        {
            unlocks.gotoAndStop("visible");
            unlocks.getChildByName<MovieClip>("unlock3").gotoAndStop("idle");
            unlocks.getChildByName<TextField>("unlocks").text = ScriptLocalization.Interface.unlocks;
            for (int i = 0; i < 2; i++)
            {
                if (tempSpells[i] != SpellType.Null)
                {
                    unlocks.getChildByName<MovieClip>("unlock" + (i + 1)).gotoAndStop(tempSpells[i].ToString());
                }
                else
                {
                    unlocks.getChildByName<MovieClip>("unlock" + (i + 1)).gotoAndStop("idle");
                }
            }
        }
    }
    /// <summary>
    /// Runs every second through InvokeRepeating while an upgrade is shown. It finds the
    /// controller's task in the build queue and writes the remaining time, the finish price in
    /// credits and a progress frame. It stops when the task is gone or the clip is off stage. When
    /// the model is NORMAL again outside the manage view, it reopens the first-level menu, except
    /// for a defence platform.
    /// </summary>
    public void SetTimer()
    {
        if (controll!=null )
        {
            int taskNum = EntityManager.GetInstance().TaskQueue.getNumberInQueue(controll.Model);
            if (controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
            {
                curTimerClip = defendPlatformSpecial;
            }
            else
            {
                curTimerClip = buildMenu_1_3;
            }
            if (taskNum != -1 && OurStage.contains(curTimerClip))
            {
                // Remaining seconds equal the task's Time minus the time passed since the queue's
                // current iteration started. Example: Time 300 and an iteration started 45 s ago
                // give 255.
                int curTime = (int)(EntityManager.GetInstance().TaskQueue._buildQueue[taskNum].Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildIterationStartTime));
                if (curTimerClip != null && curTimerClip.getChildByName<MovieClip>("Name") != null)
                {
                    // The countdown goes into the "Level2_MC" child of the name plate, which
                    // SelectStateForName fills in its upgrading frames.
                    curTimerClip.getChildByName<MovieClip>("Name").getChildByName<MovieClip>("Level2_MC").getChildByName<TextField>("Time").text = Converter.timeFormatShort(curTime);
                    if (curTimerClip.getChildByName<MovieClip>("finishButton") != null && curTimerClip.getChildByName<MovieClip>("finishButton").getChildByName<TextField>("btnText")!=null)
                    {
                        curTimerClip.getChildByName<MovieClip>("finishButton").getChildByName<TextField>("btnText").text = 
                            Converter.TimeToCredit(curTime).ToString();
                    }
                    // Subtracts the remaining time from AllTime, divides by AllTime, scales by 9
                    // and rounds. The rounded number becomes the frame label of upgradeIndicator.
                    int nextFrame = Mathf.RoundToInt((EntityManager.GetInstance().TaskQueue._buildQueue[taskNum].AllTime - curTime) / EntityManager.GetInstance().TaskQueue._buildQueue[taskNum].AllTime * 9f);
                    curTimerClip.getChildByName<MovieClip>("Name").getChildByName<MovieClip>("upgradeIndicator").gotoAndStop("" + nextFrame);
                }
            }
            else
            {
                CancelInvoke("SetTimer");
            }
            // Reached even after the loop was cancelled above, so a task that has just finished
            // still reopens the normal menu on this tick.
            if(controll.Model.state == State.NORMAL && camManageFly.curState != animManageCamera.CameraState.Manage && !controll.GetType().Equals(typeof(DefencePlatformController)))
            {
                OpenFirstLevelStructureMenu(curTimerClip);
                CancelInvoke("SetTimer");
            }
        }
    }

    /// <summary>
    /// Level-driven bar. The main bar shows curLvl/maxLvl and the bonus strip (curLvl+1)/maxLvl.
    /// The gain text amountNextLvl - amount appears when showBonus is set and the gain is not
    /// negative. Example: a 20-frame strip at level 4 of 10 puts the bar on 8 and the bonus on 10.
    /// </summary>
    public static void initializeFagIndicator(MovieClip progress, string name, string iconName, int amount, int amountNextLvl, int max, int curLvl, int maxLvl, bool showBonus)
    {
        initializeIndicator(progress, name, iconName, curLvl, maxLvl);
        MovieClip bonus = progress.getChildByName<MovieClip>("bonus");
        int frame = (int)((float)bonus.totalFrames * (float)(curLvl + 1) / maxLvl);
        
        // The clamp keeps the frame in 1..totalFrames. For example, level 10 of 10 asks for frame
        // 22 on a 20-frame strip and gets 20, and level 0 gets 1 rather than 0.
        frame = Mathf.Clamp(frame, 1, bonus.totalFrames);
        bonus.gotoAndStop(frame);
        if (showBonus && amountNextLvl - amount >= 0)
        {
            progress.getChildByName<TextField>("bonusTxt").text = "+ " + Converter.resourseFormat(amountNextLvl - amount);
        }
        else
        {
            progress.getChildByName<TextField>("bonusTxt").text = "";
        }
    }

    /// <summary>
    /// Value-driven bar: the main bar shows amount/max and the bonus strip amountNextLvl/max.
    /// Example: 20 frames with 15 of 60 gives frame 5, a next value of 24 gives frame 8, and the
    /// text reads "+ 9". A negative gain leaves the text empty.
    /// </summary>
    public static void initializeIndicator(MovieClip progress, string name, string iconName, int amount, int amountNextLvl, int max, bool showBonus)
    {
        initializeIndicator(progress, name, iconName, amount, max);
        MovieClip bonus = progress.getChildByName<MovieClip>("bonus");
        int frame = (int)((float)bonus.totalFrames * (float)amountNextLvl / max);
        frame = Mathf.Clamp(frame, 1, bonus.totalFrames);
        bonus.gotoAndStop(frame);
        if (showBonus && amountNextLvl-amount>=0)
        {
            progress.getChildByName<TextField>("bonusTxt").text = "+ " + Converter.resourseFormat(amountNextLvl - amount);
        }
        else
        {
            progress.getChildByName<TextField>("bonusTxt").text = "";
        }
    }

    /// <summary>
    /// Like the value-driven bar, except the gain text has no space after "+". It is shown whenever
    /// showBonus is set, negative gains included, and gets a "%" suffix when persent is true.
    /// </summary>
    public static void initializeIndicatorForResearch(MovieClip progress, string name, string iconName, int amount, int amountNextLvl, int max, bool showBonus, bool persent)
    {
        initializeIndicator(progress, name, iconName, amount, max);
        MovieClip bonus = progress.getChildByName<MovieClip>("bonus");
        int frame = (int)((float)bonus.totalFrames * (float)amountNextLvl / max);
        frame = Mathf.Clamp(frame, 1, bonus.totalFrames);
        bonus.gotoAndStop(frame);
        string s1 = persent ? "%" : "";
        if (showBonus )
        {
            progress.getChildByName<TextField>("bonusTxt").text = "+" + Converter.resourseFormat(amountNextLvl - amount) + s1;
        }
        else
        {
            progress.getChildByName<TextField>("bonusTxt").text = "";
        }
    }

    /// <summary>
    /// Base bar. It shows the container, sets caption and icon, resets bar and bonus to frame 1 and
    /// clears the bonus text when that field exists. It then sets bar frame = totalFrames * amount
    /// / max, clamped to 1..totalFrames. Example: a 50-frame bar with 7 of 10 goes to frame 35.
    /// </summary>
    public static void initializeIndicator(MovieClip progress, string name, string iconName, int amount, int max)
    {
        progress.gotoAndStop("visible");
        progress.getChildByName<TextField>("barText").text = name;
        progress.getChildByName<MovieClip>("icon").gotoAndStop(iconName);
        MovieClip bar = progress.getChildByName<MovieClip>("bar");
        bar.gotoAndStop(1);
        progress.getChildByName<MovieClip>("bonus").gotoAndStop(1);
        if (progress.getChildByName<TextField>("bonusTxt") != null)
        {
            progress.getChildByName<TextField>("bonusTxt").text = "";
        }
        int nextFrame = (int)((float)bar.totalFrames * (float)amount / max);
        nextFrame = Mathf.Clamp(nextFrame, 1, bar.totalFrames);
        bar.gotoAndStop(nextFrame);
    }

    /// <summary>
    /// Only makes the unlock panel visible; the name text is not written.
    /// </summary>
    private void initializeUnlock(MovieClip unlock, String name)
    {
        unlock.gotoAndStop("visible");
    }

    /// <summary>
    /// Frame script for the circle's "show" label. If a target is pending, it starts the flight,
    /// clears the target and both wait flags, and takes the circle off the stage.
    /// </summary>
    private void fly(CEvent e)
    {
        if (objectToFly != null)
        {
            camFly.FlyTo(objectToFly);
            objectToFly = null;
            needWaitServShip = false;
            needWaitServ = false;
            DeleteFromStage();
        }
    }


    // Delete from stage all video elements
    public void DeleteFromStage()
    {
        // Only the circle is removed here; the menu clips are removed in HideAll.
        OurStage.removeChild(circle);
    }

    /// <summary>
    /// Plays the click and marks a ship request as pending, which Update clears once
    /// EntityManager's coroutineGoS is false.
    /// </summary>
    private void ShipYardBuildButtonDispatcher(CEvent e)
    {
        if (canBuildSheep)
        {
            string shipCountText = shipBuildNum.text;
            int shipCount = int.Parse(shipCountText);
            (e.currentTarget as MovieClip).gotoAndPlay("click");
            AudioListButton.container.Play(AudioListButton.container.standard);
            needWaitServShip = true;
        }
    }

    /// <summary>
    /// Acts only when the button is "selected" (after a press through buttonDownSelect), no
    /// controller coroutine runs and upgradeButtonHide is false. The conditions are checked again
    /// at click time. On a pass the upgrade runs after the click animation. Otherwise the button
    /// goes back to idle and Upgrade is still called on the controller directly.
    /// </summary>
    private void buildMenuGradeButton_Dispatcher(CEvent e)
    {
        controll = GetControll();
        MovieClip thisClip = e.currentTarget as MovieClip;
        if (!controll.coroutineGo && thisClip.currentLabel.Equals("selected") && !upgradeButtonHide)
        {
            UpgradeAnswerAdapter answ = ConditionsChecker.CheckAllConditions(controll.Model, controll.Model.Level);
            if (answ.mAnswer)
            {
                AudioListButton.container.Play(AudioListButton.container.upgrade);
                thisClip.gotoAndPlay("click");
                (e.currentTarget as MovieClip).addFrameScript("endClick", switchAfterClickUpgrade);
            }
            else
            {
                thisClip.gotoAndStop("idle");
                controll.Upgrade();
            }
        }
    }

    /// <summary>
    /// The info panel opens after the click animation, unless a controller coroutine is running.
    /// </summary>
    private void infoButtonDispatcher(CEvent e)
    {
        controll = GetControll();
        if (!controll.coroutineGo)
        {
            (e.currentTarget as MovieClip).gotoAndPlay("click");
            AudioListButton.container.Play(AudioListButton.container.standard);
            (e.currentTarget as MovieClip).addFrameScript("endClick", switchAfterClickInfo);
        }
    }

    /// <summary>
    /// Selection blinking on the building stops before the click animation; the close paths in
    /// Update start it again.
    /// </summary>
    private void switchToBuildingSpecialMenu(CEvent e)
    {
        controll = GetControll();
        selectionController.blinkingOff(controll.gameObject);
        (e.currentTarget as MovieClip).gotoAndPlay("click");
        AudioListButton.container.Play(AudioListButton.container.standard);
        (e.currentTarget as MovieClip).addFrameScript("endClick", switchAfterClickSpecial);
    }

    /// <summary>
    /// Cancel plays its own sound and runs after the click animation. A running controller
    /// coroutine blocks it.
    /// </summary>
    private void buildMenuCancelButton_Dispatcher(CEvent e)
    {
        controll = GetControll();
        if (!controll.coroutineGo)
        {
            (e.currentTarget as MovieClip).gotoAndPlay("click");
            AudioListButton.container.Play(AudioListButton.container.cancel);
            (e.currentTarget as MovieClip).addFrameScript("endClick", switchAfterClickCancel);
        }
    }

    /// <summary>
    /// Prices the finish from the time left on the model's task, converted to credits (res3). When
    /// affordable, the finish runs after the click animation. Otherwise ProcessRequest is called
    /// for res3 with -1. The click animation plays in both cases.
    /// </summary>
    private void buildMenuFinishButton_Dispatcher(CEvent e)
    {
        controll = GetControll();
        MovieClip thisClip = e.currentTarget as MovieClip;
        if (thisClip.currentLabel.Equals("selected") && !controll.coroutineGo)
        {
            thisClip.gotoAndPlay("click");
            float timeCost = EntityManager.GetInstance().TaskQueue.getTimeForTask(controll.Model.GetType());
            UpgradeAnswerAdapter answ = ConditionsChecker.CheckAvailableResources(ResourseType.res3, Converter.TimeToCredit((int)timeCost));
            if (answ.mAnswer)
            {
                AudioListButton.container.Play(AudioListButton.container.finish);
                thisClip.addFrameScript("endClick", switchAfterClickFinish);
            }
            else
            {
                ConditionsChecker.ProcessRequest(ResourseType.res3, -1);
            }
        }
    }
    
	// Update is called once per frame
	void Update () 
    {
	    // Reply handling after a request, once the controller's coroutineGo is false. Finish OK →
	    // first-level menu. Upgrade OK → upgrading panel with timer. Finish failed → upgrading
	    // panel with timer. Upgrade failed → upgrade panel again. Nothing changes if no menu is
	    // open.
	    if (needWaitServ && controll != null && !controll.coroutineGo)
	    {   
			needWaitServ = false;
            
            // The panel that changes is the defence special clip for slots and the main clip
            // otherwise, the same choice SetTimer makes.
            if (controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
            {
                curTimerClip = defendPlatformSpecial;
            }
            else
            {
                curTimerClip = buildMenu_1_3;
            }

            CancelInvoke("SetTimer");
		    if (UniverseSystemInfo.selectionMenuState != UniverseSystemInfo.SelectionMenuState.Nothing)
		    {
		        if (controll.answ.mAnswer)
		        {
		            if (hideAddButton)
		            {
		                OpenFirstLevelStructureMenu(curTimerClip);
		            }
		            else
		            {
		                CloseLevel2MenuForStructure(curTimerClip);
		                InvokeRepeating("SetTimer", 0f, 1f);
		            }
		        }
		        else
		        {
		            if (hideAddButton)
		            {
		                CloseLevel2MenuForStructure(curTimerClip);
		                InvokeRepeating("SetTimer", 0f, 1f);
		            }
		            else
		            {
		                OpenUpgradeMenu(curTimerClip);
		            }
		        }
		        
		    }       
	    }
        // Ship requests only need the flag dropped; no panel changes.
        if (needWaitServShip && !EntityManager.GetInstance().coroutineGoS )
        {
            needWaitServShip = false;
        }

        // Tap handling runs only when the tutorial allows hiding and no full-screen shop menu is
        // open. Mouse y is flipped with Screen.height - y to match the top-left coordinates of the
        // UISizeFixer rectangles. The level blocks are separate ifs checked in order, so a later
        // block sees a state set by an earlier one on the same tap.
        if (Input.GetMouseButtonDown(0) && TutorialBuildingManager.canHideMenu && !MainShopMenu.isFullScreenMenu)
        {
        	// Level 1 is the first-level structure menu. Taps are ignored while the camera flies.
        	// A tap outside the structure menu and outside the second allowed area recentres the
        	// camera and hides everything.
        	if (UniverseSystemInfo.selectionMenuState == UniverseSystemInfo.SelectionMenuState.MenuLevel1)
            {
                if (!animManageCamera.fly)
                {
                    if (!UISizeFixer.rectForStructureMenu.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                    {
                        // For an upgrading building with a special menu, the allowed second area
                        // is rectSpecial; in every other case it is the gather area.
                        if (controll.Model.state == State.UPGRADING && CheckNeedSpecialMenu(controll.Model))
                        {
                            if (!UISizeFixer.rectSpecial.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                            {
                                camFly.centeringCamera();
                                HideAll();
                            }
                        }
                        else
                        {
                            if (!UISizeFixer.rectGather.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                            {
                                camFly.centeringCamera();
                                HideAll();
                            }
                        }
                    }
                }
            }
            // Level 2 with a special menu open: a tap outside that menu's areas closes it. The
            // shipyard, lab and hangar return to the structure menu with the circle back on stage.
            // The defence platform closes completely to Nothing.
            if (UniverseSystemInfo.selectionMenuState == UniverseSystemInfo.SelectionMenuState.MenuLevel2 )
            {
                if (specialMenuType != SpecialMenuType.Null)
                {
                    switch (specialMenuType)
                    {
                        case SpecialMenuType.shipYard:
                            if (!TestTapShipYardMenu(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                            {
                                openedInfoSY = false;
                                openedQueueSY = false;
                                ShowMainButtons();
                                QuickMenuHandlerScript.quickMenu.ShowOverviewBtn();
                                camManageFly.FlyToUpgrade();
                                selectionController.blinking(controll.gameObject);
                                specialMenuType = SpecialMenuType.Null;
                                shipYardSpecial.gotoAndStop(1);
                                OurStage.removeChild(shipYardSpecial);
                                OurStage.addChild(circle);
                                MainShopMenu.breackClip = buildMenu_1_3;
                                CloseLevel2MenuForStructure(buildMenu_1_3);
                            }
                            break;
                        case SpecialMenuType.researchLab:
                            if (!TestTapResearchLabMenu(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                            {
                                openedInfoRL = false;
                                ShowMainButtons();
                                QuickMenuHandlerScript.quickMenu.ShowOverviewBtn();
                                camManageFly.FlyToUpgrade();
                                selectionController.blinking(controll.gameObject);
                                specialMenuType = SpecialMenuType.Null;
                                researchLabSpecial.gotoAndStop(1);
                                OurStage.removeChild(researchLabSpecial);
                                OurStage.addChild(circle);
                                MainShopMenu.breackClip = buildMenu_1_3;
                                CloseLevel2MenuForStructure(buildMenu_1_3);
                            }
                            break;
                        case SpecialMenuType.defencePlatform:
                            if (!TestTapDefMenu(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                            {
                                ShowMainButtons();
                                QuickMenuHandlerScript.quickMenu.ShowOverviewBtn();
                                GetComponent<DefencePlatformSpecialMenu>().Close(defendPlatformSpecial);
                                specialMenuType = SpecialMenuType.Null;
                                camFly.centeringCamera();
                                UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.Nothing;
                                MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Null;
                            }
                            break;
                        case SpecialMenuType.hangar:
                            if (!TestTapHangarMenu(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                            {
                                ShowMainButtons();
                                QuickMenuHandlerScript.quickMenu.ShowOverviewBtn();
                                Camera.main.GetComponent<animManageCamera>().FlyToUpgrade();
                                selectionController.blinking(controll.gameObject);
                                specialMenuType = SpecialMenuType.Null;
                                hangarSpecial.gotoAndStop(1);
                                GetComponent<HangarMenu>().Close();
                                OurStage.removeChild(hangarSpecial);
                                OurStage.addChild(circle);
                                MainShopMenu.breackClip = buildMenu_1_3;
                                CloseLevel2MenuForStructure(buildMenu_1_3);
                            }
                            break;
                        default:
                            Debug.LogError("Try close special planetMenu ...unknown structure.");
                            break;
                    }
                }
                else
                {
                    // Level 2 without a special menu: a tap outside both the structure menu and
                    // the gather area steps back one level.
                    if (!UISizeFixer.rectForStructureMenu.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                    {
                        if (!UISizeFixer.rectGather.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                        {
                            Debug.Log("Close normal planetMenu");
                            CloseLevel2MenuForStructure(buildMenu_1_3);                            
                        }
                    }
                }
            }
            // Level 3 is the slot menu. With the type panel open, a tap outside it closes that
            // panel. For the totem slot, such a tap opens the defence special menu at level 2
            // instead. Without the type panel, a tap outside rectSlot returns to the defence
            // special menu.
            if (UniverseSystemInfo.selectionMenuState == UniverseSystemInfo.SelectionMenuState.MenuLevel3)
            {
                if (openTypes)
                {
                    if (!controll.GetType().Equals(typeof(TotemSlot1Controller)))
                    {
                        if (!UISizeFixer.rectTypes.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                        {
                            GetComponent<DefencePlatformSpecialMenu>().OpenMenuSlot(controll.gameObject);
                            openTypes = false;
                        }
                    }
                    if (controll.GetType().Equals(typeof(TotemSlot1Controller)))
                    {
                        if (!UISizeFixer.rectTypesTotem.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                        {
                            selectionController.blinkingOff(controll.gameObject);
                            MainShipModel mainShip = BuildManager.buildingObjectControllList
                                .Find(delegate(AbstractEconomicsObjectController elemList)
                                {
                                    return elemList.GetType().Equals(typeof(MainShipController));
                                }).Model as MainShipModel;
                            GetComponent<DefencePlatformSpecialMenu>().Open(defendPlatformSpecial, mainShip.Slot);
                            AudioListMenu.container.Play(AudioListMenu.container.open);
                            UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
                            Camera.main.GetComponent<animManageCamera>().FlyToUpgrade();
                            MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Special;
                            openTypes = false;
                        }
                    }
                }
                else
                {
                    if (!UISizeFixer.rectSlot.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                    {                        
                        selectionController.blinkingOff(controll.gameObject);
                        MainShipModel mainShip = BuildManager.buildingObjectControllList
                            .Find(delegate(AbstractEconomicsObjectController elemList)
                                {
                                    return elemList.GetType().Equals(typeof(MainShipController));
                                }).Model as MainShipModel;
                        GetComponent<DefencePlatformSpecialMenu>().Open(defendPlatformSpecial, mainShip.Slot);
                        AudioListMenu.container.Play(AudioListMenu.container.open);
                        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
                        Camera.main.GetComponent<animManageCamera>().FlyToUpgrade();
                        MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Special;
                    }
                }
            }
            // Level 4 is a slot's detail panel. A tap outside an open type panel closes that
            // panel; otherwise a tap outside rectSlot closes the detail panel back to level 3.
            if (UniverseSystemInfo.selectionMenuState == UniverseSystemInfo.SelectionMenuState.MenuLevel4)
            {
                if (openTypes && !UISizeFixer.rectTypes.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    GetComponent<DefencePlatformSpecialMenu>().OpenMenuSlot(controll.gameObject);
                    openTypes = false;
                }
                else
                {
                    if (!UISizeFixer.rectSlot.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                    {
                        CloseLevel2MenuForStructure(defendPlatformSpecial);
                        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel3;
                    }
                }                
            }
        }
	}

    /// <summary>
    /// A tap counts as inside when it hits the lab menu, or the lab's info panel while openedInfoRL
    /// is set.
    /// </summary>
    private bool TestTapResearchLabMenu(Vector2 vector2)
    {
        bool canFlyToPlanetMenu = false;
        if (UISizeFixer.rectForResearchLab.Contains(vector2))
        {
            canFlyToPlanetMenu = true;
        }
        else if (openedInfoRL && UISizeFixer.rectForResearchLabInfo.Contains(vector2))
        {
            canFlyToPlanetMenu = true;
        }
        return canFlyToPlanetMenu;
    }

    /// <summary>
    /// A tap counts as inside when it hits the ship list, or the info or queue panel while its flag
    /// is set.
    /// </summary>
    private bool TestTapShipYardMenu(Vector2 vector2)
    {
        bool canFlyToPlanetMenu = false;
        if (UISizeFixer.rectForShipYardShips.Contains(vector2))
        {
            canFlyToPlanetMenu = true;
        }
        else if ((openedInfoSY && UISizeFixer.rectForShipYardInfo.Contains(vector2)) || (openedQueueSY && UISizeFixer.rectForShipYardQueue.Contains(vector2)))
        {
            canFlyToPlanetMenu = true;
        }
        return canFlyToPlanetMenu;
    }

    /// <summary>
    /// Slot i counts only inside rectDefend(i+1) and only when that slot is built (level above 0).
    /// The totem rectangle counts in any case. slotObjectControllList must hold at least eight
    /// controllers.
    /// </summary>
    private bool TestTapDefMenu(Vector2 vector2)
    {
        bool canFlyToPlanetMenu = false;
        if (UISizeFixer.rectDefend1.Contains(vector2) && BuildManager.slotObjectControllList[0].Model.Level>0)
        {
            canFlyToPlanetMenu = true;
        }
        if (UISizeFixer.rectDefend2.Contains(vector2) && BuildManager.slotObjectControllList[1].Model.Level > 0)
        {
            canFlyToPlanetMenu = true;
        }
        if (UISizeFixer.rectDefend3.Contains(vector2) && BuildManager.slotObjectControllList[2].Model.Level > 0)
        {
            canFlyToPlanetMenu = true;
        }
        if (UISizeFixer.rectDefend4.Contains(vector2) && BuildManager.slotObjectControllList[3].Model.Level > 0)
        {
            canFlyToPlanetMenu = true;
        }
        if (UISizeFixer.rectDefend5.Contains(vector2) && BuildManager.slotObjectControllList[4].Model.Level > 0)
        {
            canFlyToPlanetMenu = true;
        }
        if (UISizeFixer.rectDefend6.Contains(vector2) && BuildManager.slotObjectControllList[5].Model.Level > 0)
        {
            canFlyToPlanetMenu = true;
        }
        if (UISizeFixer.rectDefend7.Contains(vector2) && BuildManager.slotObjectControllList[6].Model.Level > 0)
        {
            canFlyToPlanetMenu = true;
        }
        if (UISizeFixer.rectDefend8.Contains(vector2) && BuildManager.slotObjectControllList[7].Model.Level > 0)
        {
            canFlyToPlanetMenu = true;
        }
        if (UISizeFixer.rectDefendTotem.Contains(vector2))
        {
            canFlyToPlanetMenu = true;
        }
        return canFlyToPlanetMenu;
    }

    /// <summary>
    /// The hangar menu has a single hit rectangle.
    /// </summary>
    private bool TestTapHangarMenu(Vector2 vector2)
    {
        bool canFlyToPlanetMenu = false;
        if (UISizeFixer.rectHangar.Contains(vector2))
        {
            canFlyToPlanetMenu = true;
        }
        return canFlyToPlanetMenu;
    }

    /// <summary>
    /// Steps back from a level-2 panel: slots return to level 3, buildings to level 1. A NORMAL
    /// model reopens its first-level menu, except a level-0 building, which recentres and hides
    /// everything. An upgrading model plays "UpgradingSpecial" if it has a special menu and level
    /// above 0, else "Upgrading".
    /// </summary>
    public void CloseLevel2MenuForStructure(MovieClip clip)
    {
        controll = GetControll();
        if (controll != null)
        {
            if (controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
            {
                UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel3;
            }
            else
            {
                UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel1;
                MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Building;
            }
            if (controll.Model.state == State.NORMAL)
            {
                if (controll.Model.Level != 0 || controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
                {
                    OpenFirstLevelStructureMenu(clip);
                }
                else
                {
                    
                    camFly.centeringCamera();
                    HideAll();
                    
                }

            }
            else
            {
                if (CheckNeedSpecialMenu(controll.Model)  && controll.Model.Level > 0)
                {
                    clip.gotoAndPlay("UpgradingSpecial");
                }
                else
                {
                    clip.gotoAndPlay("Upgrading");
                }
            }
        } 
    }    


    /// <summary>
    /// Closes the menus. A NORMAL level-0 building also hides its Build_Upgrade child. The menu and
    /// shop states reset, then the clean-up for needHideGuiTarget runs. StandartBuilding parks and
    /// removes both menu clips, puts the circle back hidden and playing backwards, and sets
    /// dontPlayBackAudio. Blinking stops on the focused object.
    /// </summary>
    public void HideAll()
    {
        {
            if (controll != null && controll.Model.state == State.NORMAL && controll.Model.Level == 0 && !controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
            {
                controll.GetComponentInChildren<Build_Upgrade>().Hide();
            }
            UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.Nothing;
            MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Null;
            switch (needHideGuiTarget)
            {
                case MainGUIBuildings.GoloAbout:
                    circle.gotoAndPlay("idle");
                    circle.visible = false;
                    circle.playBackwards();
                    break;
                case MainGUIBuildings.ArkShip:
                    circle.gotoAndPlay("idle");
                    circle.visible = false;
                    circle.playBackwards();
                    break;
                case MainGUIBuildings.ResearchLab:
                    circle.gotoAndPlay("idle");
                    circle.visible = false;
                    circle.playBackwards();
                    break;
                case MainGUIBuildings.StandartBuilding:
                
                    controll = GetControll();
                    buildMenu_1_3.gotoAndStop(1);
                    OurStage.removeChild(buildMenu_1_3);
                    defendPlatformSpecial.gotoAndStop(1);
                    OurStage.removeChild(defendPlatformSpecial);
                    circle.gotoAndPlay("idle");
                    OurStage.addChild(circle);
                    circle.visible = false;
                    circle.playBackwards();
                    dontPlayBackAudio = true;
                    break;
                case MainGUIBuildings.ShipYard:
                    CancelInvoke("updateShipQueue");
                    break;
            }
            if (controll != null)
            {
                selectionController.blinkingOff(controll.gameObject);
            }
            specialMenuType = SpecialMenuType.Null;
            UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.Nothing;
        }
    }


    /// <summary>
    /// Opens the GUI for currentBuildingTarget and does nothing without a main camera. For
    /// StandartBuilding it adds the circle and the main clip, then picks the first panel. From the
    /// shop → "building" at level 2. NORMAL → first-level menu, or the special menu directly for a
    /// defence platform. Upgrading → "UpgradingSpecial" when the model has a special menu and level
    /// above 0, else "Upgrading".
    /// </summary>
    public void ShowAll()
    {
        if (Camera.main != null)
        {
            switch (currentBuildingTarget)
            {
                case MainGUIBuildings.ArkShip:
                    circle.gotoAndPlay(2);
                    circle.visible = true;
                    needHideGuiTarget = MainGUIBuildings.ArkShip;
                    break;
                case MainGUIBuildings.ResearchLab:
                    researchLabLabelsHandler.getRigthLables(0);
                    needHideGuiTarget = MainGUIBuildings.ResearchLab;
                    circle.gotoAndPlay(2);
                    circle.visible = true;
                    break;
                case MainGUIBuildings.StandartBuilding:
                    UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel1;
                    controll = GetControll();
                    OurStage.addChild(circle);

                    OurStage.addChild(buildMenu_1_3);
                    buildMenu_1_3.visible = true;

                    MainShopMenu.breackClip = buildMenu_1_3;
                    MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Building;
                    if (controll.Model.state == State.NORMAL)
                    {
                        if (isFromShop)
                        {
                            isFromShop = false;
                            buildMenu_1_3.gotoAndPlay("building");
                            UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
                        }
                        else
                        {
                            if (!controll.GetType().Equals(typeof(DefencePlatformController)))
                            {
                                OpenFirstLevelStructureMenu(buildMenu_1_3);
                            }
                            else
                            {
                                switchAfterClickSpecial(new CEvent(MouseEvent.CLICK));
                            }                         
                        }
                    }
                    else
                    {
                        if (isFromShop)
                        {
                            isFromShop = false;
                        }

                        if (CheckNeedSpecialMenu(controll.Model) && controll.Model.Level > 0)
                        {
                            buildMenu_1_3.gotoAndPlay("UpgradingSpecial");
                        }
                        else
                        {
                            buildMenu_1_3.gotoAndPlay("Upgrading");
                        }
                    }
                    // Gather icons are refreshed after the main clip is on stage, because
                    // checkNeedGather acts only while it is.
                    checkNeedGather();
                    circle.gotoAndPlay(2);
                    circle.visible = true;
                    needHideGuiTarget = MainGUIBuildings.StandartBuilding;
                    break;
                
                case MainGUIBuildings.ShipYard:
                    shipBuildNum.text = "0";
                    needHideGuiTarget = MainGUIBuildings.ShipYard;
                    break;
            }
        }
    }

    /// <summary>
    /// Slots and built buildings go to "Special" or "startMenu", chosen by CheckNeedSpecialMenu, at
    /// level 3 for slots and level 1 for buildings. A level-0 building goes straight to "building"
    /// at level 2.
    /// </summary>
    private void OpenFirstLevelStructureMenu(MovieClip clip)
    {
        controll = GetControll();
        if (controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
        {
            UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel3;
        }
        else
        {
            UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel1;
            MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Building;
        }
        if (controll.Model.Level!=0 || controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
        {
            if (CheckNeedSpecialMenu(controll.Model))
            {
                clip.gotoAndPlay("Special");
            }
            else
            {
                clip.gotoAndPlay("startMenu");
            }
            
        }
        else
        {
            clip.gotoAndPlay("building");
            UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel2;
        }
    }

    /// <summary>
    /// Runs directly and through delayed Invoke, but acts only while the main clip is on stage and
    /// the target is not a slot. It resets the four gather clips to idle when the first two exist.
    /// Outside visit mode it then shows the collect icon for resource bases of any level and for
    /// storages above level 0.
    /// </summary>
    private void checkNeedGather()
    {
        if (OurStage.contains(buildMenu_1_3) && !controll.GetType().IsSubclassOf(typeof(AbstractSlotController)))
        {
            if (buildMenu_1_3.getChildByName<MovieClip>("gatherRes1") != null && buildMenu_1_3.getChildByName<MovieClip>("gatherRes2") != null)
            {
                buildMenu_1_3.getChildByName<MovieClip>("gatherRes1").gotoAndStop("idle");
                buildMenu_1_3.getChildByName<MovieClip>("gatherRes2").gotoAndStop("idle");
                buildMenu_1_3.getChildByName<MovieClip>("planetsRes1").gotoAndStop("idle");
                buildMenu_1_3.getChildByName<MovieClip>("planetsRes2").gotoAndStop("idle");
            }
            if (!UniverseSystemInfo.visit)
            {
                if (controll.Model.GetType().IsSubclassOf(typeof(AbstractResourceBaseModel)))
                {
                    showGatherIcon(controll.Model);
                }
                if (controll.Model.GetType().IsSubclassOf(typeof(AbstractStorageModel)) && controll.Model.Level>0)
                {
                    showGatherIcon(controll.Model);
                }
            }
                      
        }
    }

    /// <summary>
    /// Matches the model type to its clip. ResourceBase1 and 2 use gatherRes1 and 2 with the mine
    /// flags; Storage1 and 2 use planetsRes1 and 2 with the map flags. "full" is true when stored
    /// amount ≥ capacity. Matching is by exact type.
    /// </summary>
    private void showGatherIcon(AbstractEconomicsObjectModel type)
    {
        if (type.GetType().Equals(typeof(ResourceBase1Model)))
        {
                MovieClip clipGather1 = buildMenu_1_3.getChildByName<MovieClip>("gatherRes1");
            bool full = EntityManager.GetInstance()._TotalR1InStorages>= EntityManager.GetInstance().TotalR1Capacity;
            gatherHandler(clipGather1, AdaptersManager.Instance().processingRes1, EntityManager.GetInstance().CanGatherRes1,full);             
        }
        if (type.GetType().Equals(typeof(ResourceBase2Model)))
         {
             MovieClip clipGather2 = buildMenu_1_3.getChildByName<MovieClip>("gatherRes2");
             bool full = EntityManager.GetInstance()._TotalR2InStorages >= EntityManager.GetInstance().TotalR2Capacity;
             gatherHandler(clipGather2, AdaptersManager.Instance().processingRes2, EntityManager.GetInstance().CanGatherRes2,full);  
         }
        if (type.GetType().Equals(typeof(Storage1Model)))
        {
              MovieClip clipGather2 = buildMenu_1_3.getChildByName<MovieClip>("planetsRes1");
            bool full = EntityManager.GetInstance()._TotalR1InStorages >= EntityManager.GetInstance().TotalR1Capacity;
            gatherHandler(clipGather2, AdaptersManager.Instance().processingRes1Map, EntityManager.GetInstance().CanGatherRes1Map,full);  
        }
        if (type.GetType().Equals(typeof(Storage2Model)))
        {
            MovieClip clipGather2 = buildMenu_1_3.getChildByName<MovieClip>("planetsRes2");
            bool full = EntityManager.GetInstance()._TotalR2InStorages >= EntityManager.GetInstance().TotalR2Capacity;
            gatherHandler(clipGather2, AdaptersManager.Instance().processingRes2Map, EntityManager.GetInstance().CanGatherRes2Map,full);  
        }
        
    }

    /// <summary>
    /// When collection is possible and none is running, it cancels pending rechecks, plays "show"
    /// and rewires the icon. Listeners are removed first so they do not stack. Below capacity the
    /// icon collects on click with press feedback; at capacity a click plays the full-storage note.
    /// If gathering is not possible, a recheck is queued in 5 s. In both negative cases the clip
    /// goes to frame 1.
    /// </summary>
    private void gatherHandler(MovieClip clip, bool processing, bool canGatherRes, bool isStorageFull)
    {
        if (!processing && canGatherRes)
        {
            CancelInvoke("checkNeedGather");
            clip.gotoAndPlay("show");
            
            clip.getChildByName<MovieClip>("collect").getChildByName<TextField>("txt").text =
                ScriptLocalization.Interface.collect_button;
            clip.getChildByName<MovieClip>("icon").removeAllEventListeners(MouseEvent.CLICK);
            AddUnselectionOnGather(clip.getChildByName<MovieClip>("icon"));
            if (!isStorageFull)
            {
                clip.getChildByName<MovieClip>("icon").gotoAndStop("full");
                AddSelectionOnGather(clip.getChildByName<MovieClip>("icon"));
                clip.getChildByName<MovieClip>("icon").addEventListener(MouseEvent.CLICK, clickOnFull);
            }
            else
            {
                clip.getChildByName<MovieClip>("icon").gotoAndStop("over_full");
                clip.getChildByName<MovieClip>("icon").addEventListener(MouseEvent.CLICK, clickOnOverFull);
                clip.getChildByName<MovieClip>("icon").addEventListener(MouseEvent.MOUSE_DOWN, buttonGatherSelect);
            }

        }
        else
        {
            if (!canGatherRes)
            {
                Invoke("checkNeedGather", 5f);
            }
            clip.gotoAndStop(1);
        }
    }

    /// <summary>
    /// At capacity a click only plays the "anim" note with the localized full-storage text; no
    /// collection starts.
    /// </summary>
    private void clickOnOverFull(CEvent e)
    {
        (e.currentTarget as MovieClip).gotoAndPlay("anim");
        (e.currentTarget as MovieClip).getChildByName<MovieClip>("fullStor").getChildByName<TextField>("fullTxt").text =
                ScriptLocalization.Interface.full_storage;
    }

    /// <summary>
    /// Starts collection for the resource named by the icon's parent and queues two rechecks, after
    /// 1 s and 40 s. Each Invoke fires on its own delay, so the order of the two calls does not
    /// matter.
    /// </summary>
    private void clickOnFull(CEvent e)
    {
        (e.currentTarget as MovieClip).gotoAndStop("selected");
        if ((e.currentTarget as MovieClip).parent.name == "gatherRes1")
        {
            AdaptersManager.Instance().GatherResources1();
            Invoke("checkNeedGather", 1f);
            Invoke("checkNeedGather", 40f);          
        }
        if ((e.currentTarget as MovieClip).parent.name == "gatherRes2")
        {
            AdaptersManager.Instance().GatherResources2();
            Invoke("checkNeedGather", 40f);
            Invoke("checkNeedGather", 1f);
        }
        if ((e.currentTarget as MovieClip).parent.name == "planetsRes1")
        {
            AdaptersManager.Instance().GatherResources1Map();
            Invoke("checkNeedGather", 1f);
            Invoke("checkNeedGather", 40f);
        }
        if ((e.currentTarget as MovieClip).parent.name == "planetsRes2")
        {
            AdaptersManager.Instance().GatherResources2Map();
            Invoke("checkNeedGather", 40f);
            Invoke("checkNeedGather", 1f);
        }
    }

    /// <summary>
    /// Exact type match for the four models with special menus: shipyard, research lab, defence
    /// platform and hangar. Subclasses of these do not count.
    /// </summary>
    private bool CheckNeedSpecialMenu(AbstractEconomicsObjectModel abstractEconomicsObjectModel)
    {
        bool res = false;
        Type type = abstractEconomicsObjectModel.GetType();
        if (abstractEconomicsObjectModel.GetType().Equals(typeof(ShipYardModel)) || abstractEconomicsObjectModel.GetType().Equals(typeof(ResearchLabModel)) ||
            abstractEconomicsObjectModel.GetType().Equals(typeof(DefencePlatformModel)) || abstractEconomicsObjectModel.GetType().Equals(typeof(HangarModel)))
        {
            res = true;
        }
        return res;
    }

    /// <summary>
    /// Stores the object for fly, forces the StandartBuilding target and hides the current menus.
    /// The flight itself starts later, when the circle's "show" frame script runs.
    /// </summary>
    public void PrepareAndFly(GameObject FlyObj)
    {
        AbstractEconomicsObjectModel model = FlyObj.GetComponent<AbstractEconomicsObjectController>().Model;
        currentBuildingTarget = MainGUIBuildings.StandartBuilding;
        objectToFly = FlyObj;
        HideAll();
    }

    /// <summary>
    /// The focused object is the CameraFly target while that component is enabled, else the slot
    /// held by animManageCamera. GetComponent returns null when that object has no
    /// AbstractEconomicsObjectController.
    /// </summary>
    private AbstractEconomicsObjectController GetControll()
    {
        GameObject curObj;
        if (camFly.enabled)
        {
            curObj = camFly.newTarget.gameObject;
        }
        else
        {
            curObj = camFly.GetComponent<animManageCamera>().curSlot;
        }
        return curObj.GetComponent<AbstractEconomicsObjectController>();
    }

    /// <summary>
    /// Blinks only from "idle", so a pressed or state-locked button keeps its frame.
    /// </summary>
    internal void BlinkBuildButton()
    {
        if (buildMenu_1_3.getChildByName<MovieClip>("upgradeButton") != null &&
            buildMenu_1_3.getChildByName<MovieClip>("upgradeButton").currentLabel == "idle")
        {
            buildMenu_1_3.getChildByName<MovieClip>("upgradeButton").gotoAndPlay("blink");
        }
    }

    /// <summary>
    /// The grade button lies inside the "buildMenu" child, so both levels are checked before
    /// blinking.
    /// </summary>
    internal void BlinkUpgradeButton()
    {
        MovieClip clip = buildMenu_1_3.getChildByName<MovieClip>("buildMenu");
        if (clip != null &&  clip.getChildByName<MovieClip>("buttonActiveGrade") != null &&
            clip.getChildByName<MovieClip>("buttonActiveGrade").currentLabel == "idle")
        {
            clip.getChildByName<MovieClip>("buttonActiveGrade").gotoAndPlay("blink");
        }
    }

    /// <summary>
    /// The finish button blinks only from "idle", as the other blink helpers do.
    /// </summary>
    internal void BlinkBoostButton()
    {
        if (buildMenu_1_3.getChildByName<MovieClip>("finishButton") != null &&
            buildMenu_1_3.getChildByName<MovieClip>("finishButton").currentLabel == "idle")
        {
            buildMenu_1_3.getChildByName<MovieClip>("finishButton").gotoAndPlay("blink");
        }
    }

    /// <summary>
    /// Restores the target saved in rememberState; ShowAll picks it up on its next call.
    /// </summary>
    internal void SelectPreviousState()
    {
        currentBuildingTarget = rememberState;
    }


    /// <summary>
    /// Add main shop button, map button and hide overview button
    /// </summary>
    public void ShowMainButtons()
    {
        // Comparisons use the enum order of tutorial phases: the shop button appears after Begin,
        // the map and quick-menu buttons after GradeArk. In visit mode only the visit back button
        // is added.
        if (!UniverseSystemInfo.visit)
        {
            if (TutorialBuildingManager.phase > TutorPhase.Begin)
            {
                FindObjectOfType<MainShopMenu>().AddShopButton();
            }
            if (TutorialBuildingManager.phase > TutorPhase.GradeArk)
            {
                FindObjectOfType<MapHandlerScript>().AddButton();
            }
            if (TutorialBuildingManager.phase > TutorPhase.GradeArk)
            {
                QuickMenuHandlerScript.quickMenu.ShowMainButtons();
            }
        }
        else
        {
            FindObjectOfType<MapHandlerScript>().AddVisitBackButton();
        }
    }

    /// <summary>
    /// Remove main shop button, map button and hide overview button
    /// </summary>
    public void HideMainButtons()
    {
        FindObjectOfType<MainShopMenu>().RemoveShopButton();
        FindObjectOfType<MapHandlerScript>().RemoveButton();
        QuickMenuHandlerScript.quickMenu.HideMainButtons();
        QuickMenuHandlerScript.quickMenu.HideOverviewBtn();
        // In visit mode the visit back button is removed as well.
        if (UniverseSystemInfo.visit)
        {
            FindObjectOfType<MapHandlerScript>().RemoveButton_Visit();
        }
    }

    /// <summary>
    /// Select number of frame in spell level clip
    /// </summary>
    public static void LevelForSpellClip(SpellType type, MovieClip curClip)
    {
        // The spell's research id selects the level. The frame is the frame of the "idle" label
        // plus that level; e.g. "idle" at frame 3 and level 2 gives frame 5.
        int level = UniverseSystemInfo.researchsLevels[SpellsInfo.spellResearchIdentificator[type]];
        MovieClip resLevel = curClip.getChildByName<MovieClip>("resLevel");
        resLevel.gotoAndStop(resLevel.getFrameLabel("idle") + level);
    }

    /// <summary>
    /// Highlights the clip every frame until the tutorial step number changes.
    /// </summary>
    public void SelectBtnEachFrame(MovieClip clip)
    {
        StartCoroutine(SelectClipEachFrame(clip));
    }

    /// <summary>
    /// Checks once per frame, at the end of the frame. A frame is skipped when the tutorial shield
    /// clip shares the clip's parent. The loop ends when the tutorial step differs from the one
    /// captured at the start.
    /// </summary>
    IEnumerator SelectClipEachFrame(MovieClip clip) // creating coroutine
    {
        UnityEngine.MonoBehaviour.print("start coroutine");
        int curStep = TutorialBuildingManager.curStepNumber;
        while (clip != null && curStep == TutorialBuildingManager.curStepNumber)
        {
            if (!clip.parent.contains(TutorFlashMenu.shieldClip))
            {
                TutorFlashMenu.SelectElement(clip);
            }
            yield return new WaitForEndOfFrame();
        }
        UnityEngine.MonoBehaviour.print("end coroutine");
    }

    public void SelectClipsEachFrame(List<MovieClip> clips)
    {
        StartCoroutine(SelectClipsNewEachFrame(clips));
    }

    /// <summary>
    /// The stop and skip tests look only at the first clip, and the whole list is highlighted
    /// together. An empty list ends at once.
    /// </summary>
    IEnumerator SelectClipsNewEachFrame(List<MovieClip> clips) // creating coroutine
    {
        UnityEngine.MonoBehaviour.print("start coroutine");
        int curStep = TutorialBuildingManager.curStepNumber;
        if (clips.Count > 0)
        {
            while (clips[0] != null && curStep == TutorialBuildingManager.curStepNumber)
            {
                if (!clips[0].parent.contains(TutorFlashMenu.shieldClip))
                {
                    TutorFlashMenu.SelectElements(clips);
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// Closes the shipyard special menu outside the tap handling. It resets the panel flags and the
    /// menu type, parks and removes the clip, and restores the shop button through the MainShopMenu
    /// under the main camera. It leaves selectionMenuState and the circle unchanged.
    /// </summary>
    public void CloseShipyardSpecial()
    {        
        openedInfoSY = false;
        openedQueueSY = false;
        specialMenuType = SpecialMenuType.Null;
        shipYardSpecial.gotoAndStop(1);
        OurStage.removeChild(shipYardSpecial);
        Camera.main.GetComponentInChildren<MainShopMenu>().AddShopButton();
    }

}
