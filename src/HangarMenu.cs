/*
 * Builds the hangar screen's movie clip and drives it through frame scripts. When the clip reaches
 * "show", InitDefFleet fills each ship clip with its state and marks the ship in curShipType; at
 * "endTypes" the clips get mouse listeners. Button clips move from "show" to "selected" on mouse
 * down, back on leave, and a click while "selected" makes that ship the chosen one. lastShipClip
 * and curShipType carry the current choice between handlers, and Close removes the listeners and
 * rewinds the clip to frame 1.
 */
using System;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;
using Assets.Scripts.PublicEnum;
using I2.Loc;

public class HangarMenu : MonoBehaviour {

    MainMovieClipBehaviour mainMenu;
    AbstractEconomicsObjectController shipyard;
    AbstractEconomicsObjectController hangar;
    MovieClip lastShipClip;
    ShipType curShipType;

    void Start() {
        mainMenu = GetComponent<MainMovieClipBehaviour>();
        mainMenu.hangarSpecial = new MovieClip(UISizeFixer.swfPath + "MainHangar");
        mainMenu.hangarSpecial.x = Screen.width / 2;
        mainMenu.hangarSpecial.y = Screen.height / 2;
        // Scales against a 1536-pixel reference height, so a 768-pixel-tall screen gives 0.5 on
        // both axes.
        mainMenu.hangarSpecial.scaleY = Screen.height / 1536f;
        mainMenu.hangarSpecial.scaleX = mainMenu.hangarSpecial.scaleY;
        mainMenu.hangarSpecial.looping = false;
        mainMenu.hangarSpecial.gotoAndStop(1);
        // These handlers run only when playback reaches the named labels, so the clip's timeline
        // decides when the ship clips get filled and when they become clickable.
        mainMenu.hangarSpecial.addFrameScript("show", InitDefFleet);
        mainMenu.hangarSpecial.addFrameScript("endTypes", AddListenersToBtns);
        // Delays the hologram by half a second, after Start has run, rather than calling it from
        // Start itself.
        Invoke("InitGolo", 0.5f);
    }

    /// <summary>
    /// Shows the hologram for curShipType when the first HangarController in the build list has a
    /// level above zero, and hides any earlier hologram otherwise.
    /// </summary>
    public void InitGolo() {
        curShipType = UniverseSystemInfo.hangarShipType;
        hangar = BuildManager.buildingObjectControllList.Find(elemList => elemList.GetType().Equals(typeof(HangarController)));
        if (hangar.Model.Level > 0)
        {
            hangar.GetComponentInChildren<ShipGologramContainer>().ShowShip(curShipType);
        }
        else
        {
            hangar.GetComponentInChildren<ShipGologramContainer>().HidePrevGolo();
        }
    }

