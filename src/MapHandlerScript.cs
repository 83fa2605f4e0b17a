/*
 * Builds and drives the MovieClip overlays that sit on the shared Flash stage: the map toggle
 * button, the visit-return button, the event journal and the button that opens it. Start creates
 * every clip off-stage. Each clip is scaled by screen height against a 1536-pixel reference. Other
 * code shows or hides the clips through the Add/Remove methods. A map-button click toggles the map
 * through GMController and the change flag, and it saves and restores the previous menu state
 * around the map. The journal fills up to ten rows from the opponent or pirate event list each
 * time it plays from its "start" label.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.text;
using pumpkin.display;
using GlobalMap;
using I2.Loc;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

public class MapHandlerScript : MonoBehaviour {
	

	public Stage stage;
	public MovieClip map;
	public MovieClip[] sectors;
	private MovieClipOverlayCameraBehaviour fg;
	public MainMovieClipBehaviour mainMenu;
	public bool playForward;
	public bool sectorWasSelected;
	public MovieClip curentSelectedSector;
	private bool mouseDown;
	public GameObject curentSelectedColider;
	public MovieClip[] bigSector;
	private int curentSelectedNumber;
	public MovieClip menu;
	public MovieClip[] smallSector;
	private bool wasSelectPlanet;
	public LayerMask maskForLayer;

	public GameObject planetMenu;
	
	private MovieClip mapButton;

	/// <summary>
	/// True while the map is open. MapButtonDispetcher flips it after each accepted click, and
	/// selectEndState reads it to pick the button's resting frame.
	/// </summary>
	[SerializeField]
	private bool change = false;
	private switchEffect backgroundControll;
	
	public int system;
	
	private float startGalaxyX;
	
	private int numOfPlanetWasSelected;

	public float scrollSpeed = 10f;
    
	private MovieClip myLocation;
	private MovieClip social;
	private MovieClip touchEffect;
	public MovieClip systemInfo;

	private MovieClip home;

	/// <summary>
	/// The menu state in effect when the map was opened, so closing the map can return to the same
	/// place.
	/// </summary>
	private MainShopMenu.PreviousMenuState baseMenuState = MainShopMenu.PreviousMenuState.Null;

	private MovieClip mapJournal;
	private MovieClip selectedEventMovieClip;
	private MovieClip mapJournalButton;
	/// <summary>
	/// Starts true, so only the first AddJournalButton shows the "new" marker.
	/// </summary>
	private bool isNewEvent = true;

	/// <summary>
	/// Defaults to opponent, the first enum value, so the journal first opens on the players tab.
	/// </summary>
	private JournalTab curJournalTab;
	private MovieClip mapButton_Visit;

	// Use this for initialization
	void Start () {
		sectorWasSelected = false;
		// These fresh ten-slot arrays hold only nulls and replace any values assigned in the
		// inspector.
		bigSector = new MovieClip[10];
		smallSector = new MovieClip[10];

		backgroundControll = FindObjectOfType(typeof(switchEffect)) as switchEffect;
		playForward = true;
	
		mainMenu = GameObject.Find ("FlashGUI").GetComponent<MainMovieClipBehaviour>();
		stage = mainMenu.OurStage;
		mapButton = new MovieClip (UISizeFixer.swfPath + "map_button1");
		
		mapButton.x = Screen.width;
		mapButton.y = 0;
		// On a 768-pixel-high screen this gives 0.5, so the clip keeps the same share of the
		// screen as at 1536.
		mapButton.scaleX = Screen.height / 1536f;
		mapButton.scaleY = mapButton.scaleX;
		
		mapButton.looping = false;
		mapButton.gotoAndStop (1);
		
		mapButton.stopAll ();
		// When playback reaches the "switch" label, the button stops on the end frame that matches
		// the current map state.
		mapButton.addFrameScript("switch", selectEndState);
		
		
		mapButton_Visit = new MovieClip(UISizeFixer.swfPath + "map_button");
		mapButton_Visit.x = Screen.width;
		mapButton_Visit.y = Screen.height;
		mapButton_Visit.scaleX = Screen.height / 1536f;
		mapButton_Visit.scaleY = mapButton_Visit.scaleX;
		
		mapButton_Visit.looping = false;
		mapButton_Visit.gotoAndStop(1);
		
		mapButton_Visit.stopAll ();
		
		mapJournal = new MovieClip (UISizeFixer.swfPath + "journal");
		
		mapJournal.x = 0;
		mapJournal.y = Screen.height;
		mapJournal.scaleX = Screen.height / 1536f;
		mapJournal.scaleY = mapJournal.scaleX;
		
		mapJournal.looping = false;
		mapJournal.gotoAndStop (1);
		
		mapJournal.stopAll ();
		// Any gotoAndPlay("start") on the journal reaches this label, so the same call both opens
		// the journal and refreshes it.
		mapJournal.addFrameScript("start", InitJournalInfo);

		mapJournalButton = new MovieClip (UISizeFixer.swfPath + "journal_btn");
		
		mapJournalButton.x = 0;
		mapJournalButton.y = Screen.height;
		mapJournalButton.scaleX = Screen.height / 1536f;
		mapJournalButton.scaleY = mapJournalButton.scaleX;
		
		mapJournalButton.looping = false;
		mapJournalButton.gotoAndStop (1);
		
		mapJournalButton.stopAll ();
		mapJournalButton.addEventListener (MouseEvent.CLICK, openJournal);
		mapJournalButton.addEventListener (MouseEvent.MOUSE_DOWN, switchSelected);
		mapJournalButton.addEventListener (MouseEvent.MOUSE_LEAVE, switchIdle);
		// The map button appears four seconds after start, and only once the tutorial is past the
		// GradeArk phase.
		if (TutorialBuildingManager.phase > TutorPhase.GradeArk) {
			base.Invoke ("ShowMapButton", 4f);

		}
	}

	void ShowMapButton() 
	{
		stage.addChild (mapButton);
		mapButton.gotoAndPlay("show");
		
		// Listeners are attached only from the Begin tutorial phase on, so an earlier phase shows
		// the button without making it clickable.
		if (TutorialBuildingManager.phase >= TutorPhase.Begin)
		{
			mapButton.addEventListener (MouseEvent.CLICK, MapButtonDispetcher);
			mapButton.addEventListener (MouseEvent.MOUSE_DOWN, switchToSelect);
			mapButton.addEventListener (MouseEvent.MOUSE_LEAVE, switchToIdle);
		}	
	}

	public void AddButton() 
	{
		ShowMapButton ();
	}

	internal void AddVisitBackButton() {
		stage.addChild (mapButton_Visit);
		mapButton_Visit.gotoAndPlay("show");

		if (TutorialBuildingManager.phase >= TutorPhase.Begin)
		{
			// The icon shows "map" or "home" depending on whether the visit was started from the
			// map.
			MovieClip pic = mapButton_Visit.getChildByName<MovieClip>("pic");

			if(pic != null)
			{
				if(UniverseSystemInfo.visitFromMap)
				{
					pic.gotoAndStop("map");
				}
				else
				{
					pic.gotoAndStop("home");
				}
			}
				
			mapButton_Visit.addEventListener (MouseEvent.CLICK, MapButton_Visit_Dispetcher);
			mapButton_Visit.addEventListener (MouseEvent.MOUSE_DOWN, switchToSelect);
			mapButton_Visit.addEventListener (MouseEvent.MOUSE_LEAVE, switchToIdle);
		}
	}

	public void RemoveButton_Visit() {
		mapButton_Visit.removeEventListener (MouseEvent.CLICK, MapButton_Visit_Dispetcher);
		mapButton_Visit.removeEventListener (MouseEvent.MOUSE_DOWN, switchToSelect);
		mapButton_Visit.removeEventListener (MouseEvent.MOUSE_LEAVE, switchToIdle);
		// Resetting to frame 1 makes the next "show" play from the start.
		mapButton_Visit.gotoAndStop(1);
		stage.removeChild(mapButton_Visit);
	}

	public void RemoveButton() {
		mapButton.removeEventListener (MouseEvent.CLICK, MapButtonDispetcher);
		mapButton.removeEventListener (MouseEvent.MOUSE_DOWN, switchToSelect);
		mapButton.removeEventListener (MouseEvent.MOUSE_LEAVE, switchToIdle);

		mapButton.gotoAndStop(1);
		stage.removeChild (mapButton);
	}
	public void AddJournal(){
		Debug.Log ("Open Journal");
		// The flag is raised and the debris menu is closed before the journal is drawn.
		GMController.instanse.mapJournalOpen = true;
		GMController.instanse.planetMenu.SetDebrisMenu (false, null);
		stage.addChild (mapJournal);
		mapJournal.gotoAndPlay("start");
	}
	public void RemoveJournal(){
		Debug.Log ("Close Journal");
		GMController.instanse.mapJournalOpen = false;
		mapJournal.gotoAndStop ("idle");
		stage.removeChild (mapJournal);
	}
	void InitJournalInfo(CEvent e){
		AudioListMenu.container.Play(AudioListMenu.container.open);
		mapJournal.getChildByName<TextField>("nameText").text = ScriptLocalization.Interface.journal_button;
		selectedEventMovieClip = null;
		List<MapEvent> mapList = new List<MapEvent> ();
		MovieClip tabPlayersMC = mapJournal.getChildByName<MovieClip>("players");
		MovieClip tabNPCMC = mapJournal.getChildByName<MovieClip>("npc");
		tabPlayersMC.userData = JournalTab.opponent;
		tabNPCMC.userData = JournalTab.pirate;
		// The selected tab loses its click listener so it cannot reload itself, and the other tab
		// gains one.
		switch (curJournalTab) {
		case JournalTab.opponent:
			tabPlayersMC.removeEventListener(MouseEvent.CLICK, OpenTab);
			tabNPCMC.addEventListener(MouseEvent.CLICK, OpenTab);
			tabPlayersMC.gotoAndStop("selected");
			tabNPCMC.gotoAndStop("idle");
			mapList = UniverseSystemInfo.mapOpponentEvents;
			break;
		case JournalTab.pirate:
			tabPlayersMC.addEventListener(MouseEvent.CLICK, OpenTab);
			tabNPCMC.removeEventListener(MouseEvent.CLICK, OpenTab);
			
			tabPlayersMC.gotoAndStop("idle");
			tabNPCMC.gotoAndStop("selected");
			mapList = UniverseSystemInfo.mapPirateEvents;
			break;
		}
		tabPlayersMC.getChildByName<MovieClip>("labelTxt").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.map_players_journal;
		tabNPCMC.getChildByName<MovieClip>("labelTxt").getChildByName<TextField>("txt").text = ScriptLocalization.Map_Combat.map_pirates_journal;
		// The layout has exactly ten slots, "position1" to "position10". Events past the tenth are
		// not shown, and an empty list hides every slot.
		for(int i = 0; i < 10; i++)
		{
			MovieClip position = mapJournal.getChildByName<MovieClip>("position" + (i + 1));
			if (i < mapList.Count) {
				position.gotoAndStop ("show");
				MovieClip mc = position.getChildByName<MovieClip>("event");
				// Each event type name must match a frame label in the event clip.
				mc.gotoAndStop (mapList[i].eventType.ToString());
				// Elapsed seconds since the event. The estimated current server time is the server
				// time sent at login plus the milliseconds since then. Example: 1,000,000 + 30,000
				// − 970,000 = 60,000 ms, which becomes 60 s before formatting.
				mc.getChildByName<TextField> ("time").text = Converter.timeFormatShort((int)((AdaptersManager.Instance().InitialInfo.serverTime + (System.DateTime.Now - AdaptersManager.Instance().getInitialInfoTime).TotalMilliseconds - mapList [i].eventTime) / 1000));
				// The MapEvent is stored here for centringAndSelect to read back.
				position.userData = mapList[i];
				position.addEventListener(MouseEvent.CLICK, centringAndSelect);
			} else {
				position.gotoAndStop ("idle");
			}
		}
	}
	void centringAndSelect(CEvent e){
		MovieClip curEventMC = (MovieClip)e.currentTarget;
		AudioListButton.container.Play(AudioListButton.container.standard);
		// The earlier row goes back to "show", so only one row is selected at a time.
		if(selectedEventMovieClip != null){
			selectedEventMovieClip.gotoAndStop("show");
		}
		selectedEventMovieClip = curEventMC;
		selectedEventMovieClip.gotoAndStop("selected");
		GMController gm = FindObjectOfType<GMController>();
		gm.CentringCameraOnPlanet(curEventMC.userData as MapEvent);
	}
	void Update () {
	
	}

	private void OpenTab(CEvent e){
		// The tab value comes from the userData set in InitJournalInfo. Replaying "start" then
		// refills the rows for that tab.
		curJournalTab = (JournalTab)((MovieClip)e.currentTarget).userData;
		mapJournal.gotoAndPlay ("start");
	}

	// Действия, которые нужно выполнить при нажатии на кнопку домой.
	private void homeButtonClick(CEvent e)
	{
		home.gotoAndPlay(1);
		backgroundControll.effectOn = true;
		// The effect is switched off after 0.6 s, giving the transition time to play.
		Invoke("showHome", 0.6f);
	}

	// Показать звезды.
	private void showHome()
	{
		backgroundControll.effectOff = true;
	}

	// Поворачиваем камеру по кнопке свернуть.
	private void swertMap(CEvent e)
	{
		switchCameraForMap3D fp = (switchCameraForMap3D)FindObjectOfType(typeof(switchCameraForMap3D));
		fp.Swert();
	}

	private void goHome(CEvent e)
	{
		ConstellationInfo cnInfo = (ConstellationInfo)FindObjectOfType(typeof(ConstellationInfo));	
	}
	
	private void CurrentLocation(bool show)
	{
		if(!show)
		{
			stage.removeChild(systemInfo);
		}
		else
		{
			stage.addChild(systemInfo);
		}
	}
	
	private void selectEndState(CEvent e)
	{
		// change is still false here for a button that has just appeared, so it rests on "end".
		if(!change)
		{
			((MovieClip)e.currentTarget).gotoAndStop ("end");
		}
		else
		{
			((MovieClip)e.currentTarget).gotoAndStop ("end2");
		}
	}

	private void selectEndState_Visit(CEvent e)
	{
		if(UniverseSystemInfo.visitFromMap)
		{
			((MovieClip)e.currentTarget).gotoAndStop ("end");
		}else
		{
			((MovieClip)e.currentTarget).gotoAndStop ("end2");
		}

	}
	
	public void MapButtonDispetcher(CEvent e)
	{ 
		CameraFly cameraFly = FindObjectOfType<CameraFly>();
		// Clicks are ignored while the camera is flying, and change stays as it was.
		if(!cameraFly.flying)
		{
			// Centring the camera and hiding the main menu happen only when no menu state is
			// saved.
			if(MainShopMenu.previousMenuState==MainShopMenu.PreviousMenuState.Null)
			{
				cameraFly.centeringCamera();
				mainMenu.HideAll();
			}
			GMController controller = (GMController)FindObjectOfType(typeof(GMController));	
			controller.Show_Hide_Map();
			
			
			// A true change means the map is open and this click closes it.
			if(change)
			{
				mapButton.gotoAndStop ("end");
				CurrentLocation(false);

				// While visiting another base, the quick menu is left alone.
				if(!UniverseSystemInfo.visit)
				{
					// If the map was opened from Overview, the quick menu is restored. Otherwise
					// the state is cleared and the overview button comes back.
					if(baseMenuState==MainShopMenu.PreviousMenuState.Overview)
					{
						QuickMenuHandlerScript.quickMenu.ShowMenu();
					}
					else
					{
						MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Null;
						CameraFly.view = false;
						QuickMenuHandlerScript.quickMenu.ShowOverviewBtn();
					}

				}
			}
			else
			{
				// The outgoing state is saved before it is overwritten with Map, so the closing
				// branch can check it.
				baseMenuState = MainShopMenu.previousMenuState;
				MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Map;
				mapButton.gotoAndStop ("end2");
				QuickMenuHandlerScript.quickMenu.HideOverviewBtn();
				CurrentLocation(true);
				CameraFly.view = true;

			}
			AudioListButton.container.Play(AudioListButton.container.standard);
			change = !change;
		}
	}	

	public void MapButton_Visit_Dispetcher(CEvent e)
	{
		AudioListButton.container.Play(AudioListButton.container.standard);
		// Pressing the visit button reloads the player's own base.
		AdaptersManager.Instance ().LoadMyBaseInfo();
	}
	
	private void switchToSelect (CEvent e) {
		MovieClip mc = (MovieClip)e.currentTarget;
		// Only the two resting labels react. Any other label, such as one reached mid-animation,
		// is left as it is.
		if(mc.currentLabel == "end")
		{
			mc.gotoAndStop ("selected1");
		}else if(mc.currentLabel == "end2")
		{
			mc.gotoAndStop ("selected2");
		}
	}
	private void switchToIdle(CEvent e) {
		MovieClip mc = (MovieClip)e.currentTarget;
		if(mc.currentLabel == "selected1")
		{
			mc.gotoAndStop ("end");
		}else if(mc.currentLabel == "selected2")
		{
			mc.gotoAndStop ("end2");
		}
	}
	private void switchSelected (CEvent e) {
		MovieClip mc = (MovieClip)e.currentTarget;
		// The journal button has a single "selected" label, unlike the map buttons' two.
		if (mc.currentLabel != null) {
			if (mc.currentLabel == "end") {
				mc.gotoAndStop ("selected");
			}
		}
	}
	private void switchIdle (CEvent e) {
		MovieClip mc = (MovieClip)e.currentTarget;
		if (mc.currentLabel != null) {
			if (mc.currentLabel == "selected") {
				mc.gotoAndStop ("end");
			}
		}
	}
	
	private void clickOnPlanet(CEvent e)
	{
		wasSelectPlanet = true;

		
		string path = (((MovieClip)e.currentTarget)).name;
		Debug.Log(path.Substring(path.Length - 1, 1));
		// The planet index comes from the last character of the clip name, minus one. For example,
		// "planet3" gives 2. A name that does not end in a digit makes int.Parse throw a
		// FormatException.
		numOfPlanetWasSelected = int.Parse(path.Substring(path.Length - 1, 1)) - 1;


		float scale = Screen.height / 1536f;
		Vector2 sectorOffset = new Vector2(bigSector[curentSelectedNumber].x * scale, bigSector[curentSelectedNumber].y * scale);
		Vector2 planetOffset = new Vector2(((MovieClip)e.currentTarget).x * scale, ((MovieClip)e.currentTarget).y * scale);
		
		// Example on a 1024×768 screen (scale 0.5), with the sector at (100,50) and the planet at
		// (20,10): x = 50+10+512+102+21.5 = 695.5 and y = 25+5+384+21.5 = 435.5. The integer
		// divisions drop fractions.
		menu.x = sectorOffset.x + planetOffset.x + Screen.width / 2 + Screen.width / 10 + 43 * scale;
		menu.y = sectorOffset.y + planetOffset.y + Screen.height / 2 + 43 * scale;
		
		Debug.Log("scale - " + scale + " x - " + menu.x + ", y - " + menu.y);
		
		curentSelectedColider.SetActive(false);
		
		// Stage y grows downward while Unity screen y grows upward, so y is flipped. The z value
		// of 6 is the distance in front of the camera.
		planetMenu.transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(menu.x, Screen.height - menu.y, 6));
		planetMenu.SetActive(true);
		
		menu.gotoAndPlay(3);
	}

	public void AddSelectionAndListenerMapBtn()
	{		
		// The button is added only if it is not already on stage, so it is never added twice.
		if(!stage.contains(mapButton))
		{
			stage.addChild (mapButton);
			mapButton.gotoAndPlay("show");
		}
		// In the tutorial, MapTutorBtn is bound instead of the normal dispatcher.
		mapButton.addEventListener (MouseEvent.CLICK, MapTutorBtn);
		mapButton.addEventListener (MouseEvent.MOUSE_DOWN, switchToSelect);
		mapButton.addEventListener (MouseEvent.MOUSE_LEAVE, switchToIdle);
		
		TutorFlashMenu.SelectRootElement(mapButton);
	}

	
	private void MapTutorBtn(CEvent e){
		MapButtonDispetcher (e);
		// Tutorial steps 2 and 16 each advance to the next scripted step after the map toggles.
		if(TutorialBuildingManager.curStepNumber == 2)
		{
			TutorialBuildingManager.manager.ScriptRevengeTutorial (3);
		}
		if(TutorialBuildingManager.curStepNumber == 16)
		{
			TutorialBuildingManager.manager.ScriptRevengeTutorial (17);
		}

		((MovieClip)e.currentTarget).gotoAndStop (1);
		// The button is taken off the stage and loses its tutorial listeners, so this handler runs
		// at most once per AddSelectionAndListenerMapBtn.
		stage.removeChild (mapButton);
		mapButton.removeEventListener (MouseEvent.CLICK, MapTutorBtn);
		mapButton.removeEventListener (MouseEvent.MOUSE_DOWN, switchToSelect);
		mapButton.removeEventListener (MouseEvent.MOUSE_LEAVE, switchToIdle);
	}
	internal void AddJournalButton() {
		stage.addChild (mapJournalButton);
		mapJournalButton.gotoAndPlay("show");
		if (isNewEvent) {
			mapJournalButton.getChildByName<MovieClip>("showNew").gotoAndStop("show");
		} else {
			mapJournalButton.getChildByName<MovieClip>("showNew").gotoAndStop("idle");
		}
		// After the first display the marker stays hidden on later calls.
		isNewEvent = false;
	}

	internal void RemoveJournalButton() {
		stage.removeChild (mapJournalButton);
		mapJournalButton.gotoAndStop("idle");
	}
	internal  void openJournal(CEvent e){
		AudioListButton.container.Play(AudioListButton.container.standard);
		// The button leaves the stage first, then the journal opens in its place.
		RemoveJournalButton ();
		AddJournal ();
	}
	/// <summary>
	/// These values are stored in the tab clips' userData and cast back in OpenTab.
	/// </summary>
	public enum JournalTab{
		opponent,
		pirate
	}
}
