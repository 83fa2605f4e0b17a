/*
 * Runs a research-lab screen built on one MovieClip: four tab buttons, up to eighteen research
 * slots and a details panel named current1 with stat bars and upgrade, finish and cancel buttons.
 * Awake builds the static tab table, and Start creates the clip and hooks its frame labels, so the
 * timeline drives the flow: "start" resets, "end" picks a tab, and "state1"/"state2" fill the
 * slots for selectedTabType. A slot click stores selectedForActionResearch and its controller,
 * then fills the panel through SetAllTextForResearch and SelectBarsFormat. Once-a-second timers
 * refresh queue progress and the finish price, and needWaitFOrServ lets Update redraw after a
 * request.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using Assets.Scripts.PublicEnum;
using System.Collections.Generic;
using System.Linq;
using System;

public class ResearchLabMenu : MonoBehaviour {

    /// <summary>
    /// Tab button currently drawn as selected; null until the first end frame, after which it
    /// survives reopening, so startSwitchTab returns to the last tab instead of "base".
    /// </summary>
    private MovieClip selectedTab;
    /// <summary>
    /// Public, but Start overwrites it with the first MainMovieClipBehaviour found; every method
    /// reaches the lab clip through its researchLabSpecial field.
    /// </summary>
    public MainMovieClipBehaviour mainClip;
    /// <summary>
    /// Task queue from EntityManager, only read here: its research queue and iteration start time
    /// give the remaining seconds for the progress bars and the finish price.
    /// </summary>
    private Queue queue;
    /// <summary>
    /// Set once an upgrade or finish has been handed to controll; Update polls it every frame,
    /// redraws the panel when the controller's coroutine has stopped, then clears it.
    /// </summary>
    private bool needWaitFOrServ = false;

	/// <summary>
	/// Controller of the research chosen by a slot click. TryUpgradeResearch, TryCancelResearch,
	/// the end-of-click callbacks and Update all act on it, so findSelectedResearchNumAndShowInfo
	/// must set it before the panel buttons can do anything.
	/// </summary>
	private AbstractEconomicsObjectController controll;
	/// <summary>
	/// Static and rebuilt from scratch on every Awake. Entries are looked up by Name against
	/// selectedTabType.ToString(), so tab names must match the SelectedTabType member names, and
	/// StartInit pairs tab button i with entry i, so the list order must follow the enum's numeric
	/// values.
	/// </summary>
	public static List<ResearchTabList>  researchInTab = new List<ResearchTabList>();
	
	/// <summary>
	/// Research whose details panel is open. Warfare6 sits in no tab list, so resetting to it means
	/// nothing is open: the next click on any slot passes the inequality check in
	/// findSelectedResearchNumAndShowInfo, and SelectBarsFormat draws no bars for it.
	/// </summary>
	private  ResearchType selectedForActionResearch;
	/// <summary>
	/// Set only by SetIndexAndPlay from the tab clip name; read by the slot fillers, the progress
	/// timer and the second switch in SelectBarsFormat.
	/// </summary>
	private SelectedTabType selectedTabType;
	/// <summary>
	/// Price in res3 to finish the running research now. UpdateFinishPrice refreshes it each second
	/// and TryFinishResearch checks it, so the checked value can lag the display by up to one
	/// second.
	/// </summary>
	private int curCost = 0;
	/// <summary>
	/// Slot background clip currently highlighted, kept so the next press can put it back to
	/// "show"; InitResearchTab clears it whenever the slots are redrawn.
	/// </summary>
	private MovieClip selectedResearchIcon = null;

	/// <summary>
	/// Builds the tab table. Order within each list is slot order: the first entry goes to clip r1,
	/// the second to r2 and so on, and a click maps back through the same index.
	/// </summary>
	void Awake(){
		researchInTab = new List<ResearchTabList>();
		ResearchTabList tab1 = new ResearchTabList ("common");
		tab1.researchList.Add(ResearchType.Common8);
		tab1.researchList.Add(ResearchType.Common5);
		tab1.researchList.Add(ResearchType.Common3);
		tab1.researchList.Add(ResearchType.Common4);
		tab1.researchList.Add(ResearchType.Common1);
		tab1.researchList.Add(ResearchType.Common2);
		tab1.researchList.Add(ResearchType.Common6);
		tab1.researchList.Add(ResearchType.Common7);
		researchInTab.Add (tab1);

		ResearchTabList tab2 = new ResearchTabList ("ships");
		tab2.researchList.Add(ResearchType.Attack1);
		tab2.researchList.Add(ResearchType.Attack2);
		tab2.researchList.Add(ResearchType.Attack3);
		tab2.researchList.Add(ResearchType.Attack4);
		tab2.researchList.Add(ResearchType.Attack5);
		tab2.researchList.Add(ResearchType.Attack6);
		tab2.researchList.Add(ResearchType.Captain1);
		tab2.researchList.Add(ResearchType.Captain2);
		researchInTab.Add (tab2);

		ResearchTabList tab3 = new ResearchTabList ("cannons");
		tab3.researchList.Add(ResearchType.Defence1);
		tab3.researchList.Add(ResearchType.Defence2);
		tab3.researchList.Add(ResearchType.Defence3);
		tab3.researchList.Add(ResearchType.Defence4);
		tab3.researchList.Add(ResearchType.Defence5);
		tab3.researchList.Add(ResearchType.Defence6);
		researchInTab.Add (tab3);

		ResearchTabList tab4 = new ResearchTabList ("spells");
		tab4.researchList.Add(ResearchType.Warfare1);
		tab4.researchList.Add(ResearchType.Warfare2);
		// Warfare4 comes before Warfare3 here, so slot r3 on the spells tab shows Warfare4 and r4
		// shows Warfare3.
		tab4.researchList.Add(ResearchType.Warfare4);
		tab4.researchList.Add(ResearchType.Warfare3);
		tab4.researchList.Add(ResearchType.Warfare5);
		researchInTab.Add (tab4);
		
	}
    /// <summary>
    /// Creates the lab clip, centres it on screen and hooks the frame scripts; both state frames
    /// run the same slot filler.
    /// </summary>
    void Start()
    {
        mainClip = FindObjectOfType<MainMovieClipBehaviour>();
        mainClip.researchLabSpecial = new MovieClip(UISizeFixer.swfPath + "MainRL");
        mainClip.researchLabSpecial.x = Screen.width / 2;
        mainClip.researchLabSpecial.y = Screen.height / 2;
        // Scale follows screen height against a 1536 px reference: a 768 px tall screen gives 0.5
        // on both axes, so the aspect ratio is kept whatever the screen width.
        mainClip.researchLabSpecial.scaleX = (float)(Screen.height) / 1536f;
        mainClip.researchLabSpecial.scaleY = (float)(Screen.height) / 1536f;
        // From here the timeline drives the menu: "start" resets it, "end" chooses the tab, and
        // "state1"/"state2" fill the slots once a tab type is set.
        mainClip.researchLabSpecial.addFrameScript("start",StartInit);
        mainClip.researchLabSpecial.addFrameScript("end", startSwitchTab);
        mainClip.researchLabSpecial.addFrameScript("state1", InitResearchTab);
        mainClip.researchLabSpecial.addFrameScript("state2", InitResearchTab);
        queue = EntityManager.GetInstance().TaskQueue;
    }

    /// <summary>
    /// Runs on the start frame: sets the title, closes the details panel, forgets any open
    /// research, starts the progress timer and readies the four tab buttons with their labels and
    /// new-item markers.
    /// </summary>
    private void StartInit(CEvent e)
    {
        mainClip.researchLabSpecial.getChildByName<TextField>("labelTxt").text = I2.Loc.ScriptLocalization.Names_Infos.Science_lab_name;
		mainClip.researchLabSpecial.getChildByName<MovieClip>("current1").gotoAndStop("idle");
		mainClip.openedInfoRL = false;
		// Warfare6 is in no tab, so this marks that no research is open.
		selectedForActionResearch = ResearchType.Warfare6;

        // Cancelling first keeps repeated openings from stacking several one-second timers on the
        // same method.
        CancelInvoke("InitProgressBarAndTime");
        InvokeRepeating("InitProgressBarAndTime", 0f, 1f);
        // Buttons are stored at their SelectedTabType index and the loop reads researchInTab at
        // that same index, so the Awake order common, ships, cannons, spells has to match the enum
        // values.
        MovieClip[] tabsButtons = new MovieClip[4];
        tabsButtons[(int)SelectedTabType.common] = mainClip.researchLabSpecial.getChildByName<MovieClip>("base");
        tabsButtons[(int)SelectedTabType.ships] = mainClip.researchLabSpecial.getChildByName<MovieClip>("attack");
        tabsButtons[(int)SelectedTabType.cannons] = mainClip.researchLabSpecial.getChildByName<MovieClip>("defence");
        tabsButtons[(int)SelectedTabType.spells] = mainClip.researchLabSpecial.getChildByName<MovieClip>("war");
        for (int i = 0; i < tabsButtons.Length; i++)
        {
            tabsButtons[i].addEventListener(MouseEvent.MOUSE_DOWN, SwitchTab);
				// Shows the tab's new marker when NewItemManager reports something new among that
				// tab's researches; otherwise the marker goes back to frame 1.
				if(NewItemManager.CheckResearchTopType(researchInTab[i].researchList, i))
				{
					tabsButtons[i].getChildByName<MovieClip>("showNew").gotoAndStop("show");
				}
				else
				{
					tabsButtons[i].getChildByName<MovieClip>("showNew").gotoAndStop(1);
				}
            tabsButtons[i].gotoAndStop("idle");
        }

			((DisplayObject)tabsButtons[0].getChildByName<MovieClip>("labelTxt")).getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.Common_researches_name;
			((DisplayObject)tabsButtons[1].getChildByName<MovieClip>("labelTxt")).getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.offense_researches_name;
			((DisplayObject)tabsButtons[2].getChildByName<MovieClip>("labelTxt")).getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.defence_researches_name;
			((DisplayObject)tabsButtons[3].getChildByName<MovieClip>("labelTxt")).getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.Spell_researches_name;
    }

    /// <summary>
    /// Runs on the end frame. Picks the tab remembered from the last opening, or "base" the first
    /// time, draws it selected and lets SetIndexAndPlay set the tab type and jump to its state
    /// frame.
    /// </summary>
    private void startSwitchTab(CEvent e)
    {
        if (selectedTab == null)
        {
            selectedTab = mainClip.researchLabSpecial.getChildByName<MovieClip>("base");
        }
        selectedTab.gotoAndStop("selected");
        SetIndexAndPlay(selectedTab);
    }

    /// <summary>
    /// Called once a second by InvokeRepeating and directly after a panel redraw. For each slot of
    /// the current tab it shows queue progress and remaining time, or the idle bar when the
    /// research is not queued; once another special menu is current it cancels its own timer.
    /// </summary>
    public void InitProgressBarAndTime()
    {
        if (mainClip.specialMenuType == MainMovieClipBehaviour.SpecialMenuType.researchLab)
        {
			// List.Find yields null when no tab name equals the enum name, so this line depends on
			// the naming rule kept in Awake.
			List<ResearchType> researchInOneTab = researchInTab.Find(item=>item.Name.Equals(selectedTabType.ToString())).researchList;


			for (int i = 0; i < researchInOneTab.Count; i++)
            {
                MovieClip itemContainer = mainClip.researchLabSpecial.getChildByName<MovieClip>("r" + (i + 1));
                // Slots missing from the layout are skipped rather than failing.
                if (itemContainer != null)
                {
                    ResearchType researchType = researchInOneTab[i];
                    MovieClip progressBar = itemContainer.getChildByName<MovieClip>("bg").getChildByName<MovieClip>("indicator");
                    if (progressBar != null)
                    {
                        // -1 means the research is not in the research queue, so the bar stays
                        // idle.
                        int findInQueue = queue.FindIndexInResearchQueue(researchType);
                        if (findInQueue == -1)
                        {
                            progressBar.gotoAndStop("idle");
                        }
                        else
                        {
                            progressBar.gotoAndStop("show");
                            ResearchNode inQueueNode = queue._researchQueue.ElementAt(findInQueue);
                            // Remaining seconds are the node's Time minus the time elapsed since
                            // the queue iteration started, truncated to int. Example: Time 120,
                            // iteration started at 1000, now 1050, gives 70.
                            int timeForQueueFinish = (int)(inQueueNode.Time - (Time.time - queue._researchIterationStartTime));
                            // Completed share scaled onto bar frames 0 to 9: needTime 100 with 70
                            // seconds left gives 30 / 100 * 9 = 2.7, rounded to 3.
                            int progress = Mathf.RoundToInt((float)(inQueueNode.needTime - timeForQueueFinish) / (float)inQueueNode.needTime * (float)(9));
                            progressBar.getChildByName<MovieClip>("timeClip").getChildByName<TextField>("time").text = Converter.timeFormatShort(timeForQueueFinish);
                            // The frame label is the progress number as a string, "0" through "9".
                            progressBar.getChildByName<MovieClip>("prog_bar").gotoAndStop("" + progress);
                        }
                    }
                }
            }
        }
        else
        {
            CancelInvoke("InitProgressBarAndTime");
        }
    }

    /// <summary>
    /// Fills the eighteen slots for the current tab. Runs on the state1/state2 frames and from
    /// UpdateAfterFinishUpgrade with a placeholder event, since the event argument is never read.
    /// </summary>
    private void InitResearchTab(CEvent e)
    {
        AudioListMenu.container.Play(AudioListMenu.container.open);
        MovieClip current = null;
		// A redraw drops any icon highlight, putting the old one back to "show" first.
		if (selectedResearchIcon != null) {
			selectedResearchIcon.gotoAndStop ("show");
		}
		selectedResearchIcon = null;

		List<ResearchType> researchInOneTab = researchInTab.Find(item=>item.Name.Equals(selectedTabType.ToString())).researchList;

        // Fixed at eighteen, so clips r1 through r18 are expected in the layout; slots beyond the
        // tab's count are set idle.
        for (int i = 0; i < 18; i++)
        {
            current = mainClip.researchLabSpecial.getChildByName<MovieClip>("r" + (i + 1));
            if (i < researchInOneTab.Count)
            {
                ResearchType selectedResearch = researchInOneTab[i];
                SwitchResearchState(current, selectedResearch);
            }
            else
            {
                current.gotoAndStop("idle");
            }
        }
        // Marks the tab's researches as seen only after SwitchResearchState has read their flags,
        // so the markers drawn in this pass still show what was new before opening.
        NewItemManager.ResearchChecked(researchInOneTab);
    }

    /// <summary>
    /// Draws one slot: level marker, name, icon, new marker and either the available or the
    /// restricted look, then hooks the matching click and press handlers.
    /// </summary>
    private void SwitchResearchState(MovieClip current, ResearchType selectedResearch)
    {
        current.gotoAndStop("show");
        MovieClip container = current.getChildByName<MovieClip>("bg");
        // The level frame is built from the "idle" label lookup combined with the research's
        // current level in UniverseSystemInfo.researchsLevels.
        container.getChildByName<MovieClip>("resLevel").gotoAndStop(container.getChildByName<MovieClip>("resLevel").getFrameLabel("idle") + UniverseSystemInfo.researchsLevels[selectedResearch]);
        current.getChildByName<MovieClip>("name_txt").getChildByName<TextField>("nameTxt").text = ResearchInfo.Names[selectedResearch];
		// The icon frame label is the ResearchType member name, so icon frames must be named after
		// the enum.
		container.getChildByName<MovieClip>("iconSet").gotoAndStop(selectedResearch.ToString());

		// Per-slot new marker, mirroring the tab marker: "show" while NewItemManager still reports
		// the research as new.
		if (NewItemManager.CheckResearch(selectedResearch)) {
			container.getChildByName<MovieClip>("showNew").gotoAndStop("show");
		}
		else {
			container.getChildByName<MovieClip>("showNew").gotoAndStop(1);
		}
		    
        // The click opens the details panel whether or not the slot is restricted; the press
        // handlers below only control the highlight.
        current.addEventListener(MouseEvent.CLICK, findSelectedResearchNumAndShowInfo);
        // Only this level check decides the slot's look; the fuller CheckConditionsForResearch
        // runs when the research button is pressed.
        UpgradeAnswerAdapter checkConditionMet = ConditionsChecker.CheckLevelsForResearch(selectedResearch);
        if (checkConditionMet.mAnswer)
        {
			AbstractEconomicsObjectController controllRes = EntityManager.GetInstance()._researchManager.controlls[selectedResearch];
			// An activated-type research that is active right now gets the "active" frame; any
			// other available research gets "show".
			if((controllRes.GetType() == typeof(ActivetedResearchController))&&(((ActivetedResearchController)controllRes).activeNow))
			{
				container.gotoAndStop("active");
			}
			else
			{
				container.gotoAndStop("show");
			}
            // Swaps the press handler so an available slot can take the highlight and a restricted
            // one cannot.
            AddSelectionOnResearchIcon(container);
        }
        else
        {
            // Restricted slots show the checker's description and the level it requires; lvlText
            // is optional in the layout.
            container.gotoAndStop("restricted");
            AddUnselectionOnResearchIcon(container);
            container.getChildByName<TextField>("building").text = checkConditionMet.mAnswerDescription;
            if (container.getChildByName<TextField>("lvlText") != null)
            {
                container.getChildByName<TextField>("lvlText").text = I2.Loc.ScriptLocalization.Interface.level;
            }
            container.getChildByName<TextField>("restrict").text = "" + (checkConditionMet.level);
        }
    }

    /// <summary>
    /// Attaches the highlighting press handler and removes the restricted one, so a slot never
    /// carries both.
    /// </summary>
    private void AddSelectionOnResearchIcon(MovieClip button)
    {
        button.addEventListener(MouseEvent.MOUSE_DOWN, iconDownSelect);
        button.removeEventListener(MouseEvent.MOUSE_DOWN, restrictedIconDownSelect);
    }

    /// <summary>
    /// Reverse of AddSelectionOnResearchIcon, used for restricted slots.
    /// </summary>
    private void AddUnselectionOnResearchIcon(MovieClip button)
    {
        button.addEventListener(MouseEvent.MOUSE_DOWN, restrictedIconDownSelect);
        button.removeEventListener(MouseEvent.MOUSE_DOWN, iconDownSelect);
    }

    /// <summary>
    /// Puts the previous highlight back to "show", then highlights the pressed slot only if it is
    /// on "show"; an "active" slot stays as it is. Pressing the highlighted slot again still works,
    /// because the reset puts it back on "show" first.
    /// </summary>
    private void iconDownSelect(CEvent e)
    {
			if (selectedResearchIcon != null)
			{
				selectedResearchIcon.gotoAndStop("show");
			}
        if (((MovieClip)e.currentTarget).currentLabel.Equals("show"))
        {
				selectedResearchIcon = (MovieClip)e.currentTarget;
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }

    /// <summary>
    /// Restricted slots cannot take the highlight; pressing one only clears the current one, and
    /// selectedResearchIcon keeps its reference.
    /// </summary>
    private void restrictedIconDownSelect(CEvent e)
    {
			if (selectedResearchIcon != null)
			{
				selectedResearchIcon.gotoAndStop("show");
			}
    }

    private void iconUnselect(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel != null && ((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("show");
        }
    }

    /// <summary>
    /// Opens the details panel for the clicked slot, mapping the clip name back to the tab list
    /// through its last character: "r3" gives 3, so index 2.
    /// </summary>
    private void findSelectedResearchNumAndShowInfo(CEvent e)
    {
        MovieClip research = (MovieClip)e.currentTarget;
        string name = research.name;
		List<ResearchType> researchInOneTab = researchInTab.Find(item=>item.Name.Equals(selectedTabType.ToString())).researchList;



		ResearchType selectResearch = researchInOneTab[int.Parse(name.Substring(name.Length - 1)) - 1] ;
        // Clicking the research already open does nothing; after a reset to Warfare6 any slot
        // passes.
        if (selectResearch != selectedForActionResearch)
        {
            AudioListButton.container.Play(AudioListButton.container.standard);
            selectedForActionResearch = selectResearch;
            // Set before the panel is filled, since the panel buttons act on this controller.
            controll = EntityManager.GetInstance()._researchManager.controlls[selectedForActionResearch];
            InitSelectedResearchInfo(selectResearch);
        }
    }

    /// <summary>
    /// Plays the panel's show animation and fills its text. With TestFontSWF set the text waits for
    /// the panel's end frame; otherwise it is written at once.
    /// </summary>
    private void InitSelectedResearchInfo(ResearchType selectedResearch)
    {
        AudioListMenu.container.Play(AudioListMenu.container.open);
		mainClip.researchLabSpecial.getChildByName<MovieClip>("current1").gotoAndPlay("show");
		// Records that the panel is open, so UpdateAfterFinishUpgrade knows to send it back to
		// idle.
		mainClip.openedInfoRL = true;

        MovieClip currentInfo = mainClip.researchLabSpecial.getChildByName<MovieClip>("current1");
        if(UniverseSystemInfo.TestFontSWF)
        {
            // InitTextForResearch reads selectedForActionResearch when the frame is reached, not
            // the argument passed here.
            currentInfo.addFrameScript("end", InitTextForResearch);
        }
        else
        {
            SetAllTextForResearch(selectedResearch, currentInfo);
        }
    }

    private void InitTextForResearch(CEvent e)
    {
        MovieClip currentInfo = mainClip.researchLabSpecial.getChildByName<MovieClip>("current1");
        SetAllTextForResearch(selectedForActionResearch, currentInfo);
    }

    /// <summary>
    /// Fills the panel for one research: name, description, target level, bars, and the buttons
    /// allowed by the visit flag and the controller's state.
    /// </summary>
    private void SetAllTextForResearch(ResearchType selectedResearch, MovieClip currentInfo)
    {
        // This local hides the controll field; it is the same lookup, for the research passed in.
        AbstractEconomicsObjectController controll = EntityManager.GetInstance()._researchManager.controlls[selectedResearch];
        currentInfo.getChildByName<MovieClip>("researchName").getChildByName<TextField>("research_name").text = ResearchInfo.Names[selectedResearch];
        currentInfo.getChildByName<MovieClip>("descr").getChildByName<TextField>("ResearchText").text = ResearchInfo.Descriptions[selectedResearch];
        currentInfo.getChildByName<MovieClip>("upTo").getChildByName<TextField>("resTo").text = I2.Loc.ScriptLocalization.Interface.upgrade_to_level;
        // Shows the level the research would reach, one above the current level.
        currentInfo.getChildByName<MovieClip>("researchLevel").getChildByName<TextField>("Lvl").text = "" + (controll.Model.Level + 1) ;
        // Prices for the current, next and maximum level; the research button shows nextPrice.
        PriseAndTime price = AdaptersManager.Instance().UpgradePriceForResearchLevel(selectedResearch, controll.Model.Level);
        PriseAndTime nextPrice = AdaptersManager.Instance().UpgradePriceForResearchLevel(selectedResearch, controll.Model.Level + 1);
        PriseAndTime maxPrice = AdaptersManager.Instance().UpgradePriceForResearchLevel(selectedResearch, controll.Model.maxLevel);
        ResourseType resType = ResearchInfo.resType[selectedResearch];
        // Both bars go back to frame 1 so a bar not redrawn below keeps nothing from the previous
        // research.
        currentInfo.getChildByName<MovieClip>("bar1").gotoAndStop(1);
        currentInfo.getChildByName<MovieClip>("bar2").gotoAndStop(1);
        // With visit false the buttons depend on the upgrade state; with visit true all three
        // buttons are switched off and only the bars are drawn.
        if (UniverseSystemInfo.visit == false)
        {
            // NORMAL: finish and cancel are off, and the research button appears only when the
            // level requirements pass.
            if (controll.Model.state == State.NORMAL)
            {
                currentInfo.getChildByName<MovieClip>("finUpgrade").gotoAndStop("idle");
                currentInfo.getChildByName<MovieClip>("cancel").gotoAndStop("idle");
                AddUnselectionOnButton(currentInfo.getChildByName<MovieClip>("finUpgrade"));
                AddUnselectionOnButton(currentInfo.getChildByName<MovieClip>("cancel"));
                UpgradeAnswerAdapter checkConditionForTypeUp = ConditionsChecker.CheckLevelsForResearch(selectedResearch);
                if (checkConditionForTypeUp.mAnswer)
                {
                    currentInfo.getChildByName<MovieClip>("buttonActiveGrade").gotoAndStop("show");
                    currentInfo.getChildByName<MovieClip>("buttonActiveGrade").getChildByName<TextField>("researchTxt").text =  I2.Loc.ScriptLocalization.Interface.research_button;
                    // The button shows the next level's time and price, with the resource icon
                    // frame named after the research's ResourseType.
                    currentInfo.getChildByName<MovieClip>("buttonActiveGrade").getChildByName<TextField>("time").text = Converter.timeFormatShort(nextPrice.time);
						currentInfo.getChildByName<MovieClip>("buttonActiveGrade").getChildByName<TextField>("price").text = Converter.resourseFormat(nextPrice.res);
						currentInfo.getChildByName<MovieClip>("buttonActiveGrade").getChildByName<MovieClip>("res").gotoAndStop(resType.ToString());
                    currentInfo.getChildByName<MovieClip>("buttonActiveGrade").addEventListener(MouseEvent.CLICK, TryUpgradeResearch);
                    AddSelectionOnButton(currentInfo.getChildByName<MovieClip>("buttonActiveGrade"));
                }
                else
                {
                    currentInfo.getChildByName<MovieClip>("buttonActiveGrade").gotoAndStop("idle");
                }
                bool showBonus = true;
                SelectBarsFormat(currentInfo, price, nextPrice, maxPrice, showBonus, selectedResearch, controll.Model);
            }
            // A separate if rather than an else: a state other than NORMAL or UPGRADING changes no
            // buttons and draws no bars here.
            if (controll.Model.state == State.UPGRADING)
            {
                bool showBonus = false;
                currentInfo.getChildByName<MovieClip>("buttonActiveGrade").gotoAndStop("idle");
                AddUnselectionOnButton(currentInfo.getChildByName<MovieClip>("buttonActiveGrade"));
                currentInfo.getChildByName<MovieClip>("finUpgrade").gotoAndStop("show");
                currentInfo.getChildByName<MovieClip>("finUpgrade").getChildByName<TextField>("finTxt").text = I2.Loc.ScriptLocalization.Interface.finish_now_button;
                currentInfo.getChildByName<MovieClip>("finUpgrade").addEventListener(MouseEvent.CLICK, TryFinishResearch);
                // Restarts the one-second finish price timer without stacking a second one.
                CancelInvoke("UpdateFinishPrice");
                InvokeRepeating("UpdateFinishPrice", 0f, 1f);
                currentInfo.getChildByName<MovieClip>("cancel").gotoAndStop("show");
                currentInfo.getChildByName<MovieClip>("cancel").getChildByName<TextField>("cancText").text = I2.Loc.ScriptLocalization.Interface.cancel_button;
                currentInfo.getChildByName<MovieClip>("cancel").addEventListener(MouseEvent.CLICK, TryCancelResearch);
                AddSelectionOnButton(currentInfo.getChildByName<MovieClip>("finUpgrade"));
                AddSelectionOnButton(currentInfo.getChildByName<MovieClip>("cancel"));
                SelectBarsFormat(currentInfo, price, nextPrice, maxPrice, showBonus, selectedResearch, controll.Model);
                currentInfo.getChildByName<MovieClip>("unlock1").gotoAndStop("idle");
            }
        }
        else
        {
            currentInfo.getChildByName<MovieClip>("buttonActiveGrade").gotoAndStop("idle");
            currentInfo.getChildByName<MovieClip>("finUpgrade").gotoAndStop("idle");
            currentInfo.getChildByName<MovieClip>("cancel").gotoAndStop("idle");
            AddUnselectionOnButton(currentInfo.getChildByName<MovieClip>("buttonActiveGrade"));
            AddUnselectionOnButton(currentInfo.getChildByName<MovieClip>("finUpgrade"));
            AddUnselectionOnButton(currentInfo.getChildByName<MovieClip>("cancel"));
            bool showBonus = true;
            if (controll.Model.state == State.UPGRADING)
            {
                showBonus = false;
            }
            else
            {
                showBonus = true;
            }
            SelectBarsFormat(currentInfo, price, nextPrice, maxPrice, showBonus, selectedResearch, controll.Model);
        }
    }

    /// <summary>
    /// Runs each second while an upgrade is shown. Converts the open research's remaining seconds
    /// to a price and stores it in curCost; when the panel, its finish button or the cost field
    /// can't be found, it stops its own timer.
    /// </summary>
    private void UpdateFinishPrice()
    {

        MovieClip currentInfo = mainClip.researchLabSpecial.getChildByName<MovieClip>("current1");
        if (currentInfo != null && currentInfo.getChildByName<MovieClip>("finUpgrade") != null && currentInfo.getChildByName<MovieClip>("finUpgrade").getChildByName<TextField>("cost") != null)
        {
            int findInQueue = queue.FindIndexInResearchQueue(selectedForActionResearch);
            // If the research has left the queue the price is not updated, and the timer keeps
            // running until those fields disappear.
            if (findInQueue != -1)
            {
                ResearchNode inQueueNode = queue._researchQueue.ElementAt(findInQueue);
                int timeForQueueFinish = (int)(inQueueNode.Time - (Time.time - queue._researchIterationStartTime));
                // Converter.TimeToCredit turns the remaining seconds into the res3 amount shown
                // here and checked by TryFinishResearch.
                curCost = Converter.TimeToCredit(timeForQueueFinish);
                currentInfo.getChildByName<MovieClip>("finUpgrade").getChildByName<TextField>("cost").text = curCost.ToString();
            }
        }
        else
        {
            CancelInvoke("UpdateFinishPrice");
        }
    }

    /// <summary>
    /// Computes current, next-level and max-level values for one or two stat bars and hands them to
    /// the indicator. A first switch by research type covers common and spell researches; a second
    /// switch by tab fills ships and cannons and settles whether bar 2 is drawn. Warfare6, the
    /// nothing-open value, draws nothing.
    /// </summary>
    private void SelectBarsFormat(MovieClip barsContainer, PriseAndTime price, PriseAndTime nextPrice, PriseAndTime maxPrice, bool showBonus, ResearchType selectedResearch, AbstractEconomicsObjectModel model)
    {
        if (selectedResearch != ResearchType.Warfare6)
        {
            bool bar2 = false;
            string bar1Name = string.Empty;
            string bar2Name = string.Empty;
            string bar1Label = "idle";
            string bar2Label = "idle";
            bool showProgressBorder = false;
            int bar1StartParam = 0, bar1NextLevelParam = 0, bar1MaxLevelParam = 0, bar2StartParam = 0, bar2NextLevelParam = 0, bar2MaxLevelParam = 0;
            // Of these only the two StartParamOnUpgrade values are read, as the building base
            // value the research bonus is applied to.
            int bar1StartParamOnUpgrade = 0, bar1MaxLevelParamOnUpgrade = 0, bar1NextLevelParamOnUpgrade = 0, bar2StartParamOnUpgrade = 0, bar2NextLevelParamOnUpgrade = 0, bar2MaxLevelParamOnUpgrade = 0;
            #region choosingBar1MaxAndBar2Max
            switch (selectedResearch)
            {
                // Production researches: the bar value is building production at its current level
                // times BonusConstant / 100, taken for the research's current, next and max level.
                // Example: production 200 and BonusConstant 15 give 30.
                case ResearchType.Common1:
                    // Find returns the first controller of exactly this type; the code expects one
                    // in the building list.
                    AbstractEconomicsObjectController baseController = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(ResourceBase1Controller)));
                    AbstractEconomicsObjectModel baseModel = baseController.Model;
                    // The table is indexed by the building's current level.
                    bar1StartParamOnUpgrade = ResourceBase1Table.table[baseModel.Level].production;
                    AbstractEconomicsObjectController selectedResearchController = ResearchManager.researchManager.controlls[selectedResearch];
                    AbstractCivilUpgrades ballisticResearch = (AbstractCivilUpgrades)selectedResearchController.Model;
                    // Blueprints from the table for the next and the maximum level; only their
                    // BonusConstant is used.
                    AbstractCivilUpgrades ballisticResearchInUpgrade = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, ballisticResearch.GetType(), ballisticResearch.Level + 1);
                    AbstractCivilUpgrades ballisticResearchMax = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, ballisticResearch.GetType(), ballisticResearch.maxLevel);
                    // Dividing by 100f makes the result a float, then the int cast truncates: 199
                    // * 15 / 100 = 29.85 gives 29.
                    bar1StartParam = (int)(bar1StartParamOnUpgrade * ballisticResearch.BonusConstant / 100f);
                    bar1NextLevelParam = (int)(bar1StartParamOnUpgrade * ballisticResearchInUpgrade.BonusConstant / 100f);
                    bar1MaxLevelParam = (int)(bar1StartParamOnUpgrade * ballisticResearchMax.BonusConstant / 100f);
                    bar1Name = I2.Loc.ScriptLocalization.Interface.production_parameter + ": " + bar1StartParam;
                    bar1Label = "r1Product";
                    break;
                case ResearchType.Common2:
                    AbstractEconomicsObjectController baseController2 = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(ResourceBase2Controller)));
                    AbstractEconomicsObjectModel baseModel2 = baseController2.Model;
                    bar1StartParamOnUpgrade = ResourceBase2Table.table[baseModel2.Level].production;
                    AbstractEconomicsObjectController selectedResearchController2 = ResearchManager.researchManager.controlls[selectedResearch];
                    AbstractCivilUpgrades ballisticResearch2 = (AbstractCivilUpgrades)selectedResearchController2.Model;
                    AbstractCivilUpgrades ballisticResearchInUpgrade2 = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, ballisticResearch2.GetType(), ballisticResearch2.Level + 1);
                    AbstractCivilUpgrades ballisticResearchMax2 = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, ballisticResearch2.GetType(), ballisticResearch2.maxLevel);
                    bar1StartParam = (int)(bar1StartParamOnUpgrade * ballisticResearch2.BonusConstant / 100f);
                    bar1NextLevelParam = (int)(bar1StartParamOnUpgrade * ballisticResearchInUpgrade2.BonusConstant / 100f);
                    bar1MaxLevelParam = (int)(bar1StartParamOnUpgrade * ballisticResearchMax2.BonusConstant / 100f);
                    bar1Name = I2.Loc.ScriptLocalization.Interface.production_parameter + ": " + bar1StartParam;
                    bar1Label = "r2Product";
                    break;
                case ResearchType.Common3:
                    // Two bars: the bonus on the storage building's capacity and, with the same
                    // research bonus, on the resource base's capacity.
                    bar2 = true;
                    AbstractEconomicsObjectController storageController = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Storage1Controller)));
                    AbstractEconomicsObjectModel storageModel = storageController.Model;
                    // Capacity comes from the storage table at the storage building's current
                    // level.
                    bar1StartParamOnUpgrade = ResourceStore1Table.table[storageModel.Level].capacity;
                    AbstractEconomicsObjectController selectedResearchController3 = ResearchManager.researchManager.controlls[selectedResearch];
                    AbstractCivilUpgrades storageResearch = (AbstractCivilUpgrades)selectedResearchController3.Model;
                    AbstractCivilUpgrades storageResearchInUpgrade = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, storageResearch.GetType(), storageResearch.Level + 1);
                    AbstractCivilUpgrades storageResearchMax = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, storageResearch.GetType(), storageResearch.maxLevel);
                    bar1StartParam = (int)(bar1StartParamOnUpgrade * storageResearch.BonusConstant / 100f);
                    bar1NextLevelParam = (int)(bar1StartParamOnUpgrade * storageResearchInUpgrade.BonusConstant / 100f);
                    bar1MaxLevelParam = (int)(bar1StartParamOnUpgrade * storageResearchMax.BonusConstant / 100f);
                    bar1Name = I2.Loc.ScriptLocalization.Interface.storage_parameter + ": " + Converter.resourseFormat(bar1StartParam);
                    bar1Label = "r1Capacity";
                    // Second bar base: the resource base building's capacity at its current level.
                    AbstractEconomicsObjectController baseController3 = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(ResourceBase1Controller)));
                    AbstractEconomicsObjectModel baseModel3 = baseController3.Model;
                    bar2StartParamOnUpgrade = ResourceBase1Table.table[baseModel3.Level].capacity;

                    bar2StartParam = (int)(bar2StartParamOnUpgrade * storageResearch.BonusConstant / 100f);
                    bar2NextLevelParam = (int)(bar2StartParamOnUpgrade * storageResearchInUpgrade.BonusConstant / 100f);
                    bar2MaxLevelParam = (int)(bar2StartParamOnUpgrade * storageResearchMax.BonusConstant / 100f);
                    bar2Name = I2.Loc.ScriptLocalization.Interface.factory_parameter + ": " + Converter.resourseFormat(bar2StartParam);
                    bar2Label = "r1Capacity";
                    break;
                case ResearchType.Common4:
                    bar2 = true;
                    AbstractEconomicsObjectController storageController4 = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Storage2Controller)));
                    AbstractEconomicsObjectModel storageModel4 = storageController4.Model;
                    bar1StartParamOnUpgrade = ResourceStore2Table.table[storageModel4.Level].capacity;
                    AbstractEconomicsObjectController selectedResearchController4 = ResearchManager.researchManager.controlls[selectedResearch];
                    AbstractCivilUpgrades storageResearch4 = (AbstractCivilUpgrades)selectedResearchController4.Model;
                    AbstractCivilUpgrades storageResearchInUpgrade4 = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, storageResearch4.GetType(), storageResearch4.Level + 1);
                    AbstractCivilUpgrades storageResearchMax4 = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, storageResearch4.GetType(), storageResearch4.maxLevel);
                    bar1StartParam = (int)(bar1StartParamOnUpgrade * storageResearch4.BonusConstant / 100f);
                    bar1NextLevelParam = (int)(bar1StartParamOnUpgrade * storageResearchInUpgrade4.BonusConstant / 100f);
                    bar1MaxLevelParam = (int)(bar1StartParamOnUpgrade * storageResearchMax4.BonusConstant / 100f);
                    bar1Name = I2.Loc.ScriptLocalization.Interface.storage_parameter + ": " + Converter.resourseFormat(bar1StartParam);
                    bar1Label = "r2Capacity";
                    AbstractEconomicsObjectController baseController4 = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(ResourceBase2Controller)));
                    AbstractEconomicsObjectModel baseModel4 = baseController4.Model;
                    bar2StartParamOnUpgrade = ResourceBase2Table.table[baseModel4.Level].capacity;
                    bar2StartParam = (int)(bar2StartParamOnUpgrade * storageResearch4.BonusConstant / 100f);
                    bar2NextLevelParam = (int)(bar2StartParamOnUpgrade * storageResearchInUpgrade4.BonusConstant / 100f);
                    bar2MaxLevelParam = (int)(bar2StartParamOnUpgrade * storageResearchMax4.BonusConstant / 100f);
                    bar2Name = I2.Loc.ScriptLocalization.Interface.factory_parameter + ": " + Converter.resourseFormat(bar2StartParam);
                    bar2Label = "r1Capacity";
                    break;
                // The BonusConstant itself is shown as a percentage, with the progress border on.
                case ResearchType.Common5:
                    AbstractEconomicsObjectController valtController = ResearchManager.researchManager.controlls[selectedResearch];
                    AbstractEconomicsObjectModel valtResearch = valtController.Model;
                    AbstractEconomicsObjectModel valtResearchInUpgrade = AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, valtResearch.GetType(), valtResearch.Level + 1);
                    AbstractEconomicsObjectModel valtResearchMax = AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, valtResearch.GetType(), valtResearch.maxLevel);
                    bar1StartParam = (int)((AbstractCivilUpgrades)valtResearch).BonusConstant;
                    bar1NextLevelParam = (int)((AbstractCivilUpgrades)valtResearchInUpgrade).BonusConstant;
                    bar1MaxLevelParam = (int)((AbstractCivilUpgrades)valtResearchMax).BonusConstant;
                    showProgressBorder = true;
                    bar1Name = I2.Loc.ScriptLocalization.Interface.vault_parameter + ": " + bar1StartParam + "%";
                    bar1Label = "r1Capacity";
                    break;
                case ResearchType.Common6:
                    AbstractEconomicsObjectController baseController6 = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Resource1MapController)));
                    AbstractEconomicsObjectModel baseModel6 = baseController6.Model;
                    bar1StartParamOnUpgrade = Resource1MapTable.table[baseModel6.Level].production;
                    AbstractEconomicsObjectController selectedResearchController6 = ResearchManager.researchManager.controlls[selectedResearch];
                    AbstractCivilUpgrades resMapResearch1 = (AbstractCivilUpgrades)selectedResearchController6.Model;
                    AbstractCivilUpgrades resMapResearch1InUpgrade = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, resMapResearch1.GetType(), resMapResearch1.Level + 1);
                    AbstractCivilUpgrades resMapResearch1Max = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, resMapResearch1.GetType(), resMapResearch1.maxLevel);
                    bar1StartParam = (int)(bar1StartParamOnUpgrade * resMapResearch1.BonusConstant / 100f);
                    bar1NextLevelParam = (int)(bar1StartParamOnUpgrade * resMapResearch1InUpgrade.BonusConstant / 100f);
                    bar1MaxLevelParam = (int)(bar1StartParamOnUpgrade * resMapResearch1Max.BonusConstant / 100f);
                    bar1Name = I2.Loc.ScriptLocalization.Interface.production_parameter + ": " + bar1StartParam;
                    bar1Label = "r1Product";
                    break;
                case ResearchType.Common7:
                    AbstractEconomicsObjectController baseController7 = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(Resource2MapController)));
                    AbstractEconomicsObjectModel baseModel7 = baseController7.Model;
                    bar1StartParamOnUpgrade = Resource2MapTable.table[baseModel7.Level].production;
                    AbstractEconomicsObjectController selectedResearchController7 = ResearchManager.researchManager.controlls[selectedResearch];
                    AbstractCivilUpgrades resMapResearch2 = (AbstractCivilUpgrades)selectedResearchController7.Model;
                    AbstractCivilUpgrades resMapResearch2InUpgrade = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, resMapResearch2.GetType(), resMapResearch2.Level + 1);
                    AbstractCivilUpgrades resMapResearch2Max = (AbstractCivilUpgrades)AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, resMapResearch2.GetType(), resMapResearch2.maxLevel);
                    bar1StartParam = (int)(bar1StartParamOnUpgrade * resMapResearch2.BonusConstant / 100f);
                    bar1NextLevelParam = (int)(bar1StartParamOnUpgrade * resMapResearch2InUpgrade.BonusConstant / 100f);
                    bar1MaxLevelParam = (int)(bar1StartParamOnUpgrade * resMapResearch2Max.BonusConstant / 100f);
                    bar1Name = I2.Loc.ScriptLocalization.Interface.production_parameter + ": " + bar1StartParam;
                    bar1Label = "r2Product";
                    break;
                // Raw BonusConstant values with the "idle" bar label and a bar name carrying no
                // value.
                case ResearchType.Common8:
                    AbstractEconomicsObjectController valtController2 = ResearchManager.researchManager.controlls[selectedResearch];
                    AbstractEconomicsObjectModel valtResearch2 = valtController2.Model;
                    AbstractEconomicsObjectModel valtResearchInUpgrade2 = AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, valtResearch2.GetType(), valtResearch2.Level + 1);
                    AbstractEconomicsObjectModel valtResearchMax2 = AdaptersManager.Instance().UpgradeBlueprintForResearchFromTable(selectedResearch, valtResearch2.GetType(), valtResearch2.maxLevel);
                    bar1StartParam = (int)((AbstractCivilUpgrades)valtResearch2).BonusConstant;
                    bar1NextLevelParam = (int)((AbstractCivilUpgrades)valtResearchInUpgrade2).BonusConstant;
                    bar1MaxLevelParam = (int)((AbstractCivilUpgrades)valtResearchMax2).BonusConstant;
                    showProgressBorder = false;
                    bar1Name = I2.Loc.ScriptLocalization.Interface.scan_max_sys_parameter;
                    bar1Label = "idle";
                    break;
                // Spell researches: the current value uses the real research levels, while
                // defendersResearchLevels, a shared static, is replaced by a new dictionary
                // holding only this research, first at level + 1 and then at maxLevel, to ask
                // SpellsInfo for the next and max values. Anything reading that static afterwards
                // sees these values.
                case ResearchType.Warfare1:
                    SpellType spellType = SpellsInfo.researchSpellIdentificator[selectedResearch];
                    UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();
                    SpellParam spParam1 = SpellsInfo.GetSpellInfo(spellType, UniverseSystemInfo.researchsLevels);
                    // Level + 1 and maxLevel come from the model passed in, so these are the
                    // values after the next and after the last upgrade.
                    UniverseSystemInfo.defendersResearchLevels.Add(selectedResearch, model.Level + 1);
                    SpellParam spParam2 = SpellsInfo.GetSpellInfo(spellType, UniverseSystemInfo.defendersResearchLevels);
                    UniverseSystemInfo.defendersResearchLevels[selectedResearch] = model.maxLevel;
                    SpellParam spParamMax = SpellsInfo.GetSpellInfo(spellType, UniverseSystemInfo.defendersResearchLevels);

                    bar1StartParam = spParam1.amount;
                    bar1NextLevelParam = spParam2.amount;
                    bar1MaxLevelParam = spParamMax.amount;
                    bar1Name = I2.Loc.ScriptLocalization.Interface.dmg_parameter + ": " + bar1StartParam;
                    bar1Label = "dmg";
                    break;
                case ResearchType.Warfare2:
                    SpellType spellType2 = SpellsInfo.researchSpellIdentificator[selectedResearch];
                    UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();
                    SpellParam spParam12 = SpellsInfo.GetSpellInfo(spellType2, UniverseSystemInfo.researchsLevels);
                    UniverseSystemInfo.defendersResearchLevels.Add(selectedResearch, model.Level + 1);
                    SpellParam spParam3 = SpellsInfo.GetSpellInfo(spellType2, UniverseSystemInfo.defendersResearchLevels);
                    UniverseSystemInfo.defendersResearchLevels[selectedResearch] = model.maxLevel;
                    SpellParam spParamMax3 = SpellsInfo.GetSpellInfo(spellType2, UniverseSystemInfo.defendersResearchLevels);

                    // Integer division by 1000 truncates: 4500 becomes 4.
                    bar1StartParam = spParam12.amount / 1000;
                    bar1NextLevelParam = spParam3.amount / 1000;
                    bar1MaxLevelParam = spParamMax3.amount / 1000;
                    bar1Name = I2.Loc.ScriptLocalization.Interface.duration_parameter + ": " + bar1StartParam + " " + I2.Loc.ScriptLocalization.Interface.seconds;
                    bar1Label = "times";
                    break;
                case ResearchType.Warfare3:
                    SpellType spellType3 = SpellsInfo.researchSpellIdentificator[selectedResearch];
                    UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();
                    SpellParam spParam13 = SpellsInfo.GetSpellInfo(spellType3, UniverseSystemInfo.researchsLevels);
                    UniverseSystemInfo.defendersResearchLevels.Add(selectedResearch, model.Level + 1);
                    SpellParam spParam4 = SpellsInfo.GetSpellInfo(spellType3, UniverseSystemInfo.defendersResearchLevels);
                    UniverseSystemInfo.defendersResearchLevels[selectedResearch] = model.maxLevel;
                    SpellParam spParamMax4 = SpellsInfo.GetSpellInfo(spellType3, UniverseSystemInfo.defendersResearchLevels);

                    bar1StartParam = spParam13.amount / 1000;
                    bar1NextLevelParam = spParam4.amount / 1000;
                    bar1MaxLevelParam = spParamMax4.amount / 1000;
                    bar1Name = I2.Loc.ScriptLocalization.Interface.duration_parameter + ": " + bar1StartParam;
                    bar1Label = "times";
                    break;
                case ResearchType.Warfare4:
                    SpellType spellType4 = SpellsInfo.researchSpellIdentificator[selectedResearch];
                    UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();
                    SpellParam spParam14 = SpellsInfo.GetSpellInfo(spellType4, UniverseSystemInfo.researchsLevels);
                    UniverseSystemInfo.defendersResearchLevels.Add(selectedResearch, model.Level + 1);
                    SpellParam spParam5 = SpellsInfo.GetSpellInfo(spellType4, UniverseSystemInfo.defendersResearchLevels);
                    UniverseSystemInfo.defendersResearchLevels[selectedResearch] = model.maxLevel;
                    SpellParam spParamMax5 = SpellsInfo.GetSpellInfo(spellType4, UniverseSystemInfo.defendersResearchLevels);

                    bar1StartParam = spParam14.amount;
                    bar1NextLevelParam = spParam5.amount;
                    bar1MaxLevelParam = spParamMax5.amount;
                    bar1Name = I2.Loc.ScriptLocalization.Interface.dmg_parameter + ": " + bar1StartParam;
                    bar1Label = "dmg";
                    break;
                case ResearchType.Warfare5:
                    SpellType spellType5 = SpellsInfo.researchSpellIdentificator[selectedResearch];
                    UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();
                    SpellParam spParam15 = SpellsInfo.GetSpellInfo(spellType5, UniverseSystemInfo.researchsLevels);
                    UniverseSystemInfo.defendersResearchLevels.Add(selectedResearch, model.Level + 1);
                    SpellParam spParam6 = SpellsInfo.GetSpellInfo(spellType5, UniverseSystemInfo.defendersResearchLevels);
                    UniverseSystemInfo.defendersResearchLevels[selectedResearch] = model.maxLevel;
                    SpellParam spParamMax6 = SpellsInfo.GetSpellInfo(spellType5, UniverseSystemInfo.defendersResearchLevels);

                    bar1StartParam = spParam15.amount / 1000;
                    bar1NextLevelParam = spParam6.amount / 1000;
                    bar1MaxLevelParam = spParamMax6.amount / 1000;
                    bar1Name = I2.Loc.ScriptLocalization.Interface.duration_parameter + ": " + bar1StartParam + " " + I2.Loc.ScriptLocalization.Interface.seconds;
                    bar1Label = "times";
                    break;
            }
            #endregion
            // Second pass by tab. Ship, captain and cannon researches have no case in the first
            // switch, so their values come only from here.
            switch (selectedTabType)
            {
                case SelectedTabType.common:
                    // Keeps two bars for Common3 and Common4 and a single bar for the rest of the
                    // tab.
                    if ((selectedResearch == ResearchType.Common3)||(selectedResearch == ResearchType.Common4))
                    {
                        bar2 = true;
                    }
                    else
                    {
                        bar2 = false;
                    }

                    break;
                case SelectedTabType.ships:
                    // Ship researches take HP and DPS from FleetInfo, using the same
                    // scratch-dictionary pattern on defendersResearchLevels as the spell cases.
                    if (FleetInfo.researchShipIdentificator.ContainsKey(selectedResearch))
                    {
                        ShipType shipType = FleetInfo.researchShipIdentificator[selectedResearch];
                        UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();
                        // Current HP and DPS come from the real research levels.
                        UnitParam uParam1 = FleetInfo.GetShipParam(shipType, UniverseSystemInfo.researchsLevels);
                        UniverseSystemInfo.defendersResearchLevels.Add(selectedResearch, model.Level + 1);
                        UnitParam uParam2 = FleetInfo.GetShipParam(shipType, UniverseSystemInfo.defendersResearchLevels);
                        UniverseSystemInfo.defendersResearchLevels[selectedResearch] = model.maxLevel;
                        UnitParam uParamMax = FleetInfo.GetShipParam(shipType, UniverseSystemInfo.defendersResearchLevels);

                        bar1StartParam = uParam1.HP;
                        bar1NextLevelParam = uParam2.HP;
                        bar1MaxLevelParam = uParamMax.HP;
                        bar2StartParam = uParam1.DPS;
                        bar2NextLevelParam = uParam2.DPS;
                        bar2MaxLevelParam = uParamMax.DPS;
                    }
                    // Captain researches are looked up the same way through CapitanInfo; if both
                    // dictionaries held the research, these values would win since they are
                    // written last.
                    if (CapitanInfo.researchShipIdentificator.ContainsKey(selectedResearch))
                    {
                        CapitanType shipType = CapitanInfo.researchShipIdentificator[selectedResearch];
                        UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();
                        UnitParam uParam1 = CapitanInfo.GetCapitanParam(shipType, UniverseSystemInfo.researchsLevels);
                        UniverseSystemInfo.defendersResearchLevels.Add(selectedResearch, model.Level + 1);
                        UnitParam uParam2 = CapitanInfo.GetCapitanParam(shipType, UniverseSystemInfo.defendersResearchLevels);
                        UniverseSystemInfo.defendersResearchLevels[selectedResearch] = model.maxLevel;
                        UnitParam uParamMax = CapitanInfo.GetCapitanParam(shipType, UniverseSystemInfo.defendersResearchLevels);

                        bar1StartParam = uParam1.HP;
                        bar1NextLevelParam = uParam2.HP;
                        bar1MaxLevelParam = uParamMax.HP;
                        bar2StartParam = uParam1.DPS;
                        bar2NextLevelParam = uParam2.DPS;
                        bar2MaxLevelParam = uParamMax.DPS;
                    }
                    // On the ships tab both bars and their labels are always set; if neither
                    // lookup matched, the values stay 0.
                    bar2 = true;
                    bar1Name = I2.Loc.ScriptLocalization.Interface.hp_parameter + ": " + bar1StartParam;
                    bar2Name = I2.Loc.ScriptLocalization.Interface.dps_parameter + ": " + bar2StartParam;
                    bar1Label = "hp";
                    bar2Label = "dmg";
                    break;
                case SelectedTabType.cannons:
                    // Cannon researches get bars only when CannonInfo knows them; otherwise the
                    // bar names stay empty and bar2 stays false as the first switch left it.
                    if (CannonInfo.researchCannonIdentificator.ContainsKey(selectedResearch))
                    {
                        CannonType shipType = CannonInfo.researchCannonIdentificator[selectedResearch];
                        UniverseSystemInfo.defendersResearchLevels = new Dictionary<ResearchType, int>();
                        UnitParam uParam1 = CannonInfo.GetCannonParam(shipType, UniverseSystemInfo.researchsLevels);
                        UniverseSystemInfo.defendersResearchLevels.Add(selectedResearch, model.Level + 1);
                        UnitParam uParam2 = CannonInfo.GetCannonParam(shipType, UniverseSystemInfo.defendersResearchLevels);
                        UniverseSystemInfo.defendersResearchLevels[selectedResearch] = model.maxLevel;
                        UnitParam uParamMax = CannonInfo.GetCannonParam(shipType, UniverseSystemInfo.defendersResearchLevels);

                        bar1StartParam = uParam1.HP;
                        bar1NextLevelParam = uParam2.HP;
                        bar1MaxLevelParam = uParamMax.HP;
                        bar2StartParam = uParam1.DPS;
                        bar2NextLevelParam = uParam2.DPS;
                        bar2MaxLevelParam = uParamMax.DPS;
                        bar2 = true;
                        bar1Name = I2.Loc.ScriptLocalization.Interface.hp_parameter + ": " + bar1StartParam;
                        bar2Name = I2.Loc.ScriptLocalization.Interface.dps_parameter + ": " + bar2StartParam;
                        bar1Label = "hp";
                        bar2Label = "dmg";
                    }
                    break;
                case SelectedTabType.spells:
                    // Spell tab: a single bar.
                    bar2 = false;
                    break;
                default:
                    break;
            }
            // Bar 1 is always drawn; showProgressBorder is shared by both bars and only Common5
            // turns it on.
            MainMovieClipBehaviour.initializeIndicatorForResearch(barsContainer.getChildByName<MovieClip>("bar1"), bar1Name, bar1Label, bar1StartParam, bar1NextLevelParam, bar1MaxLevelParam, true, showProgressBorder);

            if (bar2)
            {
                MainMovieClipBehaviour.initializeIndicatorForResearch(barsContainer.getChildByName<MovieClip>("bar2"), bar2Name, bar2Label, bar2StartParam, bar2NextLevelParam, bar2MaxLevelParam, true, showProgressBorder);
            }
        }
    }

    /// <summary>
    /// Public hook for a completed upgrade: sends the panel to idle if it was open, clears the wait
    /// flag and the open research, and redraws the slots only while the lab is the current special
    /// menu. The MouseEvent is a placeholder because InitResearchTab never reads its event.
    /// </summary>
    public void UpdateAfterFinishUpgrade(ResearchType updatedResearch)
    {
		if (mainClip.openedInfoRL) {
			mainClip.researchLabSpecial.getChildByName<MovieClip>("current1").gotoAndStop("idle");
		}
        mainClip.openedInfoRL = false;
        needWaitFOrServ = false;
        selectedForActionResearch = ResearchType.Warfare6;
        if (mainClip.specialMenuType == MainMovieClipBehaviour.SpecialMenuType.researchLab)
        {
            InitResearchTab(new MouseEvent(MouseEvent.CLICK));
        }
    }

    /// <summary>
    /// Press feedback for panel buttons; pointer release and leaving the button both reset it to
    /// "show".
    /// </summary>
    private void AddSelectionOnButton(MovieClip button)
    {
        button.addEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect);
        button.addEventListener(MouseEvent.MOUSE_UP, buttonUnselect);
        button.addEventListener(MouseEvent.MOUSE_LEAVE, buttonUnselect);
    }

    /// <summary>
    /// Removes the three feedback handlers so buttons that are off don't react to presses.
    /// </summary>
    private void AddUnselectionOnButton(MovieClip button)
    {
        button.removeEventListener(MouseEvent.MOUSE_DOWN, buttonDownSelect);
        button.removeEventListener(MouseEvent.MOUSE_UP, buttonUnselect);
        button.removeEventListener(MouseEvent.MOUSE_LEAVE, buttonUnselect);
    }

    /// <summary>
    /// A button playing its "click" animation is not interrupted, and a null label leaves it
    /// unchanged.
    /// </summary>
    private void buttonDownSelect(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel != null && !((MovieClip)e.currentTarget).currentLabel.Equals("click"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }

    private void buttonUnselect(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel != null && !((MovieClip)e.currentTarget).currentLabel.Equals("click"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("show");
        }
    }

    /// <summary>
    /// Research button. When ConditionsChecker.CheckConditionsForResearch passes, the click
    /// animation plays and OnEndClickCallUpgrade sends the upgrade at the "endClick" frame. When it
    /// fails, the button returns to "show" and controll.Upgrade is called directly, without the
    /// animation or the wait flag.
    /// </summary>
    private void TryUpgradeResearch(CEvent e)
    {
        MovieClip clicked = (MovieClip)e.currentTarget;
        if (clicked.currentLabel != null)
        {
            // Presses while the "click" animation runs are ignored.
            if (clicked.currentLabel != null && !clicked.currentLabel.Equals("click"))
            {
                UpgradeAnswerAdapter checkConditionForResearchUp = ConditionsChecker.CheckConditionsForResearch(selectedForActionResearch);
                if (checkConditionForResearchUp.mAnswer)
                {
                    AudioListButton.container.Play(AudioListButton.container.upgrade);
                    clicked.gotoAndPlay("click");
                    clicked.addFrameScript("endClick", OnEndClickCallUpgrade);
                }
                else
                {
                    clicked.gotoAndStop("show");
                    controll.Upgrade();
                }
            }
        }
    }

    /// <summary>
    /// Finish button. Checks res3 against curCost, the price from the last UpdateFinishPrice tick;
    /// with enough the click animation plays and OnEndClickCallFinish sends the finish, otherwise
    /// ConditionsChecker.ProcessRequest is called with res3 and -1.
    /// </summary>
    private void TryFinishResearch(CEvent e)
    {
        MovieClip clicked = (MovieClip)e.currentTarget;
        UpgradeAnswerAdapter checkOres = ConditionsChecker.CheckAvailableResources(ResourseType.res3, curCost);
        if (checkOres.mAnswer)
        {
            if (clicked.currentLabel != null && !clicked.currentLabel.Equals("click"))
            {
                AudioListButton.container.Play(AudioListButton.container.finish);
                clicked.gotoAndPlay("click");
                clicked.addFrameScript("endClick", OnEndClickCallFinish);
            }
        }
        else
        {
            clicked.gotoAndStop("show");
            ConditionsChecker.ProcessRequest(ResourseType.res3, -1);
        }
    }

    /// <summary>
    /// Cancel button. Hands controll to ConditionsChecker.TryCancel; unlike upgrade and finish, no
    /// click animation runs and needWaitFOrServ is not set.
    /// </summary>
    private void TryCancelResearch(CEvent e)
    {
        MovieClip clicked = (MovieClip)e.currentTarget;
        AudioListButton.container.Play(AudioListButton.container.cancel);
        ConditionsChecker.TryCancel(controll);
    }

    /// <summary>
    /// Runs at the research button's endClick frame: sends the upgrade, puts the panel on "wait"
    /// and sets the flag Update polls, so the panel redraws once controll.coroutineGo is false.
    /// </summary>
    private void OnEndClickCallUpgrade(CEvent e)
    {
        MovieClip clicked = (MovieClip)e.currentTarget;
        controll.Upgrade();
        mainClip.researchLabSpecial.getChildByName<MovieClip>("current1").gotoAndStop("wait");
        needWaitFOrServ = true;
    }

    /// <summary>
    /// Same sequence as OnEndClickCallUpgrade, for finishing the running research now.
    /// </summary>
    private void OnEndClickCallFinish(CEvent e)
    {
        MovieClip clicked = (MovieClip)e.currentTarget;
        controll.FinishUpgrade();
        mainClip.researchLabSpecial.getChildByName<MovieClip>("current1").gotoAndStop("wait");
        needWaitFOrServ = true;
    }

    /// <summary>
    /// Tab button press. SetIndexAndPlay sets the new tab type and restarts the progress timer;
    /// then the old tab loses its highlight and new marker, the panel closes, the root clip replays
    /// from "init" and the open research resets to Warfare6.
    /// </summary>
    private void SwitchTab(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        MovieClip selected = (MovieClip)e.currentTarget;
        SetIndexAndPlay(selected);
        if (selectedTab != null)
        {
            selectedTab.getChildByName<MovieClip>("showNew").gotoAndStop(1);
            selectedTab.gotoAndStop("idle");
        }
        selectedTab = selected;
        selectedTab.gotoAndStop("selected");
        mainClip.researchLabSpecial.getChildByName<MovieClip>("current1").gotoAndStop("idle");
        mainClip.openedInfoRL = false;
        mainClip.researchLabSpecial.gotoAndPlay("init");
        selectedForActionResearch = ResearchType.Warfare6;
    }

    /// <summary>
    /// Maps a tab clip name to its SelectedTabType and state frame: "base" plays state2, the other
    /// three state1. An unknown name logs an error and leaves the tab type unchanged, though the
    /// timer is still restarted.
    /// </summary>
    private void SetIndexAndPlay(MovieClip currentTab)
    {
        switch (currentTab.name)
        {
            case "base":
                selectedTabType = SelectedTabType.common;
                mainClip.researchLabSpecial.gotoAndPlay("state2");
                break;
            case "attack":
                selectedTabType = SelectedTabType.ships;
                mainClip.researchLabSpecial.gotoAndPlay("state1");
                break;
            case "defence":
                selectedTabType = SelectedTabType.cannons;
                mainClip.researchLabSpecial.gotoAndPlay("state1");
                break;
            case "war":
                selectedTabType = SelectedTabType.spells;
                mainClip.researchLabSpecial.gotoAndPlay("state1");
                break;
            default:
                Debug.LogError("Tab name incorrect");
                break;
        }
        CancelInvoke("InitProgressBarAndTime");
        InvokeRepeating("InitProgressBarAndTime", 0f, 1f);
    }

    /// <summary>
    /// Public redraw of the open panel and the progress bars for the current selection.
    /// </summary>
    public void ReOpenInfo()
    {
        InitSelectedResearchInfo(selectedForActionResearch);
        InitProgressBarAndTime();
    }

    /// <summary>
    /// Polls each frame; clearing the flag first makes the redraw happen exactly once per request.
    /// </summary>
    private void Update()
    {
        if (needWaitFOrServ && controll != null && !controll.coroutineGo)
        {
            needWaitFOrServ = false;
            InitSelectedResearchInfo(selectedForActionResearch);
            InitProgressBarAndTime();
        }
    }
}