    private void InitDefFleet(CEvent e) {
        shipyard = BuildManager.buildingObjectControllList.Find(elem => elem.GetType().Equals(typeof(ShipYardController)));
        hangar = BuildManager.buildingObjectControllList.Find(elem => elem.GetType().Equals(typeof(HangarController)));
        ShipType curShip = ShipType.Null;
        // Starts at 1, so enum value 0 never gets a clip; the children are named "type1", "type2"
        // and so on, and missing ones are skipped.
        for (int i = 1; i < Enum.GetNames(typeof(ShipType)).Length; i++) {
            MovieClip curClip = mainMenu.hangarSpecial.getChildByName<MovieClip>("type" + i);
            if (curClip != null) {
                curShip = (ShipType)i;
                curClip.getChildByName<MovieClip>("iconSet").gotoAndStop(curShip.ToString());
                UpgradeAnswerAdapter upAnswer = ConditionsChecker.Check_AvaliableHangarShip(curShip);
                if (upAnswer.mAnswer) {
                    curClip.gotoAndStop("show");
                    // Shows how many of this ship fit in the hangar, for example capacity 100 with
                    // ship space 20 gives 5.
                    curClip.getChildByName<TextField>("amount").text = "" + ((HangarModel)hangar.Model).Capacity / FleetInfo.GetShipCosts(curShip).Space;
                    // Only an available ship can start out selected; it gets "selected1", becomes
                    // lastShipClip and fills the info panel.
                    if (curShip == curShipType) {
                        curClip.gotoAndStop("selected1");
                        lastShipClip = curClip;
                        ShowAllShipInfo(curShip);
                    }
                } else {
                    curClip.gotoAndStop("restricted");
                    curClip.getChildByName<TextField>("restr").text = upAnswer.mAnswerDescription;
                    curClip.getChildByName<TextField>("level").text = ScriptLocalization.Interface.level;
                    curClip.getChildByName<TextField>("lvl").text = upAnswer.level.ToString();
                }
                if (NewItemManager.CheckShipHangar(curShip))
                curClip.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                else
                    curClip.getChildByName<MovieClip>("showNew").gotoAndStop("idle");
                // The ship type is stored on the clip so the click handler can read it back.
                curClip.userData = curShip;
                int level = UniverseSystemInfo.researchsLevels[FleetInfo.shipResearchIdentificator[curShip]];
                ShipYardMenu.LevelForShipClip(curShip, curClip);
            }
        }
    }

    private void AddListenersToBtns(CEvent e) {
        // Listeners are added only when UniverseSystemInfo.visit is false, so the ship clips stay
        // inert in that mode.
        if (!UniverseSystemInfo.visit) {
	        NewItemManager.ShipsHangarChecked();
	        for (int i = 1; i < Enum.GetNames(typeof(ShipType)).Length; i++) {
	            MovieClip curClip = mainMenu.hangarSpecial.getChildByName<MovieClip>("type" + i);
	            if (curClip != null) {
	                AddListeners(curClip);
	            }
	        }
        }
    }

    void ShowAllShipInfo(ShipType shipType) {
        UnitCosts shipCosts = FleetInfo.GetShipCosts(shipType);
        UnitParam shipParam = FleetInfo.GetShipParam(shipType, UniverseSystemInfo.researchsLevels);
        // Heavy3's HP and DPS are passed to each indicator as the comparison value for the shown
        // ship's stats.
        UnitParam heavy3Param = FleetInfo.GetShipParam(ShipType.Heavy3, UniverseSystemInfo.researchsLevels);
        mainMenu.hangarSpecial.getChildByName<MovieClip>("info").gotoAndPlay("show");
        AudioListMenu.container.Play(AudioListMenu.container.open);
        MovieClip infoClip = mainMenu.hangarSpecial.getChildByName<MovieClip>("info");
        //armor
        infoClip.getChildByName<MovieClip>("defenceType").gotoAndStop(shipParam.armorType.ToString());
        infoClip.getChildByName<MovieClip>("armTxt").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.armor_type_parameter;
        //target
        infoClip.getChildByName<MovieClip>("target1").gotoAndStop(shipParam.attackType.ToString());
        infoClip.getChildByName<MovieClip>("targTxt").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.attack_type_parameter;
        //space
        infoClip.getChildByName<MovieClip>("spaceTxt").getChildByName<TextField>("space").text = shipCosts.Space.ToString();
        infoClip.getChildByName<MovieClip>("spaceTxt").getChildByName<TextField>("SPACEtXT").text = ScriptLocalization.Interface.space_parameter + ":";
        string textHP = ScriptLocalization.Interface.hp_parameter + ": " + shipParam.HP;
        string textDPS = ScriptLocalization.Interface.dps_parameter + ": " + shipParam.DPS;
        MainMovieClipBehaviour.initializeIndicator(infoClip.getChildByName<MovieClip>("bar1"), textHP, "hp", shipParam.HP, heavy3Param.HP);
        MainMovieClipBehaviour.initializeIndicator(infoClip.getChildByName<MovieClip>("bar2"), textDPS, "dps", shipParam.DPS, heavy3Param.DPS);
    }

