/*
 * Builds and runs the overlay menus of the galaxy map: planet info, system scan, debris gathering,
 * wormhole entry and the map event journal. Start creates each MovieClip once, scales it to the
 * screen height, parks it on frame 1 and, for all but the journal, registers a "show" frame
 * script. Each Set method adds or removes its clip from the stage and stores the selected data in
 * a field before playing "show", because the frame script reads that field to fill in texts and
 * attach click handlers. Click handlers play a sound, check fleet or resources, and pass requests
 * to AdaptersManager. Paired helpers attach and detach press feedback that works by switching
 * frame labels.
 */
using GlobalMap;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.DataModel;


public class PlanetMenu3D : MonoBehaviour
{

    public Stage stage;    //контейнер для displayObjectContainer

    /// <summary>
    /// Created once in Start and reused on every open. It is added to and removed from the stage
    /// rather than rebuilt, so handlers attached to its children persist between openings.
    /// </summary>
    private MovieClip planetMenu;


    public int selectPlanetNum;//выделенная планета в сйсмеме
    public LayerMask maskForPlanetMenu;//маска для слоя панели информации
    public LayerMask maskForPlanet;//маска для слоя с планетами

    public Camera mapCamera;

    public GameObject selectPref;
    GameObject selectPlanet;

    int selectedPlanetId;//выделенная планета на карте
    int selectedSystemId;//выделенная  система на карте

    /// <summary>
    /// Looked up again each time the planet menu reaches its "show" frame, together with
    /// scoutButton.
    /// </summary>
    MovieClip attackButton;

    public DataLayer.DBPlanet _selectedPlanetData;//данные выделенной планеты на карте

    private NetworkLayer.NWManagerProxy _managerProxy;



    public MovieClip systemMenu;
    float systemRectW = 600f;
    float systemRectH = 250f;

    private GMSolarSystemController _selectedSystemControll;//данные выделенной солнечной системы

    /// <summary>
    /// Found in Start. SetMapEventMenu uses it to look up a planet's current data by system and
    /// planet number.
    /// </summary>
    private GMController gmControll;

    MovieClip scoutButton;




    /// <summary>
    /// Has no "show" frame script, unlike the other menus. SetMapEventMenu fills it directly after
    /// starting playback.
    /// </summary>
    MovieClip mapEventMenu;
    public MovieClip debrisMenu;
    private DebrisInfo _selectedDebrisData;
    /// <summary>
    /// Holds the running debris countdown coroutine, so SetDebrisMenu can stop it before the menu
    /// is reopened or closed.
    /// </summary>
    private IEnumerator timerForDebris;

    /// <summary>
    /// Set by SetWormHoleMenu and read by both the "show" frame script and the enter button
    /// handler.
    /// </summary>
    private WormHoleData _selectedWormHoleData;
    private MovieClip wormHoleMenu;


    // Use this for initialization
    void Start()
    {


        _managerProxy = MonoSingleton<NetworkLayer.NWManagerProxy>.Instance;



        selectPlanetNum = -1;


        gmControll = FindObjectOfType<GMController>();


        // The stage comes from a MovieClipOverlayCameraBehaviour on the same GameObject. It must
        // exist before any Set method runs, since they all add to or remove from it.
        stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;


        planetMenu = new MovieClip(UISizeFixer.swfPath + "planet_menu");
        // Anchors the clip at bottom centre. The scale is screen height divided by 1536, so on a
        // 768 px tall screen the clip is drawn at half size (0.5) and on a 1536 px screen at full
        // size.
        planetMenu.x = Screen.width / 2;
        planetMenu.y = Screen.height;
        planetMenu.scaleX = Screen.height / 1536f;
        planetMenu.scaleY = planetMenu.scaleX;
        planetMenu.looping = false;
        // Parks the clip on frame 1 and stops all nested animation, so nothing plays until a Set
        // method calls gotoAndPlay("show").
        planetMenu.gotoAndStop(1);
        // The callback runs when the playhead reaches the "show" label, which happens only after
        // SetPlanetMenu has stored _selectedPlanetData.
        planetMenu.addFrameScript("show", initPlanetMenuInfo);
        planetMenu.stopAll();


        systemMenu = new MovieClip(UISizeFixer.swfPath + "buy_button");
        systemMenu.x = Screen.width / 2;
        systemMenu.y = Screen.height;
        systemMenu.scaleX = Screen.height / 1536f;
        systemMenu.scaleY = systemMenu.scaleX;
        systemMenu.looping = false;
        systemMenu.gotoAndStop(1);
        // initSystemMenu reads _selectedSystemControll, so SetSystemMenu must assign it before
        // playing this label.
        systemMenu.addFrameScript("show", initSystemMenu);
        systemMenu.stopAll();


        mapEventMenu = new MovieClip(UISizeFixer.swfPath + "planet_menu_journal");
        mapEventMenu.x = Screen.width / 2;
        mapEventMenu.y = Screen.height;
        mapEventMenu.scaleX = Screen.height / 1536f;
        mapEventMenu.scaleY = mapEventMenu.scaleX;
        mapEventMenu.looping = false;
        mapEventMenu.gotoAndStop(1);
        // No frame script is registered here, because SetMapEventMenu writes the journal content
        // right after playing "show".
        mapEventMenu.stopAll();


#region debris
        debrisMenu = new MovieClip(UISizeFixer.swfPath + "debris_menu");
        debrisMenu.x = Screen.width / 2;
        debrisMenu.y = Screen.height;
        debrisMenu.scaleX = Screen.height / 1536f;
        debrisMenu.scaleY = debrisMenu.scaleX;
        debrisMenu.looping = false;
        debrisMenu.gotoAndStop(1);
        debrisMenu.addFrameScript("show", initDebrisMenuInfo);
        debrisMenu.stopAll();
#endregion


#region wormhole
        wormHoleMenu = new MovieClip(UISizeFixer.swfPath + "hole_menu");
        wormHoleMenu.x = Screen.width / 2;
        wormHoleMenu.y = Screen.height;
        wormHoleMenu.scaleX = Screen.height / 1536f;
        wormHoleMenu.scaleY = debrisMenu.scaleX;
        wormHoleMenu.looping = false;
        wormHoleMenu.gotoAndStop(1);
        wormHoleMenu.addFrameScript("show", initWormHoleMenuInfo);
        wormHoleMenu.stopAll();
#endregion

    }





