/*
 * Runs the 2D overlay HUD of the base scene: the resource and player panels, the nickname, news
 * and loyalty popups, and an overview mode in which the camera parks at a fixed vantage point and
 * building icons are drawn over the 3D scene. Awake loads the clips and publishes the static
 * instance, Start sizes, places and wires them, and Update polls the touch keyboard, XP events,
 * taps and pinch or scroll gestures. The field `change` records whether overview is active.
 * flyToViewPoint, flyFromViewPoint and flyFlyFLY move between the two views, guarded by
 * flyCorontineGo and the camera's flying flag. While overview is shown, needUpdateOnOverViewList
 * and movieClip_Controller_Pair pair each on-stage icon with its building controller, and the
 * timersAndStateSwitcher coroutine refreshes those icons. Startup popups are chained through
 * CheckStartMenu: each popup's close path calls it again.
 */
using Assets.Scripts.PopupMenu;
using Assets.Scripts.PublicEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;
using I2.Loc;

    /// <summary>
    /// Needs a MovieClipOverlayCameraBehaviour on the same GameObject. Start also needs a main
    /// camera carrying CameraFly and a GameObject named "FlashGUI" with a MainMovieClipBehaviour.
    /// </summary>
    public class QuickMenuHandlerScript : MonoBehaviour
    {
        /// <summary>
        /// Display list that every clip created here is added to and removed from; it is taken from
        /// the overlay component in Awake.
        /// </summary>
        public Stage stage;
        private MovieClip bottomLeft;
        public MovieClip resources;
        private int[] listSelectButton = new int[2];
        private MovieClip touch_Effect;
        private MovieClip playerPanel;
        private MovieClip visitPanel;
        /// <summary>
        /// Set in Awake, so other scripts reach the panel through this static after any instance
        /// has woken; a later instance overwrites it.
        /// </summary>
        public static QuickMenuHandlerScript quickMenu;
        private MovieClipOverlayCameraBehaviour fg;
        public MainMovieClipBehaviour mainMenu;
        public SettingsMenu settings;
        /// <summary>
        /// Overview camera position; flyToViewPoint and InitOnOverview place the camera here,
        /// facing lookingObject.
        /// </summary>
        public GameObject pointOfView;
        private Vector3 startPos;
        /// <summary>
        /// True while overview is active or being entered. View_Button_EventDispatcher and
        /// flyFlyFLY toggle it, ShowMenu and InitOnOverview set it, and flyFromViewPoint and
        /// switchToMap clear it.
        /// </summary>
        public bool change = false;
        /// <summary>
        /// Building the camera was aimed at when overview was entered; pressing the overview button
        /// again flies back to it.
        /// </summary>
        public GameObject startObject;
        public GameObject lookingObject;
        private CameraFly perspectCam;
        /// <summary>
        /// Set during the flight into overview and during the flight back;
        /// View_Button_EventDispatcher starts no new flight while it is set.
        /// </summary>
        private bool flyCorontineGo = false;
        /// <summary>
        /// Icon that was last clicked in overview; flyFlyFLY reads its userData to decide what the
        /// click does.
        /// </summary>
        private MovieClip currentClip;
        /// <summary>
        /// Controller the camera should fly to after an icon click; null means the click gathered
        /// resources and the camera stays.
        /// </summary>
        private AbstractEconomicsObjectController currentFlyTarget;
        public double oldR1Amount = 0.0;
        /// <summary>
        /// Whole-number metal amount written by ResourceUpdate index 0; fractions are dropped, so
        /// 1234.9 is stored as 1234.
        /// </summary>
        public int currentR1Amount;
        public double oldR2Amount = 0.0;
        /// <summary>
        /// Whole-number crystal amount written by ResourceUpdate index 1, truncated the same way.
        /// </summary>
        public int currentR2Amount;
        /// <summary>
        /// Built once in Start: one icon clip per building controller. The clips are reused on
        /// every overview visit instead of being reloaded.
        /// </summary>
        private Dictionary<AbstractEconomicsObjectController, MovieClip> overviewMovieClips;
        /// <summary>
        /// Icons put on stage during the current overview visit. It is rebuilt by
        /// ShowAllGologramsForBuildingsAddListeners and stays null until the first visit.
        /// </summary>
        private List<MovieClip> needUpdateOnOverViewList;
        /// <summary>
        /// Reverse map from an on-stage icon to its controller. Every icon handler looks its clip
        /// up here, so those handlers only work for clips added during the current visit.
        /// </summary>
        private Dictionary<MovieClip, AbstractEconomicsObjectController> movieClip_Controller_Pair;
        private MovieClip levelUPEffect;
        /// <summary>
        /// XP value the bar last showed; Update subtracts it from the current XP to get the amount
        /// of the "+XP" popup.
        /// </summary>
        private int shownXP;
        private MovieClip overViewButton;
        private MovieClip loyaltyMenu;
        private MovieClip inputText;
        /// <summary>
        /// Text field that the open touch keyboard writes into; null when no field has focus.
        /// </summary>
        private TextField activeInput;
        private TouchScreenKeyboardType keyboardType;
        private TouchScreenKeyboard keyboard;
        /// <summary>
        /// Raw keyboard text seen at the last poll, so Keyboard rewrites the field only when the
        /// text changes.
        /// </summary>
        private string lastTxt;
        /// <summary>
        /// Static so other code can see whether the name dialog is up. It is true from the dialog's
        /// "end1" frame until Hide_NickNameDialog, and while true Update shows no touch effect and
        /// closes the dialog on a tap outside it.
        /// </summary>
        public static bool openNickNameMenu;
        private MovieClip newsMenu;
        /// <summary>
        /// Scratch list that the DefencePlatform icon refresh clears and refills on each pass.
        /// </summary>
        private List<QueueNode> slotUpgradeList = new List<QueueNode>();
        /// <summary>
        /// Validated field text at the moment of focus; it seeds the touch keyboard.
        /// </summary>
        private string prevTest = string.Empty;

        private void Awake()
        {
            fg = GetComponent<MovieClipOverlayCameraBehaviour>();
            if (fg == null && Debug.isDebugBuild)
            {
                Debug.Log("Can`t find overlay behaviour ");
            }
            // The stage is read without a further check, so the overlay component must exist even
            // though the check above only logs.
            stage = fg.stage;
            Debug.Log(UISizeFixer.swfPath + "ResourcesPanel");
            // The clips are loaded by asset name under UISizeFixer.swfPath in Awake, then placed,
            // scaled and added to the stage in Start.
            resources = new MovieClip(UISizeFixer.swfPath + "ResourcesPanel");
            playerPanel = new MovieClip(UISizeFixer.swfPath + "player_panel");
            visitPanel = new MovieClip(UISizeFixer.swfPath + "spectator_mode");
            levelUPEffect = new MovieClip(UISizeFixer.swfPath + "lvlup_effect");
            // Published before Start so that other components' Start methods can already reach
            // this instance.
            quickMenu = this;
            // AddComponent runs SettingsMenu's Awake at once, but its Start comes later, so the
            // stage assigned on the next line is in place before SettingsMenu starts.
            settings = gameObject.AddComponent<SettingsMenu>();
            settings.stage = stage;
        }

        void Start()
        {
            // Seeds startObject with the camera's current target, so that a flight back from
            // overview has a destination even if overview was entered through ShowMenu.
            startObject = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
            // Scale factors against a 2048 x 1536 reference. On a 1024 x 768 screen both are 0.5;
            // on 2560 x 1440 scaleMetall is 1.25 and curScale 0.9375. The resource panel and
            // level-up effect follow the width, the other clips follow the height.
            float scaleMetall = UnityEngine.Screen.width / 2048f;
            float curScale = Screen.height / 1536f;
            perspectCam = Camera.main.GetComponent<CameraFly>();
            change = false;
            mainMenu = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>();
            // The name dialog is centred and parked on frame 1 without being added to the stage.
            // Show_NickNameDialog adds it, and its "end1" frame script wires the button once the
            // intro animation has created the children.
            inputText = new MovieClip(UISizeFixer.swfPath + "enterName");
            inputText.x = UnityEngine.Screen.width / 2;
            inputText.y = UnityEngine.Screen.height / 2;
            inputText.scaleX = curScale;
            inputText.scaleY = inputText.scaleX;
            inputText.looping = false;
            inputText.addFrameScript("end1", InitNickNameDialog);
            // Focus events on the dialog open and drop the OS touch keyboard, which Update mirrors
            // into the name field through Keyboard.
            inputText.addEventListener(FocusEvent.FOCUS_IN, onFocusIn);
            inputText.addEventListener(FocusEvent.FOCUS_OUT, onFocusOut);
            inputText.gotoAndStop(1);
            // The tap feedback clip starts one screen width left of the visible area, so it stays
            // out of sight until Update moves it to the first tap.
            touch_Effect = new MovieClip(UISizeFixer.swfPath + "touch");
            touch_Effect.x = -UnityEngine.Screen.width;
            touch_Effect.y = 0;
            touch_Effect.scaleX = UnityEngine.Screen.height / 536f;
            touch_Effect.scaleY = touch_Effect.scaleX;
            touch_Effect.looping = false;
            touch_Effect.gotoAndStop(1);
            stage.addChild(touch_Effect);
            resources.x = UnityEngine.Screen.width / 2;
            resources.y = 0;
            resources.scaleX = scaleMetall;
            resources.scaleY = scaleMetall;
            // Parks the panel on its "start" label; showResourcePanel later replays it from frame
            // 1.
            resources.gotoAndStop(("start"));
            resources.looping = false;

            // The credit and worker texts are filled before the panel goes on stage so it never
            // appears with placeholder text.
            SetCredits();
            setWorkerPanel();
            stage.addChild(resources);

            overViewButton = new MovieClip(UISizeFixer.swfPath + "over_button");
            overViewButton.x = UnityEngine.Screen.width;
            overViewButton.y = UnityEngine.Screen.height;
            overViewButton.scaleX = curScale;
            overViewButton.scaleY = curScale;
            overViewButton.looping = false;
            overViewButton.gotoAndStop(1);

            loyaltyMenu = new MovieClip(UISizeFixer.swfPath + "loyalty_menu");
            loyaltyMenu.x = UnityEngine.Screen.width / 2;
            loyaltyMenu.y = UnityEngine.Screen.height / 2;
            loyaltyMenu.scaleX = curScale;
            loyaltyMenu.scaleY = curScale;
            loyaltyMenu.looping = false;
            loyaltyMenu.gotoAndStop(1);

            newsMenu = new MovieClip(UISizeFixer.swfPath + "news_window");
            newsMenu.x = UnityEngine.Screen.width / 2;
            newsMenu.y = UnityEngine.Screen.height / 2;
            newsMenu.scaleX = curScale;
            newsMenu.scaleY = curScale;
            newsMenu.looping = false;
            newsMenu.gotoAndStop(1);

            playerPanel.x = 0;
            playerPanel.y = 0;
            playerPanel.scaleY = curScale;
            playerPanel.scaleX = curScale;
            playerPanel.looping = false;
            stage.addChild(playerPanel);

            visitPanel.x = UnityEngine.Screen.width / 2;
            visitPanel.y = 0;
            visitPanel.scaleY = curScale;
            visitPanel.scaleX = curScale;
            visitPanel.looping = false;

            levelUPEffect.x = 0;
            levelUPEffect.y = 0;
            levelUPEffect.scaleY = scaleMetall;
            levelUPEffect.scaleX = scaleMetall;
            levelUPEffect.looping = false;
            // The level-up clip removes itself from the stage when its animation reaches the "end"
            // label.
            levelUPEffect.addFrameScript("end", DeleteLevelUpFromStage);

            // Each resource block shows its stored amount through Converter.resourseFormat, and
            // its "res" child is switched to the matching icon frame.
            resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR1InStorages);
            EntityManager.GetInstance().TotalR1InStorages = EntityManager.GetInstance().TotalR1InStorages;
            resources.getChildByName<MovieClip>("Metall").getChildByName<MovieClip>("res").gotoAndStop("res1");
            resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalR2InStorages);
            EntityManager.GetInstance().TotalR2InStorages = EntityManager.GetInstance().TotalR2InStorages;
            resources.getChildByName<MovieClip>("Crystall").getChildByName<MovieClip>("res").gotoAndStop("res2");
            resources.getChildByName<MovieClip>("Credit").getChildByName<TextField>("btnText").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalCoins);

            gameObject.AddComponent<PopupMenu>();
            // The overview icons must exist before any overview visit, because ShowMenu and
            // flyToViewPoint read overviewMovieClips.
            InitAllOverviewMovieClip();
            showResourcePanel();
            InitPlayerInfoPanel();
            AddListnersOverBtn();
            // The overview button starts off stage; ShowOverviewBtn adds it only after the
            // tutorial reaches phase 10 and only on the player's own base.
            HideOverviewBtn();

            // The achievement, leaderboard and settings buttons are created visible and
            // immediately play their "hide" animation.
            AchievementMenu.GetInstance().AchieveButton(true);
            AchievementMenu.GetInstance().LeaderButton(true);
            AchievementMenu.GetInstance().achievementButton.gotoAndPlay("hide");
            AchievementMenu.GetInstance().leadersButton.gotoAndPlay("hide");
            settings.SettingsBtn(true);
            settings.settingsBtn.gotoAndPlay("hide");

            // Phases are compared as integers. Up to phase 9 the main buttons stay hidden; later
            // phases unlock the resource panel listeners (above 9), the overview button (10 and
            // up) and icon flights (above 9).
            if ((int)TutorialBuildingManager.phase <= 9)
            {
                HideMainButtons();
            }
        }

        #region ### Nick Name Menu ###
        /// <summary>
        /// Plays the dialog from "start" and hides the full-screen menus; the "end1" frame script
        /// then fills the texts and wires the button.
        /// </summary>
        public void Show_NickNameDialog()
        {
            stage.addChild(inputText);
            inputText.gotoAndPlay("start");

            GetComponent<MainShopMenu>().HideAllMenuForFullScreen_FromResourcePanel();
        }
        /// <summary>
        /// Closes the dialog and gives camera input back. Shop menus are restored only after the
        /// tutorial has ended, and CheckStartMenu then picks the next startup step.
        /// </summary>
        public void Hide_NickNameDialog()
        {
            stage.removeChild(inputText);
            openNickNameMenu = false;
            perspectCam.isCanPress = true;
            if (TutorialBuildingManager.phase == TutorPhase.End)
            {
                GetComponent<MainShopMenu>().ShowBackAllMenuFromFullScreen();
            }
            CheckStartMenu();
        }
        /// <summary>
        /// Runs as the "end1" frame script, so the named children exist by then. The field is
        /// prefilled with the validated current user name.
        /// </summary>
        private void InitNickNameDialog(CEvent e)
        {
            openNickNameMenu = true;
            perspectCam.isCanPress = false;
            inputText.getChildByName<MovieClip>("enterBtn").addEventListener(MouseEvent.CLICK, SendNickOnServer);
            AddSelectionBtn(inputText.getChildByName<MovieClip>("enterBtn"));
            inputText.getChildByName<TextField>("enterTxt").text = ScriptLocalization.Interface.nick_enter_name;
            inputText.getChildByName<TextField>("nameTxt").text = Converter.ValidateText(UniverseSystemInfo.userName);
        }
        /// <summary>
        /// Does nothing if the dialog was already closed; otherwise it returns the button from
        /// "waitServer" to "idle" and plays the localized name-taken message.
        /// </summary>
        private void ShowNickNameFailDialog()
        {
            if (stage.contains(inputText))
            {
                inputText.getChildByName<MovieClip>("enterBtn").gotoAndStop("idle");
                inputText.getChildByName<MovieClip>("notUnique").gotoAndPlay("show");
                inputText.getChildByName<MovieClip>("notUnique").getChildByName<MovieClip>("needFleet").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.nick_fail;
            }
        }
        /// <summary>
        /// Only returns the button to "idle", so the player can press it again after a connection
        /// failure.
        /// </summary>
        private void FailConnect()
        {
            if (stage.contains(inputText))
            {
                inputText.getChildByName<MovieClip>("enterBtn").gotoAndStop("idle");
            }
        }
        /// <summary>
        /// The button stays on "waitServer" until the server call runs one of the three callbacks.
        /// Each callback either closes the dialog or returns the button to "idle".
        /// </summary>
        private void SendNickOnServer(CEvent e)
        {
            AudioListButton.container.Play(AudioListButton.container.standard);
            inputText.getChildByName<MovieClip>("enterBtn").gotoAndStop("waitServer");
            AdaptersManager.Instance().SendNameOnServer(inputText.getChildByName<TextField>("nameTxt").text, Hide_NickNameDialog, ShowNickNameFailDialog, FailConnect);
        }
        /// <summary>
        /// The listener sits on the dialog clip, so currentTarget is that clip and holds the
        /// "nameTxt" field. lastTxt is seeded with the same text, so the first Keyboard poll does
        /// not rewrite an unchanged field.
        /// </summary>
        private void onFocusIn(CEvent e)
        {
            MovieClip clip = e.currentTarget as MovieClip;
            TextField input = clip.getChildByName<TextField>("nameTxt");
            prevTest = Converter.ValidateText(input.text);
            lastTxt = prevTest;

            keyboard = TouchScreenKeyboard.Open(prevTest, keyboardType);
            activeInput = input;
        }
        /// <summary>
        /// Clearing both references stops Keyboard from polling.
        /// </summary>
        private void onFocusOut(CEvent e)
        {
            activeInput = null;
            keyboard = null;
        }
        /// <summary>
        /// Called every frame from Update. Once the OS keyboard closes, the final text is validated
        /// into the field and stage focus is cleared. While it is open, the field is rewritten only
        /// when the raw text differs from the last poll.
        /// </summary>
        private void Keyboard()
        {
            if (keyboard != null && activeInput != null)
            {
                if (!keyboard.active)
                {
                    activeInput.text = Converter.ValidateText(keyboard.text);
                    keyboard = null;
                    stage.focus = null;
                }
                else if (keyboard.text != lastTxt)
                {
                    lastTxt = keyboard.text;
                    activeInput.text = Converter.ValidateText(lastTxt);
                }
            }
        }
        #endregion

        /// <summary>
        /// The achievement, leaderboard and settings buttons come back only while the global map's
        /// move container is inactive.
        /// </summary>
        public void ShowMainButtons()
        {
            if (!GlobalMap.GMController.instanse.moveContainer.activeSelf)
            {
                AchievementMenu.GetInstance().AchieveButton(true);
                AchievementMenu.GetInstance().LeaderButton(true);
                settings.SettingsBtn(true);
            }
        }
        public void HideMainButtons()
        {
            AchievementMenu.GetInstance().AchieveButton(false);
            AchievementMenu.GetInstance().LeaderButton(false);
            settings.SettingsBtn(false);
        }

        /// <summary>
        /// Shown only on the player's own base (not while visiting) and from tutorial phase 10
        /// onward; it enters from its "show" animation.
        /// </summary>
        public void ShowOverviewBtn()
        {
            if (!UniverseSystemInfo.visit && (int)TutorialBuildingManager.phase >= 10)
            {
                stage.addChild(overViewButton);
                overViewButton.gotoAndPlay("show");
            }
        }
        /// <summary>
        /// Parks the button on "hide" before removal, so the next show starts from a known frame.
        /// </summary>
        public void HideOverviewBtn()
        {
            overViewButton.gotoAndStop("hide");
            stage.removeChild(overViewButton);
        }

        #region ### Resource Panel ###
        /// <summary>
        /// Replays the panel from frame 1. Click listeners are attached by the "endCr" frame script
        /// only after tutorial phase 9, so earlier the panel is shown but does not react.
        /// </summary>
        public void showResourcePanel()
        {
            stage.addChild(resources);

            resources.gotoAndPlay(1);
            if ((int)TutorialBuildingManager.phase > 9)
            {
                resources.addFrameScript("endCr", addListenerResource);
            }
        }
        /// <summary>
        /// Rewinds, detaches the click handlers and removes the panel; the press and release
        /// highlight listeners stay attached.
        /// </summary>
        public void hideResourcePanel()
        {
            resources.gotoAndStop(1);
            removeListenerResource();
            stage.removeChild(resources);
        }
        /// <summary>
        /// Takes a CEvent so it can serve as a frame script; AddPanelListners calls it directly
        /// with a placeholder event. Metall and Crystall open the resource shop tab, engineer the
        /// boost tab, and Credit the credit tab.
        /// </summary>
        private void addListenerResource(CEvent e)
        {
            resources.getChildByName<MovieClip>("Metall").addEventListener(MouseEvent.CLICK, ResourceBtnHandler);
            AddSelectionBtn(resources.getChildByName<MovieClip>("Metall"));

            resources.getChildByName<MovieClip>("Crystall").addEventListener(MouseEvent.CLICK, ResourceBtnHandler);
            AddSelectionBtn(resources.getChildByName<MovieClip>("Crystall"));

            resources.getChildByName<MovieClip>("engineer").addEventListener(MouseEvent.CLICK, BoostBtnHandler);
            AddSelectionBtn(resources.getChildByName<MovieClip>("engineer"));

            resources.getChildByName<MovieClip>("Credit").addEventListener(MouseEvent.CLICK, CreditBtnHandler);
            AddSelectionBtn(resources.getChildByName<MovieClip>("Credit"));
        }
        private void removeListenerResource()
        {
            resources.getChildByName<MovieClip>("Metall").removeEventListener(MouseEvent.CLICK, ResourceBtnHandler);
            resources.getChildByName<MovieClip>("Crystall").removeEventListener(MouseEvent.CLICK, ResourceBtnHandler);
            resources.getChildByName<MovieClip>("engineer").removeEventListener(MouseEvent.CLICK, BoostBtnHandler);
            resources.getChildByName<MovieClip>("Credit").removeEventListener(MouseEvent.CLICK, CreditBtnHandler);
        }

        /// <summary>
        /// The three listeners make a press that slides off the button harmless. Mouse down selects
        /// the button only from "end", leaving returns it to "end", and the click acts only if the
        /// label is still "selected".
        /// </summary>
        private void AddListnersOverBtn()
        {
            overViewButton.addEventListener(MouseEvent.CLICK, ViewBtnHandler);
            overViewButton.addEventListener(MouseEvent.MOUSE_DOWN, SelectOverBtn);
            overViewButton.addEventListener(MouseEvent.MOUSE_LEAVE, UnSelectOverBtn);
        }
        /// <summary>
        /// The button is put back on "end" before dispatching, so it can be selected again after
        /// the flight.
        /// </summary>
        private void ViewBtnHandler(CEvent e)
        {
            if (((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
            {
                AudioListButton.container.Play(AudioListButton.container.standard);
                ((MovieClip)e.currentTarget).gotoAndStop("end");
                View_Button_EventDispatcher(e);
            }
        }
        /// <summary>
        /// Shop buttons are ignored while the camera is flying; the same guard is used by the boost
        /// and credit handlers below.
        /// </summary>
        private void ResourceBtnHandler(CEvent e)
        {
            if (!perspectCam.flying)
            {
                GetComponent<MainShopMenu>().Open(ShopItemType.Resource);
                AudioListButton.container.Play(AudioListButton.container.standard);
            }
        }
        private void BoostBtnHandler(CEvent e)
        {
            if (!perspectCam.flying)
            {
                GetComponent<MainShopMenu>().Open(ShopItemType.Boost);
                AudioListButton.container.Play(AudioListButton.container.standard);
            }
        }
        private void CreditBtnHandler(CEvent e)
        {
            if (!perspectCam.flying)
            {
                GetComponent<MainShopMenu>().Open(ShopItemType.Credit);
                AudioListButton.container.Play(AudioListButton.container.standard);
            }
        }
        /// <summary>
        /// Highlight only: "selected" on press, "idle" on release or when the pointer leaves.
        /// </summary>
        private void AddSelectionBtn(MovieClip clip)
        {
            clip.addEventListener(MouseEvent.MOUSE_DOWN, SelectPanelBtn);
            clip.addEventListener(MouseEvent.MOUSE_LEAVE, RemovePanelBtnSelection);
            clip.addEventListener(MouseEvent.MOUSE_UP, RemovePanelBtnSelection);
        }
        private void SelectPanelBtn(CEvent e)
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
        private void RemovePanelBtnSelection(CEvent e)
        {
            ((MovieClip)e.currentTarget).gotoAndStop("idle");
        }
        private void SelectOverBtn(CEvent e)
        {
            if (((MovieClip)e.currentTarget).currentLabel.Equals("end"))
            {
                ((MovieClip)e.currentTarget).gotoAndStop("selected");
            }
        }
        private void UnSelectOverBtn(CEvent e)
        {
            if (((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
            {
                ((MovieClip)e.currentTarget).gotoAndStop("end");
            }
        }
        /// <summary>
        /// Free workers are the total minus the entries in the build, research and debris queues.
        /// With 5 workers, 2 builds and 1 research the text reads "2/5" and the icon glows; with
        /// none free the icon rests on "idle".
        /// </summary>
        public void setWorkerPanel()
        {
            byte totalEngAm = AdaptersManager.Instance().InitialInfo.userResources.workers;
            Queue que = EntityManager.GetInstance().TaskQueue;
            byte freeEngAm = (byte)(totalEngAm - que._buildQueue.Count - que._researchQueue.Count - que._debrisQueue.Count);

            resources.getChildByName<MovieClip>("engineer").getChildByName<TextField>("engAmount").text = "" + freeEngAm + "/" + totalEngAm;
            if (freeEngAm > 0)
            {
                resources.getChildByName<MovieClip>("engineer").getChildByName<MovieClip>("icon").gotoAndPlay("glow");
            }
            else
            {
                resources.getChildByName<MovieClip>("engineer").getChildByName<MovieClip>("icon").gotoAndStop("idle");
            }
        }
        #endregion
        #region ### player_panel ###
        /// <summary>
        /// Shows the panel in its "npc" frame with the given name and level, leaving the XP bar and
        /// rating untouched.
        /// </summary>
        public void InitEnemyInfoPanel(string name, int lvl)
        {
            playerPanel.gotoAndStop("npc");
            playerPanel.getChildByName<TextField>("level").text = lvl.ToString();
            playerPanel.getChildByName<TextField>("player").text = name;
        }
        /// <summary>
        /// On the player's own base it fills level, upper-cased name, rating and the league frame
        /// (league number 3 gives frame "league3"). While visiting it only adds the visit banner
        /// and leaves the panel as it was.
        /// </summary>
        public void InitPlayerInfoPanel()
        {
            if (!UniverseSystemInfo.visit)
            {
                VisitPanel(false);
                playerPanel.gotoAndStop("idle");
                playerPanel.getChildByName<TextField>("level").text = UniverseSystemInfo.userLevel.ToString();
                playerPanel.getChildByName<TextField>("player").text = UniverseSystemInfo.userName.ToUpper();
                // During the earliest tutorial steps (phase below 2 and step below 5) the rating
                // is shown as 0; ResourceUpdate zeroes amounts under the same condition.
                if ((int)TutorialBuildingManager.phase < 2 && TutorialBuildingManager.curStepNumber < 5)
                {
                    playerPanel.getChildByName<MovieClip>("rating").getChildByName<TextField>("rate").text = "0";
                }
                else
                {
                    playerPanel.getChildByName<MovieClip>("rating").getChildByName<TextField>("rate").text = UniverseSystemInfo.rate.ToString();
                }
                playerPanel.getChildByName<MovieClip>("league").gotoAndStop("league" + UniverseSystemInfo.userLeague);
            }
            else
            {
                VisitPanel(true);
                
            }
        }
        /// <summary>
        /// Adds the localized visit banner or removes it; InitPlayerInfoPanel decides which.
        /// </summary>
        private void VisitPanel(bool show)
        {
            if (show)
            {
                stage.addChild(visitPanel);
                visitPanel.getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.visit_panel;
            }
            else
            {
                stage.removeChild(visitPanel);
            }
        }
        
        
        /// <summary>
        /// Shows the frame proportional to XP progress against the table entry for the current
        /// level. With 100 frames and 250 of 1000 XP it shows frame 25; 0 XP gives 0, which is
        /// clamped to frame 1. shownXP is updated so the next gain is measured from here.
        /// </summary>
        public void InitPlayerInfoBar()
        {
            playerPanel.gotoAndStop("idle");

            MovieClip bar = playerPanel.getChildByName<MovieClip>("bar");
            int frames = bar.getTotalFrames();
            int needXP = XPTable.table[UniverseSystemInfo.userLevel];
            int curXP = UniverseSystemInfo.userXP;
            shownXP = curXP;

            bar.getChildByName<TextField>("xp").text = Converter.resourseFormat(UniverseSystemInfo.userXP) + "/" + Converter.resourseFormat(needXP);

            int numberOfFrame = (int)(((float)curXP / (float)needXP) * frames);
            numberOfFrame = Mathf.Clamp(numberOfFrame, 1, frames);
            bar.gotoAndStop(numberOfFrame);
        }
        /// <summary>
        /// Plays the floating gain label, for example "+50" followed by the localized XP word.
        /// </summary>
        public void XPAdditionalEffect(int xp)
        {
            playerPanel.getChildByName<MovieClip>("plusXP").gotoAndPlay("start");
            playerPanel.getChildByName<MovieClip>("plusXP").getChildByName<MovieClip>("exp").getChildByName<TextField>("expAmount").text = "+" + xp.ToString() + " " + ScriptLocalization.Interface.exp;
        }
        /// <summary>
        /// Adds the effect on top and plays it from "start"; the "end" frame script set in Start
        /// removes it.
        /// </summary>
        public void LevelUPEffect()
        {
            stage.addChild(levelUPEffect);
            levelUPEffect.gotoAndPlay("start");
            levelUPEffect.getChildByName<MovieClip>("lvlUp").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.Level_up;
        }
        private void DeleteLevelUpFromStage(CEvent e)
        {
            stage.removeChild(levelUPEffect);
        }
        #endregion

        /// <summary>
        /// The sound plays on every call, even when the guards block the flight. Outside overview
        /// it records the current camera position and target, hides the build or upgrade prompt of
        /// a level-0 building in NORMAL state, advances the ark tutorial from step 2, and starts
        /// flyToViewPoint; inside overview it flies back to startObject. `change` is flipped only
        /// when a flight started.
        /// </summary>
        public void View_Button_EventDispatcher(CEvent e)
        {
            AudioListCamera.container.Play(AudioListCamera.container.flyToOverview);
            if (!flyCorontineGo && !perspectCam.flying && perspectCam.isCanPress)
            {
                if (change)
                {
                    StartCoroutine(flyFromViewPoint(startObject));
                }
                else
                {
                    CameraFly.view = true;
                    mainMenu.HideAll();
                    startPos = Camera.main.transform.position;
                    startObject = Camera.main.GetComponent<CameraFly>().newTarget.gameObject;
                    AbstractEconomicsObjectModel mod = startObject.GetComponentInChildren<AbstractEconomicsObjectController>().Model;
                    if (mod.Level == 0 && mod.state == State.NORMAL)
                    {
                        startObject.GetComponentInChildren<Build_Upgrade>().Hide();
                    }
                    if (TutorialBuildingManager.phase == TutorPhase.GradeArk && TutorialBuildingManager.curStepNumber == 2)
                    {
                        TutorialBuildingManager.manager.ScriptGradeArkTutorial(3);
                    }
                    // Started by name so that flyFromViewPoint can stop it with
                    // StopCoroutine("flyToViewPoint"); the IEnumerator-started flyFromViewPoint
                    // above cannot be stopped by name.
                    StartCoroutine("flyToViewPoint");
                }
                change = !change;
            }
        }

        #region ### Resource Update ###
        /// <summary>
        /// Indices: 0 metal, 1 crystal, 2 the "Deuteriumm" text only, 3 credits, which are read
        /// from EntityManager and ignore resourceAmount. Other indices and an inactive GameObject
        /// change nothing. During the earliest tutorial steps any call with a positive cap shows 0.
        /// </summary>
        public void ResourceUpdate(int numOfResource, float resourceAmount, float totalCap)
        {
            if ((int)TutorialBuildingManager.phase < 2 && TutorialBuildingManager.curStepNumber < 5 && totalCap > 0)
            {
                resourceAmount = 0;
            }
            if (gameObject.activeSelf)
            {
                string sign = (resourceAmount >= 0.0f) ? "+" : string.Empty;
                switch (numOfResource)
                {
                    case 0:
                        resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)resourceAmount);
                        resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("max").text = Converter.resourseFormat((int)totalCap);
                        SetResourceBar(resources.getChildByName<MovieClip>("Metall"), resourceAmount, totalCap);
                        currentR1Amount = (int)resourceAmount;
                        break;
                    case 1:
                        resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)resourceAmount);
                        resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("max").text = Converter.resourseFormat((int)totalCap);
                        SetResourceBar(resources.getChildByName<MovieClip>("Crystall"), resourceAmount, totalCap);
                        currentR2Amount = (int)resourceAmount;
                        break;
                    case 2:
                        resources.getChildByName<MovieClip>("Deuteriumm").getChildByName<TextField>("resourceAmount").text = Converter.resourseFormat((int)resourceAmount);
                        break;
                    case 3:
                        resources.getChildByName<MovieClip>("Credit").getChildByName<TextField>("btnText").text = Converter.resourseFormat((int)EntityManager.GetInstance().TotalCoins);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Passes a cap of -1, so the tutorial zeroing never applies; indices 2 and 3 do not use
        /// the cap at all.
        /// </summary>
        public void ResourceUpdate(int numOfResource, float resourceAmount)
        {
            ResourceUpdate(numOfResource, resourceAmount, -1f);
        }

        /// <summary>
        /// Frame = amount * frames / cap, clamped to 1..frames+1. With 50 frames and a cap of 1000,
        /// 300 gives frame 15, 0 gives frame 1, and 1200 gives 60, clamped to 51.
        /// </summary>
        private void SetResourceBar(MovieClip resourceClip, float curAmount, float totalCap)
        {
            float framesTotal = resourceClip.getChildByName<MovieClip>("bar").getTotalFrames();
            int numberOfFrame = (int)(curAmount * framesTotal / totalCap);

            numberOfFrame = Mathf.Clamp(numberOfFrame, 1, (int)(framesTotal + 1));
            resourceClip.getChildByName<MovieClip>("bar").gotoAndStop(numberOfFrame);
        }
        #endregion
        /// <summary>
        /// Event-signature wrapper around SetCredits.
        /// </summary>
        private void initializeCredit(CEvent e)
        {
            SetCredits();
        }

        /// <summary>
        /// Writes the raw coin total, unlike ResourceUpdate index 3, which formats it through
        /// Converter.resourseFormat.
        /// </summary>
        public void SetCredits()
        {
            resources.getChildByName<MovieClip>("Credit").getChildByName<TextField>("btnText").text = "" + EntityManager.GetInstance().TotalCoins.ToString();
        }
        /// <summary>
        /// Refreshes the raw coin total and plays the button's "click" animation; activeShop later
        /// returns it to "idle".
        /// </summary>
        public void SetCreditBonus(int creBonus)
        {
            resources.getChildByName<MovieClip>("Credit").getChildByName<TextField>("btnText").text = "" + EntityManager.GetInstance().TotalCoins.ToString();
            resources.getChildByName<MovieClip>("Credit").gotoAndPlay("click");
        }

        /// <summary>
        /// Puts the camera straight into the overview pose with no flight, no icons and no refresh
        /// coroutine. The rotation looks from pointOfView toward lookingObject.
        /// </summary>
        public void InitOnOverview()
        {
            CameraFly.view = true;
            change = true;
            MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Overview;
            Vector3 pos = lookingObject.transform.position - pointOfView.transform.position;
            Quaternion newRot = Quaternion.LookRotation(pos);
            var cameraTrans = perspectCam.transform;
            var tempPoitOfView = pointOfView.transform.position;
            cameraTrans.position = tempPoitOfView;
            cameraTrans.rotation = newRot;
        }


        /// <summary>
        /// Priority order: unread news first, then the loyalty reward (only once the tutorial has
        /// ended), then the nickname dialog if no nick is set, and otherwise the tutorial and
        /// overview start. The close paths of the news, loyalty and nickname popups call this
        /// method again, so the conditions are re-evaluated after each one.
        /// </summary>
        public void CheckStartMenu()
        {
            if (!String.IsNullOrEmpty(AdaptersManager.Instance().InitialInfo.newsId))
            {
                AdaptersManager.Instance().LoadNews(InitNewsMenu, HideNewsMenu);
            }
            else if (AdaptersManager.Instance().InitialInfo.loyaltyReward && TutorialBuildingManager.phase == TutorPhase.End)
            {
                InitLoyaltyRewardMenu();
            }
            else if (String.IsNullOrEmpty(AdaptersManager.Instance().InitialInfo.nick))
            {
                Show_NickNameDialog();
            }
            else
            {
                TutorialBuildingManager.manager.StartTutor();
                ShowMenu();
            }
        }
        /// <summary>
        /// Fills the header and body from the news item AdaptersManager has loaded, labels the OK
        /// button and wires it; the popup stays until SawThisNews gets its server response.
        /// </summary>
        private void InitNewsMenu()
        {
            stage.addChild(newsMenu);
            newsMenu.gotoAndPlay("start");
            AudioListMenu.container.Play(AudioListMenu.container.open);
            newsMenu.getChildByName<MovieClip>("newsText").getChildByName<TextField>("header").text = AdaptersManager.Instance().currentNews.header;
            newsMenu.getChildByName<MovieClip>("newsText").getChildByName<TextField>("player").text = AdaptersManager.Instance().currentNews.text;
            MovieClip bttn = newsMenu.getChildByName<MovieClip>("okBtn");
            bttn.gotoAndStop("idle");
            bttn.getChildByName<TextField>("btnText").text = ScriptLocalization.Map_Combat.battle_continue;
            AddSelectionBtn(bttn);
            bttn.addEventListener(MouseEvent.CLICK, SawThisNews);
        }

        /// <summary>
        /// Reports the news as seen; HideNewsMenu runs as the callback, which continues the startup
        /// chain.
        /// </summary>
        private void SawThisNews(CEvent e)
        {
            AudioListButton.container.Play(AudioListButton.container.standard);
            AdaptersManager.Instance().SendSawNewsRequest(HideNewsMenu);
        }

        /// <summary>
        /// Rewinds and removes the popup, then continues the startup chain.
        /// </summary>
        public void HideNewsMenu()
        {
            newsMenu.gotoAndStop(1);
            stage.removeChild(newsMenu);
            CheckStartMenu();
        }
        /// <summary>
        /// Rewinds and removes the popup, then continues the startup chain.
        /// </summary>
        public void HideLoyaltyRewardMenu()
        {
            loyaltyMenu.gotoAndStop(1);
            stage.removeChild(loyaltyMenu);
            CheckStartMenu();
        }

        /// <summary>
        /// Fills seven day slots, "position1" to "position7", from the first seven entries of
        /// loyaltyRewards. Slots before dayNumber show "gathered", the slot at dayNumber gets the
        /// collect button, and later slots show "soon" with their day number. With dayNumber 2,
        /// slots 1–2 are gathered, slot 3 is collectable and slots 4–7 read day 4 to day 7.
        /// </summary>
        private void InitLoyaltyRewardMenu()
        {
            stage.addChild(loyaltyMenu);
            loyaltyMenu.gotoAndPlay("start");
            AudioListMenu.container.Play(AudioListSystem.container.loyaltyBonus);

            loyaltyMenu.getChildByName<MovieClip>("lvlUp").getChildByName<TextField>("txt").text = ScriptLocalization.Interface.loyalty_reward;


            int day = AdaptersManager.Instance().InitialInfo.dayNumber;
            int[] rewards = AdaptersManager.Instance().InitialInfo.loyaltyRewards;
            for (int i = 0; i < 7; i++)
            {
                MovieClip bttn = loyaltyMenu.getChildByName<MovieClip>("position" + (i + 1));

                bttn.getChildByName<TextField>("amount").text = "+" + rewards[i];
                bttn.getChildByName<MovieClip>("credSet").gotoAndStop("cred" + (i + 1));

                if (i < day)
                {
                    bttn.gotoAndStop("gathered");
                }
                else
                {
                    bttn.gotoAndStop("active");

                    MovieClip status = bttn.getChildByName<MovieClip>("statusClip");

                    if (i == day)
                    {
                        status.gotoAndStop("idle");
                        status.getChildByName<MovieClip>("effect").gotoAndPlay(1);

                        MovieClip gatherBtn = status.getChildByName<MovieClip>("gatherBtn");

                        gatherBtn.gotoAndStop("idle");

                        gatherBtn.getChildByName<TextField>("txt").text = I2.Loc.ScriptLocalization.Interface.collect_button;

                        gatherBtn.addEventListener(MouseEvent.CLICK, collectLoyaltyReward);

                        AddSelectionBtn(gatherBtn);
                    }
                    else
                    {
                        status.gotoAndStop("soon");
                        status.getChildByName<TextField>("day").text = I2.Loc.ScriptLocalization.Interface.day_full + " " + (i + 1);
                    }
                }

            }
        }

        private void LoyaltyMenuOpened(CEvent e)
        {

        }

        /// <summary>
        /// Sends the claim; HideLoyaltyRewardMenu runs as the callback and continues the startup
        /// chain.
        /// </summary>
        private void collectLoyaltyReward(CEvent e)
        {
            AudioListButton.container.Play(AudioListButton.container.standard);

            AdaptersManager.Instance().SendLoyaltyRewardRequest(HideLoyaltyRewardMenu);


        }
        /// <summary>
        /// Enters overview in place, without a flight. The refresh coroutine is started through
        /// Invoke after 0.5 s, so OverView(false) can still cancel it with
        /// CancelInvoke("TimerDelay").
        /// </summary>
        public void ShowMenu()
        {
            CameraFly.view = true;
            change = true;

            MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Overview;

            OverView(true);
            ShowAllGologramsForBuildingsAddListeners();
            Invoke("TimerDelay", 0.5f);
        }
        /// <summary>
        /// Starts the refresh coroutine by name, so StopCoroutine("timersAndStateSwitcher") can end
        /// it.
        /// </summary>
        private void TimerDelay()
        {
            StartCoroutine("timersAndStateSwitcher");
        }
        /// <summary>
        /// Flies the camera to the overview pose over 32 frames. t runs 0 to 31, so the lerp factor
        /// t/30 reaches 1 at t = 30; Unity's Lerp clamps 31/30 to 1, and the pose is then snapped
        /// exactly. The icons are placed one frame after the final pose, so WorldToScreenPoint
        /// projects from the overview camera. The refresh loop starts 0.5 s later, and only then
        /// are the flight flags cleared.
        /// </summary>
        System.Collections.IEnumerator flyToViewPoint()
        {
            perspectCam.flying = true;
            CameraFly.view = true;
            flyCorontineGo = true;
            mainMenu.HideAll();
            MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Overview;
            var cameraTrans = perspectCam.transform;
            Vector3 myStartPos = cameraTrans.position;
            Quaternion myStartRot = cameraTrans.rotation;
            yield return new WaitForEndOfFrame();
            int t = -1;
            Vector3 pos = lookingObject.transform.position - pointOfView.transform.position;
            Quaternion newRot = Quaternion.LookRotation(pos);
            int count = 30;
            while (t <= count)
            {
                t++;
                perspectCam.flying = true;
                cameraTrans.position = Vector3.Lerp(myStartPos, pointOfView.transform.position, t / (float)count);
                cameraTrans.rotation = Quaternion.Lerp(myStartRot, newRot, t / (float)count);
                yield return new WaitForEndOfFrame();
            }
            cameraTrans.position = pointOfView.transform.position;
            cameraTrans.rotation = newRot;
            OverView(true);
            yield return new WaitForEndOfFrame();
            ShowAllGologramsForBuildingsAddListeners();
            AudioListMenu.container.Play(AudioListMenu.container.open);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("timersAndStateSwitcher");
            perspectCam.flying = false;
            flyCorontineGo = false;
        }

        System.Collections.IEnumerator flyFromViewPoint(GameObject lookOnIt)
        {

            // Does nothing while the camera is already flying. It stops the flight into overview
            // and the refresh loop, waits 0.05 s, releases the target's selection highlight and
            // takes the icons down.
            if (!perspectCam.flying)
            {
                StopCoroutine("flyToViewPoint");
                StopCoroutine("timersAndStateSwitcher");
                yield return new WaitForSeconds(0.05f);
                selectionController.buildingMouseUp(lookOnIt);

                OverView(false);

                // The camera flies only when the shop's previous state is Overview. In any other
                // state this coroutine only tears down overview and leaves `change` as it is.
                if (MainShopMenu.previousMenuState == MainShopMenu.PreviousMenuState.Overview)
                {
                    change = false;
                    mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
                    flyCorontineGo = true;
                    AudioListCamera.container.Play(AudioListCamera.container.flight);
                    perspectCam.FlyTo(lookOnIt);
                    // After one frame the overview button and main menu return and CameraFly
                    // leaves overview mode.
                    yield return new WaitForEndOfFrame();
                    ShowOverviewBtn();
                    mainMenu.gameObject.SetActive(true);
                    CameraFly.view = false;
                    flyCorontineGo = false;
                }
            }
        }

        /// <summary>
        /// Entering only hides the overview button. Leaving stops the refresh loop, cancels a
        /// pending TimerDelay and rewinds and removes every icon of the current visit. The list
        /// itself is kept until the next visit replaces it.
        /// </summary>
        public void OverView(bool on)
        {
            if (on)
            {
                HideOverviewBtn();
            }
            else
            {
                StopCoroutine("timersAndStateSwitcher");
                CancelInvoke("TimerDelay");
                flyCorontineGo = false;
                if (needUpdateOnOverViewList != null)
                {
                    foreach (MovieClip movClip in needUpdateOnOverViewList)
                    {
                        movClip.gotoAndStop(1);
                        stage.removeChild(movClip);
                    }
                }
            }
        }

        #region ### Overview ###
        /// <summary>
        /// For each prefab it takes the first controller whose name contains the prefab name, so
        /// with prefabs "Storage" and "Storage2" the list order decides which controller a
        /// "Storage" prefab gets. Slot and totem controllers are skipped. A clip is kept only if it
        /// has more than one frame; its userData holds the prefab name that the icon switches
        /// dispatch on. Each prefab must resolve to a distinct controller, because Dictionary.Add
        /// throws on a repeated key.
        /// </summary>
        private void InitAllOverviewMovieClip()
        {
            overviewMovieClips = new Dictionary<AbstractEconomicsObjectController, MovieClip>();
            foreach (GameObject prefab in EntityManager.GetInstance()._buildManager.Prefabs)
            {
                AbstractEconomicsObjectController curController = BuildManager.buildingObjectControllList.Find(elemList => elemList.name.Contains(prefab.name));
                if (curController != null && !curController.GetType().IsSubclassOf(typeof(AbstractTotemSlotController)) && !curController.GetType().IsSubclassOf(typeof(AbstractSlotController)))
                {
                    MovieClip curMovieClip = new MovieClip(UISizeFixer.swfPath + prefab.name);
                    if (curMovieClip.getTotalFrames() > 1)
                    {
                        curMovieClip.x = (Screen.width / 2);
                        curMovieClip.y = (Screen.height / 2);
                        curMovieClip.looping = false;
                        curMovieClip.gotoAndPlay("start");
                        curMovieClip.userData = prefab.name;

                        overviewMovieClips.Add(curController, curMovieClip);
                    }
                }
            }
        }
        /// <summary>
        /// Starts a fresh list and map for this visit and shows an icon for every building that is
        /// built (level above 0) or upgrading and has a clip.
        /// </summary>
        private void ShowAllGologramsForBuildingsAddListeners()
        {
            needUpdateOnOverViewList = new List<MovieClip>();
            movieClip_Controller_Pair = new Dictionary<MovieClip, AbstractEconomicsObjectController>();
            Vector2 screenPos = new Vector2();

            foreach (GameObject prefab in EntityManager.GetInstance()._buildManager.Prefabs)
            {
                AbstractEconomicsObjectController curController = BuildManager.buildingObjectControllList.Find(elemList => elemList.name.Contains(prefab.name));
                if (curController != null)
                {
                    if (curController.Model.Level > 0 || curController.Model.state == State.UPGRADING)
                    {
                        if (overviewMovieClips.ContainsKey(curController))
                        {
                            MovieClip val = overviewMovieClips[curController];
                            if (val != null)
                            {
                                // Unity screen y grows upward while stage y grows downward: on a
                                // 768-pixel-high screen a building at screen y 600 is placed at
                                // stage y 168.
                                screenPos = Camera.main.WorldToScreenPoint(curController.transform.position);
                                val.x = screenPos.x;
                                val.y = Screen.height - screenPos.y;
                                val.scaleX = Screen.height / 1536f;
                                val.scaleY = Screen.height / 1536f;

                                needUpdateOnOverViewList.Add(val);
                                movieClip_Controller_Pair.Add(val, curController);
                                stage.addChild(val);
                                val.gotoAndPlay("start");
                                addSelectListener(val);
                                val.addEventListener(pumpkin.events.MouseEvent.CLICK, flyDispatcher);
                                // When an icon's intro animation reaches "switchState", the icon
                                // is refreshed at once rather than waiting for its turn in the
                                // coroutine.
                                val.addFrameScript("switchState", switchToCurrentState);
                                if (val.getChildByName<MovieClip>("busyness") != null)
                                {
                                    val.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Press highlights the building and its name label; release or leaving the icon removes
        /// both.
        /// </summary>
        private void addSelectListener(MovieClip cur)
        {
            cur.addEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, selectBuilingOver);
            cur.addEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, removeSelectBuilingOver);
            cur.addEventListener(pumpkin.events.MouseEvent.MOUSE_UP, removeSelectBuilingOver);
        }
        /// <summary>
        /// Highlights the 3D building through selectionController and, when the icon has a
        /// "structureName" child, shows the controller's Name in it.
        /// </summary>
        private void selectBuilingOver(CEvent e)
        {
            MovieClip movClip = (MovieClip)e.currentTarget;
            selectionController.buildingMouseDown(movieClip_Controller_Pair[movClip].gameObject);
            if (movClip.getChildByName<MovieClip>("structureName") != null)
            {
                movClip.getChildByName<MovieClip>("structureName").gotoAndStop("show");
                movClip.getChildByName<MovieClip>("structureName").getChildByName<TextField>("txt").text = movieClip_Controller_Pair[movClip].Name;
            }
        }
        /// <summary>
        /// Releases the building highlight and returns the name label to "idle".
        /// </summary>
        private void removeSelectBuilingOver(CEvent e)
        {
            MovieClip movClip = (MovieClip)e.currentTarget;
            selectionController.buildingMouseUp(movieClip_Controller_Pair[movClip].gameObject);
            if (movClip.getChildByName<MovieClip>("structureName") != null)
            {
                movClip.getChildByName<MovieClip>("structureName").gotoAndStop("idle");
            }
        }

        private void switchToCurrentState(CEvent e)
        {
            SelectStateForOverViewIcon((MovieClip)e.currentTarget);
        }

        /// <summary>
        /// Runs until it is stopped by name. After a 1 s pause it refreshes the icons in turn and
        /// spreads one pass over about a second: with 4 icons each wait is 0.25 s. An empty list
        /// waits 1 s per pass, so the loop never spins without yielding.
        /// </summary>
        System.Collections.IEnumerator timersAndStateSwitcher()
        {
            print("START TIMER");
            yield return new WaitForSeconds(1);
            while (true)
            {
                if (needUpdateOnOverViewList.Count == 0)
                {
                    yield return new WaitForSeconds(1);
                }
                foreach (MovieClip item in needUpdateOnOverViewList)
                {
                    SelectStateForOverViewIcon(item);
                    yield return new WaitForSeconds(1f / needUpdateOnOverViewList.Count);
                }
            }
        }

        /// <summary>
        /// Updates one overview icon from live game state. First a branch chosen by the prefab name
        /// in userData drives the building's own indicators; then the common part shows either the
        /// upgrade arrow or the upgrade countdown.
        /// </summary>
        private void SelectStateForOverViewIcon(MovieClip movieClip)
        {
            AbstractEconomicsObjectController _buildingControll;
            switch ((string)movieClip.userData)
            {
                case "WarfareCenter":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    break;
                case "DefencePlatform":
                    _buildingControll = movieClip_Controller_Pair[movieClip];

                    // Collects the slot jobs in the build queue. GetType().ToString() returns the
                    // namespace-qualified name, so only a type named exactly "SlotModel" with no
                    // namespace matches.
                    slotUpgradeList.Clear();

                    if (EntityManager.GetInstance().TaskQueue._buildQueue.Count > 0)
                    {
                        for (int i = 0; i < EntityManager.GetInstance().TaskQueue._buildQueue.Count; i++)
                        {
                            if (EntityManager.GetInstance().TaskQueue._buildQueue[i].NodeObject.GetType().ToString() == "SlotModel")
                            {
                                slotUpgradeList.Add(EntityManager.GetInstance().TaskQueue._buildQueue[i]);
                            }
                        }
                    }

                    string frameName = string.Empty;
                    if (slotUpgradeList.Count > 0)
                    {
                        movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                        // Fills six indicators, "resIndicator1" to "resIndicator6", one per queued
                        // slot job; unused ones go to "idle". A cannon value of 0 shows the
                        // "emptySlot" icon, otherwise the value's name is used as the frame.
                        for (int i = 0; i < 6; i++)
                        {
                            MovieClip curIndicator = movieClip.getChildByName<MovieClip>("resIndicator" + (i + 1));
                            if (i < slotUpgradeList.Count)
                            {
                                curIndicator.gotoAndStop("show");
                                if ((int)((AbstractSlotController)slotUpgradeList[i].NodeObject.controll).currentCannon == 0)
                                {
                                    frameName = "emptySlot";
                                }
                                else
                                {
                                    frameName = ((AbstractSlotController)slotUpgradeList[i].NodeObject.controll).currentCannon.ToString();
                                }
                                curIndicator.getChildByName<MovieClip>("iconSet").gotoAndStop(frameName);
                                // Remaining seconds = node time minus the time elapsed since the
                                // queue's current iteration began. Progress is scaled to bar
                                // frames 0 to 9: with AllTime 100 and 40 s left, 60 * 9 / 100 =
                                // 5.4 rounds to frame "5". When no time is left, the text and bar
                                // are not touched.
                                int LeftBuildingTime = (int)(slotUpgradeList[i].Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildIterationStartTime));
                                if (LeftBuildingTime > 0)
                                {
                                    curIndicator.getChildByName<TextField>("time").text = Converter.timeFormatShort(LeftBuildingTime);
                                    int progress = Mathf.RoundToInt((slotUpgradeList[i].AllTime - LeftBuildingTime) * 9f / slotUpgradeList[i].AllTime);
                                    curIndicator.getChildByName<MovieClip>("prog_bar").gotoAndStop("" + progress);
                                }
                            }
                            else
                            {
                                curIndicator.gotoAndStop("idle");
                            }
                        }
                    }
                    else
                    {
                        movieClip.getChildByName<MovieClip>("resIndicator1").gotoAndStop("idle");
                        // With no slot jobs running, the busyness marker shows while any built
                        // slot still has no cannon (value 0).
                        if (BuildManager.slotObjectControllList.Find(listElem => (int)((AbstractSlotController)listElem).currentCannon == 0 && listElem.Model.Level > 0) != null)
                        {
                            movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("idle");
                        }
                        else
                        {
                            movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                        }
                    }

                    // The "showNew" marker shows while the defence item check or the totem check
                    // reports something new.
                    if (NewItemManager.CheckDefNewItem() || NewItemManager.CheckTotem())
                    {
                        movieClip.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                    }
                    else
                    {
                        movieClip.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                    }
                    break;
                case "PortalStation":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    break;
                case "ResBase":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    // The gather icon shows "full" when a harvest is possible and no request is in
                    // flight, "over_full" when storage has already reached capacity, and "empty"
                    // otherwise.
                    if (movieClip.getChildByName<MovieClip>("gatherIcon") != null)
                    {
                        if (!AdaptersManager.Instance().processingRes1 && EntityManager.GetInstance().CanGatherRes1)
                        {
                            if (EntityManager.GetInstance()._TotalR1InStorages >= EntityManager.GetInstance().TotalR1Capacity)
                            {
                                movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("over_full");
                            }
                            else
                            {
                                movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("full");
                            }
                        }
                        else
                        {
                            movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("empty");
                        }
                    }
                    break;
                case "ResBase2":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    if (movieClip.getChildByName<MovieClip>("gatherIcon") != null)
                    {
                        if (!AdaptersManager.Instance().processingRes2 && EntityManager.GetInstance().CanGatherRes2)
                        {
                            if (EntityManager.GetInstance()._TotalR2InStorages >= EntityManager.GetInstance().TotalR2Capacity)
                            {
                                movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("over_full");
                            }
                            else
                            {
                                movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("full");
                            }
                        }
                        else
                        {
                            movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("empty");
                        }
                    }
                    break;
                case "Storage":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    if (movieClip.getChildByName<MovieClip>("gatherIcon") != null)
                    {
                        // Same as ResBase but uses the map harvest flags and also requires the
                        // storage itself to be built.
                        if (!AdaptersManager.Instance().processingRes1Map && EntityManager.GetInstance().CanGatherRes1Map && _buildingControll.Model.Level > 0)
                        {
                            if (EntityManager.GetInstance()._TotalR1InStorages >= EntityManager.GetInstance().TotalR1Capacity)
                            {
                                movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("over_full");
                            }
                            else
                            {
                                movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("full");
                            }
                        }
                        else
                        {
                            movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("empty");
                        }
                    }
                    break;
                case "Storage2":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    if (movieClip.getChildByName<MovieClip>("gatherIcon") != null)
                    {
                        if (!AdaptersManager.Instance().processingRes2Map && EntityManager.GetInstance().CanGatherRes2Map && _buildingControll.Model.Level > 0)
                        {
                            if (EntityManager.GetInstance()._TotalR2InStorages >= EntityManager.GetInstance().TotalR2Capacity)
                            {
                                movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("over_full");
                            }
                            else
                            {
                                movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("full");
                            }
                        }
                        else
                        {
                            movieClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("empty");
                        }
                    }
                    break;
                case "ResearchLab":
                    _buildingControll = movieClip_Controller_Pair[movieClip];

                    int count = EntityManager.GetInstance().TaskQueue._researchQueue.Count;
                    if (count > 0)
                    {
                        // The queue is copied into a list so its entries can be read by index.
                        List<ResearchNode> list = new List<ResearchNode>(EntityManager.GetInstance().TaskQueue._researchQueue);
                        movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                        MovieClip curIndicator = null;
                        for (int i = 0; i < 6; i++)
                        {
                            curIndicator = movieClip.getChildByName<MovieClip>("resIndicator" + (i + 1));
                            if (i < count)
                            {
                                curIndicator.gotoAndStop("show");

                                curIndicator.getChildByName<MovieClip>("iconSet").gotoAndStop(list[i].researchType.ToString());
                                // Same countdown and 0–9 progress as the slot branch, scaled by
                                // the node's needTime.
                                int LeftBuildingTime = (int)(list[i].Time - (Time.time - EntityManager.GetInstance().TaskQueue._researchIterationStartTime));
                                if (LeftBuildingTime > 0)
                                {
                                    curIndicator.getChildByName<TextField>("time").text = Converter.timeFormatShort(LeftBuildingTime);
                                    int progress = Mathf.RoundToInt((list[i].needTime - LeftBuildingTime) * 9f / list[i].needTime);
                                    curIndicator.getChildByName<MovieClip>("prog_bar").gotoAndStop("" + progress);
                                }
                            }
                            else
                            {
                                curIndicator.gotoAndStop("idle");
                            }
                        }
                    }
                    else
                    {
                        movieClip.getChildByName<MovieClip>("resIndicator1").gotoAndStop("idle");
                        int availableToResearch = 0;
                        ResearchManager resMan = EntityManager.GetInstance()._researchManager;
                        // Counts research types that pass both checks by casting the indices
                        // 0..n-1 to ResearchType, so it covers every type only when the enum's
                        // values run from 0 without gaps. The busyness marker shows when at least
                        // one type is available.
                        for (int i = 0; i < System.Enum.GetNames(typeof(ResearchType)).Length; i++)
                        {
                            if (resMan.CheckForSimpleResearch(((ResearchType)i).ToString()) && ConditionsChecker.CheckLevelsForResearch((ResearchType)i).mAnswer)
                            {
                                availableToResearch++;
                            }
                        }
                        if (availableToResearch > 0)
                        {
                            movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("idle");
                        }
                        else
                        {
                            movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                        }
                    }





                    if (NewItemManager.CheckResearchNewItem())
                    {
                        movieClip.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                    }
                    else
                    {
                        movieClip.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                    }
                    break;
                case "ShipYard":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    if (NewItemManager.CheckShipyardNewItem())
                    {
                        movieClip.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                    }
                    else
                    {
                        movieClip.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                    }
                    if (EntityManager.GetInstance().TaskQueue.firstShipNode == null)
                    {
                        movieClip.getChildByName<MovieClip>("indicator1").gotoAndStop("idle");
                        int totalShipSpace = 0;
                        // Counts from index 1, so the enum value 0 is skipped. With 3 ships of
                        // space 2 and one of space 5 the total is 11; against a yard capacity of
                        // 20 the busyness marker shows.
                        for (int i = 1; i < Enum.GetNames(typeof(ShipType)).Length; i++)
                        {
                            if (UniverseSystemInfo.Ships[(ShipType)i] > 0)
                            {
                                totalShipSpace += UniverseSystemInfo.Ships[(ShipType)i] * FleetInfo.GetShipCosts((ShipType)i).Space;
                            }
                        }
                        if (totalShipSpace < ((ShipYardModel)_buildingControll.Model).Capacity)
                        {
                            movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("idle");
                        }
                        else
                        {
                            movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                        }
                    }
                    else
                    {
                        ShipNode sNode = EntityManager.GetInstance().TaskQueue.firstShipNode;
                        movieClip.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                        MovieClip curIndicator = movieClip.getChildByName<MovieClip>("indicator1");
                        curIndicator.gotoAndStop("show");
                        curIndicator.getChildByName<MovieClip>("iconSet").gotoAndStop("" + sNode.shipType);
                        // Seconds left on the ship being built, measured from the start of the
                        // ship-queue iteration.
                        int leftBuildingTime = ((int)sNode.Time - (int)(Time.time - EntityManager.GetInstance().TaskQueue._buildShipIterationStartTime));
                        int fleetProgress = 0;
                        ShipNode buildShipNode = null;
                        for (int i = 0; i < EntityManager.GetInstance().TaskQueue._buildShipQueue.Count; i++)
                        {
                            buildShipNode = EntityManager.GetInstance().TaskQueue._buildShipQueue[i];
                            // Remaining order time = amount × time for each queued node, plus the
                            // current ship's time left.
                            fleetProgress += (buildShipNode.amount * (int)buildShipNode.Time);
                        }
                        fleetProgress += leftBuildingTime;

                        curIndicator.getChildByName<TextField>("time").text = Converter.timeFormatShortWithSeconds(fleetProgress);
                        // Both bars use frames 0–9: the first for the current ship, the second for
                        // the whole order. With allShipOrderTime 200, queued work 80 and 30 s
                        // left, 110 s remain, and 90 * 9 / 200 = 4.05 rounds to frame "4".
                        int shipProgress = Mathf.RoundToInt(((float)(sNode.Time - leftBuildingTime)) * 9 / ((float)sNode.Time));
                        curIndicator.getChildByName<MovieClip>("prog_bar").gotoAndStop("" + shipProgress);
                        int fleetTotalProgress = (int)Mathf.RoundToInt((EntityManager.GetInstance().TaskQueue.allShipOrderTime - fleetProgress) * 9f / EntityManager.GetInstance().TaskQueue.allShipOrderTime);
                        curIndicator.getChildByName<MovieClip>("prog_bar_fleet").gotoAndStop("" + fleetTotalProgress);

                    }
                    break;
                case "DefenceHangar":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    if (NewItemManager.CheckHangarNewItem())
                    {
                        movieClip.getChildByName<MovieClip>("showNew").gotoAndStop("show");
                    }
                    else
                    {
                        movieClip.getChildByName<MovieClip>("showNew").gotoAndStop(1);
                    }
                    break;
                case "Mothership":
                    _buildingControll = movieClip_Controller_Pair[movieClip];
                    break;
                // Unknown prefab names get no common update; the name is only printed.
                default:
                    _buildingControll = null;
                    print(movieClip.userData);
                    break;
            }
            if (_buildingControll != null)
            {
                // A NORMAL building shows "end1" and the upgrade arrow while the next level's
                // conditions pass.
                if (_buildingControll.Model.state == State.NORMAL)
                {
                    movieClip.gotoAndStop("end1");
                    int curResAmount = ((int)_buildingControll.resType) == 0 ? currentR1Amount : currentR2Amount;
                    if (ConditionsChecker.CheckAllConditions(_buildingControll.Model, _buildingControll.Model.Level + 1).mAnswer)
                    {
                        movieClip.getChildByName<MovieClip>("upgradeArrow").gotoAndStop("idle");
                    }
                    else
                    {
                        movieClip.getChildByName<MovieClip>("upgradeArrow").gotoAndStop("hide");
                    }
                }
                else
                {
                    // Any other state shows the upgrade countdown. It finds the building's node
                    // through getNumberInQueue and computes its time left and 0–9 progress the
                    // same way: AllTime 120 with 30 s left gives 90 * 9 / 120 = 6.75, which rounds
                    // to frame "7".
                    movieClip.gotoAndStop("end2");
                    int id = EntityManager.GetInstance().TaskQueue.getNumberInQueue(_buildingControll.Model);
                    float leftTime = EntityManager.GetInstance().TaskQueue._buildQueue[id].Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildIterationStartTime);
                    movieClip.getChildByName<MovieClip>("Level2_MC").getChildByName<TextField>("Time").text = Converter.timeFormatShort((int)leftTime);
                    int progress = Mathf.RoundToInt((((EntityManager.GetInstance().TaskQueue._buildQueue[id].AllTime - leftTime)) / EntityManager.GetInstance().TaskQueue._buildQueue[id].AllTime) * 9);
                    movieClip.getChildByName<MovieClip>("upgradeIndicator").gotoAndStop("" + progress);
                }
            }
        }

        /// <summary>
        /// Clicks count only in overview and while the camera is not flying.
        /// </summary>
        private void flyDispatcher(CEvent e)
        {
            if (change && !perspectCam.flying)
            {
                currentClip = (MovieClip)e.currentTarget;
                flyFlyFLY();
            }
        }
        /// <summary>
        /// Decides what an icon click does. Most buildings only reset their indicators and become
        /// the fly target. A harvestable resource building with spare storage is harvested instead,
        /// and the camera stays.
        /// </summary>
        public void flyFlyFLY()
        {
            switch ((string)currentClip.userData)
            {
                case "WarfareCenter":
                    currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    break;
                case "DefencePlatform":
                    currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    currentClip.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                    for (int i = 0; i < 6; i++)
                    {
                        currentClip.getChildByName<MovieClip>("resIndicator" + (i + 1)).gotoAndStop("idle");
                    }
                    break;
                case "PortalStation":
                    currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    break;
                case "ResBase":
                    // Harvests when no request is in flight, gathering is allowed and storage is
                    // below capacity. The "+N" label is the mined amount clamped to the free
                    // capacity: with 500 mined, capacity 1000 and 800 stored it reads "+200".
                    if (!AdaptersManager.Instance().processingRes1 && EntityManager.GetInstance().CanGatherRes1 && EntityManager.GetInstance()._TotalR1InStorages < EntityManager.GetInstance().TotalR1Capacity)
                    {
                        AdaptersManager.Instance().GatherResources1();
                        currentClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("empty");
                        currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").gotoAndPlay("show");
                        currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").text = "+" + Mathf.Clamp(((int)EntityManager.GetInstance().R1InMine), 0, (int)(EntityManager.GetInstance().TotalR1Capacity - EntityManager.GetInstance()._TotalR1InStorages));
                        currentFlyTarget = null;
                    }
                    else
                    {
                        // When nothing can be harvested, the previous gather animation is rewound
                        // and the click flies to the building instead.
                        if (currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty") != null)
                        {
                            currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").gotoAndStop(1);
                        }
                        currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    }
                    break;
                case "ResBase2":
                    if (!AdaptersManager.Instance().processingRes2 && EntityManager.GetInstance().CanGatherRes2 && EntityManager.GetInstance()._TotalR2InStorages < EntityManager.GetInstance().TotalR2Capacity)
                    {
                        AdaptersManager.Instance().GatherResources2();
                        currentClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("empty");
                        currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").gotoAndPlay("show");
                        currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").text = "+" + Mathf.Clamp(((int)EntityManager.GetInstance().R2InMine), 0, (int)(EntityManager.GetInstance().TotalR2Capacity - EntityManager.GetInstance()._TotalR2InStorages));
                        currentFlyTarget = null;
                    }
                    else
                    {
                        if (currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty") != null)
                        {
                            currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").gotoAndStop(1);
                        }
                        currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    }

                    break;
                case "Storage":
                    if (!AdaptersManager.Instance().processingRes1Map && EntityManager.GetInstance().CanGatherRes1Map && EntityManager.GetInstance()._TotalR1InStorages < EntityManager.GetInstance().TotalR1Capacity)
                    {
                        AdaptersManager.Instance().GatherResources1Map();
                        currentClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("empty");
                        currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").gotoAndPlay("show");
                        currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").text = "+" + Mathf.Clamp(((int)EntityManager.GetInstance().R1InMap), 0, (int)(EntityManager.GetInstance().TotalR1Capacity - EntityManager.GetInstance()._TotalR1InStorages));
                        currentFlyTarget = null;
                    }
                    else
                    {
                        if (currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty") != null)
                        {
                            currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").gotoAndStop(1);
                        }
                        currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    }
                    break;
                case "Storage2":
                    if (!AdaptersManager.Instance().processingRes2Map && EntityManager.GetInstance().CanGatherRes2Map && EntityManager.GetInstance()._TotalR2InStorages < EntityManager.GetInstance().TotalR2Capacity)
                    {
                        AdaptersManager.Instance().GatherResources2Map();
                        currentClip.getChildByName<MovieClip>("gatherIcon").gotoAndStop("empty");
                        currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").gotoAndPlay("show");
                        currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").text = "+" + Mathf.Clamp(((int)EntityManager.GetInstance().R2InMap), 0, (int)(EntityManager.GetInstance().TotalR2Capacity - EntityManager.GetInstance()._TotalR2InStorages));
                        currentFlyTarget = null;
                    }
                    else
                    {
                        if (currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty") != null)
                        {
                            currentClip.getChildByName<MovieClip>("gatherIcon").getChildByName<MovieClip>("gatherEmpty").gotoAndStop(1);
                        }
                        currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    }
                    break;
                case "ResearchLab":
                    currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    for (int i = 0; i < 6; i++)
                    {
                        currentClip.getChildByName<MovieClip>("resIndicator" + (i + 1)).gotoAndStop("idle");
                    }
                    break;
                case "ShipYard":
                    currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    currentClip.getChildByName<MovieClip>("busyness").gotoAndStop("hide");
                    currentClip.getChildByName<MovieClip>("indicator1").gotoAndStop("idle");
                    break;
                case "Mothership":
                    currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    break;
                case "DefenceHangar":
                    currentFlyTarget = movieClip_Controller_Pair[currentClip];
                    break;
                default:
                    currentFlyTarget = null;
                    print("WTF");
                    break;
            }
            // Flights from icons happen only after tutorial phase 9. The icon is rewound, the
            // refresh loop stopped and the camera target set before flyFromViewPoint tears down
            // the overview.
            if (currentFlyTarget != null && (int)TutorialBuildingManager.phase > 9)
            {
                AudioListButton.container.Play(AudioListButton.container.building);
                currentClip.gotoAndStop(1);
                StopCoroutine("timersAndStateSwitcher");
                perspectCam.newTarget = currentFlyTarget.gameObject.transform;
                change = !change;
                mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
                StartCoroutine(flyFromViewPoint(currentFlyTarget.gameObject));
            }
        }
        #endregion


        /// <summary>
        /// Debounced: every call restarts the 0.2 s delay, so the credit button returns to "idle"
        /// 0.2 s after the last call.
        /// </summary>
        public void activeShop()
        {
            CancelInvoke("buttonCreditActive");
            Invoke("buttonCreditActive", 0.2f);
        }
        private void buttonCreditActive()
        {
            resources.getChildByName<MovieClip>("Credit").gotoAndPlay("idle");
        }
        /// <summary>
        /// Only switching away while overview is active changes anything: the icons are taken down
        /// and `change` is cleared. Passing true does nothing.
        /// </summary>
        public void switchToMap(bool on)
        {
            if (!on)
            {
                if (change)
                {
                    OverView(false);
                    change = false;
                }
            }
        }

        #region ### Zooming ###
        /// <summary>
        /// Follows a two-finger gesture until fewer than two touches remain and keeps the last
        /// distance measured. If it ended more than 1.2 times apart, overview is left: from 200 px,
        /// 250 exceeds 240 and exits, while 230 does not. If no frame was measured, Dist stays 0
        /// and nothing happens.
        /// </summary>
        System.Collections.IEnumerator CheckToFinger(float Distance)
        {
            float Dist = 0.0f;
            while (Input.touchCount >= 2)
            {
                Dist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                yield return new WaitForEndOfFrame();
            }
            if (Dist > (Distance * 1.2f))
            {
                StopCoroutine("timersAndStateSwitcher");
                StartCoroutine(flyFromViewPoint(perspectCam.newTarget.gameObject));
            }
        }

        /// <summary>
        /// Per-frame work, in order: touch-keyboard mirroring, consuming a pending XP event,
        /// tap-outside-to-close for the name dialog, tap feedback, and, in overview after the
        /// tutorial, pinch or scroll gestures that fly back.
        /// </summary>
        void Update()
        {
            Keyboard();
            // A finished upgrade or research raised the XP (UniverseSystemInfo.AddXP): the panel shows the gain or the new level.
            if (UniverseSystemInfo.xpEvent != UniverseSystemInfo.XPEvent.None)
            {
                if (UniverseSystemInfo.xpEvent == UniverseSystemInfo.XPEvent.LevelUP)
                {
                    InitPlayerInfoPanel();
                    LevelUPEffect();
                }
                else
                {
                    XPAdditionalEffect(UniverseSystemInfo.userXP - shownXP);
                }
                InitPlayerInfoBar();
                // Cleared after handling so each XP event is shown only once.
                UniverseSystemInfo.xpEvent = UniverseSystemInfo.XPEvent.None;
            }
            // A tap outside the dialog closes it only when a nick already exists, so a player
            // without a name must submit one. The rect check uses stage coordinates, hence the y
            // flip.
            if (openNickNameMenu && Input.GetMouseButtonDown(0) && !String.IsNullOrEmpty(AdaptersManager.Instance().InitialInfo.nick))
            {
                if (!UISizeFixer.nickNameMenuRect.Contains(new Vector2(Input.mousePosition.x, UnityEngine.Screen.height - Input.mousePosition.y)))
                {
                    Hide_NickNameDialog();
                }
            }
            // Tap feedback plays at each press unless the name dialog or an active touch keyboard
            // is up.
            if (!openNickNameMenu && (keyboard == null || !keyboard.active))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    touch_Effect.gotoAndPlay("click");
                    touch_Effect.x = Input.mousePosition.x;
                    touch_Effect.y = UnityEngine.Screen.height - Input.mousePosition.y;
                }
            }
            // The flight back from overview is triggered by a second finger touching down (judged
            // by CheckToFinger) or by a scroll-wheel step below -0.2.
            if (CameraFly.view && change && TutorialBuildingManager.phase == TutorPhase.End && perspectCam.isCanPress)
            {
                if (Input.touchCount >= 2)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
                    {
                        StartCoroutine(CheckToFinger(Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position)));
                    }
                }
                if ((Input.GetAxis("Mouse ScrollWheel") < -0.2))
                {
                    StopCoroutine("timersAndStateSwitcher");
                    StartCoroutine(flyFromViewPoint(perspectCam.newTarget.gameObject));
                }
            }
        }
        #endregion

        /// <summary>
        /// Tutorial hook. It looks up the icon of the controller whose type is exactly
        /// DefencePlatformController, so that icon must exist in overviewMovieClips or the indexer
        /// throws. The icon is then wired for a one-time flight and highlighted.
        /// </summary>
        public void AddSelectAndFlyToDefPlatform()
        {
            MovieClip defPl = overviewMovieClips[BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(DefencePlatformController)))];
            defPl.addEventListener(MouseEvent.CLICK, FlyToDefPlatform);
            TutorFlashMenu.SelectRootElement(defPl);
        }

        /// <summary>
        /// Removes its own listener at the end, so the tutorial flight happens once. It leaves
        /// `change` to flyFromViewPoint, which clears it when the previous state is Overview.
        /// </summary>
        private void FlyToDefPlatform(CEvent e)
        {
            MovieClip clip = (MovieClip)e.currentTarget;
            AudioListButton.container.Play(AudioListButton.container.building);
            clip.gotoAndStop(1);
            currentFlyTarget = BuildManager.buildingObjectControllList.Find(elemList => elemList.GetType().Equals(typeof(DefencePlatformController)));
            perspectCam.newTarget = currentFlyTarget.gameObject.transform;
            mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
            StartCoroutine(flyFromViewPoint(currentFlyTarget.gameObject));
            TutorialBuildingManager.manager.ScriptBeginTutorial(5);
            
            clip.removeEventListener(MouseEvent.CLICK, FlyToDefPlatform);
        }

        /// <summary>
        /// Flies to any building with no overview or flight checks of its own; flyFromViewPoint
        /// still skips the flight while the camera is flying.
        /// </summary>
        public void FlyToBuilding(GameObject target)
        {
            
            perspectCam.newTarget = target.transform;
            mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
            StartCoroutine(flyFromViewPoint(target));
        }

        #region ### Fly to Ark ###
        /// <summary>
        /// Same tutorial pattern as the defence platform hook, for the controller whose type is
        /// exactly MainShipController.
        /// </summary>
        public void AddSelectAndFlyToArk()
        {
            MovieClip clip = overviewMovieClips[BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(MainShipController)))];
            clip.addEventListener(MouseEvent.CLICK, FlyToArk);
            TutorFlashMenu.SelectRootElement(clip);
        }

        /// <summary>
        /// One-time click handler: flies to the ark, advances the ark tutorial to step 5 and
        /// removes itself.
        /// </summary>
        private void FlyToArk(CEvent e)
        {
            MovieClip clip = (MovieClip)e.currentTarget;
            AudioListButton.container.Play(AudioListButton.container.building);
            clip.gotoAndStop(1);
            currentFlyTarget = BuildManager.buildingObjectControllList.Find(elemList => elemList.GetType().Equals(typeof(MainShipController)));
            perspectCam.newTarget = currentFlyTarget.gameObject.transform;
            mainMenu.currentBuildingTarget = MainMovieClipBehaviour.MainGUIBuildings.StandartBuilding;
            StartCoroutine(flyFromViewPoint(currentFlyTarget.gameObject));
            TutorialBuildingManager.manager.ScriptGradeArkTutorial(5);
            clip.removeEventListener(MouseEvent.CLICK, FlyToArk);
        }
        #endregion

        /// <summary>
        /// Moves the resource panel to the top of the display list, then highlights and shows the
        /// achievement button for the tutorial.
        /// </summary>
        public void ShowMissions()
        {
            stage.setChildIndex(resources, stage.numChildren - 1);
            TutorFlashMenu.SelectRootElement(AchievementMenu.GetInstance().achievementButton);
            AchievementMenu.GetInstance().AchieveButton(true);
        }

        /// <summary>
        /// addListenerResource ignores its event, so a freshly built CLICK event is only a
        /// placeholder for its signature.
        /// </summary>
        public void AddPanelListners()
        {
            addListenerResource(new CEvent(MouseEvent.CLICK));
        }
    }
