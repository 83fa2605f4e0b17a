/*
 * Shows the loading screen: a progress bar at the bottom centre and an indicator with the version
 * text at the bottom right, both scaled to the screen height. Awake stores the instance and Start
 * creates the static clips, so SetBar works only after both have run.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.text;

public class LogoAnim : MonoBehaviour {

    Stage stage;
    /// <summary>
    /// Static so that SetBar can reach them without an instance.
    /// </summary>
    static MovieClip loadingBar;
    static MovieClip loadingInd;

    private static LogoAnim _instance;

    public GameObject text;
    public GameObject mainText;
    public GameObject loadingText;

    void Awake()
    {
        _instance = this;
    }

    void Start() {
        stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
        loadingBar = new MovieClip("FlashGUI/animationSources/loader.swf:loading_bar");
        loadingBar.scaleX = Screen.height / 1536f;
        loadingBar.scaleY = loadingBar.scaleX;
        loadingBar.x = Screen.width/2;
        loadingBar.y = Screen.height;
        loadingBar.getChildByName<MovieClip>("bar").gotoAndStop(1);
        stage.addChild(loadingBar);
        loadingInd = new MovieClip("FlashGUI/animationSources/loader.swf:indicator"); ;
        loadingInd.scaleX = Screen.height / 1536f;
        loadingInd.scaleY = loadingInd.scaleX;
        loadingInd.x = Screen.width ;
        loadingInd.y = Screen.height ;
        loadingInd.gotoAndStop(1);
        loadingInd.getChildByName<MovieClip>("textClip").getChildByName<TextField>("txt").text = "v " + UniverseSystemInfo.version;
        stage.addChild(loadingInd);
    }

    public static LogoAnim GetInstance(){
        return _instance;
    }

    /// <summary>
    /// Position 250 is treated as complete: the bar is set to exactly that frame and the indicator
    /// returns to frame 1.
    /// </summary>
    public static void SetBar(int position, string text) {
        if (position != 250)
        {
            // Any other position is jittered by -3 to 2, since Random.Range with ints excludes its
            // upper bound, then clamped to frames 1..250; SetBar(100) lands between 97 and 102.
            position += Random.Range(-3, 3);
            position = Mathf.Clamp(position, 1, 250);
            loadingInd.gotoAndStop(2);
        }
        else
            loadingInd.gotoAndStop(1);
        if (_instance.loadingText != null)
        {
            _instance.loadingText.SetActive(true);
            _instance.loadingText.GetComponent<TextMesh>().text = text;
        }
        loadingBar.getChildByName<MovieClip>("bar").gotoAndStop(position);
    }

    /// <summary>
    /// Does nothing when mainText is unset; otherwise Off hides both text objects, and a false Off
    /// shows them with the given strings.
    /// </summary>
    public void SetTextMain(string textMain, string additionalText, bool Off)
    {
        if (mainText != null)
        {
            if (Off)
            {
                mainText.SetActive(false);
                text.SetActive(false);
            }
            else
            {
                mainText.SetActive(true);
                mainText.GetComponent<TextMesh>().text = textMain;
                text.SetActive(true);
                text.GetComponent<TextMesh>().text = additionalText;
            }
        }
    }

}