    /// <summary>
    /// Opening with a null planet does nothing: the clip is not added and the old selection is
    /// kept. Closing ignores planetData and always returns the clip to "idle" before taking it off
    /// the stage.
    /// </summary>
    internal void SetPlanetMenu(bool planetMenuOpen, DataLayer.DBPlanet planetData)
    {
        if (planetMenuOpen)
        {
            if (planetData != null)
            {
                stage.addChild(planetMenu);
                // Must be assigned before gotoAndPlay, because reaching "show" runs
                // initPlanetMenuInfo, which reads this field.
                _selectedPlanetData = planetData;
                planetMenu.gotoAndPlay("show");
            }
        }
        else
        {
            planetMenu.gotoAndStop("idle");
            stage.removeChild(planetMenu);
        }
    }

    /// <summary>
    /// Any running countdown is stopped first, on both open and close, so that only one coroutine
    /// ever writes to the debris menu.
    /// </summary>
    internal void SetDebrisMenu(bool show, DebrisInfo debrisInfo)
    {
        if (timerForDebris != null)
        {
            StopCoroutine(this.timerForDebris);
            timerForDebris = null;
        }

        if (show)
        {
            if (debrisInfo != null)
            {
                // The data is stored before playback for the same reason as in SetPlanetMenu:
                // initDebrisMenuInfo reads _selectedDebrisData when "show" is reached.
                stage.addChild(debrisMenu);
                _selectedDebrisData = debrisInfo;
                debrisMenu.gotoAndPlay("show");
            }
        }
        else
        {
            debrisMenu.gotoAndStop("idle");
            stage.removeChild(debrisMenu);
        }
    }

    /// <summary>
    /// Follows the same open and close pattern as SetPlanetMenu. A null wormHoleInfo on open is
    /// ignored.
    /// </summary>
    internal void SetWormHoleMenu(bool show, WormHoleData wormHoleInfo)
    {
        if (show)
        {
            if (wormHoleInfo != null)
            {
                stage.addChild(wormHoleMenu);
                _selectedWormHoleData = wormHoleInfo;
                wormHoleMenu.gotoAndPlay("show");
            }
        }
        else
        {
            wormHoleMenu.gotoAndStop("idle");
            stage.removeChild(wormHoleMenu);
        }
    }



    /// <summary>
    /// On open, the menu is placed over the system on screen and the system's own UI is hidden. On
    /// close, that UI is restored, unless the controller passed in is the selected one, and the
    /// selection is cleared. Passing null, as OpenSystem does, always restores it.
    /// </summary>
    internal void SetSystemMenu(bool systemMenuOpen, GMSolarSystemController systemControll)
    {
        if (systemMenuOpen)
        {
            if (systemControll != null)
            {
                AudioListMenu.container.Play(AudioListMenu.container.open);

                stage.addChild(systemMenu);
                _selectedSystemControll = systemControll;

                // WorldToScreenPoint measures y from the bottom of the screen, while the stage
                // measures from the top, so y is flipped. For example, on a 1080 px screen a point
                // at y = 300 ends up at stage y = 780.
                Vector2 systemPosition = (Vector2)mapCamera.WorldToScreenPoint(systemControll.transform.position);
                systemPosition.y = Screen.height - systemPosition.y;

                systemMenu.x = systemPosition.x;
                systemMenu.y = systemPosition.y;
                systemMenu.gotoAndPlay("show");
                // The scan button is forced to "end", which is the resting label that the press
                // feedback from AddSelectionOnButton expects.
                systemMenu.getChildByName<MovieClip>("buyButton").gotoAndStop("end");
                systemMenu.getChildByName<MovieClip>("buyButton").getChildByName<TextField>("buttonTxt").text = ScriptLocalization.Map_Combat.scan_button;
                _selectedSystemControll.ShowHiden_UI(false);
            }
        }
        else
        {
            systemMenu.gotoAndStop("idle");
            stage.removeChild(systemMenu);
            // The comparison runs before the field is cleared. That order matters: clearing first
            // would lose the controller whose UI must be shown again.
            if (_selectedSystemControll != null && _selectedSystemControll != systemControll)
            {
                _selectedSystemControll.ShowHiden_UI(true);
            }

            _selectedSystemControll = null;
        }
    }

    /// <summary>
    /// Uses the same screen placement as SetSystemMenu but jumps to "selected" instead of "show".
    /// Because of that, initSystemMenu does not run and _selectedSystemControll is left unchanged.
    /// </summary>
    internal void SetSelectedSystemMenu(bool systemMenuOpen, GMSolarSystemController systemControll)
    {
        if (systemMenuOpen)
        {
            if (systemControll != null)
            {
                stage.addChild(systemMenu);

                Vector2 systemPosition = (Vector2)mapCamera.WorldToScreenPoint(systemControll.transform.position);
                systemPosition.y = Screen.height - systemPosition.y;

                systemMenu.x = systemPosition.x;
                systemMenu.y = systemPosition.y;
                systemMenu.gotoAndStop("selected");
                // Restarts the child "effect" animation from frame 1 on every call, even when the
                // menu is already on the stage.
                systemMenu.getChildByName<MovieClip>("effect").gotoAndPlay(1);
            }
        }
        else
        {
            systemMenu.gotoAndStop("idle");
            stage.removeChild(systemMenu);
        }
    }



