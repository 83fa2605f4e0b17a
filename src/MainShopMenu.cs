/*
 * Runs a full-screen shop over the game's Flash-style UI, with tabs for buildings, boosts, credits
 * and resources, plus the corner button that opens it. Timeline labels drive it: reaching an
 * "init…" label fills a tab's texts and prices, and reaching the matching "end…" label wires that
 * tab's click handlers into itemList and infoList. Every tab change or close first calls
 * cleanListeners while the end label is still current, then jumps to another label. Opening hides
 * the other menus according to the static previousMenuState and breackClip. Closing restores them
 * 0.2 seconds later through a cancellable Invoke.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using System.Collections.Generic;
using System;
using I2.Loc;

using Assets.Scripts.PublicEnum;




public class MainShopMenu : MonoBehaviour
{
    /// <summary>
    /// Display root taken from QuickMenuHandlerScript; both the shop menu and the shop button are
    /// added to and removed from it.
    /// </summary>
    private Stage stage;

    /// <summary>
    /// Root clip for the whole shop; its current timeline label tells which tab is shown and which
    /// listeners are wired.
    /// </summary>
    private MovieClip shopMenu;
    private MovieClip shopButton;

    private CameraFly camFly;

    /// <summary>
    /// Becomes true only when an "end…" frame script or PayServerDown runs, and false in Close.
    /// While true, Update closes the shop on a click outside its area.
    /// </summary>
    private bool isMenuOpen = false;

    private QuickMenuHandlerScript quickMenu;
    private MainMovieClipBehaviour mainMenu;

    public ShopManager shopManager;

    /// <summary>
    /// Clips wired with a click handler on the current tab: the four tab buttons, the buyable
    /// building icons, the boost icons, the credit packs or the resource packs. cleanListeners
    /// empties it, and the next tab appends to it.
    /// </summary>
    private List<MovieClip> itemList = new List<MovieClip>();
    /// <summary>
    /// Info buttons of the buildings or boosts tab, kept so cleanListeners can unwire them.
    /// </summary>
    private List<MovieClip> infoList = new List<MovieClip>();
    /// <summary>
    /// The one info button held in "selectedFix"; a release on another info button returns it to
    /// "idle".
    /// </summary>
    private MovieClip curSelectedInfoClip = null;
    /// <summary>
    /// Delay in seconds before Start calls AddShopButton.
    /// </summary>
    public float timeShow = 3f;

	/// <summary>
	/// The nine building slots, rebuilt on each InitBuildings; buildingsState reads their "infoBtn"
	/// children.
	/// </summary>
	private List<MovieClip> listBuilding = new List<MovieClip>();                                                         
	private List<MovieClip> listBoosts = new List<MovieClip>();

    /// <summary>
    /// Null means the shop opened on the main tab, so sub-tabs show a back button. Any other value
    /// means Open(tab) jumped straight to a tab, and the boosts, credits and resources tabs hide
    /// it.
    /// </summary>
    private Assets.Scripts.PublicEnum.ShopItemType internalTabState = Assets.Scripts.PublicEnum.ShopItemType.Null;

	/// <summary>
	/// True from HideAllMenuForFullScreen_FromResourcePanel until the delayed KostilShowBack runs.
	/// </summary>
	public static bool isFullScreenMenu = false;

	//following for full screen menu

	public enum PreviousMenuState
	{
		/// <summary>
		/// Which screen was visible before the shop opened; it chooses what gets hidden on open and
		/// what gets restored on close.
		/// </summary>
		Building,Special,Overview,Map,Battle,Null
	}

	/// <summary>
	/// Read by both HideAllMenuForFullScreen_FromResourcePanel and KostilShowBack, so the hide step
	/// and the restore step mirror each other.
	/// </summary>
	public static PreviousMenuState previousMenuState = PreviousMenuState.Null;

	/// <summary>
	/// For the Building and Special states, the clip taken off the stage on open; the Special state
	/// puts it back on close.
	/// </summary>
	public static MovieClip breackClip;

	/// <summary>
	/// Resets the static state, builds both clips and registers the frame scripts that run when the
	/// timeline reaches each label.
	/// </summary>
	private void Start()
	{
		breackClip = null;
		previousMenuState = PreviousMenuState.Null;

        // QuickMenuHandlerScript must sit on the same GameObject, because stage and mainMenu come
        // from it.
        quickMenu = GetComponent<QuickMenuHandlerScript>();
        stage = quickMenu.stage;
        mainMenu = quickMenu.mainMenu;

		isFullScreenMenu = false;

		#region shopmenu

        shopMenu = new MovieClip(UISizeFixer.swfPath + "Buildingmenu");
		// Centred on screen and scaled to screen height against a 1536-pixel design height; a
		// 768-pixel-high screen gives a scale of 0.5 on both axes.
		shopMenu.x = Screen.width / 2;
		shopMenu.y = Screen.height / 2;
		shopMenu.scaleY = Screen.height / 1536f;
		shopMenu.scaleX = shopMenu.scaleY;
		shopMenu.looping = false;
		shopMenu.gotoAndStop(1); 
		// These scripts are the only entry points into tab setup. Playing from frame 1 reaches
		// "initMain" and then "endDefault"; jumping to "Buildings" or another tab reaches its init
		// and end labels.
		shopMenu.addFrameScript("initMain", InitDefault);
		shopMenu.addFrameScript("endDefault", DefaultState);
		shopMenu.addFrameScript("initBuildings", InitBuildings);
		shopMenu.addFrameScript("initBoosts", InitBoosts);
		shopMenu.addFrameScript("initCredits", InitCredits);
		shopMenu.addFrameScript("initResources", InitResources);
		#endregion
		#region shopButton
        // Anchored at the bottom-left corner and left on its "hide" frame until AddShopButton
        // plays "show".
        shopButton = new MovieClip(UISizeFixer.swfPath + "shopButton");
		shopButton.x = 0;
		shopButton.y = Screen.height;
        
		shopButton.scaleY = Screen.height / 1536f;
		shopButton.scaleX = shopButton.scaleY;
		shopButton.looping = false;
		shopButton.gotoAndStop("hide");
		// When the button's show animation reaches "show", shopButtonListner wires its clicks.
		shopButton.addFrameScript("show", shopButtonListner);
		#endregion
        
        camFly = transform.parent.GetComponent<CameraFly>();

        // Shows the shop button after timeShow seconds, only if the tutorial has reached the
        // FakeBattle phase.
        if (TutorialBuildingManager.phase >= Assets.Scripts.PublicEnum.TutorPhase.FakeBattle)
        {
            // Before the FakeBattle phase nothing schedules the button here.
            Invoke("AddShopButton", timeShow);
        }
	}

    /// <summary>
    /// Opens the shop on its main tab. internalTabState is reset so every sub-tab reached from here
    /// shows a back button.
    /// </summary>
    public void Open(){
		HideAllMenuForFullScreen_FromResourcePanel();		
		AudioListMenu.container.Play( AudioListMenu.container.open );
        
        stage.addChild(shopMenu);
        shopMenu.gotoAndPlay(1);

        internalTabState = Assets.Scripts.PublicEnum.ShopItemType.Null;
    }


	/// <summary>
	/// Hides whatever previousMenuState says is visible and blocks camera presses. The same method
	/// runs when a tab is opened directly from elsewhere.
	/// </summary>
	public void HideAllMenuForFullScreen_FromResourcePanel()
	{
		mainMenu.DeleteFromStage ();
		AudioListMenu.container.Play( AudioListMenu.container.open );
		
		isFullScreenMenu = true;
		// Close would schedule KostilShowBack. Cancelling it on the next line stops that restore
		// from showing the old menus over the shop that is now opening.
		if (isMenuOpen) {Close();}
		
		CancelInvoke ("KostilShowBack");
		
		
		// The Map state only hides the main buttons, and the Battle state changes nothing.
		switch (previousMenuState) {
		case PreviousMenuState.Null: 
			camFly.isCanPress=false;
			mainMenu.HideMainButtons();
			break;
		case PreviousMenuState.Building: 
			// The Building and Special states both take breackClip off the stage, but only the
			// Special state adds it back in KostilShowBack.
			stage.removeChild(breackClip);
			camFly.isCanPress=false;
			mainMenu.HideMainButtons();
            break;
		case PreviousMenuState.Special: 
			stage.removeChild(breackClip);
			camFly.isCanPress=false;
			mainMenu.HideMainButtons();
			break;

		case PreviousMenuState.Overview:
			camFly.isCanPress=false;
			quickMenu.OverView(false);
			mainMenu.HideMainButtons();
			break;
			
		case PreviousMenuState.Map:
			mainMenu.HideMainButtons();
			break;
		case PreviousMenuState.Battle:
			break;
		}
	}
	
    /// <summary>
    /// Opens directly on one tab. Building, Boost and Resource play their tab label, so the init
    /// and end scripts run as they do after a tab click. Credit waits on a pay-server check and
    /// then goes to ShowCreditTab or PayServerDown.
    /// </summary>
    public void Open( Assets.Scripts.PublicEnum.ShopItemType curTab ) {
		HideAllMenuForFullScreen_FromResourcePanel ();

        // Set before the jump, because the tab's init script reads it to decide whether to hide
        // the back button.
        internalTabState = curTab;
        stage.addChild( shopMenu );
        switch( curTab ) {
            case Assets.Scripts.PublicEnum.ShopItemType.Building:
                shopMenu.gotoAndPlay( "Buildings" );
                break;
            case Assets.Scripts.PublicEnum.ShopItemType.Boost:
                shopMenu.gotoAndPlay( "Boosts" );
                break;
            case Assets.Scripts.PublicEnum.ShopItemType.Resource:
                shopMenu.gotoAndPlay( "Resources" );
                break;
            case Assets.Scripts.PublicEnum.ShopItemType.Credit:
                shopMenu.gotoAndStop("wait");
                AdaptersManager.Instance().CheckPayServerAvailability(ShowCreditTab, PayServerDown);
                break;
        }
    }

    public void ShowCreditTab() {
        shopMenu.gotoAndPlay("Credits");
    }

    /// <summary>
    /// Shows the server-down frame. isMenuOpen is set here because no "end…" script runs on this
    /// frame, and without it a click outside the shop would not close it.
    /// </summary>
    public void PayServerDown() {
        shopMenu.gotoAndStop("serverDown");
        isMenuOpen = true;
        shopMenu.getChildByName<TextField>("txt").text = ScriptLocalization.Interface.shop_serverdown;
    }

    /// <summary>
    /// Order matters here: cleanListeners switches on the current label, so it must run before
    /// gotoAndStop(1). After the jump no "end…" label is current and no listener would be removed.
    /// </summary>
    public void Close()
	{
		ShowBackAllMenuFromFullScreen ();
        isMenuOpen = false;
        int count = cleanListeners();

        shopMenu.gotoAndStop( 1 );
		stage.removeChild(shopMenu);
	}
	
	/// <summary>
	/// Restores the other menus 0.2 seconds later. Cancelling first keeps at most one restore
	/// pending.
	/// </summary>
	public void ShowBackAllMenuFromFullScreen()
	{
		CancelInvoke ("KostilShowBack");
		Invoke ("KostilShowBack",0.2f);
	}
	
	/// <summary>
	/// Undoes what HideAllMenuForFullScreen_FromResourcePanel did for the same previousMenuState
	/// and clears isFullScreenMenu. The Special state re-adds breackClip and reopens the right
	/// sub-menu for the research lab, shipyard or defence platform clip.
	/// </summary>
	private void KostilShowBack()
	{
		isFullScreenMenu = false;
		
		switch (previousMenuState) {
		case PreviousMenuState.Null: 
			camFly.isCanPress=true;
			mainMenu.ShowMainButtons();
            quickMenu.ShowOverviewBtn();
			break;
		case PreviousMenuState.Building: 
			// isFromShop is set by selectBuilding before it flies to a new building. In that case
			// the full building menu is not shown again here.
			if(!mainMenu.isFromShop){
				mainMenu.ShowAll();
			}
			mainMenu.ShowMainButtons();
            quickMenu.ShowOverviewBtn();
			break;
		case PreviousMenuState.Special: 
			stage.addChild(breackClip);
			if(breackClip == mainMenu.researchLabSpecial){
				mainMenu.GetComponent<ResearchLabMenu>().ReOpenInfo();
			}

			if(breackClip == mainMenu.shipYardSpecial){
				breackClip.gotoAndPlay(1);
			}
			
			if(breackClip == mainMenu.defendPlatformSpecial){

                // For the defence platform, a TotemSlot1Controller reopens its totem type list.
                // Other controllers close the level-2 menu only when the selection menu was at
                // level 3 or 4.
                if (mainMenu.controll.GetType().Equals(typeof(TotemSlot1Controller)))
                {
                    mainMenu.GetComponent<DefencePlatformSpecialMenu>().OpenTotemTypes(breackClip);
                }
                else
                {
                    if (UniverseSystemInfo.selectionMenuState == UniverseSystemInfo.SelectionMenuState.MenuLevel3 ||
                        UniverseSystemInfo.selectionMenuState == UniverseSystemInfo.SelectionMenuState.MenuLevel4)
                    {
                        mainMenu.CloseLevel2MenuForStructure(breackClip);
                    }
                }
			}
			
			break;
		case PreviousMenuState.Overview:
			quickMenu.ShowMenu ();
			mainMenu.ShowMainButtons ();
			break;
			
		case PreviousMenuState.Map:
            // The map button returns only after the GradeArk tutorial phase.
            if (TutorialBuildingManager.phase > Assets.Scripts.PublicEnum.TutorPhase.GradeArk)
            {
				FindObjectOfType<MapHandlerScript>().AddButton();
			}
			break;
		case PreviousMenuState.Battle:
			break;
		}
	} 
	
	//Открытие магазина
    public void AddShopButton()
    {
        // The button is not shown while the global map's move container is active.
        if (!GlobalMap.GMController.instanse.moveContainer.activeSelf) {
            stage.addChild(shopButton);
            shopButton.gotoAndPlay("show");
        }
    }

    /// <summary>
    /// Unwires every handler either setup path may have added, returns to "hide" and takes the
    /// button off the stage.
    /// </summary>
    public void RemoveShopButton()
    {
        shopButton.removeEventListener(pumpkin.events.MouseEvent.CLICK, showShop);
        shopButton.removeEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, SelectShopBtn);
        shopButton.removeEventListener(pumpkin.events.MouseEvent.MOUSE_UP, UnSelectShopBtn);
        shopButton.removeEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, UnSelectShopBtn);
        shopButton.gotoAndStop("hide");
        stage.removeChild(shopButton);
    }

    /// <summary>
    /// Frame script for the button's "show" label. Normal click handling is wired only once the
    /// tutorial has ended; before that, only SelectShopBtnTutor wires the button.
    /// </summary>
    public void shopButtonListner(CEvent e)
    {
        if (TutorialBuildingManager.phase == Assets.Scripts.PublicEnum.TutorPhase.End)
        {
            shopButton.addEventListener(MouseEvent.CLICK, showShop);
            shopButton.addEventListener(MouseEvent.MOUSE_DOWN, SelectShopBtn);
            shopButton.addEventListener(MouseEvent.MOUSE_UP, UnSelectShopBtn);
            shopButton.addEventListener(MouseEvent.MOUSE_LEAVE, UnSelectShopBtn);
        }

        RefreshShopBtnIndicator();
    }

    /// <summary>
    /// Sets the button's "showNew" badge when there are new buildings or boosts. It does nothing
    /// while the button is off the stage.
    /// </summary>
    public void RefreshShopBtnIndicator()
    {
        if (stage.contains(shopButton))
        {
            if (NewItemManager.CheckShop()|| NewItemManager.CheckNewBoosts())
            {
                shopButton.getChildByName<MovieClip>("showNew").gotoAndStop("show");
            }
            else
            {
                shopButton.getChildByName<MovieClip>("showNew").gotoAndStop(1);
            }
        }
    }

    private void SelectShopBtn(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndStop("selected");
    }

    private void UnSelectShopBtn(CEvent e)
    {
        ((MovieClip)e.currentTarget).gotoAndStop("end");
    }


    /// <summary>
    /// Advances the tutorial to step 3 when the shop button is its current target. The shop opens
    /// only while the camera is not flying.
    /// </summary>
    private void showShop(CEvent e) {

        if (TutorialBuildingManager.curBtn == TutorButtons.ShopBtn)
        {
            TutorialBuildingManager.manager.ScriptBuildingTutorial(3);
        }
		if(!camFly.flying){
			Open();
            AudioListButton.container.Play(AudioListButton.container.standard);
		}
		
	}











    
    /// <summary>
    /// Runs at "initMain", before the main tab can be clicked: it resets the four tab buttons to
    /// "idle" and sets their localized captions.
    /// </summary>
    private void InitDefault(CEvent e) {
		shopMenu.getChildByName<MovieClip>("buildings").gotoAndStop("idle");    
		shopMenu.getChildByName<MovieClip>("resources").gotoAndStop("idle");    
		shopMenu.getChildByName<MovieClip>("boosts").gotoAndStop("idle");    
		shopMenu.getChildByName<MovieClip>("credits").gotoAndStop("idle");   
        
			shopMenu.getChildByName<MovieClip>("buildings").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.structures_menu;
            shopMenu.getChildByName<MovieClip>("resources").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.resources_menu;
			shopMenu.getChildByName<MovieClip>("boosts").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.boosts_menu;
			shopMenu.getChildByName<MovieClip>("credits").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.credits_menu;

            shopMenu.getChildByName<TextField>("labelTxt").text = ScriptLocalization.Interface.market_button;
	}
	
    /// <summary>
    /// Runs at "endDefault". It shows the new-item badges, collects the four tab buttons into
    /// itemList and wires them. itemList is expected to be empty here, which cleanListeners or a
    /// fresh start ensures.
    /// </summary>
    private void DefaultState(CEvent e) {
		
		isMenuOpen = true;

        if (NewItemManager.CheckShop())
        {
            shopMenu.getChildByName<MovieClip>("buildings").getChildByName<MovieClip>("showNew").gotoAndStop("show");
        }
        else
        {
            shopMenu.getChildByName<MovieClip>("buildings").getChildByName<MovieClip>("showNew").gotoAndStop(1);
        }

        if (NewItemManager.CheckNewBoosts())
        {
            shopMenu.getChildByName<MovieClip>("boosts").getChildByName<MovieClip>("showNew").gotoAndStop("show");
        }
        else
        {
            shopMenu.getChildByName<MovieClip>("boosts").getChildByName<MovieClip>("showNew").gotoAndStop(1);
        }

		itemList.Add(shopMenu.getChildByName<MovieClip>("buildings"));
		itemList.Add(shopMenu.getChildByName<MovieClip>("resources"));
		itemList.Add(shopMenu.getChildByName<MovieClip>("boosts"));
		itemList.Add(shopMenu.getChildByName<MovieClip>("credits"));

		// During the tutorial's buildings step, the buildings tab is highlighted every frame.
		if (TutorialBuildingManager.curBtn == TutorButtons.BuildingsBtn)
		{
			mainMenu.SelectBtnEachFrame(shopMenu.getChildByName<MovieClip>("buildings"));
		}

		#region 3
		for (int i = 0; i < itemList.Count; i++) {
			
			itemList [i].addEventListener ( MouseEvent.CLICK, OpenSubMenu);
			AddSelectItemHandler( itemList[i] );
		}
		#endregion

        curSelectedInfoClip = null;
	}

    //ListenerClearing
    private void OpenSubMenu(CEvent e) {
        AudioListButton.container.Play( AudioListButton.container.standard );
        int count = cleanListeners();
        string _label = ((MovieClip)e.currentTarget).name;
        switch (_label) {
            case "buildings":
                if (TutorialBuildingManager.curBtn == TutorButtons.BuildingsBtn)
                {
                    TutorialBuildingManager.manager.ScriptBuildingTutorial(4);
                }
                shopMenu.gotoAndPlay("Buildings");
                break;
            case "boosts":
                shopMenu.gotoAndPlay("Boosts");
                break;
            case "credits":
                shopMenu.gotoAndStop("wait");
                AdaptersManager.Instance().CheckPayServerAvailability(ShowCreditTab, PayServerDown);                                
                break;
            case "resources":
                shopMenu.gotoAndPlay("Resources");
                break;
        }
		AudioListMenu.container.Play( AudioListMenu.container.open );

    }
    //Buildings
	private void InitBuildings(CEvent e)
	{
		// Cleared first because this script runs each time the tab opens.
		listBuilding.Clear ();
        listBuilding.Add(shopMenu.getChildByName<MovieClip>("ResBase"));
        listBuilding.Add(shopMenu.getChildByName<MovieClip>("ResBase2"));
        listBuilding.Add(shopMenu.getChildByName<MovieClip>("Storage"));
        listBuilding.Add(shopMenu.getChildByName<MovieClip>("Storage2"));
        listBuilding.Add(shopMenu.getChildByName<MovieClip>("ResearchLab"));
        listBuilding.Add(shopMenu.getChildByName<MovieClip>("ShipYard"));
        listBuilding.Add(shopMenu.getChildByName<MovieClip>("PortalStation"));  
        listBuilding.Add(shopMenu.getChildByName<MovieClip>("Hangar"));  
		listBuilding.Add (shopMenu.getChildByName<MovieClip>("WarfareCenter"));

		// The tutorial's target controller name minus its last seven characters is the slot clip's
		// name. A 17-character name keeps its first 10 characters.
		if (TutorialBuildingManager.curBtn == TutorButtons.CurBuilding)
		{
			string buildName = TutorialBuildingManager.curControll.name;
			buildName = buildName.Substring(0,buildName.Length-7);
			mainMenu.SelectBtnEachFrame(shopMenu.getChildByName<MovieClip>(buildName));
		}

		string curName = "name";
		// Each slot is matched to the first controller in BuildManager's list whose name contains
		// the slot name. Three cases follow. Level above 0 means already built, so the slot shows
		// "restricted" with no price. A failed condition check whose description has no space
		// shows "restricted2" with the required main-ship level for the next level. Otherwise the
		// slot is buyable.
		for (int i=0; i<listBuilding.Count;i++) {
			
			AbstractEconomicsObjectController contr;


			curName = listBuilding[i].name;
			if(curName!="AllianceStation"){
				contr = BuildManager.buildingObjectControllList.Find( listElem => listElem.name.Contains(curName));

				if (contr!=null){
					listBuilding[i].getChildByName<TextField>("txt").text = contr.Name;


                    if (NewItemManager.CheckBuildings(contr))
                    {
                        listBuilding[i].getChildByName<MovieClip>("showNew").gotoAndStop("show");
                    }
                    else
                    {
                        listBuilding[i].getChildByName<MovieClip>("showNew").gotoAndStop(1);
                    }
					if (contr.Model.Level > 0){
						listBuilding[i].getChildByName<MovieClip>("iconContainer").gotoAndStop("restricted");
						listBuilding[i].getChildByName<MovieClip>("price1").gotoAndStop("hide");

					} else if(!ConditionsChecker.CheckAllConditions(contr.Model,1).mAnswer && !ConditionsChecker.CheckAllConditions(contr.Model,1).mAnswerDescription.Contains(" ")){
						listBuilding[i].getChildByName<MovieClip>("iconContainer").gotoAndStop("restricted2");
						listBuilding[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("building").text = ScriptLocalization.Interface.Requires + "\n" + ScriptLocalization.Names_Infos.Main_ship_name;
						listBuilding[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("lvlText").text = ScriptLocalization.Interface.level;
						listBuilding[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("lvl").text = AdaptersManager.Instance().RequiredLevelForObject(contr.Model.GetType(),contr.Model.Level + 1).ToString();
						listBuilding[i].getChildByName<MovieClip>("price1").gotoAndStop("hide");
					}else{
						// Only buyable icons join itemList, so buildingsState wires selectBuilding
						// to these icons alone.
						itemList.Add(listBuilding[i].getChildByName<MovieClip>("iconContainer"));
						listBuilding[i].getChildByName<MovieClip>("iconContainer").gotoAndStop("idle");
						// resType 0 shows the first resource's price frame and any other value the
						// second; the number shown is ResourseCount.
						if ((int)contr.resType == 0){
							listBuilding[i].getChildByName<MovieClip>("price1").gotoAndStop("res1");
						}else{
							listBuilding[i].getChildByName<MovieClip>("price1").gotoAndStop("res2");
						}
						int s = contr.ResourseCount;
						listBuilding[i].getChildByName<MovieClip>("price1").getChildByName<TextField>("price").text = ""+s;
					}

				}
			}else{
				listBuilding[i].getChildByName<MovieClip>("iconContainer").gotoAndStop("restricted");
				listBuilding[i].getChildByName<MovieClip>("price1").gotoAndStop("hide");
			}
		}
		
		shopMenu.getChildByName<TextField>("labelTxt").text = ScriptLocalization.Interface.structures_menu;

		shopMenu.getChildByName<MovieClip>("backBtn").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.back_button;

        // Registered here rather than in Start, so "endBuildings" runs buildingsState each time
        // this tab opens.
        shopMenu.addFrameScript("endBuildings", buildingsState);

        shopMenu.getChildByName<MovieClip>("infoBuilding").gotoAndStop("hide");
	}

    /// <summary>
    /// Wires the buyable icons from InitBuildings. It also wires every slot's info button, built or
    /// not, and the back button.
    /// </summary>
    private void buildingsState(CEvent e) {
		
		isMenuOpen = true;
		

		for (int i=0; i<itemList.Count;i++) {
			
			itemList[i].addEventListener (MouseEvent.CLICK, selectBuilding);
			AddSelectItemHandler( itemList[i] );
		}
		
		for (int i = 0; i < listBuilding.Count; i++) {
			
			MovieClip infoBtn = listBuilding [i].getChildByName<MovieClip> ("infoBtn");
			infoList.Add(infoBtn);
			
			infoBtn.addEventListener (MouseEvent.CLICK, showInfoBuildings);
			
			AddSelectInfoListners( infoBtn );
		}
		
		shopMenu.getChildByName<MovieClip>("backBtn").addEventListener(MouseEvent.CLICK, GoToMain);
		AddSelectItemHandler( shopMenu.getChildByName<MovieClip>("backBtn"));
	}

    /// <summary>
    /// The clicked icon's parent is the building slot, and its name finds the building's
    /// GameObject. Only unbuilt buildings (level below 1) lead anywhere: the shop closes and the
    /// camera flies to the placeholder.
    /// </summary>
    private void selectBuilding(CEvent e) {
        AudioListButton.container.Play( AudioListButton.container.standard );

        string nameBtn = ((MovieClip)e.currentTarget).parent.name;
        GameObject building = BuildManager.buildingObjectControllList.Find(listElem => listElem.name.Contains(nameBtn)).gameObject;
		if (building!=null){
			
			if (TutorialBuildingManager.curBtn == TutorButtons.CurBuilding){
				if(building.name.Equals(TutorialBuildingManager.curControll.name)){
					// Tutorial step 5 runs only when the chosen building is the tutorial's current
					// target.
					TutorialBuildingManager.manager.ScriptBuildingTutorial(5);
				}
			}

			int curLvl = building.GetComponent<AbstractEconomicsObjectController>().Model.Level;


			if (curLvl<1) {
				Close();
				mainMenu.isFromShop = true;
				
				
	            // From the overview, the menus are restored at once and the camera flies straight
	            // to the building. Close had scheduled the same restore, so it is cancelled
	            // afterwards to keep it from running again during the flight.
	            if(previousMenuState == PreviousMenuState.Overview)
	            {
					KostilShowBack();
					quickMenu.change = false;
	                quickMenu.OverView (false);
					quickMenu.ShowOverviewBtn();
					mainMenu.ShowMainButtons();
					camFly.FlyTo(building);
					
					CancelInvoke ("KostilShowBack");
					
	            }else{
	                if (mainMenu.controll != null)
	                {
	                    // Stops the blinking selection on the previously controlled object before
	                    // mainMenu flies to the new one.
	                    selectionController.blinkingOff(mainMenu.controll.gameObject);
	                }
					mainMenu.PrepareAndFly(building);
				}

			}
			//if current level <1 than building has not been built and we can fly to it's placeholder
		}

	}

    /// <summary>
    /// Fills the building info panel from the controller matched by the slot name, or blanks both
    /// texts when none matches.
    /// </summary>
    private void showInfoBuildings (CEvent e) {
        AudioListButton.container.Play( AudioListButton.container.standard );
        string infoBtn = ((MovieClip)e.currentTarget).parent.name;
        AbstractEconomicsObjectController contrl = BuildManager.buildingObjectControllList.Find(listElem => listElem.name.Contains(infoBtn));
        string buildInfoName = "";
        string buildInfoText = "";
        if (contrl != null) {
            buildInfoName = contrl.Name;
            buildInfoText = contrl.MiniInfo;
        } else {
            buildInfoName = "";
            buildInfoText = "";
        }

        shopMenu.getChildByName<MovieClip>("infoBuilding").gotoAndPlay("show");
        shopMenu.getChildByName<MovieClip>("infoBuilding").getChildByName<MovieClip>("details").getChildByName<TextField>("infoText").text = buildInfoText;
        shopMenu.getChildByName<MovieClip>("infoBuilding").getChildByName<MovieClip>("detailsName").getChildByName<TextField>("detailsNameText").text = buildInfoName;
	}

    //Boosts
	private void InitBoosts(CEvent e)
	{
		// The Engineer slot plus those of "boost1" to "boost9" that exist in the clip. Each slot's
		// name must parse, ignoring case, to a BoostType.
		listBoosts.Clear ();
		listBoosts.Add (shopMenu.getChildByName<MovieClip>("Engineer"));

        for (int i = 1; i <= 9;i++ )
        {
            if (shopMenu.getChildByName<MovieClip>("boost" + i) != null)
            {
                listBoosts.Add(shopMenu.getChildByName<MovieClip>("boost" + i));
            }
        }

        shopMenu.addFrameScript("endBoosts", boostsState);

        shopMenu.getChildByName<MovieClip>("infoBoosts").gotoAndStop("hide");

		string curBstName = string.Empty;
		int curBoostAmount = 0;
		UserBoostsAdapter userBoosts = AdaptersManager.Instance().InitialInfo.userBoosts;
		for (int i = 0; i < listBoosts.Count; i++)
		{
			curBstName = listBoosts[i].name;
			
			// Enum.Parse throws on a name with no matching BoostType, so slot names and enum names
			// must match.
			BoostType curBoostType = (BoostType)Enum.Parse(typeof(BoostType),curBstName,true);
			

			// Available boosts show their name and price. The Engineer price is indexed by the
			// player's current worker count, so 2 workers read Price[2]; other boosts read
			// Price[0].
			if(BoostInfo.CheckBoostState(curBoostType) ) {
				listBoosts[i].getChildByName<MovieClip>("iconContainer").gotoAndStop("idle");
				listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("txt").text = BoostInfo.info[curBoostType].Name;
				if(curBoostType == BoostType.Engineer){
					listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("price").text = Converter.resourseFormat((int)BoostInfo.info[curBoostType].Price[(int)AdaptersManager.Instance().InitialInfo.userResources.workers]);
				}else{
					listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("price").text = Converter.resourseFormat((int)BoostInfo.info[curBoostType].Price[0]);
				}
			} else {
                listBoosts[i].getChildByName<MovieClip>("iconContainer").gotoAndStop("restricted");
                if (listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("txt") != null)
                {
					listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("txt").text = BoostInfo.info[curBoostType].Name;
                }
                if (listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("price") != null && curBoostType != BoostType.Engineer)
                {
					listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("price").text = Converter.resourseFormat((int)BoostInfo.info[curBoostType].Price[0]);
                }
			}
			//boosts amount
			if (listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("amount") != null) {
				// Owned counts: Boost1 and Boost2 come from the def array, Boost3 and Boost4 from
				// the att array. A positive count shows in parentheses, so 3 becomes "(3)".
				switch(curBoostType){
				case BoostType.Boost1:
					curBoostAmount = userBoosts.def[0];
					break;
				case BoostType.Boost2:
					curBoostAmount = userBoosts.def[1];
					break;
				case BoostType.Boost3:
					curBoostAmount = userBoosts.att[0];
					break;
				case BoostType.Boost4:
					curBoostAmount = userBoosts.att[1];
					break;
				default:
					break;
				}
				
				if(curBoostAmount>0){
					listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("amount").text = "(" + curBoostAmount + ")";
				}else{
					listBoosts[i].getChildByName<MovieClip>("iconContainer").getChildByName<TextField>("amount").text = string.Empty;
				}
			}
			
		}
		shopMenu.getChildByName<TextField>("labelTxt").text = ScriptLocalization.Interface.boosts_menu;
		
		// Opened directly through Open(tab), the tab has no back button, because there is no main
		// tab to return to.
		if (internalTabState!=Assets.Scripts.PublicEnum.ShopItemType.Null){
			shopMenu.getChildByName<MovieClip>("backBtn").gotoAndStop("hide");
		}else{
			shopMenu.getChildByName<MovieClip>("backBtn").gotoAndStop("idle");
			shopMenu.getChildByName<MovieClip>("backBtn").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.back_button;
		}
		shopMenu.getChildByName<MovieClip>("leaguePoint").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat(EntityManager.GetInstance().TotalToken);
		// Marks the boosts as seen, after which CheckNewBoosts stops lighting the badges.
		NewItemManager.NewBoostChecked();
	}
    /// <summary>
    /// Wires every boost icon, restricted or not, because selectBoost itself skips restricted ones.
    /// It also wires the info buttons and the token counter's info. The back button is wired only
    /// when InitBoosts left it visible.
    /// </summary>
    private void boostsState(CEvent e) {
		
		isMenuOpen = true;
		
		for (int i=0; i<listBoosts.Count;i++) {
			
			itemList.Add(listBoosts[i].getChildByName<MovieClip>("iconContainer"));
			listBoosts[i].getChildByName<MovieClip>("iconContainer").addEventListener(MouseEvent.CLICK, selectBoost);
			AddSelectItemHandler( listBoosts[i].getChildByName<MovieClip>("iconContainer") );
			
			
			MovieClip infoBtn = listBoosts [i].getChildByName<MovieClip> ("infoBtn");
			infoList.Add(infoBtn);
			infoBtn.addEventListener (MouseEvent.CLICK, showInfoBoost);
			AddSelectInfoListners( infoBtn );
		}
		
		shopMenu.getChildByName<MovieClip>("leaguePoint").addEventListener(MouseEvent.CLICK, showInfoBoostRes);
		AddSelectInfoListners( shopMenu.getChildByName<MovieClip>("leaguePoint") );
		
		
		MovieClip backBtn = shopMenu.getChildByName<MovieClip>("backBtn");
		if (!backBtn.currentLabel.Equals("hide")){
			shopMenu.getChildByName<MovieClip>("backBtn").addEventListener( MouseEvent.CLICK, GoToMain);
			AddSelectItemHandler( shopMenu.getChildByName<MovieClip>("backBtn"));
		}
	}

    /// <summary>
    /// Restricted icons are ignored. The Engineer is bought at the price for the current worker
    /// count; every other boost goes through buyBoost by type.
    /// </summary>
    private void selectBoost(CEvent e) {
        MovieClip target = (MovieClip)e.currentTarget;

		if (!target.currentLabel.Equals("restricted")){
        	AudioListButton.container.Play( AudioListButton.container.standard );
        
            string str = target.parent.name;
			print(str);			

			BoostType curType = (BoostType)Enum.Parse(typeof(BoostType),str,true);
			if(curType == BoostType.Engineer){
				shopManager.buyEngineer(str, (int)BoostInfo.info[curType].Price[(int)AdaptersManager.Instance().InitialInfo.userResources.workers]);
			}else{
				shopManager.buyBoost(curType);
			}
			
		}
	}

    private void showInfoBoost (CEvent e) {
        AudioListButton.container.Play( AudioListButton.container.standard );
        string str = ((MovieClip)e.currentTarget).parent.name;
        BoostType type = (BoostType)Enum.Parse( typeof( BoostType ), str, true );

        shopMenu.getChildByName<MovieClip>("infoBoosts").gotoAndPlay("show");
        shopMenu.getChildByName<MovieClip>("infoBoosts").
            getChildByName<MovieClip>("detailsName").getChildByName<TextField>("detailsNameText").text = BoostInfo.info[type].Name;
        shopMenu.getChildByName<MovieClip>("infoBoosts").
            getChildByName<MovieClip>("details").getChildByName<TextField>("infoText").text = BoostInfo.info[type].Info;
    }

    /// <summary>
    /// Info panel for the token counter, filled from fixed localized texts instead of BoostInfo.
    /// </summary>
    private void showInfoBoostRes(CEvent e) {
    	
        AudioListButton.container.Play( AudioListButton.container.standard );

        shopMenu.getChildByName<MovieClip>("infoBoosts").gotoAndPlay("show");
        shopMenu.getChildByName<MovieClip>("infoBoosts").
            getChildByName<MovieClip>("detailsName").getChildByName<TextField>("detailsNameText").text = ScriptLocalization.Interface.boost_res_name;
        shopMenu.getChildByName<MovieClip>("infoBoosts").
            getChildByName<MovieClip>("details").getChildByName<TextField>("infoText").text = ScriptLocalization.Interface.boost_res_info;
    }

    //Credits
    private void InitCredits(CEvent e) {
    	// The back button follows the same internalTabState rule as the boosts tab.
    	Statistic.LogEvent(Statistic.EventNames.market_cred);
    	if (internalTabState!=Assets.Scripts.PublicEnum.ShopItemType.Null){
			shopMenu.getChildByName<MovieClip>("backBtn").gotoAndStop("hide");
		}else{
			shopMenu.getChildByName<MovieClip>("backBtn").gotoAndStop("idle");
			shopMenu.getChildByName<MovieClip>("backBtn").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.back_button;
		}

		//adding credit bonus

		
			
		MovieClip bonusClip = shopMenu.getChildByName<MovieClip>("bonusClip");
		// With an active bonus, the bonus frame shows its name and description; selectCredits then
		// buys the doubled pack.
		if(AdaptersManager.Instance().InitialInfo.activeBonus != null && AdaptersManager.Instance().InitialInfo.activeBonus.bonus){
			bonusClip.gotoAndStop("bonus");
			bonusClip.getChildByName<TextField>("bonusText").text = AdaptersManager.Instance().InitialInfo.activeBonus.bonus_name;
			bonusClip.getChildByName<TextField>("bonusText2").text = AdaptersManager.Instance().InitialInfo.activeBonus.bonus_des;
		}else{
			bonusClip.gotoAndStop("idle");
		}
		
		
        if (Application.platform == RuntimePlatform.Android)
		{
        	// Pack captions are filled only on Android and iPhone, from CreditPackType values 0 to
        	// 5 for clips "credits1" to "credits6".
        	for (int i=0;i<6;i++) {
				shopMenu.getChildByName<MovieClip>("credits"+(i+1)).getChildByName<TextField>("txt").text = CreditInfo.GetName((Assets.Scripts.PublicEnum.CreditPackType)i);
			}
        }
        
        if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for (int i=0;i<6;i++) {
				shopMenu.getChildByName<MovieClip>("credits"+(i+1)).getChildByName<TextField>("txt").text = CreditInfo.GetName((Assets.Scripts.PublicEnum.CreditPackType)i);
			}
        }
		shopMenu.getChildByName<TextField>("labelTxt").text = ScriptLocalization.Interface.credits_menu;
        shopMenu.addFrameScript("endCredits", CreditsState);
	}

    private void CreditsState(CEvent e) {
		
		isMenuOpen = true;

		for (int i=1;i<=6;i++) {
			itemList.Add(shopMenu.getChildByName<MovieClip>("credits"+i));
			shopMenu.getChildByName<MovieClip>("credits"+i).addEventListener(MouseEvent.CLICK, selectCredits);
			AddSelectItemHandler( shopMenu.getChildByName<MovieClip>("credits"+i) );
		}

		MovieClip backBtn = shopMenu.getChildByName<MovieClip>("backBtn");
		if (!backBtn.currentLabel.Equals("hide")){
			shopMenu.getChildByName<MovieClip>("backBtn").addEventListener(MouseEvent.CLICK, GoToMain);
			AddSelectItemHandler( shopMenu.getChildByName<MovieClip>("backBtn"));
		}
	}

    /// <summary>
    /// Maps the clicked clip to a product id and credit amount. An active bonus appends "_bonus"
    /// and doubles the amount, so "credits3" buys "space_pack_3_bonus" for 4800.
    /// </summary>
    private void selectCredits(CEvent e) {
        AudioListButton.container.Play( AudioListButton.container.standard );
        string str = "";
		string name = ((MovieClip)e.currentTarget).name;
		int amount = 0;
        switch (name) {
            case "credits1":
            amount = 200;
            str = "space_pack_1";
            break;

            case "credits2":
            amount = 1000;
            str = "space_pack_2";
            break;

            case "credits3":
            amount = 2400;
            str = "space_pack_3";
            break;

            case "credits4":
            amount = 5000;
            str = "space_pack_4";
            break;

            case "credits5":
            amount = 13000;
            str = "space_pack_5";
            break;

            case "credits6":
            amount = 28000;
            str = "space_pack_6";
            break;
        }
        if (AdaptersManager.Instance().InitialInfo.activeBonus != null && AdaptersManager.Instance().InitialInfo.activeBonus.bonus)
		{
			str+="_bonus";
			amount *= 2;
		}
		shopManager.BuyCredits(str,amount);
        // isMenuOpen is checked because the shop may already have closed by the time the purchase
        // call returns.
        if (isMenuOpen) {Close();}

    }

    //Resources
    private void InitResources(CEvent e) {
		Statistic.LogEvent(Statistic.EventNames.market_res);
		
		// Clip names are the lowercase ResourcePackType names for values 0 to 5. The caption loop
		// reads itemList[0] to [5], so itemList must be empty when this runs; OpenSubMenu's
		// cleanListeners ensures that.
		for (int i=0;i<6;i++) {
			ResourcePackType curType = (ResourcePackType)i;
			string name = curType.ToString().ToLower();
			itemList.Add(shopMenu.getChildByName<MovieClip>(name));
		}
		
		for (int i=0; i<6; i++) {
			itemList[i].getChildByName<TextField>("txt").text = ResourcePackInfo.GetName((ResourcePackType)i);
		}
		
		UpdateRes ();
		
        shopMenu.addFrameScript("endResources", resourcesState);
		
		shopMenu.getChildByName<TextField>("labelTxt").text = ScriptLocalization.Interface.resources_menu;
		
		if (internalTabState!=Assets.Scripts.PublicEnum.ShopItemType.Null){
			shopMenu.getChildByName<MovieClip>("backBtn").gotoAndStop("hide");
		}else{
			shopMenu.getChildByName<MovieClip>("backBtn").gotoAndStop("idle");
			shopMenu.getChildByName<MovieClip>("backBtn").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.back_button;
		}
	}

    /// <summary>
    /// Reads each clip's name back to a ResourcePackType and shows amount and credit price, or
    /// "restricted" when the pack is unavailable. itemList must hold only resource clips when this
    /// is called, because Enum.Parse throws on any other name.
    /// </summary>
    public void UpdateRes() {
		for (int i=0; i<itemList.Count; i++) {
			ResourcePackType curType = (ResourcePackType)Enum.Parse( typeof(ResourcePackType), itemList[i].name, true );
			ResourcePackParam curParam = ResourcePackInfo.GetResourcePackInfo(curType);
			if (ResourcePackInfo.CheckPack(curType)) {
				itemList[i].gotoAndStop("idle");
				itemList[i].getChildByName<TextField>("amount").text = Converter.resourseFormat(curParam.Amount);
				itemList[i].getChildByName<TextField>("price").text = Converter.ResourceToCredit(curParam.Amount).ToString();
			} else {
				itemList[i].gotoAndStop("restricted");
			}
		}
	}

    /// <summary>
    /// Wires every resource clip; selectResourcePack skips the restricted ones. The back button is
    /// wired only when visible.
    /// </summary>
    private void resourcesState(CEvent e) {
		
		isMenuOpen = true;
		for (int i=0; i<itemList.Count;i++) {
			
			itemList[i].addEventListener(MouseEvent.CLICK, selectResourcePack);
			AddSelectItemHandler( itemList[i] );
			
		}
		
		MovieClip backBtn = shopMenu.getChildByName<MovieClip>("backBtn");
		if (!backBtn.currentLabel.Equals("hide")){
			shopMenu.getChildByName<MovieClip>("backBtn").addEventListener(MouseEvent.CLICK, GoToMain);
			AddSelectItemHandler( shopMenu.getChildByName<MovieClip>("backBtn"));
		}
		
		
		
	}

    private void selectResourcePack(CEvent e) {
        MovieClip target = (MovieClip)e.currentTarget;
        print(target.currentLabel);
		if (!target.currentLabel.Equals("restricted")){
        	AudioListButton.container.Play( AudioListButton.container.standard );
			
            string str = target.name;
            ResourcePackType curType = (ResourcePackType)Enum.Parse( typeof(ResourcePackType), str, true );
            ResourcePackParam curParam = ResourcePackInfo.GetResourcePackInfo(curType);
            
            shopManager.BuyResource(curType);
		}
	}

    //Clear
    private int cleanListeners() {
        string curState = shopMenu.currentLabel;
        int clearCount = 0;
        print("clean");
        switch (curState) {
            case "endDefault":
                for (int i = 0; i < itemList.Count; i++) {
                    itemList[i].removeEventListener(MouseEvent.CLICK, OpenSubMenu);
					RemoveSelectItemHandler (itemList[i]);
                    clearCount++;
                }
                itemList.Clear();
                break;

            case "endBuildings":
                for (int i = 0; i < itemList.Count; i++) {
                    itemList[i].removeEventListener(MouseEvent.CLICK, selectBuilding);
					RemoveSelectItemHandler (itemList[i]);
                    clearCount++;
                }
                itemList.Clear();

                for (int i = 0; i < infoList.Count; i++) {
                    infoList[i].removeEventListener(MouseEvent.CLICK, showInfoBuildings);
                    RemoveSelectInfoListners(infoList[i]);
                    clearCount++;
                }
                infoList.Clear();

                // Returns a pinned info button to "idle" so it does not stay pinned when the tab
                // is shown again.
                if (curSelectedInfoClip!=null){
                    curSelectedInfoClip.gotoAndStop("idle");
                }
                shopMenu.getChildByName<MovieClip>("backBtn").removeEventListener(MouseEvent.CLICK, GoToMain);
                clearCount++;
                break;

            case "endBoosts":
                for (int i = 0; i < itemList.Count; i++) {
                    itemList[i].removeEventListener(MouseEvent.CLICK, selectBoost);
					RemoveSelectItemHandler (itemList[i]);
                    clearCount++;
                }
                itemList.Clear();

                for (int i = 0; i < infoList.Count; i++) {
                    infoList[i].removeEventListener(MouseEvent.CLICK, showInfoBoost);
                    RemoveSelectInfoListners(infoList[i]);
                    clearCount++;
                }
                infoList.Clear();

                if (curSelectedInfoClip!=null){
                    curSelectedInfoClip.gotoAndStop("idle");
                }
                shopMenu.getChildByName<MovieClip>("backBtn").removeEventListener(MouseEvent.CLICK, GoToMain);
                clearCount++;
                break;

            case "endCredits":
                for (int i = 0; i < itemList.Count; i++) {
                    itemList[i].removeEventListener(MouseEvent.CLICK, selectCredits);
					RemoveSelectItemHandler (itemList[i]);
                    clearCount++;
                }
                itemList.Clear();
                shopMenu.getChildByName<MovieClip>("backBtn").removeEventListener(MouseEvent.CLICK, GoToMain);
                clearCount++;
                break;

            case "endResources":
                for (int i = 0; i < itemList.Count; i++) {
                    itemList[i].removeEventListener(MouseEvent.CLICK, selectResourcePack);
					RemoveSelectItemHandler (itemList[i]);
                    clearCount++;
                }
                itemList.Clear();
                shopMenu.getChildByName<MovieClip>("backBtn").removeEventListener(MouseEvent.CLICK, GoToMain);
                clearCount++;
                break;
        }
        return clearCount;
    }

    /// <summary>
    /// Clears the current tab's listeners and replays from frame 1, which passes "initMain" and
    /// "endDefault" and rebuilds the main tab. The back button's press handlers are removed here
    /// because cleanListeners removes only its click handler.
    /// </summary>
    private void GoToMain(CEvent e) {
        AudioListButton.container.Play( AudioListButton.container.standard );
        int count = cleanListeners();
        print(count);
		RemoveSelectItemHandler((MovieClip)e.currentTarget);
        shopMenu.gotoAndPlay(1);
		AudioListMenu.container.Play( AudioListMenu.container.open );
    }


	/// <summary>
	/// Press marks the button, leaving the button resets it, and release pins it as the shown info.
	/// </summary>
	private void AddSelectInfoListners(MovieClip clip)
	{
		clip.addEventListener(MouseEvent.MOUSE_DOWN,SelectInfoHandler);
		clip.addEventListener(MouseEvent.MOUSE_LEAVE,UnSelectInfoHandler);
		clip.addEventListener(MouseEvent.MOUSE_UP,SelectFixInfoHandler);
	}

    private void RemoveSelectInfoListners(MovieClip clip) {
        clip.removeEventListener(MouseEvent.MOUSE_DOWN,SelectInfoHandler);
        clip.removeEventListener(MouseEvent.MOUSE_LEAVE,UnSelectInfoHandler);
        clip.removeEventListener(MouseEvent.MOUSE_UP,SelectFixInfoHandler);

    }

    private void SelectInfoHandler(CEvent e) {
        MovieClip target = (MovieClip)e.currentTarget;
        if (target.currentLabel != "selectedFix" ) {
            target.gotoAndStop("selected");
        }
    }

    /// <summary>
    /// Unpins the previous button and pins this one only if the press left it "selected". Releasing
    /// on the button that is already pinned first sets it "idle", so it stays unpinned; a second
    /// click toggles it off.
    /// </summary>
    private void SelectFixInfoHandler(CEvent e) {
        if (curSelectedInfoClip!=null)
        {
            curSelectedInfoClip.gotoAndStop("idle");
        }
        curSelectedInfoClip = (MovieClip)e.currentTarget;

        if (curSelectedInfoClip.currentLabel == "selected"){
            curSelectedInfoClip.gotoAndStop("selectedFix");
        }
    }

    private void UnSelectInfoHandler(CEvent e) {
        MovieClip target = (MovieClip)e.currentTarget;
        if (target.currentLabel != "selectedFix") {
            target.gotoAndStop("idle");
        }
    }


	private void AddSelectItemHandler(MovieClip clip)
	{
		clip.addEventListener(MouseEvent.MOUSE_DOWN,selectItem);
		clip.addEventListener(MouseEvent.MOUSE_LEAVE,removeSelectItem);
		clip.addEventListener(MouseEvent.MOUSE_UP,removeSelectItem);
	}
	
	private void RemoveSelectItemHandler(MovieClip clip)
	{
		clip.removeEventListener(MouseEvent.MOUSE_DOWN,selectItem);
		clip.removeEventListener(MouseEvent.MOUSE_LEAVE,removeSelectItem);
		clip.removeEventListener(MouseEvent.MOUSE_UP,removeSelectItem);
	}
	
	
    /// <summary>
    /// Only "idle" clips highlight, so "restricted" items never show a pressed state.
    /// </summary>
    private void selectItem(CEvent e) {
        MovieClip target = (MovieClip)e.currentTarget;
        if (target.currentLabel.Equals("idle")){
          target.gotoAndStop("selected");
        }
    }

    private void removeSelectItem(CEvent e) {
        MovieClip target = (MovieClip)e.currentTarget;
        if (target.currentLabel.Equals("selected")) {
          ((MovieClip)e.currentTarget).gotoAndStop("idle");
        }
		
    }

	
	/// <summary>
	/// While the shop is open and the tutorial lets menus hide, camera presses stay blocked each
	/// frame, and a left-button release outside the shop closes it. The main tab and the sub-tabs
	/// use different rectangles.
	/// </summary>
	private void Update()
	{
        if (isMenuOpen && TutorialBuildingManager.canHideMenu){
			camFly.isCanPress = false;
            if (Input.GetMouseButtonUp(0))
            {
                if (shopMenu.currentLabel == "endDefault")
                {
					// Input.mousePosition counts y from the bottom, but the rectangles count it
					// from the top, so y is flipped: on a 768-pixel screen, y 100 becomes 668.
					if(!UISizeFixer.shopMenuMainRect.Contains(new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y))){
						Close();
					}
					
                }
				else
				{
					if(!UISizeFixer.shopMenuSubRect.Contains(new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y))){
						Close();
					}
				}
            }
        }
	}

    /// <summary>
    /// Re-runs the boost setup to refresh prices and counts only while the boosts tab is settled.
    /// Listeners stay as boostsState wired them, since only the init script runs.
    /// </summary>
    public void RefreshBoost() {
        if (shopMenu.currentLabel.Equals( "endBoosts" )) {
            InitBoosts( new CEvent( MouseEvent.CLICK ) );
        }
    }

    /// <summary>
    /// Tutorial path: highlights the shop button and wires a one-time click that opens the shop.
    /// shopButtonListner does not wire clicks until the tutorial ends.
    /// </summary>
    public void SelectShopBtnTutor()
    {
        TutorFlashMenu.SelectRootElement(shopButton);
        shopButton.addEventListener(MouseEvent.CLICK, CleanTutorialListner);
        shopButton.addEventListener(MouseEvent.MOUSE_DOWN, SelectShopBtn);
        shopButton.addEventListener(MouseEvent.MOUSE_UP, UnSelectShopBtn);
        shopButton.addEventListener(MouseEvent.MOUSE_LEAVE, UnSelectShopBtn);
    }

    /// <summary>
    /// Does what showShop does, then removes its own click handler and the press handlers. The
    /// button stays inert until it is wired again.
    /// </summary>
    private void CleanTutorialListner(CEvent e)
    {
        if (TutorialBuildingManager.curBtn == TutorButtons.ShopBtn)
        {
            TutorialBuildingManager.manager.ScriptBuildingTutorial(3);
        }
        if(!camFly.flying){
            Open();
            AudioListButton.container.Play(AudioListButton.container.standard);
        }
        shopButton.removeEventListener(MouseEvent.CLICK, CleanTutorialListner);
        shopButton.removeEventListener(MouseEvent.MOUSE_DOWN, SelectShopBtn);
        shopButton.removeEventListener(MouseEvent.MOUSE_UP, UnSelectShopBtn);
        shopButton.removeEventListener(MouseEvent.MOUSE_LEAVE, UnSelectShopBtn);
    }
}
