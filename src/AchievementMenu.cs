/*
 * Drives the missions window and the two corner buttons on the Flash stage taken from
 * QuickMenuHandlerScript. Clicking the achievement button opens the window. The window's "start"
 * frame fills six slots from achievements that are opened but not yet collected. Its "end" frame
 * lets Update close the window on a click outside its rect. Paging, reward collection and the
 * "showNew" badge all run through InitCurrentAchievements, which reads currentPage and wraps it.
 * Awake must run before Start, because Start places and wires the button clips that Awake creates.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using I2.Loc;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.LogicManagers.Managers;

public class AchievementMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so if there are several instances, GetInstance returns the one
    /// whose Awake ran last.
    /// </summary>
    private static AchievementMenu _instanse = null;

    public QuickMenuHandlerScript quickMenu;
    /// <summary>
    /// Slots per page; InitCurrentAchievements looks up children "position1" up to "position" plus
    /// this count, so it must match the window clip.
    /// </summary>
    int NUMBER_OF_SLOTS = 6;
    private MovieClip achievments;
    private MainMovieClipBehaviour mainMenu;
    private Stage stage;
    private bool isMenuOpen = false;
    /// <summary>
    /// Zero-based; minusPage can leave it at -1 and plusPage past the last page, and
    /// InitCurrentAchievements wraps both before use.
    /// </summary>
    private int currentPage = 0;
    private int maxPageNum;
    private CameraFly camFly;
    public MovieClip achievementButton;
    public MovieClip leadersButton;

    private void Awake()
    {
        _instanse = this;
        
        this.achievementButton = new MovieClip(UISizeFixer.swfPath + "achieve_button");
        this.leadersButton = new MovieClip(UISizeFixer.swfPath + "ladder_button");

        quickMenu = GetComponent<QuickMenuHandlerScript>();
        stage = quickMenu.stage;
    }

    public static AchievementMenu GetInstance()
    {
        return _instanse;
    }

    void Start()
    {
        camFly = transform.parent.GetComponent<CameraFly>();
        quickMenu = GetComponent<QuickMenuHandlerScript>();
        stage = quickMenu.stage;
        mainMenu = quickMenu.mainMenu;
        achievments = new MovieClip(UISizeFixer.swfPath + "achievements_window");

        // Scale is Screen.height / 1536, so a 768-pixel-high screen gives 0.5; both buttons use
        // the same factor.
        achievments.x = Screen.width / 2;
        achievments.y = Screen.height / 2;
        achievments.scaleX = (Screen.height / 1536f);
        achievments.scaleY = (Screen.height / 1536f);

        achievments.looping = false;
        // The slots are filled when playback reaches "start", and the menu counts as open only
        // once it reaches "end".
        achievments.addFrameScript("start", InitCurrentAchievements);
        achievments.addFrameScript("end", reallyOpenMenu);

        //CREATING ACHIEVEMENT BTN
        this.achievementButton.x = 0;
        this.achievementButton.y = Screen.height;

        this.achievementButton.scaleX = Screen.height / 1536f;
        this.achievementButton.scaleY = Screen.height / 1536f;

        this.achievementButton.looping = false;
        this.achievementButton.addEventListener(MouseEvent.CLICK, achieveButtonDispatcher);
        // Both buttons share a press state: mouse down moves a clip from "end" to "selected",
        // leaving moves it back, and the click handlers act only on "selected". A press that
        // leaves the button before release therefore does nothing.
        this.achievementButton.addEventListener(MouseEvent.MOUSE_DOWN, SelectAchBtn);
        this.achievementButton.addEventListener(MouseEvent.MOUSE_LEAVE, UnSelectAchBtn);
        //CREATING ACHIEVEMENT BTN

        //CREATING LEADERS BTN
        this.leadersButton.x = 0;
        this.leadersButton.y = 0;

        this.leadersButton.scaleX = Screen.height / 1536f;
        this.leadersButton.scaleY = Screen.height / 1536f;

        this.leadersButton.looping = false;
        this.leadersButton.addEventListener(MouseEvent.CLICK, leaderButtonDispatcher);
        this.leadersButton.addEventListener(MouseEvent.MOUSE_DOWN, SelectAchBtn);
        this.leadersButton.addEventListener(MouseEvent.MOUSE_LEAVE, UnSelectAchBtn);
        //CREATING LEADERS BTN

        UpdateAchieveMenu();
    }

    public void Open()
    {
        AudioListMenu.container.Play(AudioListMenu.container.open);
        GetComponent<MainShopMenu>().HideAllMenuForFullScreen_FromResourcePanel();

        // The window is added before gotoAndPlay because the "start" frame script fills the slots
        // only when stage.contains finds it.
        stage.addChild(achievments);
        achievments.gotoAndPlay("start");
        currentPage = 0;
    }

    public void AchieveButton(bool show)
    {
        if (show)
        {
            stage.addChild(achievementButton);
            achievementButton.gotoAndPlay("show");
        }
        else
        {
            achievementButton.gotoAndStop("hide");
            stage.removeChild(achievementButton);
        }
    }

    public void LeaderButton(bool show)
    {
        if (show)
        {
            stage.addChild(leadersButton);
            leadersButton.gotoAndPlay("show");
        }
        else
        {
            leadersButton.gotoAndStop("hide");
            stage.removeChild(leadersButton);
        }
    }

    public void Close()
    {
        GetComponent<MainShopMenu>().ShowBackAllMenuFromFullScreen();
        isMenuOpen = false;
        achievments.gotoAndStop("idle");
        stage.removeChild(achievments);
        currentPage = 0;
    }

    public void achieveButtonDispatcher(CEvent e)
    {
        CameraFly cf = FindObjectOfType<CameraFly>();
        // Ignored while the camera is flying; the tutorial moves on only in the Missions phase at
        // step 2.
        if (!cf.flying && ((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
        {
            AudioListButton.container.Play(AudioListButton.container.standard);
            Open();
            if (TutorialBuildingManager.phase == TutorPhase.Missions && TutorialBuildingManager.curStepNumber == 2)
                TutorialBuildingManager.manager.ScriptMissionsTutorial(3);
        }
    }

    public void leaderButtonDispatcher(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("end");
            LeaderBoardsManger.GetInstance().ShowBoardsMenu();
        }
    }

    void reallyOpenMenu(CEvent e)
    {
        isMenuOpen = true;
    }

    void SelectAchBtn(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel.Equals("end"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("selected");
        }
    }

    void UnSelectAchBtn(CEvent e)
    {
        if (((MovieClip)e.currentTarget).currentLabel.Equals("selected"))
        {
            ((MovieClip)e.currentTarget).gotoAndStop("end");
        }
    }

    public void InitCurrentAchievements(CEvent e)
    {
        bool allDone = false;

        if (stage.contains(achievments))
        {
            MovieClip back = achievments.getChildByName<MovieClip>("back");
            back.gotoAndStop("idle");
            // The page listener is removed before it is added again on every refresh, so back
            // and forward keep one page handler each.
            back.removeEventListener(MouseEvent.CLICK, minusPage);
            back.addEventListener(MouseEvent.CLICK, minusPage);
            MainMovieClipBehaviour.AddSelectionOnButton(back);

            MovieClip forward = achievments.getChildByName<MovieClip>("forward");
            forward.gotoAndStop("idle");
            forward.removeEventListener(MouseEvent.CLICK, plusPage);
            forward.addEventListener(MouseEvent.CLICK, plusPage);
            MainMovieClipBehaviour.AddSelectionOnButton(forward);

            achievments.getChildByName<TextField>("label").text = ScriptLocalization.Interface.missions_button;

            // Only opened achievements whose reward is not collected are listed; the same filter
            // runs again below for the badge.
            var achievements = EntityManager.GetInstance()._achievementManager.Achievements.ToList()
                .FindAll(item => item.Opened && !item.rewardCollected);

            // Order: earned before unearned (false sorts before true, so !Earned puts earned
            // first), then higher cathegory first, then achType name ascending.
            achievements.Sort(delegate(MyClasses.Achievement t1, MyClasses.Achievement t2)
                              {
                                  var compareUnlocked = (!t1.Earned).CompareTo((!t2.Earned));
                                  if (compareUnlocked == 0)
                                  {
                                      var compareCategory = t2.cathegory.CompareTo(t1.cathegory);
                                      if (compareCategory == 0)
                                      {
                                          return t1.achType.ToString().CompareTo(t2.achType.ToString());
                                      }
                                      return compareCategory;
                                  }
                                  return compareUnlocked;
                              });

            // Integer division: 13 items give (13 - 1) / 6 = 2, so three pages; an empty list
            // gives -1 / 6 = 0, so one empty page.
            maxPageNum = Mathf.FloorToInt((achievements.Count - 1) / NUMBER_OF_SLOTS);
            // With three pages, plusPage from page 2 gives 3 % 3 = 0, and minusPage from page 0
            // gives -1, which jumps to page 2.
            currentPage = currentPage >= 0 ? currentPage % (maxPageNum + 1) : maxPageNum;
            achievments.getChildByName<MovieClip>("pageNumber").getChildByName<TextField>("pageNum").text = (currentPage + 1) + "/" + (maxPageNum + 1);

            var arrayIndex = 0;

            // i indexes the sorted list and arrayIndex counts slots 1 to 6; page 1 shows items 6
            // to 11 in position1 to position6.
            for (int i = currentPage * NUMBER_OF_SLOTS; i < NUMBER_OF_SLOTS + currentPage * NUMBER_OF_SLOTS; i++)
            {
                MovieClip current = achievments.getChildByName<MovieClip>("position" + (arrayIndex + 1));
                arrayIndex++;

                    if (i < achievements.Count)
                    {
                        // The cathegory value cast to AchievementCathegory names the icon frame,
                        // and the name and description come from localization terms built from the
                        // achType name.
                        current.getChildByName<MovieClip>("icon").gotoAndStop(((AchievementCathegory)achievements[i].cathegory).ToString());

                        current.getChildByName<MovieClip>("achieveText").getChildByName<TextField>("header1").text = LocalizationManager.GetTermTranslation("Mission/" + achievements[i].achType.ToString() + "_ach_name");
                        current.getChildByName<MovieClip>("achieveText").getChildByName<TextField>("descript1").text = LocalizationManager.GetTermTranslation("Mission/" + achievements[i].achType.ToString() + "_ach_description");
                        if (achievements.ElementAt(i).Earned)
                        {

                            allDone = true;

                            current.gotoAndStop("done");
                            MovieClip collect = current.getChildByName<MovieClip>("credits");
                            collect.gotoAndStop("idle");
                            collect.getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").text = "+" + achievements[i].RewardPoints;
                            collect.getChildByName<TextField>("collectTxt").text = ScriptLocalization.Interface.collect_reward;
                            // The achType rides on the collect button's userData so requestReward
                            // can tell which reward was asked for.
                            collect.userData = achievements[i].achType;

                            collect.addEventListener(MouseEvent.CLICK, tryGetReward);
                            MainMovieClipBehaviour.AddSelectionOnButton(collect);
                        }
                        else
                        {
                            current.gotoAndStop("inProgress");

                            current.getChildByName<MovieClip>("bar1").getChildByName<TextField>("barText").text = Converter.resourseFormat(achievements[i].GetCurrentProgress())
                                + "/" + Converter.resourseFormat((int)achievements[i].TargetProgress);

                            current.getChildByName<MovieClip>("amountGathered").getChildByName<TextField>("gathered").text = "+" + achievements[i].RewardPoints;

                            MovieClip loader = current.getChildByName<MovieClip>("bar1").getChildByName<MovieClip>("bar");
                            // Progress maps to a bar frame: 100 frames at 30 of 120 gives frame
                            // 25; the clamp keeps zero progress on frame 1 and overshoot on the
                            // last frame.
                            int bar = (int)(loader.totalFrames * achievements[i].GetCurrentProgress() / achievements[i].TargetProgress);
                            bar = Mathf.Clamp(bar, 1, loader.totalFrames);
                            loader.gotoAndStop(bar);
                        }
                    }
                    else
                    {
                        current.gotoAndStop("idle");
                    }
            }
        }

        // Runs even when the window is not on the stage, so the badge shows whenever any listed
        // achievement is earned.
        var completedAchievements = EntityManager.GetInstance()._achievementManager.Achievements
            .ToList().FindAll(item => item.Opened && !item.rewardCollected);

        foreach (var achievement in completedAchievements)
        {
            if (achievement.Earned)
            {
                allDone = true;
                break;
            }
        }

        if (allDone)
        {
            achievementButton.getChildByName<MovieClip>("showNew").gotoAndStop("show");
        }
        else
        {
            achievementButton.getChildByName<MovieClip>("showNew").gotoAndStop("idle");
        }
    }

    /// <summary>
    /// The reward request waits for the click animation, because requestReward is registered on the
    /// button's "endClick" frame.
    /// </summary>
    private void tryGetReward(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        MovieClip source = (MovieClip)e.currentTarget;
        source.gotoAndPlay("click");
        source.addFrameScript("endClick", requestReward);

    }

    void minusPage(CEvent e)
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        currentPage--;
        UpdateAchieveMenu();
    }

    void plusPage(CEvent e )
    {
        AudioListButton.container.Play(AudioListButton.container.standard);
        currentPage++;
        UpdateAchieveMenu();
    }

    void requestReward(CEvent e)
    {
        var achType = (MyClasses.AchievementType)((MovieClip)e.currentTarget).userData;
        AdaptersManager.Instance().AchievementRewardRequest(achType);
    }

    internal void UpdateAchieveMenu()
    {
        // The event only fits the handler signature; InitCurrentAchievements does not read it.
        InitCurrentAchievements(new MouseEvent(MouseEvent.CLICK));
    }

    void Update()
    {
        if (isMenuOpen)
        {

            // Reapplied every frame, so camera presses stay blocked for as long as the menu is
            // open.
            camFly.isCanPress = false;

            if (Input.GetMouseButtonUp(0))
            {
                // Вычислям позицию курсора для окна достижений (юлитваем координату Y, так как Unity переворачивает ось 0 снизу)
                if (!UISizeFixer.achievementMenuMainRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    Close();
                }
            }
        }
    }
}