    #region Planet Menu Logic
    /// <summary>
    /// Runs each time the planet menu reaches "show". It rebuilds the whole panel from
    /// _selectedPlanetData: uncaptured planets are handled by PlanetType, and captured planets show
    /// the player's own map production. Click listeners on the attack and scout buttons are added
    /// on each run.
    /// </summary>
    private void initPlanetMenuInfo(CEvent e)
    {

        attackButton = planetMenu.getChildByName<MovieClip>("attack");
        attackButton.addEventListener(MouseEvent.CLICK, attackButtonDispatcher);

        scoutButton = planetMenu.getChildByName<MovieClip>("scoutButton");
        scoutButton.addEventListener(MouseEvent.CLICK, scoutButtonDispatcher);

        // Resets the "no fleet" warning so a warning from an earlier attack attempt is not still
        // visible.
        planetMenu.getChildByName<MovieClip>("noFleet").gotoAndStop(1);

        if (_selectedPlanetData != null)
        {
            AudioListMenu.container.Play(AudioListMenu.container.open);

            MovieClip fleetBar;

            if (!_selectedPlanetData.Captured)
            {
                switch (_selectedPlanetData.PlanetType)
                {
                    // The player's own planet shows no fleet or action buttons, only production
                    // and storage for the map and for the main base.
                    case DataLayer.PlanetType.Player:
                        ShowFleet(false);
                        attackButton.gotoAndStop("hide");
                        scoutButton.gotoAndStop("hide");
                        planetMenu.getChildByName<MovieClip>("opponent").gotoAndStop("main");
                        fleetBar = planetMenu.getChildByName<MovieClip>("opponent").getChildByName<MovieClip>("bar1");
                        fleetBar.gotoAndStop("show");
                        fleetBar.getChildByName<TextField>("main").text = ScriptLocalization.Map_Combat.map_planet_menu_main + ":";
                        fleetBar.getChildByName<TextField>("colonies").text = ScriptLocalization.Map_Combat.map_planet_menu_colonies + ":";
                        // Each model is found by the exact runtime type of its controller. The
                        // list is assumed to contain every one of these controllers, because
                        // .Model is read directly from the result of Find.
                        ResourceBase1Model bm1 = (ResourceBase1Model)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(ResourceBase1Controller))).Model;
                        ResourceBase2Model bm2 = (ResourceBase2Model)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(ResourceBase2Controller))).Model;
                        Resource1MapModel pm1 = (Resource1MapModel)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Resource1MapController))).Model;
                        Resource2MapModel pm2 = (Resource2MapModel)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Resource2MapController))).Model;
                        // Map production is the per-planet hourly rate multiplied by the number of
                        // captured planets. For example, 120 per hour over 3 planets shows 360,
                        // cast to int.
                        fleetBar.getChildByName<TextField>("barText").text = "" + (int)(pm1.ProductionPerHour * UniverseSystemInfo.CapturedPlanetAmount);
                        fleetBar.getChildByName<TextField>("barText2").text = "" + (int)(pm2.ProductionPerHour * UniverseSystemInfo.CapturedPlanetAmount);
                        // Shows current resources against capacity as "stored/capacity", with both
                        // sides passed through Converter.resourseFormat.
                        fleetBar.getChildByName<TextField>("storText").text = "" + Converter.resourseFormat(((int)EntityManager.GetInstance().R1InMap)) + "/" + Converter.resourseFormat((int)pm1.Capacity);
                        fleetBar.getChildByName<TextField>("storText2").text = "" + Converter.resourseFormat(((int)EntityManager.GetInstance().R2InMap)) + "/" + Converter.resourseFormat((int)pm2.Capacity);
                        fleetBar.getChildByName<TextField>("mainbarText").text = "" + (int)bm1.ProductionPerHour;
                        fleetBar.getChildByName<TextField>("mainbarText2").text = "" + (int)bm2.ProductionPerHour;
                        fleetBar.getChildByName<TextField>("mainstorText").text = "" + Converter.resourseFormat(((int)EntityManager.GetInstance().R1InMine)) + "/" + Converter.resourseFormat((int)bm1.Capacity);
                        fleetBar.getChildByName<TextField>("mainstorText2").text = "" + Converter.resourseFormat(((int)EntityManager.GetInstance().R2InMine)) + "/" + Converter.resourseFormat((int)bm2.Capacity);
                        break;
                    case DataLayer.PlanetType.NPC:
                        ShowFleet(true);
                        attackButton.gotoAndPlay("show");
                        attackButton.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.map_attack;
                        // The cost shown here is the same Converter.AttackToCoins value that
                        // attackButtonDispatcher checks against TotalR1InStorages.
                        attackButton.getChildByName<TextField>("attackCost").text = Converter.AttackToCoins().ToString();
                        AddSelectionOnButton(attackButton);
                        // Scouting pirate planets is offered only from the Mine1 tutorial
                        // phase onward.
                        if (TutorialBuildingManager.phase >= TutorPhase.Mine1)
                        {
                            scoutButton.gotoAndPlay("show");
                            scoutButton.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.map_scout;
                            AddSelectionOnButton(scoutButton);
                        }
                        else
                        {
                            scoutButton.gotoAndStop("hide");
                        }
                        // The "opponent" clip jumps to a label named after the enum value, so the
                        // asset needs labels matching "NPC" and "Opponent".
                        planetMenu.getChildByName<MovieClip>("opponent").gotoAndStop(_selectedPlanetData.PlanetType.ToString());
                        planetMenu.getChildByName<MovieClip>("opponent").getChildByName<TextField>("piratesText").text = ScriptLocalization.Map_Combat.map_pirates;
                        planetMenu.getChildByName<MovieClip>("opponent").getChildByName<TextField>("player").text = _selectedPlanetData.Name.ToUpper();
                        planetMenu.getChildByName<MovieClip>("opponent").getChildByName<TextField>("level").text = "" + _selectedPlanetData.Level;
                        // At step 5 of the Revenge tutorial the whole planet menu is highlighted.
                        // attackButtonDispatcher then moves that tutorial on to step 6.
                        if (TutorialBuildingManager.phase == TutorPhase.Revenge && TutorialBuildingManager.curStepNumber == 5)
                        {
                            TutorFlashMenu.SelectRootElement(planetMenu);
                        }
                        break;
                    case DataLayer.PlanetType.Opponent:
                        ShowFleet(true);
                        attackButton.gotoAndPlay("show");
                        attackButton.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.map_attack;
                        attackButton.getChildByName<TextField>("attackCost").text = Converter.AttackToCoins().ToString();
                        AddSelectionOnButton(attackButton);

                        scoutButton.gotoAndPlay("show");
                        scoutButton.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.map_scout;
                        AddSelectionOnButton(scoutButton);

                        planetMenu.getChildByName<MovieClip>("opponent").gotoAndStop(_selectedPlanetData.PlanetType.ToString());
                        planetMenu.getChildByName<MovieClip>("opponent").getChildByName<TextField>("piratesText").text = ScriptLocalization.Map_Combat.map_player;
                        planetMenu.getChildByName<MovieClip>("opponent").getChildByName<TextField>("player").text = _selectedPlanetData.Name.ToUpper();
                        planetMenu.getChildByName<MovieClip>("opponent").getChildByName<TextField>("level").text = "" + _selectedPlanetData.Level;
                        MovieClip changeOpponent = planetMenu.getChildByName<MovieClip>("opponent").getChildByName<MovieClip>("find");
                        // A value of zero or less shows the change-opponent button with its click
                        // and press handlers. A positive value hides it and removes its press
                        // feedback.
                        if (_selectedPlanetData.ChangeOpponent <= 0)
                        {
                            changeOpponent.gotoAndStop("idle");
                            changeOpponent.getChildByName<TextField>("findText").text = ScriptLocalization.Map_Combat.map_change_opponent;
                            changeOpponent.addEventListener(MouseEvent.CLICK, FindNewOpponent);
                            AddSelectionOnButton_idle(changeOpponent);
                        }
                        else
                        {
                            changeOpponent.gotoAndStop("hide");
                            AddUnselectionOnButton_idle(changeOpponent);
                        }
                        break;
                    // Any other planet type gets an empty panel, with both action buttons hidden
                    // and their press feedback removed.
                    default:
                        ShowFleet(false);
                        planetMenu.getChildByName<MovieClip>("opponent").gotoAndStop("idle");
                        fleetBar = planetMenu.getChildByName<MovieClip>("opponent").getChildByName<MovieClip>("bar1");
                        fleetBar.gotoAndStop("idle");
                        attackButton.gotoAndStop("hide");
                        scoutButton.gotoAndStop("hide");
                        AddUnselectionOnButton(attackButton);
                        AddUnselectionOnButton(scoutButton);
                        break;
                }
            }
            else
            {
                // A captured planet offers no actions. It shows the captured-planet name and the
                // per-planet hourly production of both map resources.
                planetMenu.getChildByName<MovieClip>("opponent").gotoAndStop("idle");
                attackButton.gotoAndStop("hide");
                scoutButton.gotoAndStop("hide");
                AddUnselectionOnButton(attackButton);
                AddUnselectionOnButton(scoutButton);
                planetMenu.getChildByName<MovieClip>("opponent").getChildByName<TextField>("player").text = ScriptLocalization.Map_Combat.map_captured_planet_name;
                planetMenu.getChildByName<MovieClip>("opponent").getChildByName<TextField>("level").text = "" + _selectedPlanetData.Level;
                fleetBar = planetMenu.getChildByName<MovieClip>("opponent").getChildByName<MovieClip>("bar1");
                fleetBar.gotoAndStop("show");

                Resource1MapModel pm1 = (Resource1MapModel)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Resource1MapController))).Model;
                Resource2MapModel pm2 = (Resource2MapModel)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Resource2MapController))).Model;
                int res1PerHour = (int)pm1.ProductionPerHour;
                int res2PerHour = (int)pm2.ProductionPerHour;

                // A storage building at level 0 shows the "needStor" warning for that resource.
                // Any level above 0 hides it.
                if (((Storage1Model)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Storage1Controller))).Model).Level > 0)
                    fleetBar.getChildByName<MovieClip>("needStor1").gotoAndStop("idle");
                else
                    fleetBar.getChildByName<MovieClip>("needStor1").gotoAndStop("show");
                if (((Storage2Model)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Storage2Controller))).Model).Level > 0)
                    fleetBar.getChildByName<MovieClip>("needStor2").gotoAndStop("idle");
                else
                    fleetBar.getChildByName<MovieClip>("needStor2").gotoAndStop("show");

                fleetBar.getChildByName<TextField>("barText").text = "" + res1PerHour;
                fleetBar.getChildByName<TextField>("barText2").text = "" + res2PerHour;
            }
        }
    }

    /// <summary>
    /// Shows or hides the fleet indicator. When shown, it compares the space used by the fleet with
    /// the shipyard capacity and picks the "notFull" or "full" layout.
    /// </summary>
    private void ShowFleet(bool show)
    {
        MovieClip fleetIndicator = planetMenu.getChildByName<MovieClip>("fleetIndicator");
        if (show)
        {
            fleetIndicator.gotoAndStop("show");
            MovieClip fleetContainer = fleetIndicator.getChildByName<MovieClip>("fleet");
            int fleetSpace = 0;
            // Only ShipType values 1 to 6 are counted, and value 0 is skipped. Used space is the
            // ship count times that type's Space. For example, 3 ships with Space 2 plus 1 ship
            // with Space 5 gives 11.
            for (int i = 1; i < 7; i++)
            {
                if (UniverseSystemInfo.Ships[(ShipType)i] > 0)
                {
                    fleetSpace += UniverseSystemInfo.Ships[(ShipType)i] * FleetInfo.GetShipCosts((ShipType)i).Space;
                }
            }
            int shipyardCapacity = ((ShipYardModel)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(ShipYardController))).Model).Capacity;
            // Used space strictly below capacity shows "notFull". Equal or above shows "full", so
            // 20 used of 20 counts as full.
            if (fleetSpace < shipyardCapacity)
            {
                fleetContainer.gotoAndStop("notFull");
                fleetContainer.getChildByName<TextField>("amount").text = fleetSpace.ToString();
            }
            else
            {
                fleetContainer.gotoAndStop("full");
                fleetContainer.getChildByName<TextField>("full").text = fleetSpace.ToString();
            }
            fleetContainer.getChildByName<TextField>("space").text = shipyardCapacity.ToString();
        }
        else
        {
            fleetIndicator.gotoAndStop("idle");
        }
    }

    #endregion






    #region Worm Hole Menu Logic
    /// <summary>
    /// Runs when the wormhole menu reaches "show". It repeats the fleet space calculation from
    /// ShowFleet against this menu's own "fleet" clip, then sets up the enter button at the
    /// wormhole entry price.
    /// </summary>
    private void initWormHoleMenuInfo(CEvent e)
    {
        if (_selectedWormHoleData != null)
        {
            AudioListMenu.container.Play(AudioListMenu.container.open);
            MovieClip fleetContainer = wormHoleMenu.getChildByName<MovieClip>("fleet");
            int fleetSpace = 0;
            for (int i = 1; i < 7; i++)
            {
                if (UniverseSystemInfo.Ships[(ShipType)i] > 0)
                {
                    fleetSpace += UniverseSystemInfo.Ships[(ShipType)i] * FleetInfo.GetShipCosts((ShipType)i).Space;
                }
            }
            int shipyardCapacity = ((ShipYardModel)BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(ShipYardController))).Model).Capacity;
            if (fleetSpace < shipyardCapacity)
            {
                fleetContainer.gotoAndStop("notFull");
                fleetContainer.getChildByName<TextField>("amount").text = fleetSpace.ToString();
            }
            else
            {
                fleetContainer.gotoAndStop("full");
                fleetContainer.getChildByName<TextField>("full").text = fleetSpace.ToString();
            }
            fleetContainer.getChildByName<TextField>("space").text = shipyardCapacity.ToString();


            // Resets the no-fleet warning left over from an earlier failed entry attempt.
            wormHoleMenu.getChildByName<MovieClip>("noFleet").gotoAndStop(1);

            wormHoleMenu.getChildByName<TextField>("holeType").text = ScriptLocalization.Wormholes.hole_type;
            wormHoleMenu.getChildByName<TextField>("warning").text = ScriptLocalization.Wormholes.hole_warning;


            wormHoleMenu.getChildByName<MovieClip>("enter").gotoAndPlay("show");
            wormHoleMenu.getChildByName<MovieClip>("enter").getChildByName<TextField>("btnText").text = ScriptLocalization.Wormholes.hole_enter;
            wormHoleMenu.getChildByName<MovieClip>("enter").getChildByName<TextField>("attackCost").text = Converter.AttackWormHoleToCoins().ToString();
            // The listener is added on every show of the menu, along with the press feedback below
            // it.
            wormHoleMenu.getChildByName<MovieClip>("enter").addEventListener(MouseEvent.CLICK, enterHoleButtonDispatcher);

            AddSelectionOnButton(wormHoleMenu.getChildByName<MovieClip>("enter"));
        }
    }
    #endregion

    #region Debris Menu Logic

    /// <summary>
    /// Runs when the debris menu reaches "show". A remTime of 0 or less shows the gather panel. A
    /// positive remTime shows the in-progress panel with a cancel button and starts a countdown
    /// coroutine.
    /// </summary>
    private void initDebrisMenuInfo(CEvent e)
    {
        if (_selectedDebrisData != null)
        {
            AudioListMenu.container.Play(AudioListMenu.container.open);

            int debrisCost = DebrisParam.GetDebrisCost(_selectedDebrisData.debrisType);
            int debrisTime = DebrisParam.GetDebrisTime(_selectedDebrisData.debrisType);
            int debrisRes = DebrisParam.GetDebrisReward(_selectedDebrisData.debrisType);
            string debrisName = DebrisParam.GetDebrisName(_selectedDebrisData.debrisType);
            debrisMenu.getChildByName<TextField>("debrisType").text = debrisName;

            MovieClip debrisMainMenu = debrisMenu.getChildByName<MovieClip>("info");
            if (_selectedDebrisData.remTime <= 0)
            {
                // Gathering needs two things: total stored resource 1 of at least the debris cost,
                // and at least one free worker. If either is missing, the "noRes" layout is used.
                if (EntityManager.GetInstance().TotalR1InStorages >= debrisCost && EntityManager.GetInstance().GetFreeWorkersAmount() > 0)
                {
                    debrisMainMenu.gotoAndStop("idle");
                    debrisMainMenu.getChildByName<MovieClip>("priceTxt").gotoAndStop("idle");
                    AddSelectionOnButton_idle(debrisMainMenu.getChildByName<MovieClip>("gather"));
                    debrisMainMenu.getChildByName<MovieClip>("gather").addEventListener(MouseEvent.CLICK, gatherDebris);
                }
                else
                {
                    debrisMainMenu.gotoAndStop("noRes");
                    // The price turns red only when resource 1 is short. If resource 1 suffices,
                    // the missing item must be a worker, so the price stays idle and the
                    // "Requires" text is set.
                    if (EntityManager.GetInstance().TotalR1InStorages < debrisCost)
                    {
                        debrisMainMenu.getChildByName<MovieClip>("priceTxt").gotoAndStop("red");
                    }
                    else
                    {
                        debrisMainMenu.getChildByName<MovieClip>("priceTxt").gotoAndStop("idle");
                        debrisMainMenu.getChildByName<MovieClip>("priceTxt").getChildByName<TextField>("req").text = ScriptLocalization.Interface.Requires;
                    }
                    AddUnselectionOnButton_idle(debrisMainMenu.getChildByName<MovieClip>("gather"));
                    // The click handler is removed so that the gather button cannot send a request
                    // while the conditions are unmet.
                    debrisMainMenu.getChildByName<MovieClip>("gather").removeEventListener(MouseEvent.CLICK, gatherDebris);
                }
                // These texts are filled in for both the gather and the "noRes" layouts, after the
                // label switch above.
                debrisMainMenu.getChildByName<MovieClip>("resIcon").gotoAndStop(1);
                debrisMainMenu.getChildByName<MovieClip>("priceTxt").getChildByName<TextField>("price").text = Converter.resourseFormat(debrisCost);
                debrisMainMenu.getChildByName<TextField>("time").text = Converter.timeFormatShort(debrisTime);
                debrisMainMenu.getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").text = "" + debrisRes;
                debrisMainMenu.getChildByName<TextField>("costs").text = ScriptLocalization.Interface.gathering_cost + ":";
                debrisMainMenu.getChildByName<TextField>("reward").text = ScriptLocalization.Interface.reward + ":";
                debrisMainMenu.getChildByName<MovieClip>("gather").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.debris_gather_button;
            }
            else
            {
                debrisMainMenu.gotoAndStop("inProgress");
                AddSelectionOnButton_idle(debrisMainMenu.getChildByName<MovieClip>("cancel"));
                debrisMainMenu.getChildByName<MovieClip>("cancel").addEventListener(MouseEvent.CLICK, cancelGathering);

                // Finds the queue node with the same debrisNum. If none matches, StartTimer
                // receives null, skips its loop and closes the menu at once.
                timerForDebris = StartTimer(EntityManager.GetInstance().TaskQueue._debrisQueue.Find(item => item.DebrisInfo.debrisNum == _selectedDebrisData.debrisNum));
                StartCoroutine(timerForDebris);

                debrisMainMenu.getChildByName<TextField>("gathering").text = ScriptLocalization.Interface.debris_gathering_text + ":";
                debrisMainMenu.getChildByName<MovieClip>("cancel").getChildByName<TextField>("cancText").text = ScriptLocalization.Interface.cancel_button;
            }
        }
    }

    /// <summary>
    /// Updates the remaining time and the progress frame once per second. It stops when the node is
    /// null, the time runs out, the menu leaves the stage, or the info clip is no longer on
    /// "inProgress". After the loop it closes the debris menu.
    /// </summary>
    private IEnumerator StartTimer(DebrisNode debrisNode)
    {
        Debug.Log("start");
        MovieClip debrisMainMenu = debrisMenu.getChildByName<MovieClip>("info");
        // Elapsed time is counted from the queue's iteration start, so remaining time is node.Time
        // minus this value.
        float time = Time.time - EntityManager.GetInstance().TaskQueue._debrisIterationStartTime;
        while(debrisNode != null && debrisNode.Time - time > 0 && stage.contains(debrisMenu) && debrisMainMenu.currentLabel != null && debrisMainMenu.currentLabel.Equals("inProgress"))
        {
            debrisMainMenu.getChildByName<TextField>("Time").text = Converter.timeFormatShort((int)(debrisNode.Time - time));
            // The progress frame index runs from 0 to 9 and is used as a string label. For
            // example, AllTime 90 with 30 s left gives (90 - 30) * 9 / 90 = 6.
            int point = Mathf.RoundToInt((debrisNode.AllTime - (debrisNode.Time - time)) * 9f / debrisNode.AllTime);
            Debug.Log(((debrisNode.Time - time).ToString()) + " __ " + debrisNode.AllTime + " __ " + point);
            debrisMainMenu.getChildByName<MovieClip>("progress").gotoAndStop(point + "");
            yield return new WaitForSeconds(1);
            time = Time.time - EntityManager.GetInstance().TaskQueue._debrisIterationStartTime;
        }
        Debug.Log("end");
        SetDebrisMenu(false, null);
    }
    #endregion




    #region System Menu Logic
    /// <summary>
    /// Runs when the system menu reaches "show". It fills in the scan price from the selected
    /// system's data, which SetSystemMenu assigns before playback.
    /// </summary>
    private void initSystemMenu(CEvent e)
    {
        MovieClip scanBtn = systemMenu.getChildByName<MovieClip>("buyButton");
        scanBtn.gotoAndStop("end");
        scanBtn.getChildByName<TextField>("price").text = "" + _selectedSystemControll.SolarSystemData.Price;
        scanBtn.addEventListener(MouseEvent.CLICK, scanButtonDispatcher);
        AddSelectionOnButton(scanBtn);
    }
    #endregion

    /// <summary>
    /// Only forwards the request. The menu itself is not refreshed here.
    /// </summary>
    private void gatherDebris(CEvent e)
    {
        if (_selectedDebrisData != null)
        {
            AudioListButton.container.Play(AudioListButton.container.standard);
            AdaptersManager.Instance().GatherDebris(_selectedDebrisData);
        }
    }

    private void cancelGathering(CEvent e)
    {
        if (_selectedDebrisData != null)
        {
            AudioListButton.container.Play(AudioListButton.container.cancel);
            AdaptersManager.Instance().CancelGatheringDebris(_selectedDebrisData);
        }
    }

    /// <summary>
    /// Checks run in order. An empty fleet shows the no-fleet warning. Enough resource 1 sends the
    /// attack. Otherwise the shortfall goes to ConditionsChecker.ProcessRequest.
    /// </summary>
    private void attackButtonDispatcher(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        if (ConditionsChecker.CheckForEmptyFleet())
        {
            planetMenu.getChildByName<MovieClip>("noFleet").gotoAndPlay("show");
            planetMenu.getChildByName<MovieClip>("noFleet").getChildByName<MovieClip>("needFleet").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.map_no_fleet;
        }
        else if (EntityManager.GetInstance().TotalR1InStorages >= Converter.AttackToCoins())
        {
            // The tutorial moves on before the request is sent, matching the highlight set in
            // initPlanetMenuInfo at step 5.
            if (TutorialBuildingManager.phase == TutorPhase.Revenge && TutorialBuildingManager.curStepNumber == 5)
            {
                TutorialBuildingManager.manager.ScriptRevengeTutorial(6);
            }
            // OnlineEventHandler is passed as the callback, and false marks this as a direct
            // attack rather than a scout, as the statistic's "fromScout:false" also records.
            AdaptersManager.Instance().SendAttackPlanetRequest(_selectedPlanetData, OnlineEventHandler, false);
            Statistic.LogEvent(Statistic.EventNames.AttackPlanet, new string[] { "type:" + _selectedPlanetData.PlanetType.ToString(), "fromScout:false" });
        }
        else
        {
            ConditionsChecker.ProcessRequest(ResourseType.res1, Converter.AttackToCoins());
        }
    }

    /// <summary>
    /// Follows the same check order as attackButtonDispatcher, but uses the wormhole entry price.
    /// </summary>
    private void enterHoleButtonDispatcher(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        if (ConditionsChecker.CheckForEmptyFleet())
        {
            wormHoleMenu.getChildByName<MovieClip>("noFleet").gotoAndPlay("show");
            wormHoleMenu.getChildByName<MovieClip>("noFleet").getChildByName<MovieClip>("needFleet").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.map_no_fleet;
        }
        else if (EntityManager.GetInstance().TotalR1InStorages >= Converter.AttackWormHoleToCoins())
        {
            // The static battle type and selected wormhole are set before the request is sent, so
            // they are already in place when the request is processed.
            BattleController.battleType = BattleController.BattleType.WormHoleScout;
            BattleController.selectedWormHole = _selectedWormHoleData;
            AdaptersManager.Instance().SendWormHoleScoutRequest(_selectedWormHoleData);
        }
        else
        {
            ConditionsChecker.ProcessRequest(ResourseType.res1, Converter.AttackWormHoleToCoins());
        }
    }

    /// <summary>
    /// Unlike attack, no fleet or resource check is made here. It sends the same request with no
    /// callback and the scout flag set to true.
    /// </summary>
    private void scoutButtonDispatcher(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        AdaptersManager.Instance().SendAttackPlanetRequest(_selectedPlanetData, null, true);
    }

    /// <summary>
    /// Passed as the callback for direct attacks. It shows the "online" popup on the planet menu.
    /// </summary>
    public void OnlineEventHandler()
    {
        planetMenu.getChildByName<MovieClip>("online").gotoAndPlay("show");
        planetMenu.getChildByName<MovieClip>("online").getChildByName<MovieClip>("online").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.map_player_online;
    }

    private void scanButtonDispatcher(CEvent e)
    {
        // The system is opened only when a system is selected and resource 1 covers its price.
        // Otherwise, if a system is selected, ProcessRequest is called with the OpenSystem action.
        if (_selectedSystemControll != null && ConditionsChecker.CheckAvailableResources(ResourseType.res1, _selectedSystemControll.SolarSystemData.Price).mAnswer)
        {
            AudioListButton.container.Play(AudioListButton.container.standard);
            OpenSystem();
        }
        else
        {
            if (_selectedSystemControll != null)
                ConditionsChecker.ProcessRequest(ResourseType.res1, _selectedSystemControll.SolarSystemData.Price, Assets.Scripts.PopupMenu.ResourceAction.OpenSystem);
        }
    }

    /// <summary>
    /// Public so that it can be called outside the scan button as well. The validation request is
    /// sent before SetSystemMenu(false, null), because that call clears _selectedSystemControll.
    /// </summary>
    public void OpenSystem()
    {
        print("open system");
        EffectManager.GetInstance().StartOpenSystemAnimation();
        _selectedSystemControll.SendOpenValidationRequest();
        SetSystemMenu(false, null);
    }

    /// <summary>
    /// Sends the request for the current planet, then closes the planet menu without waiting for a
    /// reply.
    /// </summary>
    private void FindNewOpponent(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        AdaptersManager.Instance().NewOpponentRequest(_selectedPlanetData);
        SetPlanetMenu(false, null);
    }


    /// <summary>
    /// Press feedback for buttons whose resting label is "end". MOUSE_LEAVE also restores the
    /// button, so dragging off it does not leave it stuck on "selected".
    /// </summary>
    private void AddSelectionOnButton(MovieClip button)
    {
        button.addEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect);
        button.addEventListener(MouseEvent.MOUSE_UP, buttonUnselect);
        button.addEventListener(MouseEvent.MOUSE_LEAVE, buttonUnselect);
    }

    /// <summary>
    /// Detaches the three handlers added by AddSelectionOnButton.
    /// </summary>
    private void AddUnselectionOnButton(MovieClip button)
    {
        button.removeEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect);
        button.removeEventListener(MouseEvent.MOUSE_UP, buttonUnselect);
        button.removeEventListener(MouseEvent.MOUSE_LEAVE, buttonUnselect);
    }

    /// <summary>
    /// The same press feedback, for buttons whose resting label is "idle".
    /// </summary>
    private void AddSelectionOnButton_idle(MovieClip button)
    {
        button.addEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect_idle);
        button.addEventListener(MouseEvent.MOUSE_UP, buttonUnselect_idle);
        button.addEventListener(MouseEvent.MOUSE_LEAVE, buttonUnselect_idle);
    }

    /// <summary>
    /// Detaches the down and up handlers added by AddSelectionOnButton_idle.
    /// </summary>
    private void AddUnselectionOnButton_idle(MovieClip button)
    {
        button.removeEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect_idle);
        button.removeEventListener(MouseEvent.MOUSE_UP, buttonUnselect_idle);
    }

    private void buttonDownSelect(CEvent e)
    {
        // Switches only from "end", so hidden or mid-animation buttons are left as they are. A
        // null currentLabel is treated as not matching.
        if (((MovieClip)e.currentTarget).currentLabel != null && ((MovieClip)e.currentTarget).currentLabel.Equals("end"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }
    private void buttonUnselect(CEvent e)
    {
        // Returns to "end" only from "selected", which makes repeated up and leave events
        // harmless.
        if (((MovieClip)e.currentTarget).currentLabel != null && ((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("end");
        }
    }
    private void buttonDownSelect_idle(CEvent e)
    {
        // This is the "idle" counterpart of buttonDownSelect.
        if (((MovieClip)e.currentTarget).currentLabel != null && ((MovieClip)e.currentTarget).currentLabel.Equals("idle"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }
    private void buttonUnselect_idle(CEvent e)
    {
        // This is the "idle" counterpart of buttonUnselect.
        if (((MovieClip)e.currentTarget).currentLabel != null && ((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("idle");
        }
    }

    #region Map Event Menu

    /// <summary>
    /// On open, the info clip jumps to a label named after eventType, and mapEvent must not be
    /// null. Each button stores mapEvent in its userData so that the shared click handlers can read
    /// the event from the clicked clip.
    /// </summary>
    internal void SetMapEventMenu(bool show, MapEvent mapEvent)
    {
        if (show)
        {
            AudioListMenu.container.Play(AudioListMenu.container.open);

            stage.addChild(mapEventMenu);
            mapEventMenu.gotoAndPlay("show");

            MovieClip infoMenu = mapEventMenu.getChildByName<MovieClip>("info");
            infoMenu.gotoAndStop(mapEvent.eventType.ToString());

            switch (mapEvent.eventType)
            {
                case PlanetEventType.defenceSuccess:
                    infoMenu.getChildByName<TextField>("player").text = mapEvent.opponentName.ToUpper();
                    infoMenu.getChildByName<TextField>("level").text = "" + mapEvent.opponentLevel;
                    infoMenu.getChildByName<TextField>("defended").text = ScriptLocalization.Map_Combat.journal_pop_defended;
                    // The collect button is active only while the reward has not been collected.
                    // Once collected, it goes to frame 1 and loses its click and press handlers.
                    if (!mapEvent.rewardCollected)
                    {
                        MovieClip credits = infoMenu.getChildByName<MovieClip>("credits");
                        credits.gotoAndStop("idle");
                        credits.userData = mapEvent;
                        credits.getChildByName<TextField>("collect").text = ScriptLocalization.Interface.collect_reward;
                        credits.addEventListener(MouseEvent.CLICK, collectRewardForDefence);
                        credits.getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").text = "" + mapEvent.coinsAmount;
                        AddSelectionOnButton_idle(credits);
                    }
                    else
                    {
                        MovieClip credits = infoMenu.getChildByName<MovieClip>("credits");
                        credits.gotoAndStop(1);
                        credits.removeEventListener(MouseEvent.CLICK, collectRewardForDefence);
                        AddUnselectionOnButton_idle(credits);
                    }

                    MovieClip replayBtn1 = infoMenu.getChildByName<MovieClip>("replay");
                    replayBtn1.gotoAndStop("idle");
                    replayBtn1.userData = mapEvent;
                    replayBtn1.addEventListener(MouseEvent.CLICK, startReplay);
                    AddSelectionOnButton_idle(replayBtn1);

                    MovieClip viewBtn1 = infoMenu.getChildByName<MovieClip>("view");
                    viewBtn1.userData = mapEvent;
                    viewBtn1.addEventListener(MouseEvent.CLICK, visitOpponent);
                    AddSelectionOnButton_idle(viewBtn1);
                    break;
                case PlanetEventType.defenceLose:
                    infoMenu.getChildByName<TextField>("player").text = mapEvent.opponentName;
                    infoMenu.getChildByName<TextField>("level").text = "" + mapEvent.opponentLevel;
                    infoMenu.getChildByName<TextField>("raided").text = ScriptLocalization.Map_Combat.journal_pop_raided;
                    // Lost resources are shown with a leading minus and formatted with
                    // Converter.resourseFormat.
                    infoMenu.getChildByName<TextField>("resourceAmount1").text = "-" + Converter.resourseFormat(mapEvent.rewards.metallAmount);
                    infoMenu.getChildByName<TextField>("resourceAmount2").text = "-" + Converter.resourseFormat(mapEvent.rewards.crystallAmount);

                    MovieClip replayBtn2 = infoMenu.getChildByName<MovieClip>("replay");
                    replayBtn2.userData = mapEvent;
                    replayBtn2.addEventListener(MouseEvent.CLICK, startReplay);
                    AddSelectionOnButton_idle(replayBtn2);

                    MovieClip revBtn = infoMenu.getChildByName<MovieClip>("revengeButton");
                    // The revenge button is shown only when mapEvent.revenge is true. Otherwise it
                    // is hidden.
                    if (mapEvent.revenge)
                    {
                        revBtn.gotoAndStop("idle");
                        revBtn.getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.revenge;
                        revBtn.userData = mapEvent;
                        revBtn.addEventListener(MouseEvent.CLICK, startRevenge);
                        AddSelectionOnButton_idle(revBtn);
                    }
                    else
                    {
                        revBtn.gotoAndStop("hide");
                    }

                    MovieClip viewBtn2 = infoMenu.getChildByName<MovieClip>("view");
                    viewBtn2.userData = mapEvent;
                    viewBtn2.addEventListener(MouseEvent.CLICK, visitOpponent);
                    AddSelectionOnButton_idle(viewBtn2);
                    break;
                case PlanetEventType.planetLost:
                case PlanetEventType.planetLostPlayer:
                    // The planet's current state is read from the live map by system and planet
                    // number, and is used to choose the text.
                    DataLayer.DBPlanet planet = gmControll._allSolarSystems[mapEvent.systemNumber].planets[mapEvent.planetNumber].PlanetData;
                    if (!planet.Captured)
                    {
                        if (mapEvent.planetType == DataLayer.PlanetType.NPC)
                        {
                            infoMenu.getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.journal_pop_captured_pirates;
                        }
                        if (mapEvent.planetType == DataLayer.PlanetType.Opponent)
                        {
                            infoMenu.getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.journal_pop_captured_player;
                        }
                    }
                    else
                    {
                        infoMenu.getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.map_captured_planet_name;
                    }
                    break;
            }
        }
        else
        {
            mapEventMenu.gotoAndStop("idle");
            stage.removeChild(mapEventMenu);
        }
    }

    /// <summary>
    /// The listener and press feedback are removed before the request is sent, so a second click
    /// cannot send it twice. The event is taken from the clicked clip's userData.
    /// </summary>
    private void collectRewardForDefence(CEvent e)
    {
        MovieClip defMenu = (MovieClip)e.currentTarget;
        MapEvent mp = defMenu.userData as MapEvent;
        if (mp != null)
        {
            defMenu.removeEventListener(MouseEvent.CLICK, collectRewardForDefence);
            AddUnselectionOnButton_idle(defMenu);
            defMenu.gotoAndPlay("click");
            AdaptersManager.Instance().CollectRewardForDefence(mp);
        }
    }

    /// <summary>
    /// Returns the button to "idle", then asks for the replay of the event stored on the button.
    /// </summary>
    private void startReplay(CEvent e)
    {
        MovieClip replayBtn = (MovieClip)e.currentTarget;
        replayBtn.gotoAndStop("idle");
        MapEvent mp = replayBtn.userData as MapEvent;
        if (mp != null)
        {
            AdaptersManager.Instance().StartReplay(mp);
        }
    }

    private void startRevenge(CEvent e)
    {
        MovieClip revButton = (MovieClip)e.currentTarget;
        revButton.gotoAndStop("idle");
        MapEvent mp = revButton.userData as MapEvent;
        if (mp != null)
        {
            // The battle type is set before the request, so the revenge is handled as a scout.
            BattleController.battleType = BattleController.BattleType.RevengeScout;
            AdaptersManager.Instance().StartRevenge(mp, "Scout");
        }
    }


    /// <summary>
    /// Returns the button to "idle", then loads the opponent's player info with no callback.
    /// </summary>
    private void visitOpponent(CEvent e)
    {
        MovieClip viewBtn = (MovieClip)e.currentTarget;
        viewBtn.gotoAndStop("idle");
        MapEvent mp = viewBtn.userData as MapEvent;
        if (mp != null)
        {
            AdaptersManager.Instance().LoadPlayerInfo(mp, null);
        }
    }

    #endregion
}
