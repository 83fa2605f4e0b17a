/*
 * Computes, once at startup, the pixel rectangles where each screen-space UI element is placed,
 * and chooses the matching animation asset path. Init measures the screen's height in inches as
 * Screen.height / Screen.dpi and sets bigUI when that is below 4. It then calls FixRectSize, which
 * fills every static Rect from fixed numbers in one of two layouts. All sizes and offsets are
 * multiplied by Screen.height/1536, so the layout is given in units of a 1536-pixel-tall screen
 * and scales with height only. The rects keep default zero values until Init runs, and swfPath
 * reads bigUI, so its result depends on whether Init ran first.
 */
using UnityEngine;

public static class UISizeFixer
{
    /// <summary>
    /// Rectangles are written only by FixRectSize, each as Rect(x, y, width, height) in screen
    /// pixels.
    /// </summary>
    public static Rect shopButtonRect;
    public static Rect mapBtnRect;
    public static Rect missionBtnRect;
    public static Rect overviewBtnRect;
    public static Rect resPanelRect;
    public static Rect settingsBtnRect;
    public static Rect rectForStructureMenu;
    public static Rect rectForShipYardShips;
    public static Rect rectForShipYardQueue;
    public static Rect rectForShipYardInfo;
    public static Rect rectForResearchLabInfo;
    public static Rect rectForResearchLab;
    public static Rect rectDefend1;
    public static Rect rectDefend2;
    public static Rect rectDefend3;
    public static Rect rectDefend4;
    public static Rect rectDefend5;
    public static Rect rectDefend6;
    public static Rect rectDefend7;
    public static Rect rectDefend8;
    public static Rect rectDefendTotem;
    public static Rect rectSlot;
    public static Rect rectTypes;
    public static Rect rectTypesTotem;
    public static Rect rectGather;
    public static Rect rectSpecial;
    public static Rect rectHangar;
    public static Rect planetMenuRect;
    public static Rect systemMenuRect;
    public static Rect mapEventPanelRect;
    public static Rect achievementMenuMainRect;
    public static Rect shopMenuMainRect;
    public static Rect shopMenuSubRect;
    public static Rect settingsMenuRect;
    public static Rect leaderboardMenuRect;
    public static Rect leaderboardBtnRect;
    public static Rect nickNameMenuRect;
    /// <summary>
    /// Set only to true, by Init, and never cleared, so a second Init cannot switch back to the
    /// standard layout. It selects both the FlashGUI asset path and the FixRectSize branch.
    /// </summary>
    public static bool bigUI = false;

    /// <summary>
    /// Built fresh on every read from bigUI and UniverseSystemInfo.TestFontSWF. With both true, for
    /// example, it yields "FlashGUI/animationSources/UIsmall_new.swf:", and the trailing colon is
    /// part of the value.
    /// </summary>
    public static string swfPath {
        get {
            string path = string.Empty;
            if (bigUI)
            {
                path = "FlashGUI/animationSources/UIsmall";
            }
            else {
                path = "FlashGUI/animationSources/UI";
            }
            if (UniverseSystemInfo.TestFontSWF)
            {
                path += "_new";
            }
            return path + ".swf:"; }
    }

    /// <summary>
    /// Must run before any rect or swfPath is read, since FixRectSize uses bigUI as set here.
    /// </summary>
    public static void Init()
    {

        bool mobilePlatform = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ||
        Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor ||
        Application.platform == RuntimePlatform.WindowsPlayer;

        float currentScreenRatio = (float) Screen.width / (float) Screen.height;
        
        // Gives screen height in inches. A 1080-pixel screen at 400 dpi gives 2.7, which is under
        // 4 and sets bigUI. If dpi is reported as 0, the double division gives infinity or NaN,
        // the comparison fails, and the standard layout is kept.
        double calculatedDiag = (double)Screen.height / Screen.dpi;

        if (calculatedDiag < 4) {
            bigUI = true;
        }

        // Rects are computed after bigUI is settled because FixRectSize branches on it.
        FixRectSize();
    }

