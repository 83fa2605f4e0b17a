/*
 * Drives the defence platform's MovieClip menu: a list of slot buttons, a cannon type picker for
 * the chosen slot, and a shield (totem) picker, all drawn on mainMenu's stage. Start builds the
 * menu clip once. Open adds it to the stage and sets frame scripts so each slot button attaches
 * its own mouse listeners when its timeline reaches a label, and Close removes them again.
 * Clicking a slot flies the camera to the matching scene object and opens its cannon menu;
 * choosing a cannon, or a shield while none is active, posts a form to the game server and updates
 * local state when the reply has no error. A slot button named X belongs to the child of container
 * named X plus "(Clone)". The controll, curSlotObj and coroutineGo fields are shared across these
 * handlers, so the order of frame scripts and clicks decides which slot a request targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using System.Collections;
using Assets.Scripts.PublicEnum;
using pumpkin.events;
using pumpkin.text;

public class DefencePlatformSpecialMenu : MonoBehaviour
{
    public MainMovieClipBehaviour mainMenu;
    /// <summary>
    /// Close looks up Slot1 through this number by name and resets each one, whatever count Open
    /// was given.
    /// </summary>
    public int slotMaxAmount = 8;
    private int cannonTypeAmount;
    /// <summary>
    /// Slot button currently shown as selected; the next slot click replays its start label to
    /// deselect it, and Open clears it.
    /// </summary>
    public MovieClip curSlotClip;
    /// <summary>
    /// Scene object of the slot or totem last pressed, released or clicked; the camera flight and
    /// selection highlight act on it.
    /// </summary>
    public GameObject curSlotObj;
    /// <summary>
    /// Scene parent of the slot objects, taken from the main camera's CameraFly in Start; its
    /// children are found by button name plus "(Clone)".
    /// </summary>
    private GameObject container;
    /// <summary>
    /// Slot controller the open menu acts on; InitializeBtnSlot, OpenMenuSlot and InitTypeButtons
    /// each overwrite it, and the cannon request reads it when it starts.
    /// </summary>
    private AbstractSlotController controll;
    /// <summary>
    /// Snapshot of UPGRADING slots taken by TimerUpgradeSlot; UpdateTimer walks only this list, so
    /// a slot that starts upgrading later is missed until the next snapshot.
    /// </summary>
    List<AbstractSlotController> upgradingSlots = new List<AbstractSlotController>();
    /// <summary>
    /// Set while a cannon or shield request is in flight; PasteNewCannon and PasteShield both skip
    /// starting a request while it is set, so at most one runs at a time.
    /// </summary>
    private bool coroutineGo;

    // Use this for initialization
    void Start()
    {
        container = Camera.main.GetComponent<CameraFly>().InteractiveObjectsContainer;
        mainMenu = FindObjectOfType<MainMovieClipBehaviour>();

        // Scale follows screen height with 1330 px as the 1:1 reference, and the clip is centred;
        // on a 665 px high screen scaleX = scaleY = 0.5.
        MovieClip temp = new MovieClip(UISizeFixer.swfPath + "MainDef");
        temp.scaleX = Screen.height / 1330f;
        temp.scaleY = temp.scaleX;
        temp.x = Screen.width / 2;
        temp.y = Screen.height / 2;
        temp.gotoAndStop(2);
        // From here on the menu is reached only through mainMenu.defendPlatformSpecial, so the
        // frame scripts mainMenu adds next apply to this same clip.
        mainMenu.defendPlatformSpecial = temp;
        mainMenu.AddFrameScriptDefendSpecial();
    }
    #region Update Timer

    /// <summary>
    /// Rebuilds the upgrading snapshot and restarts polling; cancelling any pending UpdateTimer
    /// first keeps two 0.5 s invoke chains from running side by side, then one update runs at once.
    /// </summary>
    public void TimerUpgradeSlot()
    {
        AbstractSlotController[] tCannons =  container.GetComponentsInChildren<AbstractSlotController>();
        upgradingSlots.Clear();
        for (int i=0; i< tCannons.Length; i++)
        {
            if (tCannons[i].Model.state == State.UPGRADING)
            {
                upgradingSlots.Add(tCannons[i]);
            }
        }
        CancelInvoke("UpdateTimer");
        UpdateTimer();
    }

    /// <summary>
    /// Refreshes the countdown and the nine-step progress indicator on each upgrading slot button,
    /// then reschedules itself every 0.5 s while any snapshot slot is still not NORMAL.
    /// </summary>
    void UpdateTimer()
    {
        bool wasBreak = false;
        int stateNotNoracounter = 0;
        for (int i=0; i< upgradingSlots.Count; i++)
        {
            // Drops the last seven characters, the length of "(Clone)", turning a scene object
            // name such as Slot3(Clone) into its button name Slot3.
            string nameOFMovieClip = upgradingSlots[i].name.Substring(0, (upgradingSlots[i].name.Length - 7));
            MovieClip slotMC = mainMenu.defendPlatformSpecial.getChildByName<MovieClip>(nameOFMovieClip); 

            // A missing button ends the loop and, through wasBreak, also stops the rescheduling.
            if (slotMC == null)
            {
                Debug.Log("Was Break");
                wasBreak = true;
                break;
            }
            // Counted before the label check, so a slot still upgrading keeps the loop alive even
            // while its button has not reached end2.
            if (upgradingSlots[i].Model.state != State.NORMAL)
                stateNotNoracounter++;
            // end2 is the upgrading frame InitializeListnerSlot picks; only buttons already there
            // have the Level2_MC timer text to fill.
            if (slotMC.currentLabel == "end2")
            {
                AbstractSlotController slotController = container.transform.FindChild(slotMC.name + "(Clone)").GetComponent<AbstractSlotController>();
                int n = EntityManager.GetInstance().TaskQueue.getNumberInQueue(slotController.Model);
                // Remaining seconds are the entry's Time minus the seconds elapsed since the
                // queue's current iteration began; Time 120 with an iteration started 30 s ago
                // leaves 90.
                float time = EntityManager.GetInstance().TaskQueue._buildQueue[n].Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildIterationStartTime);
                slotMC.getChildByName<MovieClip>("Level2_MC").getChildByName<TextField>("Time").text = Converter.timeFormatShort((int)time);

                // Progress is mapped to 0..9: with AllTime 100 and 25 s left, (100 − 25) / 100 × 9
                // = 6.75, which rounds to frame label "7".
                int currSlotLevel = Mathf.RoundToInt((EntityManager.GetInstance().TaskQueue._buildQueue[n].AllTime - time) /
                                   EntityManager.GetInstance().TaskQueue._buildQueue[n].AllTime * 9f);
                slotMC.getChildByName<MovieClip>("upgradeIndicator").gotoAndStop(string.Empty + currSlotLevel);
            }
        }
        // Stops once every snapshot slot is back to NORMAL or a button was missing; Close and
        // TimerUpgradeSlot also cancel the pending call.
        if (stateNotNoracounter > 0 && !wasBreak)
            Invoke("UpdateTimer", 0.5f);
    }
    #endregion

    #region SLOTS
   

    /// <summary>
    /// Shows the menu and sets up the first number slot buttons: each gets a frame script on
    /// "start" and is played from there, so InitializeBtnSlot runs for each button when its
    /// timeline reaches that label.
    /// </summary>
    public void Open(MovieClip  clip,int number)
    {
        // The menu's active controller is the first DefencePlatformController in the build list
        // until a slot's menu frame scripts set it to that slot, which InitTypeButtons reads.
        mainMenu.controll = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(DefencePlatformController)));
        clip.gotoAndStop(2);
        mainMenu.OurStage.addChild(clip);
        for (int i = 1; i <=number; i++)  
        {
            clip.getChildByName<MovieClip>("Slot"+i).addFrameScript("start", InitializeBtnSlot);
            clip.getChildByName<MovieClip>("Slot" + i).gotoAndPlay("start");
        }
        // No slot starts out selected, so the first slot click has nothing to deselect.
        curSlotClip = null;

        // Polling starts here so upgrade timers tick as soon as the buttons reach end2.
        TimerUpgradeSlot();

        BuildableObjectController control = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof (MainShipController)));
        // The shield button is set up only once the main ship is at level 4 or higher.
        if (control.Model.Level >= 4)
        {
            clip.getChildByName<MovieClip>("Shield").addFrameScript("start", InitializeBtnTotem);
            clip.getChildByName<MovieClip>("Shield").gotoAndPlay("start"); 
        }

        // During tutorial step 5.1, Slot1 is highlighted as the button to press;
        // ListenerHandlerBtnSlot moves the tutorial on to 5.2.
        if(TutorialBuildingManager.phase == TutorPhase.Begin && TutorialBuildingManager.curStepNumber == StepNumber.STEP_5_1_CHOOSE_CANNON.GetHashCode())
        {
            TutorFlashMenu.SelectElement(clip.getChildByName<MovieClip>("Slot1"));
            print("MUST OPEN");
        }
    }

    /// <summary>
    /// Undoes Open: stops the timer, returns each slot button to idle with its click, press and
    /// leave listeners removed, and takes the clip off the stage.
    /// </summary>
    public void Close(MovieClip clip)
    {
        CancelInvoke("UpdateTimer");
        clip.gotoAndStop(2);
        // Points curSlotObj back at the platform itself, the first DefencePlatformController under
        // container.
        curSlotObj = container.GetComponentInChildren<DefencePlatformController>().gameObject;
        for (int i = 1; i <= slotMaxAmount; i++)
        {
            clip.getChildByName<MovieClip>("Slot" + i).gotoAndStop("idle");
            MovieClip temp = clip.getChildByName<MovieClip>("Slot" + i);
            temp.removeEventListener(MouseEvent.CLICK, ListenerHandlerBtnSlot);
            temp.removeEventListener(MouseEvent.MOUSE_DOWN, SelectCurSlotBtn);
            temp.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveCurSlotBtnSelect);
        }
        clip.getChildByName<MovieClip>("Shield").gotoAndPlay("idle");
        mainMenu.OurStage.removeChild(clip);
    }

    /// <summary>
    /// Frame script on the shield button's start label; it sets the new-item badge, then defers
    /// listener setup until the timeline reaches end1.
    /// </summary>
    void InitializeBtnTotem(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        if(NewItemManager.CheckTotem() == true)
            curBtn.getChildByName<MovieClip>("showNew").gotoAndStop("show");
         else 
            curBtn.getChildByName<MovieClip>("showNew").gotoAndStop(SwfConstants.INT_ZERO+1);

        curBtn.addFrameScript("end1", InitializeListnerBtnTotem);
    }

    /// <summary>
    /// Frame script on each slot button's start label; it resolves that slot's controller,
    /// overwriting controll, and hands listener setup to the switchState label.
    /// </summary>
    void InitializeBtnSlot(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        controll = container.transform.FindChild(curBtn.name + "(Clone)").GetComponent<AbstractSlotController>();

        if(NewItemManager.CheckSlot(controll) == true)
            curBtn.getChildByName<MovieClip>("showNew").gotoAndStop("show");
        else
            curBtn.getChildByName<MovieClip>("showNew").gotoAndStop(SwfConstants.INT_ZERO+1);

        
        curBtn.addFrameScript("switchState", InitializeListnerSlot);
    }

    /// <summary>
    /// vkl dlya klipa vse listenere
    /// </summary>
    /// <param name="e"></param>
    void InitializeListnerSlot(CEvent e)
    {
        // Frame script on switchState; RemoveCurSlotBtnSelect replays that label, so this runs
        // again after each press and re-picks end1 or end2 from the slot's current state.
        MovieClip curBtn = (MovieClip)e.currentTarget;
        curBtn.addEventListener(MouseEvent.CLICK, ListenerHandlerBtnSlot);
        curBtn.addEventListener(MouseEvent.MOUSE_DOWN, SelectCurSlotBtn);
        curBtn.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveCurSlotBtnSelect);
        curBtn.addEventListener(MouseEvent.MOUSE_UP, RemoveCurSlotBtnSelect);
        AbstractSlotController curControll = container.transform.FindChild(curBtn.name + "(Clone)").GetComponent<AbstractSlotController>();
        // A NORMAL slot shows end1, with an upgrade arrow only when all conditions for the next
        // level pass; any other state shows end2, which UpdateTimer fills with the countdown.
        if (curControll.Model.state == State.NORMAL)
        {
            curBtn.gotoAndStop("end1");
            curBtn.getChildByName<TextField>("nameTxt").text = CannonInfo.GetNames(curControll.currentCannon);
            if(ConditionsChecker.CheckAllConditions(curControll.Model, curControll.Model.Level + 1).mAnswer)
            {
                curBtn.getChildByName<MovieClip>("upgradeArrow").gotoAndStop("idle");
            }
            else
            {
                curBtn.getChildByName<MovieClip>("upgradeArrow").gotoAndStop("hide");
            }
        }
        else
        {
            curBtn.gotoAndStop("end2");
            curBtn.getChildByName<TextField>("nameTxt").text = CannonInfo.GetNames(curControll.currentCannon);
            curBtn.getChildByName<MovieClip>("Level2_MC").getChildByName<TextField>("upTxt").text = I2.Loc.ScriptLocalization.Interface.upgrading_text;
        }

    }
    /// <summary>
    /// Frame script on the shield button's end1; it shows the active defence boost's name, adds
    /// four mouse listeners and always hides the upgrade arrow.
    /// </summary>
    void InitializeListnerBtnTotem(CEvent e)
    {
        MovieClip temp = (MovieClip)e.currentTarget;
        temp.getChildByName<TextField>("nameTxt").text =  ShieldInfo.GetNames((ShieldType)AdaptersManager.Instance().InitialInfo.userBoosts.activeDefBoost);
        temp.addEventListener(MouseEvent.CLICK, ListenerHandlerBtnTotem);
        temp.addEventListener(MouseEvent.MOUSE_DOWN, SelectTotemBtn);
        temp.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveTotemBtnSelect);
        temp.addEventListener(MouseEvent.MOUSE_UP, RemoveTotemBtnSelect);
        temp.getChildByName<MovieClip>("upgradeArrow").gotoAndStop("hide");
    }

    /// <summary>
    /// Slot click: deselects the previous slot, selects this one, flies the camera to its scene
    /// object and opens its cannon menu.
    /// </summary>
    void ListenerHandlerBtnSlot(CEvent e)
    {
        if(TutorialBuildingManager.phase == TutorPhase.Begin && TutorialBuildingManager.curStepNumber == StepNumber.STEP_5_1_CHOOSE_CANNON.GetHashCode())
        {
            TutorialBuildingManager.manager.ScriptBeginTutorial(StepNumber.STEP_5_2_UPGRADE_NEW_CANNON);
        }
        // Re-snapshots the upgrading slots so a slot that began upgrading after Open is also
        // ticked.
        TimerUpgradeSlot();
        AudioListButton.container.Play(AudioListButton.container.standard);
		// end select
		if (curSlotClip != null) {
			curSlotClip.gotoAndPlay ("start");
		}
        MovieClip curBtn = (MovieClip)e.currentTarget;
        curBtn.gotoAndPlay("select");
        curSlotClip = curBtn;
        curSlotObj = container.transform.FindChild(curBtn.name + "(Clone)").gameObject;

        //fly
        Camera.main.GetComponent<animManageCamera>().FlyToCurItem(curSlotObj);
        OpenMenuSlot(curSlotObj);
        
        // Listeners come off the selected button so it can't be selected again; they return when
        // another slot click replays its start label.
        curBtn.removeEventListener(MouseEvent.CLICK, ListenerHandlerBtnSlot);
        curBtn.removeEventListener(MouseEvent.MOUSE_DOWN, SelectCurSlotBtn);
        curBtn.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveCurSlotBtnSelect);
        curBtn.removeEventListener(MouseEvent.MOUSE_UP, RemoveCurSlotBtnSelect);
    }

    /// <summary>
    /// Shield click: outside visit mode it flies to the totem and opens the shield picker; in visit
    /// mode it only turns off the totem's blinking.
    /// </summary>
    void ListenerHandlerBtnTotem(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        curSlotObj = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(TotemSlot1Controller))).gameObject;

        if (!UniverseSystemInfo.visit)
        {
            //fly
            Camera.main.GetComponent<animManageCamera>().FlyToCurItem(curSlotObj);
            MovieClip curBtn = (MovieClip)e.currentTarget;
            curBtn.removeEventListener(MouseEvent.CLICK, ListenerHandlerBtnSlot);
            OpenTotemTypes(mainMenu.defendPlatformSpecial);
        }
        else
        {
            selectionController.blinkingOff(curSlotObj);   
        }
        
    }

    /// <summary>
    /// Mouse down on a slot button shows its pressed frame and lets selectionController highlight
    /// the matching scene object.
    /// </summary>
    void SelectCurSlotBtn(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        curBtn.gotoAndStop("select");
        curSlotObj = container.transform.FindChild(curBtn.name + "(Clone)").gameObject;
        selectionController.buildingMouseDown(curSlotObj);
    }

    /// <summary>
    /// Mouse leave or up on a slot button replays switchState, which reruns InitializeListnerSlot
    /// and restores the end1 or end2 frame.
    /// </summary>
    void RemoveCurSlotBtnSelect(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        curBtn.gotoAndPlay("switchState");
        curSlotObj = container.transform.FindChild(curBtn.name + "(Clone)").gameObject;
        selectionController.buildingMouseUp(curSlotObj);
    }

    /// <summary>
    /// Totem counterpart of the slot press handlers; the totem object is looked up in
    /// BuildManager's list, not by button name.
    /// </summary>
    void SelectTotemBtn(CEvent e)
    {
        curSlotObj = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(TotemSlot1Controller))).gameObject;
        selectionController.buildingMouseDown(curSlotObj);
    }

    void RemoveTotemBtnSelect(CEvent e)
    {
        curSlotObj = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(TotemSlot1Controller))).gameObject;
        selectionController.buildingMouseUp(curSlotObj);
    }
    #endregion

   #region MENU1
    /// <summary>
    /// инициализация через контроллер, если он null т.е на склену нажали не в контроллер , то функция return;
    /// </summary>
    /// <param name="curObj"></param>
    public void OpenMenuSlot(GameObject curObj)
    {
        controll = curObj.GetComponent<AbstractSlotController>();
        if (controll != null)
        {
            Invoke("DelayForMenu",0.2f);         

            // Any state other than NORMAL sends the main clip to the upgrading layout.
            if (controll.Model.state == State.NORMAL)
            {
                mainMenu.defendPlatformSpecial.gotoAndPlay("startMenu");
            }
            else
            {
                mainMenu.defendPlatformSpecial.gotoAndPlay("Upgrading");
            }
            InitializeTypeSlot(controll);
        }
    }
    /// <summary>
    /// Invoked 0.2 s after OpenMenuSlot to switch UniverseSystemInfo into the level-3 selection
    /// menu state.
    /// </summary>
    private void DelayForMenu() {
        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel3;
    }
    /// <summary>
    /// вставляю типы орудий
    /// </summary>
    /// <param name="controll"></param>
    void InitializeTypeSlot(AbstractSlotController controll)
    {
        // cannonType is the change-cannon area of the menu, and its current child is the button
        // that opens the type list.
        MovieClip cannonsType = mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("cannonType");
        MovieClip curCanType = cannonsType.getChildByName<MovieClip>("current");

        if(TutorialBuildingManager.phase ==  TutorPhase.Begin &&
            TutorialBuildingManager.curStepNumber == StepNumber.STEP_5_2_UPGRADE_NEW_CANNON.GetHashCode())
        {
            // During tutorial step 5.2, mainMenu.SelectBtnEachFrame is pointed at the cannon area;
            // HandlerOpenType then advances the tutorial to 5.3.
            mainMenu.SelectBtnEachFrame(cannonsType);
        }

        if(NewItemManager.CheckSlot(controll))
            cannonsType.getChildByName<MovieClip>("showNew").gotoAndStop("show");
        else 
            cannonsType.getChildByName<MovieClip>("showNew").gotoAndStop(SwfConstants.INT_ZERO+1);

        // In visit mode the change-cannon button is hidden and gets no listeners.
        if (!UniverseSystemInfo.visit)
        {
            curCanType.gotoAndPlay(1);
            CannonType curType = controll.currentCannon;
            // An empty slot shows the choose caption, and a slot holding a cannon shows the change
            // caption.
            if (curType == CannonType.Null)
            {
                curCanType.getChildByName<MovieClip>("btn").gotoAndStop("emptyType");
                curCanType.getChildByName<MovieClip>("btn").getChildByName<TextField>("changeTxt").text = I2.Loc.ScriptLocalization.Interface.choose_cannon_button;
            }
            else
            {
                curCanType.getChildByName<MovieClip>("btn").gotoAndStop("full");
                curCanType.getChildByName<MovieClip>("btn").getChildByName<TextField>("changeTxt").text = I2.Loc.ScriptLocalization.Interface.change_cannon_button;
            }      
            // Removing before adding keeps repeated calls, from each slot click and from each
            // successful cannon request after the tutorial, from stacking duplicate handlers on
            // the same button.
            curCanType.removeEventListener(MouseEvent.CLICK, HandlerOpenType);
            curCanType.removeEventListener(MouseEvent.MOUSE_DOWN, SelectCurrentTypeBtn);
            curCanType.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveCurrentTypeBtnSelect);
            curCanType.removeEventListener(MouseEvent.MOUSE_UP, RemoveCurrentTypeBtnSelect);

            curCanType.addEventListener(MouseEvent.CLICK, HandlerOpenType);
            curCanType.addEventListener(MouseEvent.MOUSE_DOWN, SelectCurrentTypeBtn);
            curCanType.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveCurrentTypeBtnSelect);
            curCanType.addEventListener(MouseEvent.MOUSE_UP, RemoveCurrentTypeBtnSelect);
        }
        else
        {
            curCanType.gotoAndStop("hide");
        }
    }

    /// <summary>
    /// Opens the cannon type list: the main clip jumps to "types", and its types child runs
    /// InitTypeButtons when it reaches "show".
    /// </summary>
    void HandlerOpenType(CEvent e)
    {
        if(TutorialBuildingManager.phase == TutorPhase.Begin &&
            TutorialBuildingManager.curStepNumber == StepNumber.STEP_5_2_UPGRADE_NEW_CANNON.GetHashCode())
        {
            TutorialBuildingManager.manager.ScriptBeginTutorial(StepNumber.STEP_5_3_OPEN_CANNON_TYPE);
        }
        AudioListButton.container.Play(AudioListButton.container.standard);
        mainMenu.defendPlatformSpecial.gotoAndStop("types");
        mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("types").addFrameScript("show", InitTypeButtons);
        mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("types").gotoAndPlay("show");

        // Checked after the tutorial call above, so if that call has moved the step to 5.3, the
        // type list is highlighted in the same click.
        if(TutorialBuildingManager.phase == TutorPhase.Begin && TutorialBuildingManager.curStepNumber == StepNumber.STEP_5_3_OPEN_CANNON_TYPE.GetHashCode())
        {
            mainMenu.SelectBtnEachFrame(mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("types"));
        }

        // mainMenu.openTypes is raised 0.5 s later; GetRequestCannon lowers it again after a
        // successful placement.
        Invoke("SetOpenType", 0.5F);
    }
    /// <summary>
    /// Invoked from HandlerOpenType half a second after the type list opens.
    /// </summary>
    void SetOpenType() { mainMenu.openTypes = true; }

    void SelectCurrentTypeBtn(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        curBtn.gotoAndStop("selected");
    }

    void RemoveCurrentTypeBtnSelect(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        curBtn.gotoAndStop("idle");
    }

    /// <summary>
    /// Frame script on the types clip's show label; it fills the six cannon type cards, sets
    /// AddListenerTypeButtons to run at endTypes, and fixes controll, which AddListenerTypeButtons
    /// and HandlerSlotTypeButton then use.
    /// </summary>
    void InitTypeButtons(CEvent e)
    {
        AudioListMenu.container.Play(AudioListMenu.container.open);
        MovieClip curBtn = (MovieClip)e.currentTarget;

        // Six cards, type1 to type6, each matched to (CannonType)i.
        int count = 6;
        curBtn.addFrameScript("endTypes", AddListenerTypeButtons);
        // controll is replaced with the menu's shared controller, which the slot menu's frame
        // scripts set (GetControll) to the slot the camera flew to.
        controll = (AbstractSlotController)mainMenu.controll;
        for (int i = 1; i <= count; i++)
        {
            MovieClip curType = curBtn.getChildByName<MovieClip>("type" + i);
            curType.getChildByName<TextField>("cannonType").text = I2.Loc.LocalizationManager.GetTermTranslation("Names_Infos/Cannon"+i+"_name", false);
            // Available cannons get the show frame and a new-item badge; the others show
            // restricted, with the slot level they need from CannonInfo.
            if(ConditionsChecker.Check_AvaliableCannon(controll, (CannonType)i))
            {
                curType.gotoAndStop("show");

                if(NewItemManager.CheckCannon(controll,(CannonType)i) == true)
                    curType.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                else 
                    curType.getChildByName<MovieClip>("showNew").gotoAndStop(SwfConstants.INT_ZERO+1);
            }
            else
            {
                curType.gotoAndStop("restricted");
                curType.getChildByName<TextField>("req").text = I2.Loc.ScriptLocalization.Interface.Requires + "\n" + I2.Loc.ScriptLocalization.Interface.slot;
                curType.getChildByName<TextField>("lvlText").text = I2.Loc.ScriptLocalization.Interface.level;
                curType.getChildByName<TextField>("lvl").text = CannonInfo.GetCannonRequeredLevel((CannonType)i).ToString();
            }        

            // The icon's frame label doubles as data: HandlerSlotTypeButton parses it back into a
            // CannonType by name, so the labels must stay Cannon1 to Cannon6.
            curType.getChildByName<MovieClip>("iconSet").gotoAndStop("Cannon" + i);
            LevelForCannonClip((CannonType)i, curType);
        }
        NewItemManager.CannonsChecked(controll);
    }
    /// <summary>
    /// Frame script on endTypes: only available cards get click and press listeners, and
    /// availability is rechecked on each opening, so a card that is no longer available loses
    /// listeners from an earlier opening.
    /// </summary>
    void AddListenerTypeButtons(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        int count = 6;
        for (int i = 1; i <= count; i++)
        {
            MovieClip curType = curBtn.getChildByName<MovieClip>("type" + i);
            if (ConditionsChecker.Check_AvaliableCannon(controll, (CannonType)i))
            {
                curType.addEventListener(MouseEvent.CLICK, HandlerSlotTypeButton);
                curType.addEventListener(MouseEvent.MOUSE_DOWN, SelectTypeButton);
                curType.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveTypeButtonSelection);
            }
            else
            {            
                curType.removeEventListener(MouseEvent.CLICK, HandlerSlotTypeButton);
                curType.removeEventListener(MouseEvent.MOUSE_DOWN, SelectTypeButton);
                curType.removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveTypeButtonSelection);
            }
        }
    }

    /// <summary>
    /// Type card click: the cannon is read from the icon's label and sent through PasteNewCannon
    /// for controll, then the listeners are removed from all six cards so the same list sends no
    /// second choice.
    /// </summary>
    void HandlerSlotTypeButton(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        MovieClip curType = (MovieClip)e.currentTarget;
        string tCannonName = curType.getChildByName<MovieClip>("iconSet").currentLabel;
        // Enum.Parse throws if the label is not a CannonType name.
        CannonType tCannonType = (CannonType)Enum.Parse(typeof(CannonType), tCannonName);

        PasteNewCannon(controll, tCannonType);
        MovieClip curBtn = curType.parent as MovieClip;
        curType.gotoAndStop("show");
        for (int i = 1; i <= 6; i++)
        {
            curBtn.getChildByName<MovieClip>("type" + i).removeEventListener(MouseEvent.CLICK, HandlerSlotTypeButton);
            curBtn.getChildByName<MovieClip>("type" + i).removeEventListener(MouseEvent.MOUSE_DOWN, SelectTypeButton);
            curBtn.getChildByName<MovieClip>("type" + i).removeEventListener(MouseEvent.MOUSE_LEAVE, RemoveTypeButtonSelection);
        }
    }

    void SelectTypeButton(CEvent e)
    {
        MovieClip curType = (MovieClip)e.currentTarget;
        curType.gotoAndStop("selected");
    }

    void RemoveTypeButtonSelection(CEvent e)
    {
        MovieClip curType = (MovieClip)e.currentTarget;
        curType.gotoAndStop("show");
    }

    
    #endregion

    #region MENU TOTEM
    /// <summary>
    /// Shield card click, acting on the card's current label: idle (none owned) opens the boost
    /// shop, selected activates the shield through PasteShield, select marks the card selected and
    /// shows its info, and active only shows info.
    /// </summary>
    void HandlerTotemTypeBtn(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        MovieClip curType = (MovieClip)e.currentTarget;
        MovieClip infoClip = mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("ShieldTypes").getChildByName<MovieClip>("infoShield");       
        infoClip.gotoAndStop("idle");

        if (curType.currentLabel.Equals("idle"))
        {
            QuickMenuHandlerScript.quickMenu.GetComponent<MainShopMenu>().Open(ShopItemType.Boost);
        }

        // The selected check comes before the select branch, which itself sets selected; in the
        // reverse order one click would both select and activate.
        if (curType.currentLabel.Equals("selected"))
        {
            // userData holds the card number set in OpenTotemTypes, which PasteShield turns into
            // the DefenceBoost name.
            PasteShield((int)curType.userData,curType);
        }

        if (curType.currentLabel.Equals("select"))
        {
            CloseAllTotemInfo();
            curType.gotoAndStop("selected");
            curType.getChildByName<MovieClip>("getBtn").gotoAndStop("show");
            curType.getChildByName<MovieClip>("getBtn").getChildByName<TextField>("btnText").text =
                                               I2.Loc.ScriptLocalization.Interface.activate;
            infoClip.gotoAndPlay("show");           
            infoClip.getChildByName<MovieClip>("details").getChildByName<TextField>("infoText").text =
                                                          I2.Loc.LocalizationManager.GetTermTranslation("Interface/boost_Defence" + (int)curType.userData + "_info", false);
            AudioListMenu.container.Play(AudioListMenu.container.open);
        }

        if (curType.currentLabel.Equals("active"))
        {
            CloseAllTotemInfo();
            infoClip.gotoAndPlay("show");
            infoClip.getChildByName<MovieClip>("details").getChildByName<TextField>("infoText").text =
                                                           I2.Loc.LocalizationManager.GetTermTranslation("Interface/boost_Defence" + (int)curType.userData + "_info", false);
            AudioListMenu.container.Play(AudioListMenu.container.open);
        }
    }

    /// <summary>
    /// Mouse down on a shield card: a show card goes to select, and an idle or selected card
    /// highlights its get button if that button is visible.
    /// </summary>
    void SelectTotemTypeBtn(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        if(curBtn.currentLabel.Equals("show"))
        {
            curBtn.gotoAndStop("select");
        }

        if (curBtn.currentLabel.Equals("idle") && curBtn.getChildByName<MovieClip>("getBtn").currentLabel.Equals("show"))
        {
            curBtn.getChildByName<MovieClip>("getBtn").gotoAndStop("selected");
        }

        if (curBtn.currentLabel.Equals("selected") && curBtn.getChildByName<MovieClip>("getBtn").currentLabel.Equals("show"))
        {
            curBtn.getChildByName<MovieClip>("getBtn").gotoAndStop("selected");
        }
    }

    /// <summary>
    /// Mouse leave reverses SelectTotemTypeBtn: select goes back to show, and a highlighted get
    /// button goes back to show.
    /// </summary>
    void RemoveSelectTotemTypeBtn(CEvent e)
    {
        MovieClip curBtn = (MovieClip)e.currentTarget;
        if (curBtn.currentLabel.Equals("select"))
        {
            curBtn.gotoAndStop("show");
        }

        if (curBtn.currentLabel.Equals("idle") && curBtn.getChildByName<MovieClip>("getBtn").currentLabel.Equals("selected"))
        {
            curBtn.getChildByName<MovieClip>("getBtn").gotoAndStop("show");
        }

        if (curBtn.currentLabel.Equals("selected") && curBtn.getChildByName<MovieClip>("getBtn").currentLabel.Equals("selected"))
        {
            curBtn.getChildByName<MovieClip>("getBtn").gotoAndStop("show");
        }
    }

    /// <summary>
    /// Resets each card left at selected to show with its get button idle, for type1 to typeN where
    /// N is the number of stored defence boost counts, skipping missing cards; then it hides the
    /// info panel.
    /// </summary>
    void CloseAllTotemInfo()
    {
        int length = AdaptersManager.Instance().InitialInfo.userBoosts.def.Length;
        MovieClip tClip = null;
        for (int i = 1; i < length + 1; i++)
        {
            tClip= mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("ShieldTypes").getChildByName<MovieClip>("type" + i);
            if (tClip != null && tClip.currentLabel.Equals("selected"))
            {
                tClip.getChildByName<MovieClip>("getBtn").gotoAndStop("idle");
                tClip.gotoAndStop("show");
            }
        }
        MovieClip infoClip = mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("ShieldTypes").getChildByName<MovieClip>("infoShield");
        infoClip.gotoAndStop("idle");
    }
    #endregion
    /// <summary>
    /// Returns the type list inside the cannon area to idle.
    /// </summary>
    public void CloseTypeMenu()
    {
        mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("cannonType").getChildByName<MovieClip>("types").gotoAndStop("idle");
    }   

    /// <summary>
    /// Fills a cannon info panel from a UnitParam: the armor and attack clips stop at the frame
    /// named after the enum value, and a Null value sends them to idle instead.
    /// </summary>
    public static void initSlotInfo(MovieClip clip, UnitParam cannonParam)
    {
        clip.gotoAndPlay("visible");
        clip.getChildByName<MovieClip>("armorTypeTxt").getChildByName<TextField>("armType").text = I2.Loc.ScriptLocalization.Interface.armor_type_parameter;
        clip.getChildByName<MovieClip>("defenceType").gotoAndStop(cannonParam.armorType.ToString());
        clip.getChildByName<MovieClip>("effectiveTxt").getChildByName<TextField>("effect").text = I2.Loc.ScriptLocalization.Interface.attack_type_parameter;
        clip.getChildByName<MovieClip>("target1").gotoAndStop(cannonParam.attackType.ToString());
        if (cannonParam.armorType == ArmorType.Null)
        {
             clip.getChildByName<MovieClip>("defenceType").gotoAndStop("idle");
        }

        if (cannonParam.attackType == AttackType.Null)
        {
            clip.getChildByName<MovieClip>("target1").gotoAndStop("idle");
        }
        


    }

    /// <summary>
    /// Shows up to two cannon types that unlock at the controller's next level; at level 2 it lists
    /// types whose required level is 3, and any third match is ignored.
    /// </summary>
    public static void initUnlock(AbstractEconomicsObjectController curControll, MovieClip unlocks)
    {
        CannonType[] can = new CannonType[2];
        int count = 0;
        // Walks enum values from 0 to the name count minus one by casting the index, so it relies
        // on values that are contiguous from zero.
        for (int i = 0; i < Enum.GetNames(typeof(CannonType)).Length; i++)
        {
            if(curControll.Model.Level + 1 == CannonInfo.GetCannonRequeredLevel((CannonType)i)&& count<2)
            {
                can[count] = (CannonType)i;
                count++;
            }
        }
        // With both entries at Null, nothing unlocks and the panel hides.
        if(can[0] == CannonType.Null && can[1] == CannonType.Null)
        {
            unlocks.gotoAndStop("idle");
        }
        else
        {
            unlocks.gotoAndStop("visible");
            unlocks.getChildByName<TextField>("unlocks").text = I2.Loc.ScriptLocalization.Interface.unlocks;
            for (int i = 0; i < 2; i++)
            {
                if (can[i] != CannonType.Null)
                {
                    unlocks.getChildByName<MovieClip>("unlock" + (i + 1)).gotoAndStop(can[i].ToString());
                }
                else
                {
                    unlocks.getChildByName<MovieClip>("unlock" + (i + 1)).gotoAndStop("idle");
                }
            }
        }
       
    }
    ///shield////////////////////////////
    public void OpenTotemTypes(MovieClip menu)
    {
        // Opens the shield picker: the active controller becomes the totem, and each card from
        // type1 to typeN, where N is the length of the stored defence boost counts, shows its
        // count, badge and state.
        UniverseSystemInfo.selectionMenuState = UniverseSystemInfo.SelectionMenuState.MenuLevel3;
        mainMenu.openTypes = true;
        mainMenu.controll = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(TotemSlot1Controller)));
        AudioListMenu.container.Play(AudioListMenu.container.open);
        menu.gotoAndStop("Shield");
        MovieClip shieldTypes = menu.getChildByName<MovieClip>("ShieldTypes");
        shieldTypes.gotoAndPlay("show");
        UserBoostsAdapter totemActiveBoosts = AdaptersManager.Instance().InitialInfo.userBoosts;
        MovieClip curShieldType = null;
        // Card i is backed by def[i - 1], the player's count of that boost, and counts as running
        // when activeDefBoost == i.
        for (int i = SwfConstants.INT_ZERO + 1; i < totemActiveBoosts.def.Length + 1; i++)
        {
            curShieldType = shieldTypes.getChildByName<MovieClip>("type" + i);
            if(curShieldType != null)
            {
                if(NewItemManager.CheckCurShield(i)==true)
                    curShieldType.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                else 
                    curShieldType.getChildByName<MovieClip>("showNew").gotoAndStop(SwfConstants.INT_ZERO+1);

                curShieldType.getChildByName<TextField>("shieldType").text = I2.Loc.LocalizationManager.GetTermTranslation("Interface/boost_Defence" + i + "_name", false).Split(' ')[0];
                curShieldType.getChildByName<MovieClip>("iconSet").gotoAndStop("shield" + i);
                curShieldType.getChildByName<MovieClip>("getBtn").gotoAndStop("idle");
                // There are three states: active shows the count and remaining time, none owned
                // shows idle with a get button, and any other count shows the card with its count.
                if (totemActiveBoosts.activeDefBoost == i)
                {
                    curShieldType.gotoAndStop("active");
                    curShieldType.getChildByName<TextField>("amount").text = totemActiveBoosts.def[i - 1].ToString();
                    // Remaining time is defBoostEnd minus the whole seconds since the totem's
                    // lastTimeActive; defBoostEnd 3600 with 600 s elapsed shows 3000 s.
                    curShieldType.getChildByName<TextField>("timer").text = Converter.timeFormatExtraShort(totemActiveBoosts.defBoostEnd - (int)(Time.time - ((TotemSlot1Controller)mainMenu.controll).lastTimeActive));
                }
                else if (totemActiveBoosts.def[i - 1] == 0)
                {
                    curShieldType.gotoAndStop("idle");
                    curShieldType.getChildByName<MovieClip>("getBtn").gotoAndStop("show");
                    curShieldType.getChildByName<MovieClip>("getBtn").getChildByName<TextField>("btnText").text =
                                               I2.Loc.ScriptLocalization.Interface.get_button;
                }
                else
                {
                    curShieldType.gotoAndStop("show");
                    curShieldType.getChildByName<TextField>("amount").text = totemActiveBoosts.def[i - 1].ToString();
                }

                // Stored for HandlerTotemTypeBtn, which needs the card number to name the boost.
                curShieldType.userData = i;
                curShieldType.addEventListener(MouseEvent.CLICK, HandlerTotemTypeBtn);
                curShieldType.addEventListener(MouseEvent.MOUSE_DOWN, SelectTotemTypeBtn);
                curShieldType.addEventListener(MouseEvent.MOUSE_LEAVE, RemoveSelectTotemTypeBtn);
            }
        }

        MovieClip infoClip = shieldTypes.getChildByName<MovieClip>("infoShield");
        infoClip.gotoAndStop("idle");

        NewItemManager.ShieldsChecked();
    }
    /// <summary>
    /// Sends the chosen cannon for a slot; the slot type sent is the controller's type name minus
    /// its last ten characters, the length of "Controller", so a type named Slot2Controller is sent
    /// as Slot2.
    /// </summary>
    void PasteNewCannon(AbstractSlotController slotControll, CannonType cannon)
    {
        string url;
        string v = slotControll.GetType().ToString();
        v = v.Substring(0, v.Length - 10);
        url = UniverseSystemInfo.server + "slots/setCannonInSlot/";

        // While another request is in flight, the choice is dropped without feedback.
        if (!coroutineGo)
            StartCoroutine(GetRequestCannon(url, cannon, v));
    }
    /// <summary>
    /// Posts userId, slotType and the cannon name, then waits for the reply; any reply without a
    /// transport error counts as success, and the body is only printed.
    /// </summary>
    IEnumerator GetRequestCannon(string url, CannonType type, string slotType)
    {
        coroutineGo = true;
        // The slot is captured now because other clicks or frame scripts can overwrite controll
        // while the request waits.
        AbstractSlotController requestedSlot = controll;
        print(url);
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("slotType", slotType);
        form.AddField("cannonType", type.ToString());
        WWW w = new WWW(url, form);
        yield return w;
        // Cleared before the result is checked, so a failed request also unblocks the next one.
        coroutineGo = false;
        print(w.text);
        if (w.error == null)
        {

            // Only a slot that was empty, other than Slot1, counts toward the place-cannon
            // achievement; Cannon2, 4, 5 and 6 also feed their own achievements below.
            if (requestedSlot.currentCannon == CannonType.Null && !slotType.Equals("Slot1"))
            {
                MyClasses.AchievementManager.achieveManager.SetProgressToAchievement(MyClasses.AchievementType.PlaceCannonToSlot, 1);
            }
            switch (type)
            {
                case CannonType.Null:
                    {
                        break;
                    }
                case CannonType.Cannon1:
                    {
                        break;
                    }
                case CannonType.Cannon2:
                    {
                        MyClasses.AchievementManager.achieveManager.SetProgressToAchievement(MyClasses.AchievementType.PlaceC2ToSlot, 1);
                        break;
                    }
                case CannonType.Cannon3:
                    {
                        break;
                    }
                case CannonType.Cannon4:
                    {
                        MyClasses.AchievementManager.achieveManager.SetProgressToAchievement(MyClasses.AchievementType.PlaceC4ToSlot, 1);
                        break;
                    }
                case CannonType.Cannon5:
                    {
                        MyClasses.AchievementManager.achieveManager.SetProgressToAchievement(MyClasses.AchievementType.PlaceC5ToSlot, 1);
                        break;
                    }
                case CannonType.Cannon6:
                    {
                        MyClasses.AchievementManager.achieveManager.SetProgressToAchievement(MyClasses.AchievementType.PlaceC6ToSlot, 1);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // The local slot changes only after the server has replied, and is then rebuilt
            // through InitCannon.
            requestedSlot.currentCannon = type;
            requestedSlot.InitCannon();
            mainMenu.defendPlatformSpecial.getChildByName<MovieClip>("types").gotoAndStop("idle");
            mainMenu.openTypes = false;

            // At tutorial step 5.3 the tutorial moves to step 6.1 and the whole menu leaves the
            // stage; after the tutorial, the slot's info view is shown and the cannon area
            // refreshed.
            if(TutorialBuildingManager.phase == TutorPhase.Begin && TutorialBuildingManager.curStepNumber == StepNumber.STEP_5_3_OPEN_CANNON_TYPE.GetHashCode())
            {
                TutorialBuildingManager.manager.ScriptBeginTutorial(StepNumber.STEP_6_1_OPEN_TOTEM);
                mainMenu.OurStage.removeChild(mainMenu.defendPlatformSpecial);
            }

            if(TutorialBuildingManager.phase == TutorPhase.End)
            {
                mainMenu.defendPlatformSpecial.gotoAndPlay("info");
               
                // Uses the controll field, not requestedSlot, so it refreshes whichever slot is
                // current at this moment.
                InitializeTypeSlot(controll);
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("Can't paste cannon");
            }
        }
    }

    /// <summary>
    /// With no active defence boost, or without a card clip, a request is sent; otherwise
    /// ConditionsChecker.TryChangeShield handles switching the running shield.
    /// </summary>
    public void PasteShield(int typeNumber,MovieClip typeBoost)
    {
        string url = UniverseSystemInfo.server + "fleet/activateBoost";
        if (AdaptersManager.Instance().InitialInfo.userBoosts.activeDefBoost == SwfConstants.INT_ZERO || typeBoost==null )
        {
            if (!coroutineGo)
                StartCoroutine(GetRequestShield(url, typeNumber,typeBoost));
        }
        else
        {
            ConditionsChecker.TryChangeShield(typeNumber);
        }
    }

    /// <summary>
    /// Posts the boost name DefenceBoost plus the card number; a reply that parses to a
    /// UserBoostsAdapter replaces the stored boosts, starts the totem with the new boost and end
    /// time, and redraws the picker if it is on stage at Shield.
    /// </summary>
    IEnumerator GetRequestShield(string url, int typeNumber, MovieClip typeBoost)
    {
        coroutineGo = true;
        WWWForm form = new WWWForm();
        form.AddField("userId", UniverseSystemInfo.UID);
        form.AddField("boostName", "DefenceBoost" + typeNumber);
        WWW w = new WWW(url, form);
        yield return w;
        coroutineGo = false;
        if (w.error == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log(w.text);
            }
            UserBoostsAdapter adapter = LitJson.JsonMapper.ToObject<UserBoostsAdapter>(w.text);
            // A null parse result leaves the boosts, the totem and the menu untouched.
            if (adapter != null)
            {
                AudioListSystem.container.Play(AudioListSystem.container.activateShield);
                AdaptersManager.Instance().InitialInfo.userBoosts = adapter;
                TotemSlot1Controller totem = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof (TotemSlot1Controller))) as TotemSlot1Controller;
                totem.ActivateTotem(adapter.activeDefBoost, adapter.defBoostEnd);
                if (mainMenu.OurStage.contains(mainMenu.defendPlatformSpecial) && mainMenu.defendPlatformSpecial.currentLabel.Equals("Shield"))
                {
                    OpenTotemTypes(mainMenu.defendPlatformSpecial);
                }
                Statistic.LogEvent(Statistic.EventNames.totemUse, "totem type:" + ((ShieldType) adapter.activeDefBoost).ToString(), "player_level:" + UniverseSystemInfo.userLevel, "player_league:" + UniverseSystemInfo.userLeague);
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("Can't paste shield");
            }
        }


    }

    /// <summary>
    /// Shows a cannon's research level by stepping that many frames past the resLevel clip's idle
    /// label; with idle at frame 5 and level 2, the clip stops at frame 7.
    /// </summary>
    public static void LevelForCannonClip(CannonType type, MovieClip curClip)
    {
        int currentLvl = UniverseSystemInfo.researchsLevels[CannonInfo.cannosResearchIdentificator[type]];
        MovieClip clipForLvl = curClip.getChildByName<MovieClip>("resLevel");
        clipForLvl.gotoAndStop(clipForLvl.getFrameLabel("idle") + currentLvl);
    }
}