    public void Close() {
        for (int i = 1; i < Enum.GetNames(typeof(ShipType)).Length; i++) {
            MovieClip curClip = mainMenu.hangarSpecial.getChildByName<MovieClip>("type" + i);
            if (curClip != null) {
                RemoveListeners(curClip);
            }
        }
        // Rewinding to frame 1 lets the "show" and "endTypes" frame scripts fire again the next
        // time the clip plays.
        mainMenu.hangarSpecial.gotoAndStop(1);
    }

    void AddListeners(MovieClip curClip) {
        curClip.addEventListener(MouseEvent.CLICK,HangarShipBtnHandler);
        curClip.addEventListener(MouseEvent.MOUSE_DOWN, SelectBtn);
        curClip.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveSelectBtn);
    }

    void RemoveListeners(MovieClip curClip) {
        curClip.removeEventListener(MouseEvent.CLICK,HangarShipBtnHandler);
        curClip.removeEventListener(MouseEvent.MOUSE_DOWN, SelectBtn);
        curClip.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveSelectBtn);
    }

    /// <summary>
    /// Acts only on a clip labelled "selected", which SelectBtn sets from "show"; the current
    /// "selected1" clip and "restricted" clips ignore clicks.
    /// </summary>
    void HangarShipBtnHandler(CEvent e) {
        MovieClip btn = (MovieClip)e.currentTarget;
        if (btn.currentLabel.Equals("selected")) {
            if (lastShipClip != null) {
                // Returns the previously chosen clip to its plain state so only one clip is in
                // "selected1" at a time.
                lastShipClip.gotoAndStop("show");
            }
            lastShipClip = btn;
            AudioListButton.container.Play(AudioListButton.container.standard);
            btn.gotoAndStop("selected1");
            // Sends the choice to the adapters manager before updating curShipType and the info
            // panel.
            AdaptersManager.Instance().PasteDefFleet((ShipType)(int)btn.userData);
            curShipType = (ShipType)(int)btn.userData;
            ShowAllShipInfo((ShipType)(int)btn.userData);
        }
    }

    /// <summary>
    /// Shows the ship type unlocked by the next building level: at level 2, "unlock1" goes to the
    /// label named after ShipType 3.
    /// </summary>
    public static void InitHangarUnlock(AbstractEconomicsObjectController controll, MovieClip unlock) {
        // Once the level reaches the number of ShipType names minus one there is nothing further
        // to show and the panel goes to "idle".
        if (controll.Model.Level < Enum.GetNames(typeof(ShipType)).Length - 1) {
            unlock.gotoAndStop("visible");
            unlock.getChildByName<TextField>("unlocks").text = ScriptLocalization.Interface.unlocks;
            unlock.getChildByName<MovieClip>("unlock3").gotoAndStop("idle");
            unlock.getChildByName<MovieClip>("unlock2").gotoAndStop("idle");
            unlock.getChildByName<MovieClip>("unlock1").gotoAndStop(((ShipType)(controll.Model.Level + 1)).ToString());
        } else {
            unlock.gotoAndStop("idle");
        }
    }

    /// <summary>
    /// Mouse down only raises a clip from "show" to "selected"; restricted and already chosen clips
    /// keep their label.
    /// </summary>
    private void SelectBtn(CEvent e) {
        MovieClip btn = (MovieClip)e.currentTarget;
        if (btn.currentLabel.Equals("show")) {
            btn.gotoAndStop("selected");
        }
    }

    /// <summary>
    /// Leaving the clip before releasing undoes the press, so the following click finds no
    /// "selected" label and does nothing.
    /// </summary>
    private void RemoveSelectBtn(CEvent e) {
        MovieClip btn = (MovieClip)e.currentTarget;
        if (btn.currentLabel.Equals("selected")) {
            btn.gotoAndStop("show");
        }
    }

    void Update() {

    }
}