    /// <summary>
    /// Fills all 37 rects in one pass from the current screen size. Calling it again after a
    /// resolution change recomputes them, but bigUI is not re-evaluated.
    /// </summary>
    private static void FixRectSize() {

        // The float cast keeps the division fractional. At 1080 pixels high, mh is 0.703125, so
        // 400*mh becomes 281.25 pixels.
        var mh =  (float)Screen.height / 1536;

        if (bigUI)
        {
            Debug.Log("generete bigger ui");
            // Bottom-anchored rects use y = Screen.height - height*mh, so their far edge lands
            // exactly on Screen.height at any resolution.
            shopButtonRect = new Rect(0 * mh, Screen.height - 350 * mh, 400 * mh, 350 * mh);
            // Right-anchored rects subtract their scaled width from Screen.width. Horizontal
            // offsets scale with height, not width, so on wider screens only the gap between
            // edge-anchored and centered elements grows.
            mapBtnRect = new Rect(Screen.width - 300 * mh, Screen.height - 250 * mh, 300 * mh, 250 * mh);
            settingsBtnRect = new Rect(850 * mh, 0, 150 * mh, 150 * mh);
            missionBtnRect = new Rect(0, Screen.height - 400 * mh, 200 * mh, 200 * mh);
            overviewBtnRect = new Rect(Screen.width - 200 * mh, Screen.height - 450 * mh, 200 * mh, 200 * mh);
            // Covers the right half of the screen at full unscaled half-width. Screen.width / 2 is
            // integer division, so an odd width such as 1919 gives 959.
            resPanelRect = new Rect(Screen.width / 2, 0, Screen.width / 2, 150 * mh);

            // Centered rects are offset from the screen midpoint by scaled amounts. On a 2048x1536
            // screen, where mh is 1, this menu starts at x 1024-150=874, y 768-400=368.
            rectForStructureMenu = new Rect(Screen.width / 2 - (150 * mh), Screen.height / 2 - (400 * mh), 700 * mh, 1000 * mh);
            rectForShipYardShips = new Rect(Screen.width / 2 - (1000 * mh), Screen.height / 2 - (420 * mh), 1170 * mh, 860 * mh);
            rectForShipYardInfo = new Rect(Screen.width / 2 + (150 * mh), Screen.height / 2 - (420 * mh), 1 * mh, 1 * mh);
            rectForShipYardQueue = new Rect(Screen.width / 2 + (160 * mh), Screen.height / 2 + (50 * mh), 680 * mh, 400 * mh);
            rectForResearchLab = new Rect(Screen.width / 2 - (950 * mh), Screen.height / 2 -(450 * mh), 1420 * mh, 940 * mh);
            rectForResearchLabInfo = new Rect(Screen.width / 2 + (460 * mh), Screen.height / 2 - (380 * mh), 600 * mh, 880 * mh);

            // The eight defence rects and the totem rect have the same 400x400 scaled size and
            // position in both layouts. Only their scale via mh changes.
            rectDefend1 = new Rect(Screen.width / 2 - (460 * mh), Screen.height / 2 + (200 * mh), 400 * mh, 400 * mh);
            rectDefend2 = new Rect(Screen.width / 2 + (212 * mh), Screen.height / 2 + (163 * mh), 400 * mh, 400 * mh);
            rectDefend3 = new Rect(Screen.width / 2 - (900 * mh), Screen.height / 2 - (50 * mh), 400 * mh, 400 * mh);
            rectDefend4 = new Rect(Screen.width / 2 + (550 * mh), Screen.height / 2 - (150 * mh), 400 * mh, 400 * mh);
            rectDefend5 = new Rect(Screen.width / 2 - (450 * mh), Screen.height / 2 - (300 * mh), 400 * mh, 400 * mh);
            rectDefend6 = new Rect(Screen.width / 2 + (100 * mh), Screen.height / 2 - (300 * mh), 400 * mh, 400 * mh);
            rectDefend7 = new Rect(Screen.width / 2 - (900 * mh), Screen.height / 2 - (450 * mh), 400 * mh, 400 * mh);
            rectDefend8 = new Rect(Screen.width / 2 + (450 * mh), Screen.height / 2 - (550 * mh), 400 * mh, 400 * mh);
            rectDefendTotem = new Rect(Screen.width / 2 - (150 * mh), Screen.height / 2 - (50 * mh), 400 * mh, 400 * mh);

            // rectSlot, rectTypes, rectGather, rectSpecial and rectHangar also match the standard
            // layout exactly. Of this group, only rectTypesTotem differs, at 1550 wide versus
            // 1400.
            rectSlot = new Rect(Screen.width / 2 - (520 * mh), Screen.height / 2 - (350 * mh), 1350 * mh, 800 * mh);
            rectTypes = new Rect(Screen.width / 2 - (570 * mh), Screen.height / 2 - (400 * mh), 800 * mh, 800 * mh);
            rectTypesTotem = new Rect(Screen.width / 2 - (950 * mh), Screen.height / 2 - (160 * mh), 1550 * mh, 200 * mh);

            rectGather = new Rect(Screen.width / 2 - (740 * mh), Screen.height / 2 - 470 * mh, 600 * mh, 200 * mh);
            rectSpecial = new Rect(Screen.width / 2 - (550 * mh), Screen.height / 2 + 380 * mh, 600 * mh, 200 * mh);
            rectHangar = new Rect(Screen.width / 2 - (300 * mh), Screen.height / 2 - 300 * mh, 600 * mh, 600 * mh);

            // Bottom strip menus are 360 scaled pixels high. The planet menu is centered by taking
            // half its width off the midpoint, 950 for 1900 here and 700 for 1400 in the standard
            // layout.
            planetMenuRect = new Rect(Screen.width / 2 - (950*mh), Screen.height - (360 * mh), 1900 * mh, 360 * mh);
            systemMenuRect = new Rect(Screen.width / 2 - (600 * mh), Screen.height - (360 * mh), 1200 * mh, 360 * mh);
            // Here the event panel is bottom-anchored and 1100 tall. In the standard layout it is
            // instead placed relative to the vertical midpoint, 1300 tall.
            mapEventPanelRect = new Rect(0, Screen.height - 1100 * mh, 800 * mh, 1100 * mh);
            achievementMenuMainRect = new Rect(Screen.width / 2 - (920 * mh), Screen.height / 2 - (450 * mh), 1830 * mh, 1300 * mh);
            shopMenuMainRect = new Rect(Screen.width / 2 - (1050 * mh), Screen.height / 2 - (440 * mh), 2100 * mh, 1100 * mh);
            shopMenuSubRect = new Rect(Screen.width / 2 - (1050 * mh), Screen.height / 2 - (540 * mh), 2100 * mh, 1200 * mh);
            settingsMenuRect = new Rect(Screen.width / 2 - (600 * mh), Screen.height / 2 - (300 * mh), 1150 * mh, 600 * mh);
            leaderboardMenuRect = new Rect(Screen.width / 2 - (1050 * mh), Screen.height / 2 - 510 * mh, 2100 * mh, 1280 * mh);
            // Left-edge button, placed lower (400 versus 250) and wider (250 versus 200) than in
            // the standard layout.
            leaderboardBtnRect = new Rect(0, 400 * mh, 250 * mh, 200 * mh);
            nickNameMenuRect = new Rect(Screen.width / 2 - (450 * mh), Screen.height / 2 - (150 * mh), 1100 * mh, 220 * mh);
        }
        else {
            // Uses mostly smaller or narrower versions of the same elements. For example, the shop
            // button is 300x250 instead of 400x350, and the settings button is 100 square at x 400
            // instead of 150 square at x 850.
            Debug.Log("generete standart ui");
            shopButtonRect = new Rect(0 * mh, Screen.height - 250 * mh, 300 * mh, 250 * mh);
            mapBtnRect = new Rect(Screen.width - 300 * mh, Screen.height - 250 * mh, 300 * mh, 250 * mh);
            settingsBtnRect = new Rect(400 * mh, 0, 100 * mh, 100 * mh);
            missionBtnRect = new Rect(0, Screen.height - 400 * mh, 200 * mh, 200 * mh);
            overviewBtnRect = new Rect(Screen.width - 200 * mh, Screen.height - 450 * mh, 200 * mh, 200 * mh);
            resPanelRect = new Rect(Screen.width / 2, 0, Screen.width / 2, 150 * mh);

            // The structure menu sits just right of center here (+10), while the big layout starts
            // it left of center (-150).
            rectForStructureMenu = new Rect(Screen.width / 2 + (10 * mh), Screen.height / 2 - (400 * mh), 650 * mh, 1000 * mh);
            rectForShipYardShips = new Rect(Screen.width / 2 - (750 * mh), Screen.height / 2 - (420 * mh), 880 * mh, 650 * mh);
            rectForShipYardInfo = new Rect(Screen.width / 2 + (150 * mh), Screen.height / 2 - (420 * mh), 510 * mh, 300 * mh);
            rectForShipYardQueue = new Rect(Screen.width / 2 + (150 * mh), Screen.height / 2 - (50 * mh), 510 * mh, 300 * mh);
            rectForResearchLab = new Rect(Screen.width / 2 - (950 * mh), Screen.height / 2 - (450 * mh), 1100 * mh, 730 * mh);
            rectForResearchLabInfo = new Rect(Screen.width / 2 + (150 * mh), Screen.height / 2 - (380 * mh), 450 * mh, 670 * mh);

            rectDefend1 = new Rect(Screen.width / 2 - (460 * mh), Screen.height / 2 + (200 * mh), 400 * mh, 400 * mh);
            rectDefend2 = new Rect(Screen.width / 2 + (212 * mh), Screen.height / 2 + (163 * mh), 400 * mh, 400 * mh);
            rectDefend3 = new Rect(Screen.width / 2 - (900 * mh), Screen.height / 2 - (50 * mh), 400 * mh, 400 * mh);
            rectDefend4 = new Rect(Screen.width / 2 + (550 * mh), Screen.height / 2 - (150 * mh), 400 * mh, 400 * mh);
            rectDefend5 = new Rect(Screen.width / 2 - (450 * mh), Screen.height / 2 - (300 * mh), 400 * mh, 400 * mh);
            rectDefend6 = new Rect(Screen.width / 2 + (100 * mh), Screen.height / 2 - (300 * mh), 400 * mh, 400 * mh);
            rectDefend7 = new Rect(Screen.width / 2 - (900 * mh), Screen.height / 2 - (450 * mh), 400 * mh, 400 * mh);
            rectDefend8 = new Rect(Screen.width / 2 + (450 * mh), Screen.height / 2 - (550 * mh), 400 * mh, 400 * mh);
            rectDefendTotem = new Rect(Screen.width / 2 - (150 * mh), Screen.height / 2 - (50 * mh), 400 * mh, 400 * mh);

            rectSlot = new Rect(Screen.width / 2 - (520 * mh), Screen.height / 2 - (350 * mh), 1350 * mh, 800 * mh);
            rectTypes = new Rect(Screen.width / 2 - (570 * mh), Screen.height / 2 - (400 * mh), 800 * mh, 800 * mh);
            rectTypesTotem = new Rect(Screen.width / 2 - (870 * mh), Screen.height / 2 - (160 * mh), 1400 * mh, 200 * mh);

            rectGather = new Rect(Screen.width / 2 - (740 * mh), Screen.height / 2 - 470 * mh, 600 * mh, 200 * mh);
            rectSpecial = new Rect(Screen.width / 2 - (550 * mh), Screen.height / 2 + 380 * mh, 600 * mh, 200 * mh);
            rectHangar = new Rect(Screen.width / 2 - (300 * mh), Screen.height / 2 - 300 * mh, 600 * mh, 600 * mh);

            planetMenuRect = new Rect(Screen.width / 2 - (700 * mh), Screen.height - (360 * mh), 1400 * mh, 360 * mh);
            systemMenuRect = new Rect(Screen.width / 2 - (600 * mh), Screen.height - (360 * mh), 1200 * mh, 360 * mh);
            // Top is half the screen height minus 550 scaled pixels. With mh 1 on a 1536-high
            // screen this puts y at 218, and the panel extends 1300 down to 1518.
            mapEventPanelRect = new Rect(0, Screen.height / 2 - 550 * mh, 520 * mh, 1300 * mh);
            achievementMenuMainRect = new Rect(Screen.width / 2 - (500 * mh), Screen.height / 2 - 450 * mh, 1050 * mh, 1161 * mh);
            shopMenuMainRect = new Rect(Screen.width / 2 - (750 * mh), Screen.height / 2 - 440 * mh, 1500 * mh, 1000 * mh);
            shopMenuSubRect = new Rect(Screen.width / 2 - (750 * mh), Screen.height / 2 - (590 * mh), 1500 * mh, 1200 * mh);
            settingsMenuRect = new Rect(Screen.width / 2 - (300 * mh), Screen.height / 2 - (200 * mh), 600 * mh, 400 * mh);
            leaderboardMenuRect = new Rect(Screen.width / 2 - (750 * mh), Screen.height / 2 - 500 * mh, 1500 * mh, 1075 * mh);
            leaderboardBtnRect = new Rect(0, 250 * mh, 200 * mh, 200 * mh);
            // Smallest centered dialog in this layout. It starts 210 scaled pixels left of center
            // and is 520 wide, so it extends further right of the midpoint than left.
            nickNameMenuRect = new Rect(Screen.width / 2 - (210 * mh), Screen.height / 2 - (350 * mh), 520 * mh, 200 * mh);
        }
    }
}
