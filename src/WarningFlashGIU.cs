/*
 * Caches the overlay stage and three GUI GameObjects. A battle-button click loads the
 * "Battlefield" scene after 0.5 s, and needListen stops repeated clicks from queuing more loads. A
 * skip click requests a battle report from the server's "skipFighting" path and stops the attached
 * AudioSource. CloseReport restores the active state of the three objects. Update also loads
 * scenes directly on the K and L keys.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

using Ionic.Zlib;




public class WarningFlashGIU : MonoBehaviour {
	private MainMovieClipBehaviour mainMenu;
    private MovieClipOverlayCameraBehaviour fg;
    public pumpkin.display.Stage stage;
    private GameObject Flash;
    private GameObject camOverFlash;
    private GameObject camOverMap;
    private bool needListen;
    /// <summary>
    /// Indexed 0 for Flash, 1 for camOverFlash and 2 for camOverMap, matching the order used in
    /// CloseReport.
    /// </summary>
    private bool[] needOnBack;
    public int zzDDFF;

	// Use this for initialization
	void Start () {
        needOnBack = new bool[3];
        needListen = true;
        Flash = GameObject.Find("FlashGUI");
        camOverFlash = GameObject.Find("FlashGUI_QuickMenuHandler");
        camOverMap = GameObject.Find("FlashGUI_Map");
		mainMenu = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>();

		fg = GetComponent<MovieClipOverlayCameraBehaviour>();
        if (fg == null) {
            Debug.Log("Can`t find overlay behaviour ");
        }
        stage = fg.stage;
	}

    private void battleButtonDispatcher(CEvent e) {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        // Clears needListen at once, so further clicks during the 0.5 s wait don't queue a second
        // LoadBattle. LoadBattle sets it back.
        if (needListen) {
            needListen = false;
            Invoke("LoadBattle", 0.5f);
        }
    }

    private void skipButtonDispatcher(CEvent e) {
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        Debug.LogError("Change server path");
        // The URL is built by appending "skipFighting" directly to UniverseSystemInfo.server, so
        // server must already end with the separator it needs.
        string urlBattle = UniverseSystemInfo.server + "skipFighting";
        BattleAdapter._instance.GetBattleReport(urlBattle);
        GetComponent<AudioSource>().Stop();

        
    }

    /// <summary>
    /// Each object's active state is set from needOnBack, which Start allocates with every entry
    /// false.
    /// </summary>
    public void CloseReport()
    {
        Flash.SetActive(needOnBack[0]);
        camOverFlash.SetActive(needOnBack[1]);
        camOverMap.SetActive(needOnBack[2]);
    }

    private void LoadBattle() {
        needListen = true;
        Application.LoadLevel("Battlefield");
    }
    // Update is called once per frame
	void Update () {
        if (needListen)
        {
            if (Input.GetMouseButtonDown(0))
            {
            }
        }
        // K loads the "Tutor" scene and L loads "Base 1", whatever needListen holds.
        if (Input.GetKeyDown(KeyCode.K))
        {
            Application.LoadLevel("Tutor");
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            Application.LoadLevel("Base 1");
        }
    }
}
